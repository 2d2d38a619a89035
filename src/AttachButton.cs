using Outlook = Microsoft.Office.Interop.Outlook;
using SoldaNia.lib;
using SoldaNia.Properties;

namespace SoldaNia
{
    /// <summary>
    /// What Outlook's "대용량파일첨부" button calls with the mail being written: fills DataController
    /// from the add-in's settings and shows the large-file attachment dialog.
    /// </summary>
    public class AttachButton
    {
        public static void Click(Outlook.MailItem mail)
        {
            Settings settings = Settings.Default;
            string[] account = settings.Email.Split('@');
            DataController.cur_email = settings.Email;
            DataController.user = account[0];
            DataController.domain = account.Length > 1 ? account[1] : string.Empty;
            DataController.svcno = settings.SvcNo;
            DataController.server_type = settings.ServerType;
            DataController.ftpserver = settings.FtpServer;
            DataController.ftpserver_pw = settings.FtpPassword;
            DataController.ipt = mail;
            using (FileAttach dialog = new FileAttach())
            {
                dialog.ShowDialog();
            }
        }
    }
}
