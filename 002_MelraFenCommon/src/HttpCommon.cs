/*
 * Packages a request file for upload and unpacks the server's encrypted reply, calling CAHelper,
 * EncryptHelper, ZipHelper and RequestXmlWriter in a fixed order. Each packaging method zips XML
 * under BaseDirectory + DirName and encrypts the zip with a fresh symmetric key. It seals that key
 * in an envelope built from a certificate file and writes a .dat file headed by a padded id, a
 * version and the envelope. The .dat is read back as text and wrapped into UpLoadFiles.PostData.
 * GetReport walks the reverse path on a reply string, leaving the decrypted payload in
 * ResponseStr. The checked failures are reported through upload.Result and upload.Error, with an
 * early return.
 */
using MelraFen.Model;
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using System.IO;
using Newtonsoft.Json;
using System.Xml;
using Newtonsoft.Json.Linq;
using System.Reflection;

namespace MelraFen.Common
{
    /// <summary>
    /// Holds only static methods and no state, so each call works solely through the UpLoadFiles it
    /// is given and the files under BaseDirectory + DirName.
    /// </summary>
    public class HttpCommon
    {
        /// <summary>
        /// Starts the signing environment and then the envelope-decryption environment, both with
        /// "RSA". The first call's code is replaced by the second, so true means only that
        /// decEnvelopePlStart returned 0.
        /// </summary>
        public static bool StartCA()
        {
            int result = CAHelper.signPlStart("RSA");
            result = CAHelper.decEnvelopePlStart("RSA");//开签及加解密环境
            return result == 0 ? true : false;
        }

        public static void ClearCA()
        {
            // The return code of clearPIN is discarded, so this method reports nothing back to the
            // caller.
            int result = CAHelper.clearPIN();
        }

        /// <summary>
        /// 生成申报数据
        /// </summary>
        public static void SetReport(UpLoadFiles upload, XmlTreeNode xmlTreeNode)
        {
            //生成XML文件
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
            {
                // DirName is joined to BaseDirectory and to file names by plain concatenation, so
                // it must carry its own trailing separator. For example, "out\\" gives
                // BaseDirectory + "out\\a.xml".
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
            }
            string Name = upload.Filename;
            // Writes the tree as the XML file named by upload.Filename. The sibling names below
            // come from replacing ".xml" in that name, e.g. "a.xml" gives "a.zip", "a_dec.xml" and
            // "a.dat".
            RequestXmlWriter.CreateXMLCommon(xmlTreeNode, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + Name);
            //压缩文件
            ArrayList Files = new ArrayList();
            Files.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + Name);
            string _classFile = AppDomain.CurrentDomain.BaseDirectory + upload.DirName + Name.Replace(".xml", ".zip");
            string error = string.Empty;
            // Zips just the single XML file into the .zip named above. A failure here stops before
            // any key is requested.
            bool result = ZipHelper.ZipFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName, Files, _classFile, ref error);
            if (!result)
            {
                upload.Result = false;
                upload.Error = "文件压缩失败";
                return;
            }
            //需要的数据
            string consignorId=string.Empty;//发票人工号
            // A new symmetric key is taken for each report. The same key encrypts the zip below
            // and is sealed into the envelope, so both uses must come from this one call.
            string symEncryptKey=CAHelper.getKey();//对称密钥
            if (string.IsNullOrEmpty(symEncryptKey))
            {
                upload.Result = false;
                upload.Error = "获取key失败";
                return;
            }
            // The certificate file sits directly under BaseDirectory and is the one both the
            // envelope here and the signature check in GetReport rely on.
            string cert = EncryptHelper.GetCertFromCerFile(AppDomain.CurrentDomain.BaseDirectory + "\\tjsw_zsnew.cer");
            //判断有效性
            if (string.IsNullOrEmpty(cert))
            {
                upload.Result = false;
                upload.Error = "获取证书失败";
                return;
            }
            //公钥加密对称密钥 为信封
            string envelope = CAHelper.envelope(cert, symEncryptKey);
            if (string.IsNullOrEmpty(envelope))
            {
                upload.Result = false;
                upload.Error = "公钥加信封失败";
                return;
            }
            //需要的数据
            string head = upload.UserId.PadLeft(22,'0') + upload.Version + "||" + envelope + "||";//22位
            // Encoding.Default turns the header into bytes here, and the same encoding turns the
            // finished .dat back into text below.
            byte[] headDate = System.Text.Encoding.Default.GetBytes(head);
            string datFile=Name.Replace(".xml",".dat");
            //加密压缩文件
            byte[] classByte = CAHelper.dsekey_byte_ca(_classFile, symEncryptKey);
            //写入证书数据
            string tempFile = Name.Replace(".xml", "_dec.xml");
            // The encrypted zip bytes go into a temporary _dec.xml file because writeCertFile
            // takes a path. The file path it returns is then read back as bytes.
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + tempFile, System.IO.FileMode.Create))
            {
                fs.Write(classByte, 0, classByte.Length);
            }
            string decXMLFile = CAHelper.writeCertFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + tempFile);//公钥加密后的XML文件
            if (string.IsNullOrEmpty(decXMLFile))
            {
                upload.Result = false;
                upload.Error = "生成签名文件失败";
                return;
            }
            //证书byte数据
            byte[] decFileByte = EncryptHelper.GetCertFromCerFileToByte(decXMLFile);
            if (decFileByte == null)
            {
                upload.Result = false;
                upload.Error = "写入签名文件失败";
                return;
            }
            //还原证书后dat文件
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + datFile, System.IO.FileMode.Create))
            {
                // The .dat is assembled in this order: header, the bytes from writeCertFile's
                // output, a "||" marker, then the encrypted zip.
                fs.Write(headDate, 0, headDate.Length);
                fs.Write(decFileByte,0,decFileByte.Length);
                byte[] fileFlagCharByte = System.Text.Encoding.Default.GetBytes("||");
                fs.Write(fileFlagCharByte, 0, fileFlagCharByte.Length);
                fs.Write(classByte, 0, classByte.Length);
            }
            //读取dat文件
            string datString = string.Empty;
            // The whole .dat is read with a single Read call, with its length cast to int. It is
            // decoded with Encoding.Default into the string that CreateXML wraps.
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + datFile, System.IO.FileMode.Open))
            {
                int len = (int)fs.Length;
                byte[] b = new byte[len];
                int start = fs.Read(b, 0, b.Length);
                datString = System.Text.Encoding.Default.GetString(b);
            }
            // PostData is the body that HttpHelper's UpLoadFiles constructor sends to the server.
            upload.PostData = RequestXmlWriter.CreateXML(upload, datString);
            upload.Result = true;
        }

        /// <summary>
        /// 解析申报数据
        /// </summary>
        public static void GetReport(UpLoadFiles upload,string reStr)
        {
            try
            {
                string Path = AppDomain.CurrentDomain.BaseDirectory + upload.DirName;
                XmlDocument xdoc = new XmlDocument();
                // reStr must be well-formed XML. A parse error, like any later exception, lands in
                // the catch and becomes upload.Error.
                xdoc.LoadXml(reStr);
                //保存应答XML
                xdoc.Save(Path + upload.ResponseFilename);

                // Both returnCode and returnMessage must be present before either is read. Only
                // the first element of each name is used.
                if (xdoc.GetElementsByTagName("returnCode").Count == 0)
                {
                    upload.Result = false;
                    upload.Error = "报文解析失败，确实returnCode节点";
                    return;
                }
                if (xdoc.GetElementsByTagName("returnMessage").Count == 0)
                {
                    upload.Result = false;
                    upload.Error = "报文解析失败，确实returnMessage节点";
                    return;
                }
                string code = xdoc.GetElementsByTagName("returnCode")[0].InnerText;
                string message = xdoc.GetElementsByTagName("returnMessage")[0].InnerText;
                // Only the code "00" counts as success. Any other code ends here, with
                // returnMessage as the error text.
                if (code == "00")
                {
                    upload.Result = true;
                }
                else
                {
                    upload.Result = false;
                    upload.Error = message;
                    return;
                }

                // Reads the first content element; a missing one throws, and the catch records it.
                // The text is split on "||" and segments 1 to 3 are used. For example,
                // "h||K||S||D" gives K for the key, S and D for the signature check, and D as the
                // payload; segment 0 is not read. Fewer than four segments also throw.
                string upResult = xdoc.GetElementsByTagName("content")[0].InnerText;//返回数据
                string result = string.Empty;

                string[] strArrays = upResult.Split(new string[] { "||" }, StringSplitOptions.None);
                // Segment 1 is decrypted by decPlFile into the symmetric key for the payload. An
                // empty result stops the parse.
                string key = CAHelper.decPlFile(strArrays[1]);
                if (string.IsNullOrEmpty(key))
                {
                    upload.Result = false;
                    upload.Error = "对称密钥解密失败";
                    return;
                }
                string cert = EncryptHelper.GetCertFromCerFile(AppDomain.CurrentDomain.BaseDirectory + "\\tjsw_zsnew.cer");//根证书数据
                // verifyData receives segment 3, then segment 2, and the certificate read from the
                // same file used for outgoing envelopes. Any nonzero code rejects the reply before
                // anything is decrypted.
                int resultCode = CAHelper.verifyData("RSA", strArrays[3], strArrays[2], cert);
                if (resultCode != 0)
                {
                    upload.Result = false;
                    upload.Error = "验签失败";
                    return;
                }
                string dataFile = Path + upload.ResponseFilename.Replace(".xml", "_dc.txt");//解密用临时文件
                // Working files are named from ResponseFilename and deleted first, so output from
                // an earlier reply is not picked up. For example, "r.xml" gives "r_dc.txt",
                // "r_temp.txt", "r.zip" and the folder "r_zip\\".
                if (File.Exists(dataFile)) File.Delete(dataFile);
                //dat返回数据 写入临时文件
                byte[] bt = Convert.FromBase64String(strArrays[3]);
                // Segment 3 is Base64 text. Its decoded bytes go to the _dc.txt file that
                // fileSymDec reads next.
                using (FileStream fs = new FileStream(dataFile, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    fs.Write(bt, 0, bt.Length);
                    fs.Flush();
                }
                string encFileDec = Path + upload.ResponseFilename.Replace(".xml", "_temp.txt"); ;//解密后存放文件
                if (File.Exists(encFileDec)) File.Delete(encFileDec);
                // fileSymDec decrypts that file with the recovered key into _temp.txt. A nonzero
                // code stops the parse.
                resultCode = CAHelper.fileSymDec("RSA", dataFile, key, encFileDec);//解密文件
                if (resultCode != 0)
                {
                    upload.Result = false;
                    upload.Error = "文件解密失败";
                    return;
                }
                //读取解密后文件
                string encFileDecString = string.Empty;
                using (FileStream fs = new FileStream(encFileDec, System.IO.FileMode.Open))
                {
                    int len = (int)fs.Length;
                    byte[] b = new byte[len];
                    int start = fs.Read(b, 0, b.Length);
                    // The decrypted file is itself Base64 text, read as GBK. It decodes to the zip
                    // archive written next.
                    encFileDecString = System.Text.Encoding.GetEncoding("GBK").GetString(b);
                }

                byte[] bt2 = Convert.FromBase64String(encFileDecString);
                string encFileDecResult = Path + upload.ResponseFilename.Replace(".xml", ".zip"); ;//解密后存放文件
                if (File.Exists(encFileDecResult)) File.Delete(encFileDecResult);
                using (FileStream fs = new FileStream(encFileDecResult, System.IO.FileMode.Create, System.IO.FileAccess.Write))
                {
                    fs.Write(bt2, 0, bt2.Length);
                    fs.Flush();
                }
                string unmessge = string.Empty;
                List<string> XmlFileArray = new List<string>();
                string UnZipPath = Path + upload.ResponseFilename.Replace(".xml", "_zip\\");
                CommonFun.Delete(UnZipPath);
                ZipHelper.UnZipFile(encFileDecResult, UnZipPath, out unmessge, out XmlFileArray,null);
                // An empty file list counts as failure, with UnZipFile's message appended.
                if (XmlFileArray.Count == 0)
                {
                    upload.Result = false;
                    upload.Error = "文件解压缩失败:" + unmessge;
                    return;
                }
                string responseFileData;
                // Only the first extracted file is read. Its GBK text becomes ResponseStr.
                using (FileStream fs = new FileStream(UnZipPath + XmlFileArray[0], System.IO.FileMode.Open))
                {
                    int len = (int)fs.Length;
                    byte[] b = new byte[len];
                    int start = fs.Read(b, 0, b.Length);
                    responseFileData = System.Text.Encoding.GetEncoding("GBK").GetString(b);
                }
                upload.Result = true;
                upload.ResponseStr = responseFileData;
            }
            catch (Exception e)
            {
                // Every exception inside the parse ends here as the exception message, including a
                // missing content element, bad Base64 and file errors.
                upload.Result = false;
                upload.Error = e.Message;
            }
        }
        /// <summary>
        /// 未加密申报数据(导入模式)
        /// </summary>
        public static void SetReport(UpLoadFiles upload)
        {
            // In import mode the XML file named by upload.Filename must already exist in Path,
            // because this method zips it without writing it first.
            string Path = AppDomain.CurrentDomain.BaseDirectory + upload.DirName;
            if (!Directory.Exists(Path))
            {
                Directory.CreateDirectory(Path);
            }

            //需要的数据
            string consignorId = string.Empty;//发票人工号
            // Unlike the other SetReport, this one gets the key, certificate and envelope before
            // making the zip. A failure at these steps therefore returns before any .zip is
            // written.
            string symEncryptKey = CAHelper.getKey();//对称密钥
            if (string.IsNullOrEmpty(symEncryptKey))
            {
                upload.Result = false;
                upload.Error = "获取key失败";
                return;
            }
            string cert = EncryptHelper.GetCertFromCerFile(AppDomain.CurrentDomain.BaseDirectory + "\\tjsw_zsnew.cer");
            //判断有效性
            if (string.IsNullOrEmpty(cert))
            {
                upload.Result = false;
                upload.Error = "获取证书失败";
                return;
            }
            //公钥加密对称密钥 为信封
            string envelope = CAHelper.envelope(cert, symEncryptKey);
            if (string.IsNullOrEmpty(envelope))
            {
                upload.Result = false;
                upload.Error = "公钥加信封失败";
                return;
            }

            //需要的数据
            string head = upload.UserId.PadLeft(22, '0') + upload.Version + "||" + envelope + "||";//22位
            // The header layout matches the other SetReport: UserId padded with '0' to 22
            // characters, then Version, then the envelope between "||" markers.
            byte[] headDate = System.Text.Encoding.Default.GetBytes(head);

            //生成XML文件
            string Name = upload.Filename;
            string datFile = Name.Replace(".xml", ".dat");
            //压缩文件
            ArrayList Files = new ArrayList();
            Files.Add(Path + Name);
            string _classFile = Path + Name.Replace(".xml", ".zip");
            string error = string.Empty;
            bool result = ZipHelper.ZipFile(Path, Files, _classFile, ref error);
            if (!result)
            {
                upload.Result = false;
                upload.Error = "文件压缩失败";
                return;
            }

            //加密压缩文件
            byte[] classByte = CAHelper.dsekey_byte_ca(_classFile, symEncryptKey);
            //写入证书数据
            string tempFile = Name.Replace(".xml", "_dec.xml");
            using (FileStream fs = new FileStream(Path + tempFile, System.IO.FileMode.Create))
            {
                fs.Write(classByte, 0, classByte.Length);
            }
            string decXMLFile = CAHelper.writeCertFile(Path + tempFile);//公钥加密后的XML文件
            //证书byte数据
            byte[] decFileByte = EncryptHelper.GetCertFromCerFileToByte(decXMLFile);
            if (decFileByte == null)
            {
                upload.Result = false;
                upload.Error = "文件生成签名失败";
                return;
            }
            //还原证书后dat文件
            using (FileStream fs = new FileStream(Path + datFile, System.IO.FileMode.Create))
            {
                // The .dat holds the same four parts in the same order as in the other SetReport.
                fs.Write(headDate, 0, headDate.Length);
                fs.Write(decFileByte, 0, decFileByte.Length);
                byte[] fileFlagCharByte = System.Text.Encoding.Default.GetBytes("||");
                fs.Write(fileFlagCharByte, 0, fileFlagCharByte.Length);
                fs.Write(classByte, 0, classByte.Length);
            }
            //读取dat文件
            string datString = string.Empty;
            using (FileStream fs = new FileStream(Path + datFile, System.IO.FileMode.Open))
            {
                int len = (int)fs.Length;
                byte[] b = new byte[len];
                int start = fs.Read(b, 0, b.Length);
                datString = System.Text.Encoding.Default.GetString(b);
            }
            if (string.IsNullOrEmpty(datString))
            {
                upload.Result = false;
                upload.Error = "CA链接失败请重新登录";
            }
            upload.PostData = RequestXmlWriter.CreateXML(upload, datString);
            upload.Result = true;
        }

        public static UpLoadFiles GetFileEncryption(UpLoadFiles upload)
        {
            string[] sArray = Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.');

            string version = string.Format("{0:00}.{1:00}.{2:00}{3:00}",
                Convert.ToInt32(sArray[0]),
                Convert.ToInt32(sArray[1]),
                Convert.ToInt32(sArray[2]),
                Convert.ToInt32(sArray[3]));

            //需要的数据
            string symEncryptKey = CAHelper.getKey();//对称密钥
            if (string.IsNullOrEmpty(symEncryptKey))
            {
                upload.Result = false;
                upload.Error = "获取key失败";
                return upload;
            }
            string cert = EncryptHelper.GetCertFromCerFile(AppDomain.CurrentDomain.BaseDirectory + "\\tjsw_zsnew.cer");
            string envelope = CAHelper.envelope(cert, symEncryptKey);
            if (string.IsNullOrEmpty(envelope))
            {
                upload.Result = false;
                upload.Error = "公钥加信封失败";
                return upload;
            }
            // The 22-character padded id here is ControlFile.Nsrsbh, and the version is the one
            // derived from the assembly rather than upload.Version.
            string head = upload.ControlFile.Nsrsbh.PadLeft(22, '0') + version + "||" + envelope + "||";//22位

            string zipName = upload.Filename.Replace(".xml", ".zip"); ;//需要的数据
            //生成XML文件
            ArrayList Files = new ArrayList();

            // Each item's XML is passed to writeCertFile. item.CertFile is then set to the XML
            // name with ".xml" replaced by "_CERT.cert", e.g. "x.xml" gives "x_CERT.cert". Both
            // names are queued for the zip.
            foreach (UpLoadFileItem item in upload.ControlFile.FileItems)
            {
                //生成证书
                string xmlFileName = AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.XmlFile;
                string certFileName = CAHelper.writeCertFile(xmlFileName);
                item.CertFile = item.XmlFile.Replace(".xml", "_CERT.cert");
                Files.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.XmlFile);
                Files.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + item.CertFile);
            }

            // CreateControl runs after every item has its CertFile set. The zip list then expects
            // CONTROL.xml in the same folder.
            RequestXmlWriter.CreateControl(upload);

            Files.Add(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + "CONTROL.xml");

            //压缩文件
            string error = string.Empty;
            // All item XML and cert files plus CONTROL.xml go into one archive, named from
            // Filename with ".xml" replaced by ".zip".
            bool zipResult = ZipHelper.ZipFile(AppDomain.CurrentDomain.BaseDirectory+upload.DirName, Files, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + zipName, ref error);
            if (!zipResult)
            {
                upload.Result = false;
                upload.Error = "文件压缩失败";
                return upload;
            }
            string datName = zipName.Replace(".zip", ".dat");
            //加密压缩文件
            byte[] zipData = CAHelper.dsekey_byte_ca(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + zipName, symEncryptKey);

            //.dat文件
            byte[] headData = System.Text.Encoding.Default.GetBytes(head);
            //写入临时文件
            string tempName = upload.Filename.Replace(".xml", "_dec.xml");
            // The encrypted archive is also written to _dec.xml, which is the file passed to
            // writeCertFile.
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + tempName, System.IO.FileMode.Create))
            {
                fs.Write(zipData, 0, zipData.Length);
            }
            //生成证书
            string certFileName2 = CAHelper.writeCertFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + tempName);
            byte[] certData = EncryptHelper.GetCertFromCerFileToByte(certFileName2);

            //写入证书数据文件
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + datName, System.IO.FileMode.Create))
            {
                // This .dat is just the header followed directly by the encrypted archive, with no
                // certificate segment or "||" marker between them.
                fs.Write(headData, 0, headData.Length);
                fs.Write(zipData, 0, zipData.Length);
            }
            //读取dat文件
            string messageData;
            using (FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + datName, System.IO.FileMode.Open))
            {
                int len = (int)fs.Length;
                byte[] b = new byte[len];
                int start = fs.Read(b, 0, b.Length);
                messageData = System.Text.Encoding.Default.GetString(b);
            }

            if (string.IsNullOrEmpty(messageData))
            {
                upload.Result = false;
                upload.Error = "CA链接失败请重新登录";
            }

            upload.PostData = RequestXmlWriter.CreateXML(upload, messageData);
            // Filename is switched to the .dat name only after PostData is built. The caller
            // receives the same object it passed in.
            upload.Filename = datName;
            upload.Result = true;
            return upload;
        }
    }
}
