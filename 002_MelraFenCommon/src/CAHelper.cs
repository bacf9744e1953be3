/*
 * Wraps a native library of USB-key (UKey) certificate functions and builds string- and
 * file-returning helpers on top of it. Most helpers pre-fill a StringBuilder to a fixed size, pass
 * it as the native output buffer, and return its contents when the native call returns 0,
 * otherwise an empty string. HaveKey calls initUsbkey and reports whether a key answered.
 * writeCertFile derives an output name and hands off to the managed signPlFile overload, which
 * writes the native signature to disk. dsekey_byte_ca chains Base64 and symmetric-encryption calls
 * through temporary files, and every native call made here that takes a certificate type passes
 * CERTTYPE.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace MelraFen.Common
{
    /// <summary>
    /// All members are static; each extern binds by name to an export of cfcadll.dll, which is
    /// loaded on the first such call and must be found on the process's DLL search path then.
    /// </summary>
    public class CAHelper
    {
        /// <summary>
        /// Passed as the certificate-type argument by every helper in this class that calls a
        /// native function taking one.
        /// </summary>
        public const string CERTTYPE = "RSA";

        [DllImport("cfcadll.dll")]
        public static extern int Base64EncodeFile(string srcFileName, string outFileName);

        [DllImport("cfcadll.dll")]
        public static extern int initUsbkey(string inCertType);

        [DllImport("cfcadll.dll")]
        public static extern int getCert(string inCertType, StringBuilder outCert);

        [DllImport("cfcadll.dll")]
        public static extern int getJmCert(string inCertType, StringBuilder outCert);

        [DllImport("cfcadll.dll")]
        public static extern int getGsDjxh(string inCertType, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int getDsDjxh(string inCertType, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int getDzdah(string inCertType, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int genSymKey(string inCertType, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int fileSymEnc(string inCertType, string srcFile, string symKeyBase64, string outFile);

        [DllImport("cfcadll.dll")]
        public static extern int fileSymDec(string inCertType, string srcFile, string symKeyBase64, string outFile);

        [DllImport("cfcadll.dll")]
        public static extern int signData(string inCertType, string srcData, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int signFile(string inCertType, string srcFile, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int verifyData(string inCertType, string srcData, string signatureBase64, string signCert);

        [DllImport("cfcadll.dll")]
        public static extern int verifyFile(string inCertType, string srcFile, string signatureBase64, string signCert);

        [DllImport("cfcadll.dll")]
        public static extern int encEnvelope(string inCertType, string srcData, string jmCert, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int decEnvelope(string inCertType, string srcData, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int getSubjectCN(string inCertType, StringBuilder outData);

        /// <summary>
        /// Of this group only signPlStart and decEnvelopePlStart take a certificate type;
        /// signPlData and signPlFile do not.
        /// </summary>
        [DllImport("cfcadll.dll")]
        public static extern int signPlStart(string inCertType);


        [DllImport("cfcadll.dll")]
        public static extern int signPlData(string srcData, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int signPlFile(string srcFile, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int decEnvelopePlStart(string inCertType);

        [DllImport("cfcadll.dll")]
        public static extern int decEnvelopePl(string inCertType, string srcFile, StringBuilder outData);

        [DllImport("cfcadll.dll")]
        public static extern int clearPIN();

        /// <summary>
        /// 获取UKEY主题信息
        /// </summary>
        /// <returns></returns>
        public static string getSubjectCN()
        {
            string str = "";
            StringBuilder CN_data = new StringBuilder(50);
            // The native side writes into this buffer, so it is pre-filled to 50 characters to
            // give it capacity; a value longer than that would not fit. The capacity is given up
            // front so the buffer is one piece (Mono loses all but the last piece on the way back).
            for (int i = 0; i < 50; i++)
            {
                CN_data.Append(" ");
            }
            // Resolves to the extern getSubjectCN(string, StringBuilder), not to this
            // parameterless overload, because of the two arguments.
            int res = getSubjectCN(CERTTYPE, CN_data);
            if (res == 0)
                str = CN_data.ToString();
            return str;
        }

        /// <summary>
        /// 获取统一社会信用代码
        /// </summary>
        /// <returns></returns>
        public static string getSBJBJGDM()
        {
            string str = "";
            StringBuilder CN_data = new StringBuilder(50);
            for (int i = 0; i < 50; i++)
            {
                CN_data.Append(" ");
            }
            // The value comes from the native getGsDjxh call and is bounded by the 50-character
            // buffer.
            int res = getGsDjxh(CERTTYPE, CN_data);
            if (res == 0)
                str = CN_data.ToString();
            return str;
        }
        /// <summary>
        /// 获取经办人ID
        /// </summary>
        /// <returns></returns>
        public static string getUserID()
        {
            string str = "";
            StringBuilder CN_data = new StringBuilder(50);
            for (int i = 0; i < 50; i++)
            {
                CN_data.Append(" ");
            }
            // getUserID and GetDSDJXH make the same native getDsDjxh call, so they return the same
            // string.
            int res = getDsDjxh(CERTTYPE, CN_data);
            if (res == 0)
                str = CN_data.ToString();
            return str;
        }


        public static string GetDSDJXH()
        {
            string str = "";
            StringBuilder CN_data = new StringBuilder(50);
            for (int i = 0; i < 50; i++)
            {
                CN_data.Append(" ");
            }
            int res = getDsDjxh(CERTTYPE, CN_data);
            if (res == 0)
                str = CN_data.ToString();
            return str;
        }

        /// <summary>
        /// 获取经办人200岗位代码
        /// </summary>
        /// <returns></returns>
        public static string getUserRole()
        {
            string str = "";
            StringBuilder CN_data = new StringBuilder(50);
            for (int i = 0; i < 50; i++)
            {
                CN_data.Append(" ");
            }
            // The value comes from the native getDzdah call, bounded by the 50-character buffer.
            int res = getDzdah(CERTTYPE, CN_data);
            if (res == 0)
                str = CN_data.ToString();
            return str;
        }

        public static string GetCert()
        {
            // The native return code is not examined here, so the buffer contents are returned
            // whatever getCert reports.
            StringBuilder CN_data = new StringBuilder(4096);
            for (int i = 0; i < 4096; i++)
            {
                CN_data.Append(" ");
            }
            getCert(CERTTYPE, CN_data);
            return CN_data.ToString();
        }

        /// <summary>
        /// 获取经办人证书信息
        /// </summary>
        /// <returns></returns>
        public static string GetPubCert()
        {
            StringBuilder CN_data = new StringBuilder(4096);
            for (int i = 0; i < 4096; i++)
            {
                CN_data.Append(" ");
            }
            // Same pattern as GetCert with getJmCert: a 4096-character buffer, returned without
            // checking the native result.
            getJmCert(CERTTYPE, CN_data);
            return CN_data.ToString();
        }



        public static string writeCertFile(string srcFile)
        {
            // Only .pdf and .xml, compared case-insensitively, get an output name; for example
            // C:\a\doc.PDF becomes C:\a\doc_PDF_CERT.cert and C:\a\doc.xml becomes
            // C:\a\doc_CERT.cert.
            string ext = System.IO.Path.GetExtension(srcFile);
            string outFile = "";
            if (".pdf".Equals(ext.ToLower()))
            {
                outFile = Path.GetDirectoryName(srcFile) + "\\" + Path.GetFileNameWithoutExtension(srcFile) + "_PDF_CERT.cert";
            }
            if (".xml".Equals(ext.ToLower()))
            {
                outFile = Path.GetDirectoryName(srcFile) + "\\" + Path.GetFileNameWithoutExtension(srcFile) + "_CERT.cert";
            }
            // Binds to the managed bool overload because the second argument is a string; for any
            // other extension outFile stays empty, so that overload writes nothing, returns false,
            // and this method returns "".
            bool flag = signPlFile(srcFile, outFile);
            if (flag)
                return outFile;
            else
                return "";

        }
        /// <summary>
        /// 获取对称密钥
        /// </summary>
        /// <returns></returns>
        public static string getKey()
        {
            string str = "";
            StringBuilder CN_data = new StringBuilder(4096);
            for (int i = 0; i < 4096; i++)
            {
                CN_data.Append(" ");
            }
            // The key text is bounded by the 4096-character buffer.
            int res = genSymKey(CERTTYPE, CN_data);
            if (res == 0)
                str = CN_data.ToString();
            return str;
        }

        /// <summary>
        /// 信封
        /// </summary>
        /// <returns></returns>
        public static string envelope(string publicKey, string key)
        {
            string str = "";
            StringBuilder CN_data = new StringBuilder(40*1024);
            for (int i = 0; i < 40*1024; i++)
            {
                CN_data.Append(" ");
            }
            // The key argument is sent as the data to wrap and publicKey as the certificate,
            // matching encEnvelope's (srcData, jmCert) order; the result may be up to 40960
            // characters.
            int res = encEnvelope(CERTTYPE, key, publicKey, CN_data);
            if (res == 0)
                str = CN_data.ToString();
            return str;
        }



        /// <summary>
        /// 加密
        /// </summary>
        /// <returns></returns>
        public static byte[] dsekey_byte_ca(string fileName, string key)
        {
            string dirName = Path.GetDirectoryName(fileName);
            string fileNoExt = Path.GetFileNameWithoutExtension(fileName);


            // For C:\d\x.xml these are C:\d\xEn.txt, C:\d\xEnc.txt and C:\d\x.HT, all beside the
            // source file.
            string srcFileTemp = dirName + "\\" + fileNoExt + "En.txt";
            string outFileTemp = dirName + "\\" + fileNoExt + "Enc.txt";
            string enFile = dirName + "\\" + fileNoExt + ".HT";

            // Three native steps run in order, each reading the previous step's output file:
            // Base64 of the source, symmetric encryption of that text with key, then Base64 of the
            // ciphertext into the .HT file.
            int res = CAHelper.Base64EncodeFile(fileName, srcFileTemp);
            res = CAHelper.fileSymEnc(CAHelper.CERTTYPE, srcFileTemp, key, outFileTemp);
            res = CAHelper.Base64EncodeFile(outFileTemp, enFile);
            // If the .HT file was not produced, File2Bytes yields an empty array rather than an
            // exception.
            byte[] bytes = File2Bytes(enFile);
            // File.Delete does nothing for a file that does not exist, so cleanup still proceeds
            // when an earlier step wrote nothing.
            File.Delete(srcFileTemp);
            File.Delete(outFileTemp);
            File.Delete(enFile);
            return bytes;
        }


        /// <summary>
        /// UKEY签名
        /// </summary>
        /// <param name="srcFile"></param>
        /// <param name="outFile"></param>
        /// <returns></returns>
        public static bool signPlFile(string srcFile, string outFile)
        {
            bool flag = false;
            StringBuilder Signature_data = new StringBuilder(10240);
            for (int i = 0; i < 10240; i++)
            {
                Signature_data.Append(" ");
            }
            // Calls the extern signPlFile because the second argument is a StringBuilder; the
            // signature is bounded by the 10240-character buffer.
            int res = CAHelper.signPlFile(srcFile, Signature_data);
            // When signing returns nonzero or outFile is null or empty, nothing is written and
            // false is returned.
            if (res == 0 && !string.IsNullOrEmpty(outFile))
            {
                // FileMode.Create replaces any existing file at outFile.
                using (FileStream bw = new FileStream(outFile, FileMode.Create))
                {
                    // Encoding.Default is the system ANSI code page on .NET Framework and UTF-8 on
                    // .NET Core and later, so the bytes written depend on the runtime.
                    byte[] bytesFile = Encoding.Default.GetBytes(Signature_data.ToString());
                    bw.Write(bytesFile, 0, bytesFile.Length);
                }
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 解密
        /// </summary>
        /// <param name="decFile"></param>
        /// <returns></returns>
        public static string decPlFile(string decFile)
        {

            StringBuilder Signature_data = new StringBuilder(10240);
            for (int i = 0; i < 10240; i++)
            {
                Signature_data.Append(" ");
            }
            // decEnvelopePl takes a file path and returns the decrypted text, bounded by the
            // 10240-character buffer, or "" on any nonzero code.
            int res = CAHelper.decEnvelopePl(CERTTYPE, decFile, Signature_data);
            if (res == 0)
            {
                return Signature_data.ToString();
            }
            else
            {
                return "";
            }
        }
        public static byte[] File2Bytes(string path)
        {
            // A missing path gives an empty array instead of throwing.
            if (!File.Exists(path))
            {
                return new byte[0];
            }
            FileInfo fi = new FileInfo(path);
            // The array is sized from the file length read when the FileInfo was created.
            byte[] buff = new byte[fi.Length];
            FileStream fs = fi.OpenRead();
            fs.Read(buff, 0, Convert.ToInt32(fs.Length));
            fs.Close();
            return buff;
        }

        public static bool HaveKey(ref string result)
        {
            // Any nonzero code from initUsbkey counts as no key; result is written only on
            // failure, so on success it keeps the caller's value.
            int res = CAHelper.initUsbkey(CAHelper.CERTTYPE);
            if (res != 0)
            {
                result = "请确认是否插入UKey！";
                return false;
            }
            return true;
        }
    }
}
