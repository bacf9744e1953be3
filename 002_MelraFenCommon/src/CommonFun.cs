/*
 * Static helpers that read and write INI settings through the Win32 profile API, turn XML into a
 * DataTable or a typed object, serialize objects to GBK or UTF-8 XML files, write a CRC
 * certificate file, generate random keys, empty folders, look up code names in a db4o store,
 * validate rows against cached rules, and spell amounts in Chinese capital numerals. The methods
 * that touch the db4o store open a container through DBHelper.GetDBS and close it before
 * returning. GetSBYZCodes keeps its query result in a static list that CheckDataCommon reuses.
 * Several XML and file helpers catch failures and pass them to Log, which appends to a per-day
 * file under the application's Log folder and swallows its own errors, so those callers return
 * false, an empty string or a default value instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using Db4objects.Db4o;
using MelraFen.Model;

namespace MelraFen.Common
{
    /// <summary>
    /// Holds only static members; the one piece of shared state is the rule cache alllist, filled
    /// on first use and kept for the life of the process.
    /// </summary>
    public class CommonFun
    {
        /// <summary>
        /// Win32 profile API that writes a key into an INI section; IniWriteValue is its only
        /// caller here.
        /// </summary>
        [DllImport("kernel32")]
        static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        /// <summary>
        /// Win32 profile API that copies a key's value into retval, up to size characters, or
        /// copies def when the key is missing.
        /// </summary>
        [DllImport("kernel32")]
        static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retval, int size, string filePath);

        /// <summary>
        /// Makes sure the INI file exists, as an empty file if need be, before handing section, key
        /// and value to the native writer.
        /// </summary>
        public static void IniWriteValue(string IniPath, string section, string key, string value)
        {
            if (!File.Exists(IniPath))
            {
                File.Create(IniPath).Close();
            }

            WritePrivateProfileString(section, key, value, IniPath);
        }
        /// <summary>
        /// Returns the value of key in section, or an empty string when the key or section is
        /// missing, because that is the default passed to the native reader. The 255-character
        /// buffer caps the result, so a longer stored value comes back cut to fit. Null is returned
        /// only when an exception is thrown, for example when the file cannot be created.
        /// </summary>
        public static string IniReadValue(string IniPath, string section, string key)
        {
            string result = null;
            try
            {
                // A missing file is created empty first, so even a read can leave a new
                // zero-length INI file behind.
                if (!File.Exists(IniPath))
                {
                    File.Create(IniPath).Close();
                }
                
                StringBuilder temp = new StringBuilder(255);
                GetPrivateProfileString(section, key, "", temp, 255, IniPath);
                return result = temp.ToString();
            }
            catch { }
            return result;
        }

        /// <summary>
        /// 根据xml和节点名称获取datatable
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        public static DataTable GetDTFromXml(string xml, string jdname)
        {
            // Columns come from the child element names of the first element named jdname, and
            // each element with that name then becomes one row. For two r elements,
            // <r><a>1</a><b>2</b></r> and <r><a>3</a><c>4</c></r>, the table gets columns a and b
            // and the rows (1,2) and (3, empty), because c has no column. With no matching element
            // the table has no columns and no rows. Any exception, such as malformed XML or a
            // repeated child name in the first element, returns whatever was built before it.
            DataTable dt = new DataTable();
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external DTDs or entities that the text
                // refers to.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                foreach (XmlNode node in doc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode children in node.ChildNodes)
                    {
                        dt.Columns.Add(children.Name);
                    }
                    // Only the first match defines the columns; the break stops after it.
                    break;

                }

                foreach (XmlNode node in doc.GetElementsByTagName(jdname))
                {
                    DataRow dr = dt.NewRow();
                    foreach (XmlNode children in node.ChildNodes)
                    {
                        // Children that the first element lacked are dropped rather than added as
                        // new columns part-way through; InnerText flattens any nested markup to
                        // plain text.
                        if (dt.Columns.Contains(children.Name))
                        {
                            dr[children.Name] = children.InnerText;
                        }
                    }
                    dt.Rows.Add(dr);
                }
            }
            catch (Exception)
            {
            }
            return dt;
        }

        /// <summary>
        /// 生成key
        /// </summary>
        /// <param name="len"></param>
        /// <returns></returns>
        public static string CreateKey(int len)
        {
            // Builds a string of len characters drawn one at a time from a cryptographic
            // generator, each one a digit 0-9 or an ASCII letter. A len of zero or less returns an
            // empty string.
            string key = "";
            using (RandomNumberGenerator rnd = RandomNumberGenerator.Create())
            {
                for (int i = 0; i < len; i++)
                {
                    key += GetChar(rnd);
                }
            }
            return key;
        }

        /// <summary>
        /// Draws a value in 0..122. Values 0-9 become that digit, values whose char is a letter
        /// (65-90 for A-Z, 97-122 for a-z) become that letter, and anything else is thrown away and
        /// drawn again by recursion. So a draw of 7 yields "7", 65 yields "A", and 50, the char
        /// '2', is rejected.
        /// </summary>
        private static string GetChar(RandomNumberGenerator rnd)
        {
            //生成随机密钥
            int num = NextNumber(rnd, 123);
            if (num < 10)
            {
                return num.ToString();
            }
            char c = (char)num;
            if (char.IsLetter(c))
            {
                return c.ToString();
            }
            else
            {
                return GetChar(rnd);
            }
        }

        /// <summary>
        /// Returns an unbiased value in 0..max-1 by rejection: bytes at or above the largest
        /// multiple of max that fits in 256 are drawn again. For max 123 the limit is 256 - 256 %
        /// 123 = 246, so bytes 246-255 are discarded and each result n comes from exactly two
        /// bytes, n and n+123. max must be between 1 and 256; zero divides by zero, and above 256
        /// the limit is 0 and no byte is ever accepted.
        /// </summary>
        private static int NextNumber(RandomNumberGenerator rnd, int max)
        {
            byte[] buffer = new byte[1];
            int limit = 256 - 256 % max;
            do
            {
                rnd.GetBytes(buffer);
            }
            while (buffer[0] >= limit);
            return buffer[0] % max;
        }

        /// <summary>
        /// Deletes any old certificate next to fileName, asks EncryptHelper.getCRC2 for the file's
        /// CRC text, and writes a one-element XML file whose CRCVALUE attribute holds it. A zero
        /// pointer from getCRC2 leaves CRCVALUE empty, but the file is still written. Returns the
        /// certificate path, or an empty string after logging when a step inside the try throws.
        /// </summary>
        public static string CreateCrcFile(string fileName)
        {
            string crcValue = "";
            StringBuilder strb = new StringBuilder();
            // The certificate is written next to the file, with its extension replaced by
            // ".CERT".
            string certFile = Path.ChangeExtension(fileName, ".CERT");
            // This delete runs before the try, so a failure to remove the old certificate reaches
            // the caller instead of being logged.
            if (File.Exists(certFile)) File.Delete(certFile);
            IntPtr ptr = IntPtr.Zero;
            try
            {
                ptr = EncryptHelper.getCRC2(fileName, strb);
                if (ptr != IntPtr.Zero) crcValue = strb.ToString();
                using (StreamWriter sw = new StreamWriter(certFile, false))
                {
                    sw.Write("<?xml version=\"1.0\" encoding=\"GBK\"?>");
                    // The name attribute holds the certificate's own file name, not the source
                    // file's: for a source file upload.zip it reads name="upload.CERT".
                    sw.Write("<File name=\"" + Path.GetFileName(certFile) + "\" CRCVALUE=\"" + crcValue + "\"/>");
                }
            }
            catch (Exception exp)
            {
                certFile = "";
                CommonFun.Log("CommonFun写CRC文件失败", "文件:" + fileName + "\r\n异常:\r\n" + exp.ToString());
            }

            return certFile;

        }

        /// <summary>
        /// 根据object创建xml
        /// </summary>
        /// <param name="XMLObject"></param>
        /// <param name="XMLDocumentUrl"></param>
        /// <returns></returns>
        public static bool CreateXMLFile(object XMLObject, string XMLDocumentUrl)
        {
            // Serializes the object with XmlSerializer into XMLDocumentUrl as GBK text, replacing
            // any existing file because of FileMode.Create. Returns true on success; on any error
            // it logs the object and the exception and returns false.
            try
            {
                FileStream fs = new FileStream(XMLDocumentUrl, FileMode.Create);
                using (TextWriter writer = new StreamWriter(fs, Encoding.GetEncoding("GBK")))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(XMLObject.GetType());
                    xmlSerializer.Serialize(writer, XMLObject);
                    // Closing the writer also closes fs, so on success the later fs.Close has
                    // nothing left to do.
                    writer.Close();
                }
                fs.Close();
                return true;
            }
            catch (Exception exp)
            {
                CommonFun.Log("CommonFun根据创建xml失败", "对象:" + XMLObject.ToString() + "\r\n异常:\r\n" + exp.ToString());
                return false;
            }
        }

        /// <summary>
        /// Same steps as CreateXMLFile but writes UTF-8; with Encoding.UTF8 the writer puts a
        /// byte-order mark at the start of the file.
        /// </summary>
        public static bool CreateXMLFileByUTF8(object XMLObject, string XMLDocumentUrl)
        {
            try
            {
                FileStream fs = new FileStream(XMLDocumentUrl, FileMode.Create);
                using (TextWriter writer = new StreamWriter(fs, Encoding.UTF8))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(XMLObject.GetType());
                    xmlSerializer.Serialize(writer, XMLObject);
                    writer.Close();
                }
                fs.Close();
                return true;
            }
            catch (Exception exp)
            {
                CommonFun.Log("CommonFun根据创建xml失败", "对象:" + XMLObject.ToString() + "\r\n异常:\r\n" + exp.ToString());
                return false;
            }

        }

        /// <summary>
        /// 设置xml file格式
        /// </summary>
        /// <param name="upload"></param>
        public static void SetXmlFile(Model.UpLoadFiles upload)
        {
            // Loads the first control-file item's XML from BaseDirectory + DirName + XmlFile,
            // relabels its declaration as GBK, strips every attribute from the root element, such
            // as the xmlns:xsi and xmlns:xsd declarations XmlSerializer adds, and saves it back to
            // the same path. The first child node must be an XML declaration and the second the
            // root element, FileItems must hold at least one item, and DirName and XmlFile must
            // join into a valid path with no separator added between them.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[0].XmlFile);
            (doc.ChildNodes[0] as XmlDeclaration).Encoding = "GBK";
            doc.ChildNodes[1].Attributes.RemoveAll();
            doc.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[0].XmlFile);
        }

        /// <summary>
        /// Same rewrite as the other overload for a path given directly, with the same need for the
        /// declaration first and the root element second.
        /// </summary>
        public static void SetXmlFile(string xmlfile)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlfile);
            (doc.ChildNodes[0] as XmlDeclaration).Encoding = "GBK";
            doc.ChildNodes[1].Attributes.RemoveAll();
            doc.Save(xmlfile);
        }

        /// <summary>
        /// 根据xml创建对象
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="content"></param>
        /// <returns></returns>
        public static T GetModelFromXML<T>(string content)
        {
            // Deserializes content into T. On any failure it logs the full XML and the exception
            // and returns default(T), which is null for reference types, so callers must check the
            // result.
            T t = default(T);
            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                TextReader textReader = new StringReader(content);
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs in the content are parsed, but with XmlResolver null no external DTD or
                // entity is loaded.
                settings.DtdProcessing = DtdProcessing.Parse;
                settings.XmlResolver = null;
                XmlReader xmlReader = XmlReader.Create(textReader, settings);
                t = (T)serializer.Deserialize(xmlReader);
                textReader.Close();
            }
            catch (Exception exp)
            {
                CommonFun.Log("CommonFun根据xml创建对象失败", "Xml:" + content + "\r\n异常:\r\n" + exp.ToString());
            }
            return t;
        }

        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="path"></param>
        public static void Delete(string path)
        {
            // Empties the directory at path, removing every file and subdirectory beneath it while
            // the directory itself stays. A path that doesn't exist does nothing.
            DirectoryInfo dir = new DirectoryInfo(path);
            if (dir.Exists)
            {
                Delete(dir);
            }
        }

        /// <summary>
        /// Works depth-first: the files of dir are deleted, then each subdirectory is emptied by
        /// recursion before d.Delete, which succeeds only on an empty directory. Any I/O error,
        /// such as a locked or read-only file, propagates and leaves the tree partly deleted.
        /// </summary>
        static void Delete(DirectoryInfo dir)
        {
            FileInfo[] files = dir.GetFiles();
            foreach (FileInfo file in files)
            {
                file.Delete();
            }
            DirectoryInfo[] dirs = dir.GetDirectories();
            foreach (DirectoryInfo d in dirs)
            {
                Delete(d);
                d.Delete();
            }
        }

        /// <summary>
        /// 从字典中获取值名称
        /// </summary>
        /// <param name="jdmc"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public static string GetValueFromCode(string jdmc, string code)
        {
            // Turns a stored code into display text, choosing the rule by the field name jdmc,
            // compared case-insensitively through ToUpper; a null jdmc throws. A field or code
            // that no branch handles returns code unchanged.
            string result = code;
            switch (jdmc.ToUpper())
            {
                case "JFRZT_DM":
                    // Only 03, 05 and 07 have names; any other code breaks out and is returned as
                    // it is.
                    switch (code)
                    {
                        case "03": return "正常";
                        case "05":
                            return "非正常";
                        case "07":
                            return "注销";
                    }
                    break;
                case "SFZJLX_DM":
                    return CommonParam.GetSFZJLX(code);
                case "SSSQ_Q":
                case "SSSQ_Z":
                case "KSJFYF":
                case "TZJFYF":
                case "FKSSQQ":
                case "FKSSQZ":
                case "LRRQ":
                case "SLRQ":
                case "CSRQ":
                case "GXSJ":
                    // Month-level fields show only year and month. A code that DateTime.TryParse
                    // accepts is reformatted directly, dropping any day. Otherwise a six-character
                    // code such as 202305 is split into 2023-05 and parsed, giving 2023年05月.
                    // Anything else, including null or empty, returns the original code.
                    DateTime dt_ssq_z = DateTime.Now;
                    if (string.IsNullOrEmpty(code) || !DateTime.TryParse(code, out dt_ssq_z))
                    {
                        //yyyyMM ==>yyyy-MM
                        if (code != null && code.Length == 6)
                        {
                            code = code.Substring(0, 4) + "-" + code.Substring(4);
                            if (DateTime.TryParse(code, out dt_ssq_z))
                            {
                                result = dt_ssq_z.ToString("yyyy年MM月");
                            }
                        }
                    }
                    else
                    {
                        result = dt_ssq_z.ToString("yyyy年MM月");
                    }
                    break;
                case "SBRQ":
                case "SKSSQQ":
                case "SKSSQZ":
                    // Day-level fields follow the same pattern with eight characters: 20230515
                    // becomes 2023-05-15 and displays as 2023年05月15日.
                    DateTime dt_sbrq = DateTime.Now;
                    if (string.IsNullOrEmpty(code) || !DateTime.TryParse(code, out dt_sbrq))
                    {
                        //yyyyMMdd ==>yyyy-MM-dd
                        if (code != null && code.Length == 8)
                        {
                            code = code.Substring(0, 4) + "-" + code.Substring(4, 2) + "-" + code.Substring(6);
                            if (DateTime.TryParse(code, out dt_sbrq))
                            {
                                result = dt_sbrq.ToString("yyyy年MM月dd日");
                            }
                        }
                    }
                    else
                    {
                        result = dt_sbrq.ToString("yyyy年MM月dd日");
                    }
                    break;
                case "ZSXM_DM":
                    // Query-by-example on ZSPMDMBCode with only ZSXM_DM filled in; db4o matches on
                    // the fields set to non-default values, so the first stored row with this code
                    // supplies the name, and with no match the code is returned. A null code
                    // leaves the example empty, so any stored row can match. The container is
                    // opened for each call and closed below.
                    IObjectContainer db = DBHelper.GetDBS();
                    ZSPMDMBCode zspm = new ZSPMDMBCode();
                    zspm.ZSXM_DM = code;
                    IObjectSet set = db.QueryByExample(zspm);
                    if (set.HasNext())
                    {
                        zspm = set.Next() as ZSPMDMBCode;
                        result = zspm.ZSXMMC;
                    }
                    db.Close();
                    break;
                case "ZSPM_DM":
                    // Same lookup keyed on ZSPM_DM, returning ZSPMMC.
                    IObjectContainer db1 = DBHelper.GetDBS();
                    ZSPMDMBCode zspm1 = new ZSPMDMBCode();
                    zspm1.ZSPM_DM = code;
                    IObjectSet set1 = db1.QueryByExample(zspm1);
                    if (set1.HasNext())
                    {
                        zspm1 = set1.Next() as ZSPMDMBCode;
                        result = zspm1.ZSPMMC;
                    }
                    db1.Close();
                    break;
                case "ZSZM_DM":
                    // Same lookup keyed on ZSZM_DM, returning ZSZMMC.
                    IObjectContainer db2 = DBHelper.GetDBS();
                    ZSPMDMBCode zspm2 = new ZSPMDMBCode();
                    zspm2.ZSZM_DM = code;
                    IObjectSet set2 = db2.QueryByExample(zspm2);
                    if (set2.HasNext())
                    {
                        zspm2 = set2.Next() as ZSPMDMBCode;
                        result = zspm2.ZSZMMC;
                    }
                    db2.Close();
                    break;
                case "YXBZ":
                    // Only an exact, case-sensitive Y counts as 有效; null, y or any other value
                    // gives 无效.
                    if (code == "Y")
                    {
                        result = "有效";
                    }
                    else
                    {
                        result = "无效";
                    }
                    break;
                // Handled the same way as SFZJLX_DM above, through CommonParam.GetSFZJLX.
                case "SFZJLX":
                    result = CommonParam.GetSFZJLX(code);
                    break;
                default:
                    break;
            }
            return result;
        }

        /// <summary>
        /// 根据中文名称获取代码
        /// </summary>
        /// <param name="jdmc"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string GetCodeFromValue(string jdmc, string value)
        {
            // Reverse of the ZSPM_DM branch of GetValueFromCode: the display name is matched
            // against ZSPMMC by example and the first row's ZSPM_DM is returned. Other fields, or
            // a name with no match, return value unchanged.
            string result = value;
            switch (jdmc.ToUpper())
            {
                case "ZSPM_DM":
                    IObjectContainer db1 = DBHelper.GetDBS();
                    ZSPMDMBCode zspm1 = new ZSPMDMBCode();
                    zspm1.ZSPMMC = value;
                    IObjectSet set1 = db1.QueryByExample(zspm1);
                    if (set1.HasNext())
                    {
                        zspm1 = set1.Next() as ZSPMDMBCode;
                        result = zspm1.ZSPM_DM;
                    }
                    db1.Close();
                    break;
                default:
                    break;
            }
            return result;
        }


        public static string GetRDXXValue(string jdmc, string value)
        {
            // Prefixes value with a Chinese caption for the field. Unlike GetValueFromCode, jdmc
            // is matched case-sensitively, and XM and NSRMC share one caption. Unknown fields
            // return value untouched, and a null value yields just the caption.
            switch (jdmc)
            {
                case "NSRSBH":
                    value = "缴费人识别号：" + value;
                    break;
                case "XM":
                case "NSRMC":
                    value = "缴费人名称：" + value;
                    break;
                case "SFZJLX_DM":
                    value = "身份证件类型：" + value;
                    break;
                case "SFZJHM":
                    value = "身份证件号码：" + value;
                    break;
                case "DJXH":
                    value = "登记序号：" + value;
                    break;
                case "ZGSWJG_MC":
                    value = "主管税务机关名称：" + value;
                    break;
                default:
                    break;
            }
            return value;
        }


        /// <summary>
        /// Process-wide cache of every SBYZCode rule, filled once by GetSBYZCodes; rows added to
        /// the store later are not seen by this class after the first load.
        /// </summary>
        static List<Model.SBYZCode> alllist = null;
        /// <summary>
        /// Loads all rules from the db4o store on the first call and returns the same list instance
        /// afterwards, so every caller shares one list.
        /// </summary>
        public static List<Model.SBYZCode> GetSBYZCodes()
        {
            if (alllist == null)
            {
                IObjectContainer db = DBHelper.GetDBS();
                alllist = db.Query<SBYZCode>().ToList();
                db.Close();
            }
            return alllist;
         }
        /// <summary>
        /// Validates one row, given as field name to value in dic, against every cached rule whose
        /// Code matches an entry of upload.SbbdmList. Each problem sets upload.Result to false and
        /// appends a line to upload.Error that starts with the row number index. The method never
        /// sets Result to true, so the caller must reset it before a batch. Rules whose Jdmc is not
        /// a key of dic are skipped, so a field missing from dic is never reported, even when
        /// marked required.
        /// </summary>
        public static void CheckDataCommon(UpLoadFiles upload, Dictionary<string, object> dic, int index)
        {
            // Reassigns the cache to itself; the call matters only on first use, when it triggers
            // the load.
            alllist = GetSBYZCodes();
            
            foreach (string sbbdm in upload.SbbdmList)
            {
                // A code listed twice in SbbdmList runs its rules twice and repeats its messages.
                List<SBYZCode> list = alllist.Where(item => item.Code == sbbdm).ToList();
                if (upload.Error == null) upload.Error = "";
                foreach (SBYZCode code in list)
                {
                    if (dic.ContainsKey(code.Jdmc))
                    {
                        // Required check: null, or a value whose ToString is empty, fails;
                        // whitespace passes.
                        if (code.IsEmpty == "1")
                        {
                            if (dic[code.Jdmc] == null || string.IsNullOrEmpty(dic[code.Jdmc].ToString()))
                            {
                                upload.Result = false;
                                upload.Error += string.Format("第{0}行 {1}不能为空;\r\n", index, code.Remork);
                            }
                        }
                        // Numeric check: the text must parse as a double in the current culture
                        // and be zero or more, so "-1" fails the sign rule and "abc" fails the
                        // parse rule; a null value skips this check.
                        if (code.IsNumber == "1")
                        {
                            if (dic[code.Jdmc] != null)
                            {
                                double dou = 0.0;
                                if (!double.TryParse(dic[code.Jdmc].ToString(), out dou))
                                {
                                    upload.Result = false;
                                    upload.Error += string.Format("第{0}行 {1}必须填写为数字;\r\n", index, code.Remork);
                                }
                                else
                                {
                                    if (dou < 0)
                                    {
                                        upload.Result = false;
                                        upload.Error += string.Format("第{0}行 {1}不能小于0;\r\n", index, code.Remork);
                                    }
                                }
                            }
                        }
                        // Length check on the ToString text: with MaxLength 18 a 19-character
                        // value fails, and -1 turns the check off.
                        if (code.MaxLength != -1)
                        {
                            if (dic[code.Jdmc] != null)
                            {
                                if (dic[code.Jdmc].ToString().Length > code.MaxLength)
                                {
                                    upload.Result = false;
                                    upload.Error += string.Format("第{0}行 {1}长度不得超过{2};\r\n", index, code.Remork, code.MaxLength);
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// 判断征收子目是否正确
        /// </summary>
        /// <param name="zszm"></param>
        /// <returns></returns>
        public static bool PDZszmIsRight(string zszm)
        {
            // Accepts only an exact match, after trimming the ends, against 14 fixed texts: two
            // single categories, and each of them joined by an ASCII comma to one of six groups.
            // Spaces around the comma, a full-width comma or another order give false; null throws
            // at Trim, and a blank string returns false.
            bool flag = false;
            if (string.IsNullOrEmpty(zszm.Trim()))
            {
                return flag;
            }
            if (zszm.Trim() != "新生儿" && zszm.Trim() != "高中以下学生儿童" && zszm.Trim() != "新生儿,一般人员"
                && zszm.Trim() != "新生儿,重度残疾人员"
                && zszm.Trim() != "新生儿,享受低保人员"
                && zszm.Trim() != "新生儿,民政低收入人员"
                && zszm.Trim() != "新生儿,民政优抚对象" && zszm.Trim() != "新生儿,民政特殊困难人员"
                && zszm.Trim() != "高中以下学生儿童,一般人员" && zszm.Trim() != "高中以下学生儿童,重度残疾人员"
                && zszm.Trim() != "高中以下学生儿童,享受低保人员"
                && zszm.Trim() != "高中以下学生儿童,民政低收入人员"
                && zszm.Trim() != "高中以下学生儿童,民政优抚对象"
                && zszm.Trim() != "高中以下学生儿童,民政特殊困难人员")
            {
                return flag;
            }
            flag = true;
            return flag;
        }

        /// <summary>
        /// 根据字段名获取表头
        /// </summary>
        /// <param name="jdmc"></param>
        /// <returns></returns>
        public static string GetCHNFromJDMC(string jdmc)
        {
            // Maps a field name to its column header. Matching is case-sensitive, with both
            // upper-case and camel-case spellings listed for some fields; cxjmsbbm and SBBM share
            // one header, and unknown names are returned as they are.
            switch (jdmc)
            {
                case "jfmxxh":
                    return "序号";
                case "ZSXM_DM":
                case "zsxmDm":
                    return "征收项目";
                case "ZSPM_DM":
                case "zspmDm":
                    return "征收品目";
                case "ZSZM_DM":
                case "zszmDm":
                    return "征收子目";
                case "SSSQ_Q":
                    return "所属时期起";
                case "SSSQ_Z":
                    return "所属时期止";
                case "JFJS":
                    return "缴费基数";
                case "JFBL":
                    return "费率";
                case "cxjmsbbm":
                    return "人员编号";
                case "yjfe":
                    return "本期应缴费额";
                case "SBJBJG_MC":
                case "sbjbjgDm":
                    return "经办机构";
                case "SBBM":
                    return "人员编号";
                case "jfnd":
                    return "缴费年度";
                case "jhsx":
                    return "缴费类型";
                default:
                    return jdmc;
            }
        }

        /// <summary>
        /// 金额大小写转换
        /// </summary>
        /// <param name="LowerMoney"></param>
        /// <returns></returns>
        public static string MoneyToUpper(string LowerMoney)
        {
            // Converts a decimal amount string to Chinese capital numerals with units. The input
            // is rounded to two places and padded to end with two decimals, then read right to
            // left: position 1 is 分, 2 is 角, 3 is the point and gives 圆, 4 is the units digit with
            // no suffix, and 5 onward cycle 拾 佰 仟, with 万 at 8 and 16 and 亿 at 12. The Replace
            // chain then collapses the zeros. Example: 120.5 becomes 120.50, builds 壹佰贰拾零圆伍角零分,
            // and ends as 壹佰贰拾圆伍角整.
            string functionReturnValue = null;
            bool IsNegative = false; // 是否是负数  
            // A leading minus is removed and remembered, so the digits are converted as a positive
            // amount and 负 is put in front at the end. An empty or blank string throws here, and
            // text that double.Parse rejects throws below.
            if (LowerMoney.Trim().Substring(0, 1) == "-")
            {
                // 是负数则先转为正数  
                LowerMoney = LowerMoney.Trim().Remove(0, 1);
                IsNegative = true;
            }
            string strLower = null;
            string strUpart = null;
            string strUpper = null;
            int iTemp = 0;
            // 保留两位小数 123.489→123.49　　123.4→123.4  
            LowerMoney = Math.Round(double.Parse(LowerMoney), 2).ToString();
            // Padding rules: 123.4 gains a zero and becomes 123.40, 123 gains .00, and 123.49 is
            // left as it is.
            if (LowerMoney.IndexOf(".") > 0)
            {
                if (LowerMoney.IndexOf(".") == LowerMoney.Length - 2)
                {
                    LowerMoney = LowerMoney + "0";
                }
            }
            else
            {
                LowerMoney = LowerMoney + ".00";
            }
            strLower = LowerMoney;
            iTemp = 1;
            strUpper = "";
            // iTemp counts positions from the right, starting at 1; each digit's numeral and its
            // place unit are prepended, so strUpper grows to the left.
            while (!(iTemp > strLower.Length))
            {
                switch (strLower.Substring(strLower.Length - iTemp, 1))
                {
                    case ".":
                        strUpart = "圆";
                        break;
                    case "0":
                        strUpart = "零";
                        break;
                    case "1":
                        strUpart = "壹";
                        break;
                    case "2":
                        strUpart = "贰";
                        break;
                    case "3":
                        strUpart = "叁";
                        break;
                    case "4":
                        strUpart = "肆";
                        break;
                    case "5":
                        strUpart = "伍";
                        break;
                    case "6":
                        strUpart = "陆";
                        break;
                    case "7":
                        strUpart = "柒";
                        break;
                    case "8":
                        strUpart = "捌";
                        break;
                    case "9":
                        strUpart = "玖";
                        break;
                }

                switch (iTemp)
                {
                    case 1:
                        strUpart = strUpart + "分";
                        break;
                    case 2:
                        strUpart = strUpart + "角";
                        break;
                    case 3:
                        strUpart = strUpart + "";
                        break;
                    case 4:
                        strUpart = strUpart + "";
                        break;
                    case 5:
                        strUpart = strUpart + "拾";
                        break;
                    case 6:
                        strUpart = strUpart + "佰";
                        break;
                    case 7:
                        strUpart = strUpart + "仟";
                        break;
                    case 8:
                        strUpart = strUpart + "万";
                        break;
                    case 9:
                        strUpart = strUpart + "拾";
                        break;
                    case 10:
                        strUpart = strUpart + "佰";
                        break;
                    case 11:
                        strUpart = strUpart + "仟";
                        break;
                    case 12:
                        strUpart = strUpart + "亿";
                        break;
                    case 13:
                        strUpart = strUpart + "拾";
                        break;
                    case 14:
                        strUpart = strUpart + "佰";
                        break;
                    case 15:
                        strUpart = strUpart + "仟";
                        break;
                    case 16:
                        strUpart = strUpart + "万";
                        break;
                    // Positions beyond 16, that is integer parts longer than 13 digits, get the
                    // numeral with no unit.
                    default:
                        strUpart = strUpart + "";
                        break;
                }
                strUpper = strUpart + strUpper;
                iTemp = iTemp + 1;
            }

            // The order of these replacements matters: zero digits first lose their 拾, 佰 or 仟
            // unit, runs of zeros shrink to one, zero cents become 整, and zeros in front of 亿, 万
            // or 圆 are removed so that those units stay. Example: 10000 builds 壹万零仟零佰零拾零圆零角零分,
            // which shrinks to 壹万零零零零圆零角零分, then 壹万零圆零角零分, then 壹万零圆整, and finally 壹万圆整.
            strUpper = strUpper.Replace("零拾", "零");
            strUpper = strUpper.Replace("零佰", "零");
            strUpper = strUpper.Replace("零仟", "零");
            strUpper = strUpper.Replace("零零零", "零");
            strUpper = strUpper.Replace("零零", "零");
            strUpper = strUpper.Replace("零角零分", "整");
            strUpper = strUpper.Replace("零分", "整");
            strUpper = strUpper.Replace("零角", "零");
            strUpper = strUpper.Replace("零亿零万零圆", "亿圆");
            strUpper = strUpper.Replace("亿零万零圆", "亿圆");
            strUpper = strUpper.Replace("零亿零万", "亿");
            strUpper = strUpper.Replace("零万零圆", "万圆");
            strUpper = strUpper.Replace("零亿", "亿");
            strUpper = strUpper.Replace("零万", "万");
            strUpper = strUpper.Replace("零圆", "圆");
            strUpper = strUpper.Replace("零零", "零");

            // 对壹圆以下的金额的处理  
            if (strUpper.Substring(0, 1) == "圆")
            {
                strUpper = strUpper.Substring(1, strUpper.Length - 1);
            }
            if (strUpper.Substring(0, 1) == "零")
            {
                strUpper = strUpper.Substring(1, strUpper.Length - 1);
            }
            if (strUpper.Substring(0, 1) == "角")
            {
                strUpper = strUpper.Substring(1, strUpper.Length - 1);
            }
            if (strUpper.Substring(0, 1) == "分")
            {
                strUpper = strUpper.Substring(1, strUpper.Length - 1);
            }
            // Zero, for example 0 or 0.001, reduces to 整 alone and is spelled out as 零圆整.
            if (strUpper.Substring(0, 1) == "整")
            {
                strUpper = "零圆整";
            }
            functionReturnValue = strUpper;

            if (IsNegative == true)
            {
                return "负" + functionReturnValue;
            }
            else
            {
                return functionReturnValue;
            }
        }

        /// <summary>
        /// Appends a titled, time-stamped entry to BaseDirectory\Log\yyyyMMdd.Log.log in GB2312,
        /// one file per day. Every exception is swallowed, so calling it from the catch blocks
        /// above cannot raise a new exception, and a failed write goes unnoticed.
        /// </summary>
        public static void Log(string title, string content)
        {
            try
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\Log\\"))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "\\Log\\");
                }
                string fileName = AppDomain.CurrentDomain.BaseDirectory + "\\Log\\" + DateTime.Now.ToString("yyyyMMdd.") + "Log.log";
                FileInfo fileInfo = new FileInfo(fileName); // 目标文件
                if (!fileInfo.Exists) // 目标文件不存在时，创建该文件
                {
                    FileStream fs = File.Create(fileName);
                    fs.Close();
                    fileInfo = new FileInfo(fileName);
                }

                // 在日志文件中加入新的错误日志
                using (FileStream fs = fileInfo.OpenWrite())
                {
                    using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding("GB2312")))
                    {
                        // OpenWrite starts at position 0 without truncating, so seeking to the end
                        // is what makes each entry append instead of overwriting the start of the
                        // file.
                        sw.BaseStream.Seek(0, SeekOrigin.End);
                        // The header and footer stamps are taken by separate DateTime.Now calls,
                        // so they can differ by the time spent writing the entry.
                        sw.Write(DateTime.Now.ToString("\r\n  -----------  yyyy-MM-dd HH:mm:ss  -----------  "));
                        sw.Write("\r\n[" + title + "]");
                        sw.Write("\r\nLog Content :");
                        sw.Write("\r\n" + content);
                        sw.Write(DateTime.Now.ToString("\r\n  -----------  yyyy-MM-dd HH:mm:ss  -----------  \r\n"));
                        sw.Flush();
                        sw.Close();
                    }
                }

            }
            catch (Exception) { }
        }
    }
}
