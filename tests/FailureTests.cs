/*
 * Exercises the dialog's failure paths end to end: a registration the server refuses, file and
 * SMTP servers that refuse the connection, and a WCF service that can't be reached. Each case
 * answers the expected message boxes in order, then checks that the mail body kept its original
 * HTML, that no upload is left behind, and what reached the mail folder or the log. Folder
 * contents are read before each dialog, so only new entries count.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using SoldaNia.Properties;
using Xunit;

namespace Tests
{
    public class FailureTests : DialogTest
    {
        /// <summary>
        /// Files the file server kept; compared before and after a dialog to show that a failed
        /// upload was removed.
        /// </summary>
        private string[] Uploads => Directory.GetFiles(Path.Combine(Standins, "uploads"));

        /// <summary>
        /// Messages the SMTP server received, one file each; a new file here is the error report.
        /// </summary>
        private string[] Mails => Directory.GetFiles(Path.Combine(Standins, "mail"));

        [Fact]
        public void RefusedRegistrationDeletesTheUploadAndMailsTheReport()
        {
            // With this service number the registration step fails, under both server types, as
            // the first message box shows.
            Settings.Default["SvcNo"] = "9999";
            foreach (int serverType in new[] { 1, 0 })
            {
                Settings.Default["ServerType"] = serverType;
                // Snapshot taken before the dialog, so Except leaves only this round's report;
                // Single fails on none or on two.
                string[] mails = Mails;
                using (Dialog dialog = new Dialog())
                {
                    dialog.Drop(File("refused.txt", 100));
                    dialog.Click("btn_upload");
                    // Answer waits for the next box, so the two calls must follow the order in
                    // which the add-in shows them.
                    Assert.StartsWith("파일 정보를 db에 입력할 수 없습니다.", Dialog.Answer("Yes"));
                    Assert.StartsWith("오류 정보가 시스템 관리자에게 전달 되었습니다.", Dialog.Answer("OK"));
                    dialog.WaitClosed();
                    Assert.Equal(Mail.Original, dialog.Mail.HTMLBody);
                }
                // No upload name carrying the refused service number may remain.
                Assert.DoesNotContain(Uploads, upload => upload.Contains("_9999_"));
                string report = System.IO.File.ReadAllText(Mails.Except(mails).Single());
                // The sender is the Email setting, because mail_send prefers
                // DataController.cur_email, which AttachButton.Click set, over AdminEmail.
                Assert.Contains("From: kim@mail.example\r\nTo: " + Settings.Default.AdminEmail + "\r\n", report);
                // The body begins after the first blank line; with line breaks removed it is one
                // Base64 string of the UTF-8 report text.
                string text = report.Substring(report.IndexOf("\r\n\r\n")).Replace("\r\n", "");
                Assert.StartsWith("오류 정보: 파일 업로드 DB INSERT 오류", Encoding.UTF8.GetString(Convert.FromBase64String(text)));
            }
            // Reports that were sent log nothing, unlike the failed send in the next test.
            Assert.Equal(string.Empty, Log);
        }

        [Fact]
        public void UnreachableServersAreLoggedAndTheUploadDeleted()
        {
            // The file server refuses the connection, and so does the SMTP server for the report.
            Settings.Default["FtpServer"] = "localhost:1";
            // Port 1 makes mail_send fail; it logs the failure instead of throwing.
            Settings.Default["SmtpPort"] = 1;
            using (Dialog dialog = new Dialog())
            {
                dialog.Drop(File("a.txt", 100));
                dialog.Click("btn_upload");
                Assert.StartsWith("FTP 서버에 파일을 업로드 할 수 없습니다.", Dialog.Answer("Yes"));
                Dialog.Answer("OK");
                dialog.WaitClosed();
                Assert.Equal(Mail.Original, dialog.Mail.HTMLBody);
            }
            Assert.Contains("FTP 업로드 오류", Log);
            Assert.Contains("오류 보고 메일 전송 실패", Log);

            // The file goes up, the WCF service can't be reached: the outer catch removes the upload.
            int logged = Log.Length;
            Settings.Default["FtpServer"] = "localhost:18443";
            Settings.Default["ZalvirenWcfURL"] = "https://localhost:1/AddinWcf.svc";
            // Server type 0 sends the registration through the unreachable WCF address.
            Settings.Default["ServerType"] = 0;
            string[] uploads = Uploads;
            using (Dialog dialog = new Dialog())
            {
                dialog.Drop(File("b.txt", 100));
                dialog.Click("btn_upload");
                Assert.StartsWith("파일을 업로드 하는 도중 오류가 발생하였습니다.", Dialog.Answer("No"));
                Assert.Equal(Mail.Original, dialog.Mail.HTMLBody);
            }
            // The uploads folder is back to exactly its earlier contents.
            Assert.Equal(uploads, Uploads);
            // Only lines logged after the saved length count, so the first dialog's entry can't
            // satisfy this.
            Assert.Contains("FTP 업로드 오류", Log.Substring(logged));
        }
    }
}
