/*
 * Sends one POST to a server interface and hands the reply to callbacks, writing the body
 * asynchronously. A constructor stores the body (a string, or an UpLoadFiles' PostData) and the
 * interface name. GetFromServer resolves the name to a URL through CommonParam, opens the request
 * and starts BeginWrite. AsyncWriteCallback then fetches the response, parses it with
 * HttpCommon.GetReport into the stored upload, and calls each callback that is set. The request,
 * response and stream live in fields, so an instance serves one request at a time; Dispose closes
 * them and clears the JSON callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Net;
using System.Net.Security;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using MelraFen.Model;

namespace MelraFen.Common
{
    public class HttpHelper : IDisposable
    {
        #region 数据属性
        private string token;
        public string _token
        {
            get { return token; }
            set { token = value; }
        }

        /// <summary>
        /// Both are set on each GetFromServer call. CreateDT is a 14-digit timestamp using the
        /// 12-hour "hh" hour, so 3 pm and 3 am both give hour digits "03". CurID comes from
        /// CommonParam.TaxAgentID.
        /// </summary>
        private string CreateDT;
        private string CurID;
        private string interfaceName;
        /// <summary>
        /// This property is write-only. The name is resolved to a URL by CommonParam.GetInterface
        /// when the request starts.
        /// </summary>
        public string InterfaceName
        {
            set { this.interfaceName = value; }
        }
        private bool disposed = false;
        /// <summary>
        /// A write-only shortcut that replaces the body stored in hd.Data.
        /// </summary>
        public string RequestData
        {
            set { hd.Data = value; }
        }
        /// <summary>
        /// Kept in fields because AsyncWriteCallback, GetResponse and Dispose all work on the same
        /// request, response and request stream.
        /// </summary>
        private HttpWebRequest request = null;
        private HttpWebResponse response = null;
        public bool exceptional = false;
        private Stream newStream = null;

        public delegate void ReLogIn(Object obj);
        public ReLogIn GoLogIn = null;
        /// <summary>
        /// analysisInterfaceJson receives the reply text and the error text. The Plus variant also
        /// receives the constructor's param, and the upload variant receives the UpLoadFiles. Every
        /// one that is set is called on each outcome of GetFromServer(int), success or failure.
        /// </summary>
        public delegate void AnalysisInterfaceJson(string data,string err);
        public AnalysisInterfaceJson analysisInterfaceJson = null;
        public delegate void AnalysisInterfaceJsonPlus(string data, string err, object param);
        public AnalysisInterfaceJsonPlus analysisInterfaceJsonPlus = null;
        public delegate void AnalysisInterfaceUpload(UpLoadFiles upload);
        public AnalysisInterfaceUpload analysisInterfaceUpload = null;
        /// <summary>
        /// Holds the body and, after GetInterface, the resolved URL in InterfaceName.
        /// </summary>
        private HttpData hd = new HttpData();
        private object param = null;
        private UpLoadFiles _upload = null;
        private string sendid = "";
        #endregion

        #region 构造析构
        public HttpHelper()
        {
        }

        /// <summary>
        /// Every constructor except the empty one sets ServicePointManager's process-wide
        /// connection limit to 50. This affects service points created afterward anywhere in the
        /// process.
        /// </summary>
        public HttpHelper(string interfacename, string postdata)
        {
            ServicePointManager.DefaultConnectionLimit = 50;
            hd.Data = postdata;
            interfaceName = interfacename;
        }

        /// <summary>
        /// Used for uploads: the body is the PostData that HttpCommon prepared, and the same object
        /// later receives the parsed reply.
        /// </summary>
        public HttpHelper(string interfacename, UpLoadFiles upload)
        {
            ServicePointManager.DefaultConnectionLimit = 50;
            _upload = upload;
            hd.Data = upload.PostData;
            interfaceName = interfacename;
        }

        /// <summary>
        /// param is used only to pass back through analysisInterfaceJsonPlus.
        /// </summary>
        public HttpHelper(string interfacename, string postdata, object param)
        {
            ServicePointManager.DefaultConnectionLimit = 50;
            this.param = param;
            hd.Data = postdata;
            interfaceName = interfacename;
        }
        #endregion

        #region 服务器交互
        public bool GetInterface()
        {
            // Resolves the stored name to a URL and always returns true, so the check in
            // GetFromServer(int) never stops the call. An empty URL is handled there instead.
            hd.InterfaceName = CommonParam.GetInterface(this.interfaceName);
            return true;
        }

        public void GetFromServer()
        {
            // Needs the UpLoadFiles constructor, because _upload is read directly here. When
            // packaging failed (Result false), no request is made and no callback runs.
            if (_upload.Result == true)
            {
                GetFromServer(CommonParam.WebTimeOut);
            }
        }
        public void GetFromServer(int timeout)
        {

            if (!GetInterface()) return;

            CurID = CommonParam.TaxAgentID;
            CreateDT = DateTime.Now.ToString("yyyyMMddhhmmss");
            byte[] postDataBin = new byte[0];
            string url = hd.InterfaceName;
            // An unresolved interface name ends the call at once. The upload gets a network error,
            // and each callback gets empty strings.
            if (string.IsNullOrEmpty(hd.InterfaceName))
            {
                if (_upload != null)
                {
                    _upload.Result = false;
                    _upload.Error = "网络请求失败，请重试";
                }
                if (analysisInterfaceJson != null)
                {
                    analysisInterfaceJson(string.Empty, string.Empty);
                }
                if (analysisInterfaceJsonPlus != null)
                {
                    analysisInterfaceJsonPlus(string.Empty, string.Empty, param);
                }
                if (analysisInterfaceUpload != null)
                {
                    analysisInterfaceUpload(_upload);
                }
                return;
            }
   
            try
            {
                // The certificate callback set next is process-wide. It accepts a server
                // certificate only when SslPolicyErrors is None.
                request = (HttpWebRequest)WebRequest.Create(url);

                //SSL监听
                ServicePointManager.ServerCertificateValidationCallback = (param0, param1, param2, param3) => param3 == SslPolicyErrors.None;
                // When a proxy is configured, it is built as address:port with credentials from
                // CommonParam.
                if (CommonParam.IsProxy)
                {
                    WebProxy proxy = new WebProxy(CommonParam.ProxyAddress + ":" + CommonParam.ProxyPort);
                    proxy.Credentials = new NetworkCredential(CommonParam.ProxyName, CommonParam.ProxyPwd);
                    request.UseDefaultCredentials = true;
                    request.Proxy = proxy;
                }
                // timeout is in milliseconds. It bounds the wait for the request stream and
                // response, and each stream read or write.
                request.ReadWriteTimeout = timeout;
                request.Timeout = timeout;
                request.Method = "POST";
                // The body is encoded with Encoding.Default, the encoding HttpCommon used to
                // decode the .dat file.
                postDataBin = Encoding.Default.GetBytes(hd.Data);
                newStream = request.GetRequestStream();
                // Only the write starts here. The response is fetched in AsyncWriteCallback, so
                // the callbacks can run on a different thread from the caller.
                newStream.BeginWrite(postDataBin, 0, postDataBin.Length, new AsyncCallback(AsyncWriteCallback), null);
            }
            catch (Exception ex)
            {
                // Synchronous failures, such as a bad URL, the proxy or connecting, land here. The
                // stream is closed and the request aborted, the upload is marked failed, and each
                // callback gets the exception message before the log entry is written.
                if (newStream != null) newStream.Close();
                if (request != null) request.Abort();
                if (_upload != null)
                {
                    _upload.Result = false;
                    _upload.Error = "网络请求失败，请重试";
                }
                if (analysisInterfaceJson != null)
                {
                    analysisInterfaceJson("", ex.Message);
                }
                if (analysisInterfaceJsonPlus != null)
                {
                    analysisInterfaceJsonPlus("", ex.Message, param);
                }
                if (analysisInterfaceUpload != null)
                {
                    analysisInterfaceUpload(_upload);
                }
                CommonFun.Log("接口异常Request：" + this.interfaceName, ex.ToString());
            }
        }

        private void AsyncWriteCallback(IAsyncResult asyncResult)
        {
            string restr = string.Empty;
            string errstr = string.Empty;
            string reciStr = string.Empty;
            try
            {
                // GetResponse blocks the callback thread until a reply arrives or the timeout
                // passes. HttpWebRequest normally reports error statuses by throwing a
                // WebException, handled below.
                response = (HttpWebResponse)request.GetResponse();
                if (response != null)
                {
                    int statuscode = (int)response.StatusCode;
                    // A non-200 status that arrives without an exception leaves both texts empty
                    // for the callbacks.
                    if (statuscode != 200)
                    {

                    }
                    else
                    {
                        // On 200 the raw body is read as GBK and parsed into _upload. The
                        // callbacks still receive this raw body, while the decrypted payload goes
                        // to _upload.ResponseStr.
                        GetResponse(ref restr);
                        //解析返回
                        HttpCommon.GetReport(_upload, restr);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("接口异常Response：" + this.interfaceName, ex.ToString());
                // Any exception marks the upload failed. The branches below only choose the error
                // text.
                if (_upload != null) _upload.Result = false;
                if (ex is WebException)
                {
                    if ("操作超时".Equals(ex.Message))
                    {
                        errstr = "操作超时";
                        restr = string.Empty;
                    }
                    else
                    {
                        response = (HttpWebResponse)((WebException)ex).Response;
                        if (response != null)
                        {
                            switch ((int)response.StatusCode)
                            {
                                // A 404 gets a fixed message, and a 500 tries to read a JSON error
                                // body. Other statuses, and WebExceptions without a response, use
                                // the exception message.
                                case 404:
                                    errstr = "接口地址错误。";
                                    break;
                                case 500:
                                    GetResponse(ref restr);
                                    if (!string.IsNullOrEmpty(restr))
                                    {
                                        try
                                        {
                                        // The body is cut after its first '}' to drop trailing
                                        // text, so
                                        // {"time":"t","returnCode":"9","returnMessage":"m"}xx
                                        // keeps only the object. A nested object would be cut
                                        // inside. Any parse error or missing key falls back to the
                                        // exception message, and an empty 500 body leaves errstr
                                        // empty.
                                        if (restr.Length > restr.IndexOf("}") + 1)
                                            restr = restr.Remove(restr.IndexOf("}") + 1);
                                        JObject jsonObj = (JObject)JsonConvert.DeserializeObject(restr);
                                        StringBuilder sbErr = new StringBuilder();
                                        sbErr.Append("发生一般错误，");
                                        sbErr.Append("Time:" + jsonObj["time"].ToString()+" ");
                                        sbErr.Append("ID:" + jsonObj["returnCode"].ToString()+" ");
                                        sbErr.Append("Message:" + jsonObj["returnMessage"].ToString());
                                        errstr = sbErr.ToString();
                                        restr = string.Empty;
                                        }
                                        catch (Exception)
                                        {
                                            errstr = ex.Message;
                                            restr = string.Empty;
                                        }
                                    }
                                    break;
                                default:
                                    errstr = errstr = ex.Message;
                                    break;
                            }
                        }
                        else errstr = ex.Message;
                    }
                }
                else errstr = ex.Message;
                if (newStream != null) newStream.Close();
                if (request != null) request.Abort();
                if (_upload != null) _upload.Error = errstr;
            }
            finally
            {
                // The request is aborted on every path, success included, once the response has
                // been read or has failed.
                if (request != null) request.Abort();
            }
            if (analysisInterfaceJson != null)
            {
                analysisInterfaceJson(restr, errstr);
            }
            if (analysisInterfaceJsonPlus != null)
            {
                analysisInterfaceJsonPlus(restr, errstr, param);
            }
            if (analysisInterfaceUpload != null)
            {
                analysisInterfaceUpload(_upload);
            }
        }

         private void GetResponse(ref string restr)
         {
             byte[] bRes = null;
             MemoryStream ms = new MemoryStream();

             // Reads in 1024-byte chunks into a MemoryStream, so 2500 bytes arrive as 1024 + 1024
             // + 452. A read exception after the first chunk ends the loop and keeps what was
             // already read.
             using (Stream readStream = response.GetResponseStream())
             {
                 byte[] resBin = new byte[1024];
                 int Total = 0;
                 int len = readStream.Read(resBin, 0, resBin.Length);
                 while (len > 0)
                 {
                     ms.Write(resBin, 0, len);
                     Total += len;
                     try
                     {
                         len = readStream.Read(resBin, 0, resBin.Length);
                     }
                     catch (Exception)
                     {
                         len = 0;
                     }
                 }

                 // Total equals the bytes written, so the copy into bRes is exact before it is
                 // decoded as GBK.
                 bRes = new Byte[Total];
                 ms.Seek(0, SeekOrigin.Begin);
                 ms.Read(bRes, 0, Total);
                 ms.Close();
             }
             restr = Encoding.GetEncoding("GBK").GetString(bRes);
         }
        #endregion

        #region IDisposable 成员

        ~HttpHelper()
        {
            Dispose(false);
        }
        /// <summary>
        /// Suppresses finalization because the cleanup has already run.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Both the finalizer path (false) and Dispose (true) close the response, abort the request
        /// and clear the two JSON callbacks. The disposed flag makes later calls do nothing.
        /// </summary>
        protected void Dispose(bool disposing)
        {
            if (!this.disposed)
            {
                if (disposing)
                {
                }
                if (response != null) response.Close();
                if (request != null) request.Abort();
                if (analysisInterfaceJson != null) analysisInterfaceJson = null;
                if (analysisInterfaceJsonPlus != null) analysisInterfaceJsonPlus = null;
            }
            this.disposed = true;
        }
        #endregion
    }

    /// <summary>
    /// A plain holder: HttpHelper uses Data as the request body and InterfaceName as the resolved
    /// URL.
    /// </summary>
    public class HttpData
    {
        private string _InterfaceName;
        private string _InterfaceVersion;
        private string _Security;
        private string _Data;

        public string InterfaceName
        {
            get { return _InterfaceName; }
            set { _InterfaceName = value; }
        }
        public string InterfaceVersion
        {
            get { return _InterfaceVersion; }
            set { _InterfaceVersion = value; }
        }
        public string Security
        {
            get { return _Security; }
            set { _Security = value; }
        }
        public string Data
        {
            get { return _Data; }
            set { _Data = value; }
        }
    }
}
