/*
 * Uploads two files under each server type and checks the result from the mail body down to the
 * stored bytes. After the success box and the dialog's close, it parses the table rows added to
 * the mail and downloads each link. Each download is compared with the local file and its
 * Content-Disposition name. The matching line in registrations.jsonl is found by sid to check
 * which path registered the file and that the stored upload holds the same bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using SoldaNia.lib;
using SoldaNia.Properties;
using Xunit;

namespace Tests
{
    public class UploadTests : DialogTest
    {
        [Fact]
        public void HttpServerTypeUploadsRegistersAndLinksEachFile() => UploadTwoFiles(1, "http");

        [Fact]
        public void WcfServerTypeUploadsRegistersAndLinksEachFile() => UploadTwoFiles(0, "wcf");

        private void UploadTwoFiles(int serverType, string via)
        {
            Settings.Default["ServerType"] = serverType;
            // A Korean name tests non-ASCII text in the link, the header and the registration.
            string[] files = { File("보고서.txt", 5000), File("big.bin", 3 * 1024 * 1024 + 10) };
            using (Dialog dialog = new Dialog())
            {
                dialog.Drop(files);
                dialog.Click("btn_upload");
                Assert.Equal("업로드가 완료 되었습니다.", Dialog.Answer("OK"));
                dialog.WaitClosed();
                // Changed is set by the body's setter, so this avoids reading the body before the
                // add-in writes it.
                Assert.True(dialog.Mail.Changed.WaitOne(30000), "the mail body was not set");

                string body = dialog.Mail.HTMLBody;
                // The table follows the original body and two line breaks.
                Assert.StartsWith(Mail.Original + "<br><br>" + Utility.HtmlBody(), body);
                Assert.EndsWith("</table>", body);
                MatchCollection rows = Regex.Matches(body, "<tr><td><a href=\"([^\"]+)\">([^<]+)</a></td><td>([^<]+)</td></tr>");
                Assert.Equal(new[] { "보고서.txt", "big.bin" }, rows.Cast<Match>().Select(row => row.Groups[2].Value));
                // Sizes are cut down, not rounded: 5000 / 1024 = 4.88 gives "4 KB", and 3145738 /
                // 1048576 = 3.00001 gives "3 MB".
                Assert.Equal(new[] { "4 KB", "3 MB" }, rows.Cast<Match>().Select(row => row.Groups[3].Value));

                string[] registered = System.IO.File.ReadAllLines(Path.Combine(Standins, "registrations.jsonl"));
                for (int i = 0; i < files.Length; i++)
                {
                    // FileBody writes & as &amp; inside href; decoding gives the URL to fetch.
                    string link = WebUtility.HtmlDecode(rows[i].Groups[1].Value);
                    byte[] expected = System.IO.File.ReadAllBytes(files[i]);
                    using (WebClient client = new WebClient())
                    {
                        Assert.Equal(expected, client.DownloadData(link));
                        Assert.Equal("attachment; filename*=UTF-8''" + Uri.EscapeDataString(Path.GetFileName(files[i])), client.ResponseHeaders["Content-Disposition"]);
                    }
                    // The sid is the 16 lower-case hex characters after "sid=".
                    string sid = Regex.Match(link, "sid=([0-9a-f]{16})").Groups[1].Value;
                    // Single requires exactly one registration for each sid.
                    JObject registration = registered.Select(JObject.Parse).Single(r => (string)r["sid"] == sid);
                    Assert.Equal(via, (string)registration["via"]);
                    Assert.Equal(Path.GetFileName(files[i]), (string)registration["file_name"]);
                    Assert.Equal(expected, System.IO.File.ReadAllBytes(Path.Combine(Standins, "uploads", (string)registration["upload"])));
                }
            }
        }
    }
}
