/*
 * Provides the helpers an Outlook add-in relies on: a passphrase-based string encrypt/decrypt
 * pair, process-wide static session values, a MySQL connection factory, file uploads to one host
 * over FTP or HTTPS multipart, a delete request, MIME type lookup from the Windows registry, and a
 * WCF binding and endpoint built in code. EncryptString output is meant to be fed back to
 * DecryptString with the same passphrase. FtpClient keeps the host and credentials given to its
 * constructor for every later call. Each upload reads the local file in 2048-byte blocks, invokes
 * the caller's callback after every block, and reports failures as FtpException.
 */
using System;
using Outlook = Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using MySql.Data.MySqlClient;

namespace SoldaNia.lib
{
    /// <summary>
    /// Called by FtpClient after each block it sends, for the progress display.
    /// </summary>
    public delegate void FileTransferCallBack();

    /// <summary>
    /// Both methods derive the key the same way, so a string is only recovered with the exact
    /// passphrase used to encrypt it.
    /// </summary>
    class Authkey
    {
        /// <summary>
        /// Turns the message into UTF-8 bytes, encrypts them with TripleDES under a key hashed from
        /// the passphrase, and returns Base64. Example: "hello" is 5 bytes, PKCS7 pads it to one
        /// 8-byte block, and 8 bytes give 12 Base64 characters; an empty message still yields one
        /// full padding block, so 12 characters.
        /// </summary>
        public static string EncryptString(string Message, string Passphrase)
        {
            byte[] Results;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            // Step 1. We hash the passphrase using MD5\
            // We use the MD5 hash generator as the result is a 128 bit byte array\
            // which is a valid length for the TripleDES encoder we use below\

            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            // MD5 always returns 16 bytes, which TripleDES accepts as a two-part key, so any
            // passphrase length, including empty, gives a usable key.
            byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));

            // Step 2. Create a new TripleDESCryptoServiceProvider object\

            TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

            // Step 3. Setup the encoder\

            TDESAlgorithm.Key = TDESKey;
            // ECB takes no IV, which is why DecryptString needs nothing but the passphrase; mode
            // and padding here must stay identical to those in DecryptString.
            TDESAlgorithm.Mode = CipherMode.ECB;
            // PKCS7 always adds 1 to 8 bytes so the ciphertext is a whole number of 8-byte blocks.
            TDESAlgorithm.Padding = PaddingMode.PKCS7;

            // Step 4. Convert the input string to a byte[]\

            byte[] DataToEncrypt = UTF8.GetBytes(Message);

            // Step 5. Attempt to encrypt the string\

            try
            {
                ICryptoTransform Encryptor = TDESAlgorithm.CreateEncryptor();
                // TransformFinalBlock encrypts the whole array in one call and appends the
                // padding.
                Results = Encryptor.TransformFinalBlock(DataToEncrypt, 0, DataToEncrypt.Length);
            }
            finally
            {
                // Clear the TripleDes and Hashprovider services of any sensitive information
                TDESAlgorithm.Clear();
                // Runs whether or not the transform throws; an exception still reaches the caller
                // after the key material is cleared.
                HashProvider.Clear();
            }

            // Step 6. Return the encrypted string as a base64 encoded string\

            return Convert.ToBase64String(Results);
        }

        /// <summary>
        /// Reverses EncryptString: Base64 to bytes, TripleDES decryption, then UTF-8 to string.
        /// Input that is not valid Base64 throws FormatException. With a wrong passphrase the
        /// padding check usually fails with CryptographicException.
        /// </summary>
        public static string DecryptString(string Message, string Passphrase)
        {
            byte[] Results;
            System.Text.UTF8Encoding UTF8 = new System.Text.UTF8Encoding();

            // Step 1. We hash the passphrase using MD5\
            // We use the MD5 hash generator as the result is a 128 bit byte array\
            // which is a valid length for the TripleDES encoder we use below\

            MD5CryptoServiceProvider HashProvider = new MD5CryptoServiceProvider();
            // Must hash exactly as EncryptString does; any change here breaks every previously
            // encrypted value.
            byte[] TDESKey = HashProvider.ComputeHash(UTF8.GetBytes(Passphrase));

            // Step 2. Create a new TripleDESCryptoServiceProvider object\

            TripleDESCryptoServiceProvider TDESAlgorithm = new TripleDESCryptoServiceProvider();

            // Step 3. Setup the decoder\

            TDESAlgorithm.Key = TDESKey;
            TDESAlgorithm.Mode = CipherMode.ECB;
            // Must match EncryptString so the padding bytes are recognised and stripped.
            TDESAlgorithm.Padding = PaddingMode.PKCS7;

            // Step 4. Convert the input string to a byte[]\

            byte[] DataToDecrypt = Convert.FromBase64String(Message);

            // Step 5. Attempt to decrypt the string\

            try
            {
                ICryptoTransform Decryptor = TDESAlgorithm.CreateDecryptor();
                // The decoded byte count must be a multiple of 8, or the transform throws.
                Results = Decryptor.TransformFinalBlock(DataToDecrypt, 0, DataToDecrypt.Length);
            }
            finally
            {
                // Clear the TripleDes and Hashprovider services of any sensitive information
                TDESAlgorithm.Clear();
                HashProvider.Clear();
            }

            // Step 6. Return the decrypted string in UTF8 format

            return UTF8.GetString(Results);
        }
    }

    /// <summary>
    /// Holds session values as static fields shared by the whole process; nothing creates an
    /// instance, and every string starts empty except ftpserver.
    /// </summary>
    internal class DataController
    {
        public static Outlook.MailItem ipt;

        public static string userpw = string.Empty;
        public static string svc_key = string.Empty;
        public static string domain = string.Empty;
        public static string user = string.Empty;
        /// <summary>
        /// Stored as an int, so compare it with (int)ServerType.WCF or (int)ServerType.HTTP.
        /// </summary>
        public static int server_type = (int)ServerType.HTTP;
        public static string protocol = string.Empty;

        /// <summary>
        /// Default host name; unlike the other fields it has a value before anything is assigned.
        /// </summary>
        public static string ftpserver = "file.securefiles.example";
        public static string ftpserver_pw = string.Empty;

        public static string svcno = string.Empty;
        public static string cur_email = string.Empty;

        public static string spam_option_link = string.Empty;

        public static string zalvirenid = string.Empty;
        public static string addinsession = string.Empty;
        public static string authip = string.Empty;

        /// <summary>
        /// Values of server_type: how an uploaded file is registered.
        /// </summary>
        public enum ServerType { WCF, HTTP }
    }

    /// <summary>
    /// Property names must match the JSON keys for a name-based deserializer to fill them.
    /// </summary>
    public class JsonResponse //결과값 받기 위한 클래스
    {
        public string result { get; set; }
        public string item { get; set; }
    }

    class Dbconn  //DB연결용 Class
    {
        public static MySqlConnection getconn()
        {
            string host = SoldaNia.Properties.Settings.Default.DbHost;
            string database = "vsftp";
            string userName = SoldaNia.Properties.Settings.Default.DbUser;
            string password = SoldaNia.Properties.Settings.Default.DbPassword;
            return new MySqlConnection(string.Format("server={0}; userid={1}; password={2}; database={3}; allow user variables=true", host, userName, password, database));
        }
    }

    /// <summary>
    /// Uploads go to the host given to the constructor, either over FTP (UploadFile) or as an HTTPS
    /// multipart POST (UploadFileWeb). DeleteFile posts to the same host.
    /// </summary>
    class FtpClient   //파일 전송을 위한 Class
    {
        private string host = null;
        private string user = null;
        private string pass = null;
        private FtpWebRequest ftpRequest = null;
        private FtpWebResponse ftpResponse = null;
        private HttpWebRequest httpWebRequest = null;
        private HttpWebResponse httpWebResponse = null;
        private Stream httpStream = null;
        private Stream ftpStream = null;
        /// <summary>
        /// Block size for reads. Example: a 5000-byte file is sent as 2048, 2048 and 904 bytes, so
        /// the progress callback runs three times.
        /// </summary>
        private int bufferSize = 2048;

        /// <summary>
        /// Only stores the values; nothing connects until an upload or delete runs.
        /// </summary>
        public FtpClient(String hostAddress, String userName, String password)
        {
            host = hostAddress;
            user = userName;
            pass = password;
        }

        public void UploadFile(string remoteFileName, string localFileName, FileTransferCallBack FtpTransferCallback)
        {
            try
            {
                ftpRequest = (FtpWebRequest)FtpWebRequest.Create("ftp://" + host + "/" + remoteFileName);
                ftpRequest.Credentials = new NetworkCredential(user, pass);
                ftpRequest.UseBinary = true;
                ftpRequest.UsePassive = true;
                ftpRequest.Proxy = null;
                ftpRequest.KeepAlive = false;
                // 3,600,000 ms is one hour, so the timeout is 36,000,000 ms, or ten hours.
                ftpRequest.Timeout = 3600000 * 10;
                ftpRequest.Method = WebRequestMethods.Ftp.UploadFile;
                // Connecting and logging in happen here, so a bad host or credentials fail before
                // the local file is opened.
                ftpStream = ftpRequest.GetRequestStream();

                FileStream localFileStream = null;
                byte[] byteBuffer = new byte[bufferSize];
                try
                {
                    localFileStream = new FileStream(localFileName, FileMode.Open);
                    int bytesSent = localFileStream.Read(byteBuffer, 0, bufferSize);
                    // Read returns 0 only at end of file, so an empty file sends nothing and never
                    // calls the callback.
                    while (bytesSent != 0)
                    {
                        ftpStream.Write(byteBuffer, 0, bytesSent);
                        bytesSent = localFileStream.Read(byteBuffer, 0, bufferSize);

                        // The callback must be non-null; it runs once per block written, after the
                        // next read.
                        FtpTransferCallback();
                    }

                }
                catch (Exception ex)
                {
                    throw new FtpException("파일 업로드 중 오류가 발생하였습니다.", ex);
                }
                finally
                {
                    if (localFileStream != null) localFileStream.Close();
                    // Closing the request stream completes the upload; Abort then drops the
                    // connection because no response is read.
                    ftpStream.Close();
                    ftpRequest.Abort();
                    ftpRequest = null;
                }
            }
            catch (Exception ex)
            {
                throw new FtpException("파일 서버에 접근할 수 없거나 로그인 정보가 잘못되었습니다.", ex);
            }
        }

        /// <summary>
        /// Looks up HKEY_CLASSES_ROOT\&lt;extension&gt; and returns its "Content Type" value, or an
        /// empty string if the key or value is absent. The extension includes the dot and is
        /// lower-cased, for example "a.PDF" gives ".pdf".
        /// </summary>
        public string GetMimeType(string fileName)
        {
            //get the file extension
            string mimeType = string.Empty;
            string extension = Path.GetExtension(fileName).ToLower();

            //use the file extension to get the win registery key
            Microsoft.Win32.RegistryKey regKey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension);

            //if the mime information exist, fill the mime variable with it
            if ((regKey != null) && (regKey.GetValue("Content Type")) != null)
                mimeType = regKey.GetValue("Content Type").ToString();
            if (regKey != null) regKey.Close();

            return mimeType;
        }

        /// <summary>
        /// Streams a two-part multipart/form-data POST: the "fdata" text field, then the file as
        /// "uploadfile". The server must reply with an integer body, and only 1 counts as success.
        /// </summary>
        public void UploadFileWeb(string formData, string sourceFilePath, string sourceFileName, long fileSize, FileTransferCallBack FtpTransferCallback)
        {
            try
            {
                // The same boundary string must appear in the Content-Type header and in every
                // delimiter written below.
                string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                // The trailing "--" after the boundary marks the end of the multipart body.
                byte[] trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");
                byte[] writebuff = new byte[bufferSize];

                HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create("https://" + host + "/file/file_security_upload.php");
                httpWebRequest.ContentType = "multipart/form-data;boundary=" + boundary;
                // With buffering off and chunked encoding on, the body is sent as it is written,
                // so no Content-Length is needed and memory use stays at one 2048-byte buffer.
                httpWebRequest.AllowWriteStreamBuffering = false;
                httpWebRequest.KeepAlive = true;
                httpWebRequest.Timeout = 3600000 * 10;
                httpWebRequest.Method = "POST";
                httpWebRequest.SendChunked = true;

                string fdatainfo = "Content-Disposition: form-data; name=\"fdata\"\r\n\r\n" + formData + "\r\n";
                // ASCII encoding turns any non-ASCII character in formData into '?'.
                byte[] fdataB = System.Text.Encoding.ASCII.GetBytes(fdatainfo);

                string bindata = "Content-Disposition: form-data; name=\"uploadfile\"; filename=\"" + sourceFileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n";

                // The part header is UTF-8 so that a non-ASCII file name reaches the server
                // unchanged.
                byte[] bindataB = System.Text.Encoding.UTF8.GetBytes(bindata);

                using (Stream requestStream = httpWebRequest.GetRequestStream())
                {
                    requestStream.Write(boundarybytes, 0, boundarybytes.Length);
                    requestStream.Write(fdataB, 0, fdataB.Length);

                    requestStream.Write(boundarybytes, 0, boundarybytes.Length);
                    requestStream.Write(bindataB, 0, bindataB.Length);
                    using (FileStream fileInputStream = new FileStream(sourceFilePath, FileMode.Open, FileAccess.Read))
                    {
                        int bytesRead = 0;
                        try
                        {
                            while ((bytesRead = fileInputStream.Read(writebuff, 0, bufferSize)) != 0)
                            {
                                requestStream.Write(writebuff, 0, bytesRead);
                                FtpTransferCallback();
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new FtpException("파일 업로드 중 오류가 발생하였습니다.", ex);
                        }
                        finally
                        {
                            fileInputStream.Close();
                        }
                    }
                    // The trailer must be the last bytes written; leaving the using block closes
                    // the chunked body.
                    requestStream.Write(trailer, 0, trailer.Length);
                }

                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                using (Stream httpStream = httpWebResponse.GetResponseStream())
                using (StreamReader httpStreamReader = new StreamReader(httpStream))
                {
                    // A body that is not an integer makes int.Parse throw FormatException, which
                    // the outer catch wraps.
                    int result = int.Parse(httpStreamReader.ReadToEnd());
                    if (result != 1)
                    {
                        // This exception is also caught below and wrapped, so callers find it as
                        // the InnerException.
                        throw new FtpException("파일 서버에 접근할 수 없거나 로그인 정보가 잘못되었습니다.", null);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new FtpException("파일 서버에 접근할 수 없거나 로그인 정보가 잘못되었습니다.", ex);
            }
        }

        /// <summary>
        /// Sends a multipart POST with only the "fdata" field to the delete endpoint. The reply is
        /// parsed but not used, and any exception is swallowed, so the method returns normally
        /// whether or not the delete happened.
        /// </summary>
        public void DeleteFile(string formData)
        {
            try
            {
                string boundary = "---------------------------" + DateTime.Now.Ticks.ToString("x");
                byte[] boundarybytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "\r\n");
                byte[] trailer = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--");
                byte[] writebuff = new byte[bufferSize];

                HttpWebRequest httpWebRequest = (HttpWebRequest)HttpWebRequest.Create("https://" + host + "/file/file_security_delete.php");
                httpWebRequest.ContentType = "multipart/form-data;boundary=" + boundary;
                httpWebRequest.AllowWriteStreamBuffering = false;
                httpWebRequest.KeepAlive = true;
                httpWebRequest.Timeout = 3600000 * 10;
                httpWebRequest.Method = "POST";
                httpWebRequest.SendChunked = true;

                string fdatainfo = "Content-Disposition: form-data; name=\"fdata\"\r\n\r\n" + formData + "\r\n";
                byte[] fdataB = System.Text.Encoding.ASCII.GetBytes(fdatainfo);

                using (Stream requestStream = httpWebRequest.GetRequestStream())
                {
                    requestStream.Write(boundarybytes, 0, boundarybytes.Length);
                    requestStream.Write(fdataB, 0, fdataB.Length);
                    requestStream.Write(trailer, 0, trailer.Length);
                }

                using (HttpWebResponse httpWebResponse = (HttpWebResponse)httpWebRequest.GetResponse())
                using (Stream httpStream = httpWebResponse.GetResponseStream())
                using (StreamReader httpStreamReader = new StreamReader(httpStream))
                {
                    int.Parse(httpStreamReader.ReadToEnd());
                }
            }
            catch (Exception)
            {
            }
        }
    }

    public class FtpException : Exception
    {
        /// <summary>
        /// Protected, so only derived classes can create one without a message and cause.
        /// </summary>
        protected FtpException()
            : base() { }

        public FtpException(string message, Exception innerException)
            : base(message, innerException) { }
    }

    class Mimeinfo    //Mimetype 확인용
    {
        /// <summary>
        /// Returns the registry "Content Type" for the file's extension and falls back to
        /// application/octet-stream. ".msi" in any case, for example "Setup.MSI", returns
        /// octet-stream without reading the registry.
        /// </summary>
        public static string GetMimeType(FileInfo info)
        {
            if (info.Extension.ToLower() == ".msi")
            {
                return "application/octet-stream";
            }
            RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(info.Extension.ToLower());

            if (registryKey == null)
            {
                return "application/octet-stream";
            }

            object objValue = registryKey.GetValue("Content Type");
            // The key is closed as soon as the value is read, so the later returns don't need to
            // close it.
            registryKey.Close();

            if (objValue == null)
            {
                return "application/octet-stream";
            }

            return objValue.ToString();
        }
    }

    /// <summary>
    /// Builds the WCF binding in code instead of from a config file. The binding and endpoint
    /// together match the (Binding, EndpointAddress) constructor of the generated clients.
    /// </summary>
    class ProxyHelper
    {
        internal static System.ServiceModel.Channels.Binding GetBinding()
        {
            System.ServiceModel.BasicHttpBinding binding = new System.ServiceModel.BasicHttpBinding();
            // Three minutes is used for every open, close, send and receive timeout.
            TimeSpan ts = new TimeSpan(0, 3, 0);

            binding.Name = "BasicHttpBinding_IAddinWcf";
            binding.CloseTimeout = ts;
            binding.OpenTimeout = ts;
            binding.ReceiveTimeout = ts;
            binding.SendTimeout = ts;
            binding.AllowCookies = false;
            binding.BypassProxyOnLocal = false;
            binding.HostNameComparisonMode = System.ServiceModel.HostNameComparisonMode.StrongWildcard;
            // In Buffered transfer mode, MaxBufferSize must equal MaxReceivedMessageSize, so a
            // reply over 65,536 bytes is rejected.
            binding.MaxBufferSize = 65536;
            binding.MaxBufferPoolSize = 524288;
            binding.MaxReceivedMessageSize = 65536;
            binding.MessageEncoding = System.ServiceModel.WSMessageEncoding.Text;
            binding.TextEncoding = System.Text.Encoding.UTF8;
            binding.TransferMode = System.ServiceModel.TransferMode.Buffered;
            binding.UseDefaultWebProxy = true;
            binding.ReaderQuotas = new System.Xml.XmlDictionaryReaderQuotas();
            binding.ReaderQuotas.MaxDepth = 32;
            // A single string in a reply longer than 8,192 characters exceeds this quota and fails
            // to deserialize.
            binding.ReaderQuotas.MaxStringContentLength = 8192;
            binding.ReaderQuotas.MaxArrayLength = 16384;
            binding.ReaderQuotas.MaxBytesPerRead = 4096;
            binding.ReaderQuotas.MaxNameTableCharCount = 16384;
            // Transport mode requires an https endpoint address. The Message settings below take
            // effect only in message-based security modes.
            binding.Security.Mode = System.ServiceModel.BasicHttpSecurityMode.Transport;
            binding.Security.Transport.ClientCredentialType = System.ServiceModel.HttpClientCredentialType.None;
            binding.Security.Transport.ProxyCredentialType = System.ServiceModel.HttpProxyCredentialType.None;
            binding.Security.Transport.Realm = string.Empty;
            binding.Security.Message.ClientCredentialType = System.ServiceModel.BasicHttpMessageCredentialType.UserName;
            binding.Security.Message.AlgorithmSuite = System.ServiceModel.Security.SecurityAlgorithmSuite.Default;

            return binding;
        }

        internal static System.ServiceModel.EndpointAddress GetEndpoint()
        {
            // Reads the URL from application settings on every call, so a changed setting applies
            // to the next client created.
            return new System.ServiceModel.EndpointAddress(SoldaNia.Properties.Settings.Default.ZalvirenWcfURL);
        }
    }
}
