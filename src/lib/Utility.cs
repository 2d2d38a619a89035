using System;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using SoldaNia.Properties;

namespace SoldaNia.lib
{
    class Utility   //업로드에 쓰이는 도구 모음
    {
        /// <summary>
        /// Sets DataController.protocol to "https://" when the file server answers over HTTPS, with
        /// any status, else to "http://".
        /// </summary>
        public static void getProtocol()
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create("https://" + DataController.ftpserver + "/");
                request.Method = "HEAD";
                request.Timeout = 10000;
                request.GetResponse().Close();
                DataController.protocol = "https://";
            }
            catch (WebException ex) when (ex.Response != null)
            {
                DataController.protocol = "https://";
            }
            catch (Exception)
            {
                DataController.protocol = "http://";
            }
        }

        /// <summary>
        /// SHA-256 of the UTF-8 text, as lower-case hex.
        /// </summary>
        public static string Sha256Hash(string text)
        {
            using (SHA256 sha = SHA256.Create())
            {
                StringBuilder hex = new StringBuilder();
                foreach (byte b in sha.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    hex.Append(b.ToString("x2"));
                }
                return hex.ToString();
            }
        }

        /// <summary>
        /// Appends a time-stamped line to the add-in's log file (the LogFile setting, relative to
        /// the user's local application data folder).
        /// </summary>
        public static void WriteLog(string text)
        {
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), Settings.Default.LogFile);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.AppendAllText(path, string.Format("[{0:yyyy-MM-dd HH:mm:ss}] {1}{2}", DateTime.Now, text, Environment.NewLine));
        }

        /// <summary>
        /// The start of the table of large attachments in the mail, up to its header row.
        /// </summary>
        public static string HtmlBody()
        {
            return "<table border=\"1\" cellpadding=\"4\" cellspacing=\"0\" style=\"border-collapse:collapse;font-size:9pt\">"
                + "<tr><td colspan=\"2\"><b>대용량 첨부파일</b> (파일명을 클릭하면 내려받을 수 있습니다)</td></tr>"
                + "<tr><th>파일명</th><th>크기</th></tr>";
        }

        /// <summary>
        /// One row of the table: the file name as a link to the file on the file server, and its size.
        /// </summary>
        public static string FileBody(string filename, string sid, string user, string domain, string size)
        {
            string link = "https://" + DataController.ftpserver + "/file/file_security_download.php?sid=" + sid + "&amp;id=" + Uri.EscapeDataString(user + "@" + domain);
            return "<tr><td><a href=\"" + link + "\">" + filename.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;") + "</a></td><td>" + size + "</td></tr>";
        }
    }
}
