/*
 * Drives the client's request path end to end against a one-shot HTTP listener on the loopback
 * address. Send packages a request the way the pages do and posts it through HttpHelper. Serve
 * opens the listener and hands the raw post to an answer function, and Reply unpacks the request
 * and builds a signed, enveloped reply. Reply keeps the unpacked request XML in received so checks
 * can see what was actually sent, and QueryCancelMoneyTests reuses all of these through an
 * instance. The constructor writes the static CommonParam and Serve rewrites its InterfaceAddress,
 * so the tests sharing that state sit in one xUnit collection, which keeps them from running in
 * parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;
using MelraFen.Common;
using MelraFen.Model;
using Xunit;

namespace MelraFen.Tests
{
    /// <summary>
    /// 与税务服务器的往来：请求经 UKey（替身）打包后由 HttpHelper 发到 127.0.0.1 上的服务器，
    /// 服务器按税务端的做法拆包并回一个打包的应答；以及身份证阅读器（替身）读号码。
    /// </summary>
    [Collection("db4o files")]
    public class ExchangeTests
    {
        /// <summary>
        /// Both the unzipped request and every reply body go through this encoding, so Chinese text
        /// in the XML and error messages survives the round trip.
        /// </summary>
        static readonly Encoding GBK = Encoding.GetEncoding("GBK");
        /// <summary>
        /// Read once; Reply uses it to recognise and open the request's envelope, and it signs
        /// every reply except the one meant to fail verification.
        /// </summary>
        internal static readonly string ServerCert = EncryptHelper.GetCertFromCerFile(AppDomain.CurrentDomain.BaseDirectory + "\\tjsw_zsnew.cer");

        /// <summary>服务器拆出的请求 XML</summary>
        internal string received;

        /// <summary>
        /// xUnit makes a new instance for each test, so this runs before every test and resets the
        /// shared CommonParam values that packaging and HttpHelper read.
        /// </summary>
        public ExchangeTests()
        {
            // 同 App.GetParam：启动时从 key 取证书，超时 60 秒
            CommonParam.CAParam.PubCert = CAHelper.GetPubCert();
            CommonParam.CAParam.Cert = CAHelper.GetCert();
            CommonParam.WebTimeOut = 60000;
            CommonParam.UserInfo.ID = CAHelper.getUserID();
            CommonParam.UserInfo.SBJBJG_DM = CAHelper.getSBJBJGDM();
        }

        [Fact]
        public void LoginRequestReachesServerAndReplyComesBack()
        {
            // 同 LoginWindow：岗位账号送 ZH_ID、ZH_JG、VERSION，登录前开 CA
            UpLoadFiles upload = UpLoadFactory.CreateLoginModel();
            // 同 LoginWindow：版本号取自程序集 MelraFen.exe
            string[] mas = typeof(HTMultSheet).Assembly.GetName().Version.ToString().Split('.');
            upload.Version = string.Format("{0:00}.{1:00}.{2:00}{3:00}", Convert.ToInt32(mas[0]), Convert.ToInt32(mas[1]), Convert.ToInt32(mas[2]), Convert.ToInt32(mas[3]));
            Assert.Equal("01.00.0217", upload.Version);
            XmlTreeNode xn = new XmlTreeNode("ROOT");
            xn.ChildrenNode.Add(new XmlTreeNode("ZH_ID", CommonParam.UserInfo.ID));
            xn.ChildrenNode.Add(new XmlTreeNode("ZH_JG", CommonParam.UserInfo.SBJBJG_DM));
            xn.ChildrenNode.Add(new XmlTreeNode("VERSION", "1.0.2.17"));
            // The reply echoes ZH_ID and ZH_JG from the unpacked request, so the USER_NAME and
            // SBJBJG_DM checks prove the key's values went out and the reply was opened and
            // verified.
            Serve(post => Reply(post, req => "<ROOT><RESULT>true</RESULT><USER_NAME>" + Node(req, "ZH_ID") + "</USER_NAME><SBJBJG_DM>" + Node(req, "ZH_JG") + "</SBJBJG_DM><FWQSJ>20240501093000</FWQSJ></ROOT>", ServerCert));

            Send("用户登录接口", upload, xn);

            Assert.True(upload.Result, upload.Error);
            // received is the request as the server unzipped it, so this proves VERSION survived
            // packing, encryption and transfer.
            Assert.Equal("1.0.2.17", Node(received, "VERSION"));
            Assert.Equal("12030000002", Node(upload.ResponseStr, "USER_NAME"));
            Assert.Equal("12120100000", Node(upload.ResponseStr, "SBJBJG_DM"));
            Assert.Equal("20240501093000", Node(upload.ResponseStr, "FWQSJ"));
        }

        [Fact]
        public void DeclarationReplyIsReadIntoItsRows()
        {
            // 同 DeclareInfoWindow 申报存库：NSRSBH、LS_XLH，应答的 SBB 行读成表
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            upload.Nsrsbh = "91120101MA05T2XX1K";
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", upload.Nsrsbh));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("LS_XLH", "202405010001"));
            Serve(post => Reply(post, req => "<ROOT><SBB><NSRSBH>" + Node(req, "NSRSBH") + "</NSRSBH><SBJG>00</SBJG><SSSQ_Q>20240101</SSSQ_Q><SSSQ_Z>20241231</SSSQ_Z><SFSKBZ>Y</SFSKBZ></SBB></ROOT>", ServerCert));

            Send("申报存库", upload, xmlTreeNode);

            Assert.True(upload.Result, upload.Error);
            Assert.Equal("202405010001", Node(received, "LS_XLH"));
            // Each SBB element becomes one DataTable row, with its child elements as columns read
            // by name.
            System.Data.DataTable dt = CommonFun.GetDTFromXml(upload.ResponseStr, "SBB");
            Assert.Equal("91120101MA05T2XX1K", dt.Rows[0]["NSRSBH"]);
            Assert.Equal("00", dt.Rows[0]["SBJG"]);
        }

        [Fact]
        public void ServerErrorGivesTheJsonErrorText()
        {
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            // A 500 answer never reaches Reply; the expected Error is built from the JSON fields
            // time, returnCode and returnMessage in that order.
            Serve(post => Tuple.Create(500, "{\"time\":\"2024-05-01 09:30:00\",\"returnCode\":\"E99\",\"returnMessage\":\"服务内部错误\"}"));

            Send("申报存库", upload, new XmlTreeNode("ROOT"));

            Assert.False(upload.Result);
            Assert.Equal("发生一般错误，Time:2024-05-01 09:30:00 ID:E99 Message:服务内部错误", upload.Error);
        }

        [Fact]
        public void ServerErrorThatIsNotJsonStillGivesAnError()
        {
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            Serve(post => Tuple.Create(500, "服务内部错误"));
            string err = null;

            // The callback replaces analysisInterfaceJson before GetFromServer runs, so err holds
            // the text the client reports for a non-JSON body; it must mention 500 and match
            // upload.Error.
            Send("申报存库", upload, new XmlTreeNode("ROOT"), http => http.analysisInterfaceJson = (data, e) => err = e);

            Assert.False(upload.Result);
            Assert.Contains("500", err);
            Assert.Equal(err, upload.Error);
        }

        [Fact]
        public void AddressThatIsEmptyAnswersOnceWithAFailure()
        {
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            // Config.ini 没有 HttpServer：接口地址为空
            CommonParam.InterfaceAddress = "";
            int calls = 0;

            Send("申报存库", upload, new XmlTreeNode("ROOT"), http => http.analysisInterfaceUpload = u => calls++);

            Assert.Equal(1, calls);
            Assert.False(upload.Result);
            Assert.Equal("网络请求失败，请重试", upload.Error);
        }

        [Fact]
        public void ReplyNotSignedByTheServerIsRefused()
        {
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            // 应答不是用服务器证书签的
            Serve(post => Reply(post, req => "<ROOT><SBB><SBJG>00</SBJG></SBB></ROOT>", Node(post, "SignPublicKey")));

            Send("申报存库", upload, new XmlTreeNode("ROOT"));

            Assert.False(upload.Result);
            Assert.Equal("验签失败", upload.Error);
            Assert.Null(upload.ResponseStr);
        }

        [Fact]
        public void KeyGivesEachRegistrationNumberFromItsOwnField()
        {
            // ukey.txt：gsdjxh=12120100000，dsdjxh=12030000002
            Assert.Equal("12120100000", CAHelper.getSBJBJGDM().Trim());
            Assert.Equal("12030000002", CAHelper.GetDSDJXH().Trim());
        }

        [Fact]
        public void CardReaderGivesTheIdNumber()
        {
            string card = null, error = null;
            Assert.True(IDR210Helper.Read2(ref card, ref error));
            // The expected number is the text after the five-character code= prefix on the first
            // matching line of card.txt in the output folder.
            Assert.Equal(File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "card.txt")).First(l => l.StartsWith("code=")).Substring(5), card);
        }

        /// <summary>
        /// 页面的做法：开 CA，打包，挂上回调（callbacks 给出时），发送
        /// </summary>
        internal static void Send(string label, UpLoadFiles upload, XmlTreeNode tree, Action<HttpHelper> callbacks = null)
        {
            // StartCA runs before SetReport, as on the pages; asserting Result right after
            // packaging makes a packing failure show as such rather than as a failed send.
            HttpCommon.StartCA();
            HttpCommon.SetReport(upload, tree);
            Assert.True(upload.Result, upload.Error);
            using (HttpHelper http = new HttpHelper(label, upload))
            {
                // Callbacks replace HttpHelper's handlers before GetFromServer, so they see this
                // one exchange; the using block disposes the helper afterwards.
                if (callbacks != null) callbacks(http);
                http.GetFromServer();
            }
        }

        /// <summary>
        /// 在 127.0.0.1 上开一个答一次的服务器，answer 由请求报文给出状态码和应答
        /// </summary>
        internal void Serve(Func<string, Tuple<int, string>> answer)
        {
            // Binding port 0 lets the OS pick a free port; the TcpListener is stopped at once so
            // HttpListener can take that port under the prefix written into
            // CommonParam.InterfaceAddress, where HttpHelper posts.
            TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            CommonParam.InterfaceAddress = "http://127.0.0.1:" + ((IPEndPoint)tcp.LocalEndpoint).Port + "/";
            tcp.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(CommonParam.InterfaceAddress);
            listener.Start();
            // BeginGetContext is called once, so each Serve answers exactly one request.
            listener.BeginGetContext(ar =>
            {
                HttpListenerContext ctx = listener.EndGetContext(ar);
                Tuple<int, string> a;
                try
                {
                    a = answer(new StreamReader(ctx.Request.InputStream, Encoding.Default).ReadToEnd());
                }
                catch (Exception ex)
                {
                    // Assert failures inside Reply are exceptions too; answering 400 with the
                    // message lets the client see the failure instead of leaving the request
                    // unanswered.
                    a = Tuple.Create(400, ex.Message);
                }
                // ContentLength64 is the GBK byte count, not the character count, so the client
                // reads the whole body.
                byte[] body = GBK.GetBytes(a.Item2);
                ctx.Response.StatusCode = a.Item1;
                ctx.Response.ContentLength64 = body.Length;
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
                // 稍后再关：立即关闭会截断 Mono 尚未发完的应答
                System.Threading.Tasks.Task.Delay(1000).ContinueWith(t => listener.Close());
            }, null);
        }

        /// <summary>
        /// 服务器拆请求（信封用服务器证书拆出对称密钥，用请求带的签名证书验签，解密、解压），
        /// 再把由请求得出的应答 XML 压缩、加密，信封给请求带的加密证书，用 signCert 签名
        /// </summary>
        internal Tuple<int, string> Reply(string post, Func<string, string> answer, string signCert)
        {
            // content holds four fields split by ||; index 1 is the envelope, 2 the signature, 3
            // the encrypted data, and index 0 is not read.
            string[] parts = Node(post, "content").Split(new[] { "||" }, StringSplitOptions.None);
            byte[] env = Convert.FromBase64String(parts[1]);
            // The first 8 envelope bytes must be the hash of ServerCert, which addresses the
            // envelope to it; the remaining bytes are the key XORed with that certificate text.
            Assert.Equal(Fnv(ServerCert), env.Take(8));
            // The signature is the base64 hash of the SignPublicKey text followed by the encrypted
            // data string, so a change to either fails here.
            Assert.Equal(parts[2], Convert.ToBase64String(Fnv(Node(post, "SignPublicKey") + parts[3])));
            // Unwrapping reverses the packing: XOR with the certificate yields the key's base64
            // text, and XOR of the decoded data with that key yields the zip's base64 text.
            byte[] key = Convert.FromBase64String(Encoding.ASCII.GetString(Xor(env.Skip(8).ToArray(), ServerCert)));
            byte[] zip = Convert.FromBase64String(Encoding.ASCII.GetString(Xor(Convert.FromBase64String(parts[3]), key)));
            using (ZipInputStream zin = new ZipInputStream(new MemoryStream(zip)))
            using (MemoryStream ms = new MemoryStream())
            {
                // Only the first zip entry is read and decoded as GBK.
                zin.GetNextEntry();
                zin.CopyTo(ms);
                received = GBK.GetString(ms.ToArray());
            }

            MemoryStream outZip = new MemoryStream();
            using (ZipOutputStream zout = new ZipOutputStream(outZip))
            {
                // The answer function receives the decrypted request, which is how replies echo
                // request values.
                byte[] b = GBK.GetBytes(answer(received));
                zout.PutNextEntry(new ZipEntry("reply.xml"));
                zout.Write(b, 0, b.Length);
            }
            // A fresh 16-byte key per reply, carried only inside the envelope.
            key = Guid.NewGuid().ToByteArray();
            // outZip is read after the ZipOutputStream is disposed, so the archive is complete;
            // ToArray still works on a closed MemoryStream.
            string data = Convert.ToBase64String(Xor(Encoding.ASCII.GetBytes(Convert.ToBase64String(outZip.ToArray())), key));
            string jmCert = Node(post, "CertPublicKey");
            // Same layout as the request's envelope: 8-byte hash of the recipient's CertPublicKey,
            // then the key's base64 text XORed with that certificate text.
            string envelope = Convert.ToBase64String(Fnv(jmCert).Concat(Xor(Encoding.ASCII.GetBytes(Convert.ToBase64String(key)), jmCert)).ToArray());
            // The signature hashes signCert followed by the data string; any signCert other than
            // ServerCert gives a reply the client refuses.
            string content = "SERVER||" + envelope + "||" + Convert.ToBase64String(Fnv(signCert + data)) + "||" + data;
            return Tuple.Create(200, "<tiripPackage><returnState><returnCode>00</returnCode><returnMessage>成功</returnMessage></returnState><content>" + content + "</content></tiripPackage>");
        }

        internal static string Node(string xml, string name)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            // Takes the first element with that tag anywhere in the document; a missing element
            // makes this throw, which inside Serve becomes a 400.
            return doc.GetElementsByTagName(name)[0].InnerText;
        }

        static byte[] Fnv(string text)
        {
            // 64-bit FNV-1a: each byte is XORed into the hash, which is then multiplied by the FNV
            // prime with ulong wraparound; non-ASCII characters hash as question marks.
            ulong h = 14695981039346656037;
            foreach (byte b in Encoding.ASCII.GetBytes(text))
            {
                h = (h ^ b) * 1099511628211;
            }
            return BitConverter.GetBytes(h);
        }

        static byte[] Xor(byte[] data, object key)
        {
            // A string key is used as its ASCII bytes and the key repeats, so data byte i uses key
            // byte i modulo key length: with a 16-byte key, byte 20 uses key byte 4. Applying the
            // same key twice restores the data.
            byte[] k = key as byte[] ?? Encoding.ASCII.GetBytes((string)key);
            return data.Select((b, i) => (byte)(b ^ k[i % k.Length])).ToArray();
        }
    }
}
