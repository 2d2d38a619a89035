// Stand-in for Outlook, the host of the add-in: it does the host's part and no more. It makes a mail
// being written, presses the add-in's "대용량파일첨부" button for it, and prints the mail's HTML body
// each time the add-in sets it, as Outlook would show it. It ends when the dialog and its work are done.
using System;
using System.Windows.Forms;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace Example
{
    class Mail : Outlook.MailItem
    {
        private string body = "<p>안녕하세요.</p>";

        public string HTMLBody
        {
            get { return body; }
            set
            {
                body = value;
                Console.WriteLine("HTMLBody:");
                Console.WriteLine(body);
            }
        }
    }

    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            SoldaNia.AttachButton.Click(new Mail());
        }
    }
}
