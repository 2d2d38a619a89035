/*
 * Collects local files into a list box and uploads them one at a time, then appends an HTML
 * description of the uploaded files to DataController.ipt.HTMLBody. Files come from the open
 * dialog or from a drag-and-drop, and are accepted only while the list has under 50 entries, each
 * file is 1 to 2147483648 bytes, and the running total stays at or below 5368709120 bytes.
 * totalFilesize is kept equal to the sum of the listed files by the add and remove handlers.
 * btn_upload_Click disables the buttons and runs FtpFileUpload on a new thread; that thread and
 * FtpTransferCallback update controls only through the Invoke-based Set helpers and
 * FormCloseDelegate. Every path through the upload ends by closing the form, and any failure first
 * passes the current file key to ftp.DeleteFile.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.IO.Compression;
using System.IO;
using System.Diagnostics;
using System.Net;
using System.ServiceModel;
using SoldaNia.ZalvirenWcf;
using SoldaNia.lib;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization.Json;

namespace SoldaNia
{
    public partial class FileAttach : Form
    {
		public FileAttach()
		{
			// Creates the controls and attaches the click and drag handlers that the rest of this
			// class relies on.
			InitializeComponent();

		}
        /// <summary>
        /// Length of the file now being uploaded, set per file in FtpFileUpload; it is the divisor
        /// for the per-file percentage.
        /// </summary>
        private long currentFilesize;
        /// <summary>
        /// Bytes counted so far for the current file; reset to 0 for each file and clamped to
        /// currentFilesize in FtpTransferCallback.
        /// </summary>
        private long currentFiletransferSize;
        /// <summary>
        /// Bytes counted across the whole batch; it is not reset between files, so it drives the
        /// overall percentage.
        /// </summary>
        private long totalFileTransferSize;
        /// <summary>
        /// Sum of the lengths of the listed files, kept in step by the add, select-delete and
        /// delete-all handlers, and the divisor for the overall percentage.
        /// </summary>
        private long totalFilesize;
        String curfilename = String.Empty;
        /// <summary>
        /// Formatted batch size shown in the progress label, computed once when the upload starts.
        /// </summary>
        String human_totalFilesize = String.Empty;
        /// <summary>
        /// Armed after the last file so that its tick can dismiss the completion message box with
        /// an Enter keystroke.
        /// </summary>
        private System.Windows.Forms.Timer autoclose = new System.Windows.Forms.Timer();

		#region 버튼처리

		/// <summary>
		/// Removes the selected entries and subtracts each file's current on-disk length from
		/// totalFilesize.
		/// </summary>
		private void btn_select_del_Click(object sender, EventArgs e)
		{
            try
            {
                if (file_list_box.SelectedItems.Count > 0)
                {
                    // The selected indices are copied and removed from the last, so no removal
                    // moves an item still to come, even where the toolkit does not shift the
                    // selection (Mono's ListBox). Length is read before the removal: a file that
                    // no longer exists makes it throw; the catch then reports it and that item
                    // stays listed.
                    int[] selected = new int[file_list_box.SelectedIndices.Count];
                    file_list_box.SelectedIndices.CopyTo(selected, 0);
                    for (int i = selected.Length - 1; i >= 0; i--)
                    {
                        FileInfo fileAttach = new FileInfo(file_list_box.Items[selected[i]].ToString());
                        totalFilesize -=  fileAttach.Length;
                        file_list_box.Items.RemoveAt(selected[i]);
                    }
                }
                else
                {
                    MessageBox.Show("삭제할 파일이 없습니다.");
                }
            }
            catch (Exception ex)
            {
                // The OS version and platform go into the optional error report together with the
                // exception message and stack trace.
                OperatingSystem os = Environment.OSVersion;
                // The report is sent only when the user answers Yes; otherwise the error is
                // dropped after the dialog.
                if (MessageBox.Show("파일을 삭제 하는 도중 오류가 발생하였습니다.\n확인을 클릭하시면 오류 정보를 시스템 관리자에게 보낼 수 있습니다.\n정보 전송 시 오류 정보외에 다른 어떠한 정보도 보내지지 않습니다.\n오류 정보를 전달 하시겠습니까?", "오류보고", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    Error_Mail.mail_send(string.Format("오류 정보: {0}, {1}, {2}, {3}, {4}", "파일 삭제 오류", ex.Message, ex.StackTrace, os.Version, os.Platform));
                    MessageBox.Show("오류 정보가 시스템 관리자에게 전달 되었습니다.\n자세한 사항은 예시 고객센터(0000-0000)로 문의하여 주시기 바랍니다.");
                }
            }
        }

        /// <summary>
        /// Resetting the total to 0 keeps totalFilesize consistent with the now empty list.
        /// </summary>
        private void btn_all_del_Click(object sender, EventArgs e)
        {
            file_list_box.Items.Clear();
			totalFilesize = 0;
		}

        private void btn_file_search_Click(object sender, EventArgs e)
        {
            try
            {
                if (openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // This outer check only rejects the whole pick when the list is already full;
                    // the per-file check below stops adding once a multi-selection reaches 50.
                    if (file_list_box.Items.Count < 50)
                    {
                        for (int i = 0; i < openFileDialog1.FileNames.Length; i++)
                        {
                            // FileInfo.Length throws when the path no longer exists; the catch
                            // below then reports it, and files added before it stay listed.
                            FileInfo fileAttach = new FileInfo(openFileDialog1.FileNames[i]);
                            // Files that fail a limit are skipped without a message. For example,
                            // with 4831838208 bytes listed, a 1073741824-byte file gives
                            // 5905580032, which exceeds 5368709120, so it is not added.
                            if (file_list_box.Items.Count < 50 && fileAttach.Length > 0 && fileAttach.Length <= 2147483648 && (fileAttach.Length + totalFilesize) <= 5368709120)
                            {
                                file_list_box.Items.Add(openFileDialog1.FileNames[i]);
                                totalFilesize += fileAttach.Length;
                            }

                        }
                    }
                    else
                    {
                        MessageBox.Show("첨부 파일은 50개까지만 가능합니다.");
                    }
                }
            }
            catch (Exception ex)
            {
                OperatingSystem os = Environment.OSVersion;
                if (MessageBox.Show("파일을 첨부 하는 도중 오류가 발생하였습니다.\n확인을 클릭하시면 오류 정보를 시스템 관리자에게 보낼 수 있습니다.\n정보 전송 시 오류 정보외에 다른 어떠한 정보도 보내지지 않습니다.\n오류 정보를 전달 하시겠습니까?", "오류보고", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    Error_Mail.mail_send(string.Format("오류 정보: {0}, {1}, {2}, {3}, {4}", "파일 첨부 오류", ex.Message, ex.StackTrace, os.Version, os.Platform));
                    MessageBox.Show("오류 정보가 시스템 관리자에게 전달 되었습니다.\n자세한 사항은 예시 고객센터(0000-0000)로 문의하여 주시기 바랍니다.");
                }
            }
        }

        private void file_list_box_DragDrop(object sender, DragEventArgs e)
        {
            try
            {
                if (file_list_box.Items.Count < 50)
                {
                    // A FileDrop payload is an array of paths. For a dropped folder,
                    // FileInfo.Length throws, so the catch runs and only the files before it are
                    // added.
                    string[] filesArray = (string[])e.Data.GetData(DataFormats.FileDrop, false);
                    for (int i = 0; i < filesArray.Length; i++)
                    {
                        FileInfo fileAttach = new FileInfo(filesArray[i]);
                        // Same limits as the dialog path, so both ways of adding keep
                        // totalFilesize and the count rules identical.
                        if (file_list_box.Items.Count < 50 && fileAttach.Length > 0 && fileAttach.Length <= 2147483648 && (fileAttach.Length + totalFilesize) <= 5368709120)
                        {
                            file_list_box.Items.Add(filesArray[i]);
                            totalFilesize += fileAttach.Length;
                        }

                    }
                }
                else
                {
                    MessageBox.Show("첨부 파일은 50개까지만 가능합니다.");
                    return;
                }
            }
            catch (Exception ex)
            {
                OperatingSystem os = Environment.OSVersion;
                if (MessageBox.Show("파일을 첨부 하는 도중 오류가 발생하였습니다.\n확인을 클릭하시면 오류 정보를 시스템 관리자에게 보낼 수 있습니다.\n정보 전송 시 오류 정보외에 다른 어떠한 정보도 보내지지 않습니다.\n오류 정보를 전달 하시겠습니까?", "오류보고", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    Error_Mail.mail_send(string.Format("오류 정보: {0}, {1}, {2}, {3}, {4}", "파일 첨부 오류", ex.Message, ex.StackTrace, os.Version, os.Platform));
                    MessageBox.Show("오류 정보가 시스템 관리자에게 전달 되었습니다.\n자세한 사항은 예시 고객센터(0000-0000)로 문의하여 주시기 바랍니다.");
                }
            }
        }

        /// <summary>
        /// Only file-drop data gets a drop effect; any other data shows the no-drop cursor and
        /// DragDrop is not raised for it.
        /// </summary>
        private void file_list_box_DragEnter(object sender, DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                    e.Effect = DragDropEffects.All;
                else
                    e.Effect = DragDropEffects.None;
            }
            catch (Exception ex)
            {
                OperatingSystem os = Environment.OSVersion;
                if (MessageBox.Show("파일을 첨부 하는 도중 오류가 발생하였습니다.\n확인을 클릭하시면 오류 정보를 시스템 관리자에게 보낼 수 있습니다.\n정보 전송 시 오류 정보외에 다른 어떠한 정보도 보내지지 않습니다.\n오류 정보를 전달 하시겠습니까?", "오류보고", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    Error_Mail.mail_send(string.Format("오류 정보: {0}, {1}, {2}, {3}, {4}", "파일 첨부 오류", ex.Message, ex.StackTrace, os.Version, os.Platform));
                    MessageBox.Show("오류 정보가 시스템 관리자에게 전달 되었습니다.\n자세한 사항은 예시 고객센터(0000-0000)로 문의하여 주시기 바랍니다.");
                }
            }
        }

        private void btn_upload_Click(object sender, EventArgs e)
        {
            // An empty list leaves the buttons enabled and starts nothing.
            if (file_list_box.Items.Count > 0)
            {
                // The buttons stay disabled so the list and totals cannot change while the worker
                // reads them; they are not re-enabled because every upload path closes the form.
                btn_all_del.Enabled = false;
                btn_file_search.Enabled = false;
                btn_select_del.Enabled = false;
                btn_upload.Enabled = false;
                // The upload runs off the UI thread so the form keeps painting while the progress
                // helpers marshal updates back through Invoke.
                Thread t1 = new Thread(FtpFileUpload);
                t1.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread. For each listed file it uploads with progress callbacks,
        /// registers a record for it, and adds an HTML row; the HTML reaches the mail body only if
        /// every file succeeds.
        /// </summary>
        private void FtpFileUpload()
        {

            /**
            * 적용타입에서 WCF, HTTP 호출 분기
            */
            FtpClient ftp = new FtpClient(DataController.ftpserver, DataController.svcno, DataController.ftpserver_pw);
            StringBuilder sb = new StringBuilder();
            StringBuilder sb_detail = new StringBuilder();

            //사용 프로토콜 체크
            if (DataController.server_type == (int)DataController.ServerType.HTTP && DataController.protocol == string.Empty)
            {
                // The HTTP branch builds its URL from DataController.protocol, so the protocol is
                // fetched once here when it is still empty.
                Utility.getProtocol();
            }

            string body = Utility.HtmlBody();

            sb.Append("<br><br>");


            Guid unique_code = new Guid();
            // Computed once, since the disabled buttons keep totalFilesize fixed for the whole
            // upload.
            human_totalFilesize = SizeToString(totalFilesize);
            /**
             * 파일업로드 연동 암호화처리
             */
            var cur_time = string.Format("{0:yyyyMMddHHmm}", DateTime.UtcNow);
            // One minute-resolution UTC stamp and its hash serve the whole batch; both go into
            // every file key and are posted as key and hash.
            var hash_code = Utility.Sha256Hash(cur_time);

            // Declared outside the try so that both catch paths can pass the key of the failing
            // file to ftp.DeleteFile.
            var filekey = string.Empty;

            try
            {
                for (int i = 0; i < file_list_box.Items.Count; i++)
                {
                    unique_code = Guid.NewGuid();
                    // The key joins the hash, the time stamp, svcno and the first 16 of the 32 hex
                    // digits of a fresh Guid, with a trailing underscore. The same 16-character id
                    // is used as the record's sid and file path, linking the upload to its record.
                    filekey = hash_code + "_" + cur_time + "_" + DataController.svcno + "_" + unique_code.ToString().Replace("-", "").Substring(0, 16) + "_";

                    // With MultiSimple selection, earlier rows stay highlighted, so the selection
                    // grows as files are processed.
                    SetSelect(i);
                    FileInfo fi = new FileInfo(file_list_box.Items[i].ToString());
                    currentFilesize = fi.Length;
                    // Only the per-file counter restarts here; totalFileTransferSize keeps
                    // accumulating across files.
                    currentFiletransferSize = 0;
                    // Parts [0] and [1] of the MIME string become the file type and subtype sent
                    // with the record.
                    String[] mime_parser = Mimeinfo.GetMimeType(fi).Split('/');
                    // Integer division truncates the value. For example, 3500000 bytes gives 3 and
                    // reads "3 MB", while 500000 bytes gives 0 MB and falls back to 488 KB.
                    int file_cal = (int)(fi.Length / 1024 / 1024);
                    string file_transform = string.Empty;
                    if (file_cal == 0)
                    {
                        file_cal = (int)(fi.Length / 1024);
                        file_transform = file_cal.ToString() + " KB";
                    }
                    else
                    {
                        file_transform = file_cal.ToString() + " MB";
                    }
                    // Seconds since the Unix epoch, sent to the WCF insert as file_time_check.
                    TimeSpan ts = DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0);
                    double file_time_check = ts.TotalSeconds;
                    string filename = Path.GetFileName(file_list_box.Items[i].ToString());
                    curfilename = filename;

                    try
                    {
                        // FtpTransferCallback is handed to the upload, and its progress math
                        // assumes 2048 bytes per call.
                        ftp.UploadFileWeb(filekey, file_list_box.Items[i].ToString(), fi.Name, fi.Length, new FileTransferCallBack(FtpTransferCallback));
                    }
                    catch (Exception err_ftpup)
                    {
                        // On an upload failure the key is deleted, the error is logged with the
                        // user email and svcno, a report is offered, and the form closes; files
                        // later in the list are not attempted.
                        ftp.DeleteFile(filekey);
                        OperatingSystem os = Environment.OSVersion;
                        Utility.WriteLog(string.Format("오류 정보: {0}, {1}, {2}, {3}, {4}", "FTP 업로드 오류 " + err_ftpup.Message, err_ftpup.StackTrace, os.Version, DataController.cur_email, DataController.svcno));

                        if (MessageBox.Show("FTP 서버에 파일을 업로드 할 수 없습니다.\n확인을 클릭하시면 오류 정보를 시스템 관리자에게 보낼 수 있습니다.\n정보 전송 시 오류 정보외에 다른 어떠한 정보도 보내지지 않습니다.\n오류 정보를 전달 하시겠습니까?", "오류보고", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                        {
                            Error_Mail.mail_send(string.Format("오류 정보: {0}, {1}, {2}, {3}", "FTP 업로드 오류 " + err_ftpup.Message, err_ftpup.StackTrace, os.Version, DataController.cur_email));
                            MessageBox.Show("오류 정보가 시스템 관리자에게 전달 되었습니다.\n자세한 사항은 예시 고객센터로 문의하여 주시기 바랍니다.");
                        }

                        FormCloseDelegate();
                        return;
                    }

                    /**
                     * WCF, HTTP 분기
                     */
                    sb_detail.Append(Utility.FileBody(filename, unique_code.ToString().Replace("-", "").Substring(0, 16), DataController.user, DataController.domain, file_transform));
                    string homedir = string.Empty;
                    string check_result = string.Empty;

                    // The record goes either to the WCF service or to an HTTP POST; both leave
                    // "ok" in check_result on success.
                    if (DataController.server_type == (int)DataController.ServerType.WCF)
                    {
                        AddinWcfClient Client = new AddinWcfClient(ProxyHelper.GetBinding(), ProxyHelper.GetEndpoint());
                        // The stored path is this home directory plus "/" plus the 16-character
                        // id.
                        homedir = Client.homedir(DataController.svcno, "mail");
                        check_result = Client.insert_file_data(DataController.svcno, DataController.domain, DataController.user, unique_code.ToString().Replace("-", "").Substring(0, 16),
                       homedir + "/" + unique_code.ToString().Replace("-", "").Substring(0, 16), "ks_c_5601-1987", filename, mime_parser[0], mime_parser[1], fi.Length, file_time_check, "mail");
                        // Closed before the result check so the proxy is released even when the
                        // insert is refused.
                        Client.Close();
                    }
                    else
                    {
                        /**
                          * POST 파라메터 호출
                          */
                        string url = DataController.protocol + DataController.ftpserver + "/new_zalviren_web/index.php/mailapi/post/hugefile";

                        try
                        {
                            // The using block disposes the WebClient after each file's POST.
                            using (WebClient client = new WebClient())
                            {
                                StringBuilder post = new StringBuilder();

                                // The values are joined as form-urlencoded pairs; file_name is the
                                // one passed through Uri.EscapeDataString.
                                post.AppendFormat("key={0}", cur_time);
                                post.AppendFormat("&hash={0}", hash_code);
                                post.AppendFormat("&id={0}@{1}", DataController.user, DataController.domain);
                                post.AppendFormat("&cid={0}", DataController.svcno);
                                post.AppendFormat("&sid={0}", unique_code.ToString().Replace("-", "").Substring(0, 16));
                                post.AppendFormat("&charset={0}", "ks_c_5601-1987");
                                post.AppendFormat("&file_path={0}", unique_code.ToString().Replace("-", "").Substring(0, 16));
                                post.AppendFormat("&file_name={0}", Uri.EscapeDataString(filename));
                                post.AppendFormat("&file_type={0}", mime_parser[0]);
                                post.AppendFormat("&file_subtype={0}", mime_parser[1]);
                                post.AppendFormat("&file_size={0}", fi.Length);

                                client.Headers[System.Net.HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                                client.Encoding = System.Text.Encoding.UTF8;
                                // POSTs the body as UTF-8 and returns the response text, which is
                                // expected to be JSON with an item field.
                                string post_result = client.UploadString(url, post.ToString());
                                JsonResponse result_json = Newtonsoft.Json.JsonConvert.DeserializeObject<JsonResponse>(post_result);

                                check_result = result_json.item;
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure in the POST or JSON parse surfaces to the outer catch as
                            // an exception whose message is the file key.
                            throw new Exception(filekey);
                        }

                    }

                    // A refused record deletes the just-uploaded key and closes the form; earlier
                    // files in the batch keep both their upload and their record.
                    if (check_result != "ok")
                    {
                        ftp.DeleteFile(filekey);
                        OperatingSystem os = Environment.OSVersion;
                        if (MessageBox.Show("파일 정보를 db에 입력할 수 없습니다.\n확인을 클릭하시면 오류 정보를 시스템 관리자에게 보낼 수 있습니다.\n정보 전송 시 오류 정보외에 다른 어떠한 정보도 보내지지 않습니다.\n오류 정보를 전달 하시겠습니까?", "오류보고", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                        {
                            Error_Mail.mail_send(string.Format("오류 정보: {0}, {1}, {2}", "파일 업로드 DB INSERT 오류 " , os.Version, DataController.cur_email));
                            MessageBox.Show("오류 정보가 시스템 관리자에게 전달 되었습니다.\n자세한 사항은 예시 고객센터(0000-0000)로 문의하여 주시기 바랍니다.");
                        }

                        FormCloseDelegate();
                        return;
                    }
                }
                // Appended once after the loop, closing the table that the rows were written into.
                sb_detail.Append("</table>");
                Thread.Sleep(500);
                autoclose.Interval = 500;
                // The timer is armed before the blocking MessageBox.Show so that autoclose_Tick
                // can dismiss the box without user input.
                autoclose.Enabled = true;
                autoclose.Tick += new System.EventHandler(autoclose_Tick);
                MessageBox.Show("업로드가 완료 되었습니다.");
                // Counters are zeroed because the next addition and upload start from an empty
                // total.
                currentFilesize = 0;
                currentFiletransferSize = 0;
                totalFilesize = 0;
                totalFileTransferSize = 0;
                FormCloseDelegate();
                body += sb_detail.ToString();
                sb.Append(body);
                // Added only on full success. The appended text is "<br><br>", then the HtmlBody
                // output, then the per-file rows and "</table>".
                DataController.ipt.HTMLBody += sb.ToString();
            }
            catch (Exception ex)
            {
                // filekey holds the key of the file being processed when the exception was thrown.
                ftp.DeleteFile(filekey);
                OperatingSystem os = Environment.OSVersion;
                Utility.WriteLog(string.Format("오류 정보: {0}, {1}, {2}, {3}, {4}", "FTP 업로드 오류 " + ex.Message, ex.StackTrace, os.Version, DataController.cur_email, DataController.svcno));
                if (MessageBox.Show("파일을 업로드 하는 도중 오류가 발생하였습니다.\n확인을 클릭하시면 오류 정보를 시스템 관리자에게 보낼 수 있습니다.\n정보 전송 시 오류 정보외에 다른 어떠한 정보도 보내지지 않습니다.\n오류 정보를 전달 하시겠습니까?", "오류보고", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
                {
                    Error_Mail.mail_send(string.Format("오류 정보: {0}, {1}, {2}, {3}", "파일 업로드 오류 " + ex.Message, ex.StackTrace, os.Version, DataController.cur_email));
                    MessageBox.Show("오류 정보가 시스템 관리자에게 전달 되었습니다.\n자세한 사항은 예시 고객센터(0000-0000)로 문의하여 주시기 바랍니다.");
                }

                FormCloseDelegate();
            }

        }

        public static Stopwatch watch = new Stopwatch();

        /// <summary>
        /// Each call counts 2048 bytes, and both counters are clamped so the last partial block
        /// reads 100%. For a 5000-byte file, the calls give 2048, 4096 and then 5000, which shows
        /// 40%, 81% and 100%.
        /// </summary>
        public void FtpTransferCallback()
        {
            totalFileTransferSize += 2048;
            currentFiletransferSize += 2048;

            if (totalFileTransferSize > totalFilesize)
            {
                totalFileTransferSize = totalFilesize;
            }

            if (currentFiletransferSize > currentFilesize)
            {
                currentFiletransferSize = currentFilesize;
            }

            // Multiplying in long before dividing keeps the percentage exact for sizes up to
            // 5368709120 bytes, and the clamps keep it within 0 to 100.
            int total_progval = (int)(100 * totalFileTransferSize / totalFilesize);
            int current_progval = (int)(100 * currentFiletransferSize / currentFilesize);

            SetCurProgressBar(current_progval);
            SetTotalProgressBar(total_progval);

            string curr_val = SizeToString(totalFileTransferSize);

            SetLabelCurrSize(String.Format("{0} 현재 파일 | {1}% 완료 | 전체 {2} / {3} | {4}% 완료", curfilename, current_progval, curr_val, human_totalFilesize, total_progval));
        }

        /// <summary>
        /// Values under 12 are shown in bytes, and larger values in KB, MB or GB with two decimals.
        /// For example, 500 gives "0.49 KB", 1536 gives "1.50 KB" and 5368709120 gives "5.00 GB".
        /// </summary>
        static string SizeToString(Int64 size)
        {
            string retString = string.Empty;
            if (size < 12) retString = size.ToString() + " b";
            else if (size < 1048576) retString = ((double)size / 1024).ToString("F") + " KB";
            else if (size < 1073741824) retString = ((double)size / 1048576).ToString("F") + " MB";
            else retString = ((double)size / 1073741824).ToString("F") + " GB";
            return retString;
        }

        delegate void progvarcall1(int var);
        /// <summary>
        /// Each Set helper follows the same pattern: when called off the UI thread it re-invokes
        /// itself through Control.Invoke, which blocks the worker until the UI thread has applied
        /// the value.
        /// </summary>
        private void SetSelect(int value)
        {
            if (this.file_list_box.InvokeRequired)
            {
                setSelectDelegate setselect = new setSelectDelegate(SetSelect);
                file_list_box.Invoke(setselect, new object[] { value });
            }
            else
            {
                file_list_box.SetSelected(value, true);
            }
        }

        private delegate void setSelectDelegate(int value);

        delegate void progvarcall2(int var);
        private void SetCurProgressBar(int value)
        {

            if (this.progressBar1.InvokeRequired)
            {
                IntDelegate sint = new IntDelegate(SetCurProgressBar);
                progressBar1.Invoke(sint, new object[] { value });
            }
            else
            {
                // ProgressBar.Value throws outside Minimum..Maximum, which default to 0..100; the
                // clamped percentages stay inside that range.
                progressBar1.Value = value;
            }
        }

        private delegate void IntDelegate(int value);
        private void SetTotalProgressBar(int value)
        { 

            if (this.progressBar2.InvokeRequired)
            {
                IntDelegate sint = new IntDelegate(SetTotalProgressBar);
                progressBar2.Invoke(sint, new object[] { value });
            }
            else
            {
                progressBar2.Value = value;
            }
        }

        delegate void progvarcall4(string var);
        private void SetLabelCurrSize(string value)
        {

            if (this.lblCurrSize.InvokeRequired)
            {
                StringDelegate sint = new StringDelegate(SetLabelCurrSize);
                lblCurrSize.Invoke(sint, new object[] { value });
            }
            else
            {
                lblCurrSize.Text = value;
            }
        }

        private delegate void StringDelegate(string value);

        private delegate void CloseDelegate();

        /// <summary>
        /// Close must run on the UI thread. Invoke blocks the worker until the form has closed, and
        /// the upload code returns right after this call.
        /// </summary>
        private void FormCloseDelegate()
        {
            if (this.InvokeRequired)
            {
                CloseDelegate cb = new CloseDelegate(FormCloseDelegate);
                this.Invoke(cb);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Disabled first so the tick acts only once; SendWait sends Enter to the active window,
        /// which is the completion message box.
        /// </summary>
        private void autoclose_Tick(object sender, EventArgs e)
        {
            autoclose.Enabled = false;
            System.Windows.Forms.SendKeys.SendWait("{ENTER}");
        }

        /// <summary>
        /// Reading Handle creates the window handle when none exists, which InvokeRequired and
        /// Invoke depend on.
        /// </summary>
        private void ForceToCreateHandle()
        {
            // 폼의 핸들을 만듬
            if (!this.IsHandleCreated)
            {
                IntPtr handle = this.Handle;
            }
        }

        private void ProgValueSetting3()
        {
            Close();
        }

        private void ProgValueSetting4(string var)
        {
            label4.Text = var;
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Starts the IExplore process with a fixed page address.
            System.Diagnostics.Process.Start("IExplore", "http://hosting-a.example/domain/mailgroup.html");
        }

        private void pictureBox2_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("IExplore", "http://hosting-b.example/svhosting/svh_index.html");
        }
        #endregion
    };
}
