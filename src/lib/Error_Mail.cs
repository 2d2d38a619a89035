using System;
using System.Net.Mail;
using System.Text;
using SoldaNia.Properties;

namespace SoldaNia.lib
{
    class Error_Mail   //오류 보고 메일
    {
        /// <summary>
        /// Mails the report to the administrator through the SMTP server of the settings. A report
        /// that can't be sent is logged; nothing is thrown to the catch that called it.
        /// </summary>
        public static void mail_send(string text)
        {
            try
            {
                Settings settings = Settings.Default;
                string from = DataController.cur_email == string.Empty ? settings.AdminEmail : DataController.cur_email;
                using (MailMessage mail = new MailMessage(from, settings.AdminEmail))
                using (SmtpClient client = new SmtpClient(settings.SmtpHost, settings.SmtpPort))
                {
                    mail.Subject = "대용량파일첨부 오류 보고";
                    mail.SubjectEncoding = Encoding.UTF8;
                    mail.Body = text;
                    mail.BodyEncoding = Encoding.UTF8;
                    client.Send(mail);
                }
            }
            catch (Exception ex)
            {
                Utility.WriteLog("오류 보고 메일 전송 실패: " + ex.Message + " / " + text);
            }
        }
    }
}
