using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using SoldaNia;
using SoldaNia.lib;
using SoldaNia.Properties;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>The mail being written, as the host hands it to the add-in.</summary>
    class Mail : Outlook.MailItem
    {
        public const string Original = "<p>본문</p>";
        private string body = Original;
        public readonly ManualResetEvent Changed = new ManualResetEvent(false);

        public string HTMLBody
        {
            get { return body; }
            set { body = value; Changed.Set(); }
        }
    }

    /// <summary>
    /// The dialog opened as the host opens it, AttachButton.Click on a UI thread of its own; the test
    /// acts on it through that thread and answers its message boxes.
    /// </summary>
    sealed class Dialog : IDisposable
    {
        public readonly Mail Mail = new Mail();
        public readonly FileAttach Form;
        private readonly Thread ui;

        public Dialog()
        {
            DataController.protocol = string.Empty;
            ui = new Thread(() => AttachButton.Click(Mail));
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
            Form = Wait(() => Application.OpenForms.OfType<FileAttach>().FirstOrDefault(), "the dialog");
        }

        public ListBox List => (ListBox)Form.Controls["file_list_box"];

        public long Total => Read(() => (long)typeof(FileAttach).GetField("totalFilesize", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form));

        public string[] Items => Read(() => List.Items.Cast<object>().Select(item => item.ToString()).ToArray());

        public T Read<T>(Func<T> read) => (T)Form.Invoke(read);

        /// <summary>Runs on the UI thread without waiting, since what it does may show a message box.</summary>
        public void Post(Action action) => Form.BeginInvoke(action);

        public void Click(string button) => Post(() => ((Button)Form.Controls[button]).PerformClick());

        public void Drop(params string[] files)
        {
            DragEventArgs args = new DragEventArgs(new DataObject(DataFormats.FileDrop, files), 0, 0, 0, DragDropEffects.All, DragDropEffects.All);
            MethodInfo onDragDrop = typeof(Control).GetMethod("OnDragDrop", BindingFlags.NonPublic | BindingFlags.Instance);
            Post(() => onDragDrop.Invoke(List, new object[] { args }));
        }

        /// <summary>Waits for a message box, presses the button of that text and returns the box's message.</summary>
        public static string Answer(string button)
        {
            Form box = Wait(() => Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.GetType().Name == "MessageBoxForm"), "a message box");
            string text = (string)box.Invoke((Func<string>)(() =>
            {
                string message = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                Button answer = box.Controls.OfType<Button>().FirstOrDefault(b => b.Text == button);
                (answer ?? box.Controls.OfType<Button>().First()).PerformClick();
                return answer == null ? "no " + button + " button in: " + message : message;
            }));
            Wait(() => Application.OpenForms.Cast<Form>().Contains(box) ? null : box, "the message box to close");
            return text;
        }

        /// <summary>Waits for the dialog to close.</summary>
        public void WaitClosed() => Assert.True(ui.Join(30000), "the dialog did not close");

        public void Dispose()
        {
            if (ui.IsAlive)
            {
                Post(() => Form.Close());
                WaitClosed();
            }
        }

        public static T Wait<T>(Func<T> find, string what) where T : class
        {
            for (Stopwatch watch = Stopwatch.StartNew(); watch.ElapsedMilliseconds < 30000; Thread.Sleep(50))
            {
                try
                {
                    T found = find();
                    if (found != null)
                        return found;
                }
                catch (InvalidOperationException)
                {
                    // Application.OpenForms changed while it was read: read it again.
                }
            }
            throw new TimeoutException("waited in vain for " + what);
        }
    }

    /// <summary>
    /// Each test starts from settings that point the add-in at the stand-ins that the test command
    /// starts (Mono reads no settings from tests.dll.config), with files and a log of its own.
    /// </summary>
    public abstract class DialogTest : IDisposable
    {
        protected readonly string Folder = Path.Combine(Path.GetTempPath(), "soldania-" + Guid.NewGuid().ToString("N"));
        protected readonly string Standins = Environment.GetEnvironmentVariable("STANDIN_DATA");

        protected DialogTest()
        {
            Directory.CreateDirectory(Folder);
            Settings.Default.Reload();
            Settings.Default["FtpServer"] = "localhost:18443";
            Settings.Default["ZalvirenWcfURL"] = "https://localhost:18080/AddinWcf.svc";
            Settings.Default["SvcNo"] = "1001";
            Settings.Default["Email"] = "kim@mail.example";
            Settings.Default["SmtpPort"] = 10025;
            Settings.Default["LogFile"] = Path.Combine(Folder, "addin.log");
        }

        protected string File(string name, long size, bool sparse = false)
        {
            string path = Path.Combine(Folder, name);
            using (FileStream file = new FileStream(path, FileMode.Create))
            {
                if (sparse)
                {
                    file.SetLength(size);
                }
                else
                {
                    byte[] bytes = new byte[size];
                    new Random(name.GetHashCode()).NextBytes(bytes);
                    file.Write(bytes, 0, bytes.Length);
                }
            }
            return path;
        }

        protected string Log => System.IO.File.Exists(Path.Combine(Folder, "addin.log")) ? System.IO.File.ReadAllText(Path.Combine(Folder, "addin.log")) : string.Empty;

        public void Dispose() => Directory.Delete(Folder, true);
    }
}
