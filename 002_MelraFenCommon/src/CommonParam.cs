/*
 * Holds process-wide static state that any code can read or write without locking: server time,
 * the signed-in user, CA certificate strings, QR settings, service and proxy settings and a
 * restart flag. It also fills code tables. Several methods read a CSV from the application base
 * directory, skip its first line, split each line on commas and store each row as a model object,
 * opening and closing a database handle for every row. GetQXModel instead builds an in-memory
 * QXCode tree once and caches it, and CheckQX tests the user's ZH_QX string. The remaining methods
 * return fixed lookup lists, plus one code-to-name mapping.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using MelraFen.Model;

namespace MelraFen.Common
{
    public class CommonParam
    {

        /// <summary>
        /// Starts at DateTime.MinValue, so readers see that value until other code assigns the
        /// server's time.
        /// </summary>
        public static DateTime serverTime = DateTime.MinValue;//服务器当前时间
        public static string fwqtime="";

        public static string ShowVersion = "";

        public static string dbzczszmDM = "1021000002120008";
        /// <summary>
        /// One shared list for the whole process, starting empty; every caller sees the same
        /// instance and the same rows.
        /// </summary>
        public static List<tempdb> List=new List<tempdb>();

        /// <summary>
        /// Plain row of string properties; even the amount QFJE is a string, so any caller doing
        /// arithmetic must parse it.
        /// </summary>
        public class tempdb
        {
            /// <summary>
            /// 填补凭证序号
            /// </summary>
            public string YZPZXH { get; set; }
            /// <summary>
            /// 缴费类型
            /// </summary>
            public string BBLX_MC { get; set; }
            /// <summary>
            /// 缴费项目
            /// </summary>
            public string ZSXM_MC { get; set; }
            /// <summary>
            /// 征收品目
            /// </summary>
            public string ZSPM_MC { get; set; }
            /// <summary>
            /// 征收子目
            /// </summary>
            public string ZSZM_MC { get; set; }
            /// <summary>
            /// 欠费金额
            /// </summary>
            public string QFJE { get; set; }
            /// <summary>
            /// 缴款起期
            /// </summary>
            public string JKQX { get; set; }
            /// <summary>
            /// 缴款机关
            /// </summary>
            public string JKJG { get; set; }
            /// <summary>
            /// 缴款状态
            /// </summary>
            public string JKZT { get; set; }
            /// <summary>
            /// 特殊信息
            /// </summary>
            public string TSXX { get; set; }
        }

        /// <summary>
        /// 二维码参数
        /// </summary>
        public static class QRCode
        {
            /// <summary>
            /// Public static fields, so a change here is seen by every later reader in the process.
            /// </summary>
            public static int Version = 12;

            public static int Pixel = 4;
        }

        /// <summary>
        /// CA参数
        /// </summary>
        public static class CAParam
        {
            /// <summary>
            /// Both start as empty strings, not null.
            /// </summary>
            public static string PubCert = string.Empty;

            public static string Cert = string.Empty;
        }

        /// <summary>
        /// 用户信息
        /// </summary>
        public static class UserInfo
        {
            /// <summary>
            /// These properties stay null (false for IsAdmin) until other code fills them; CheckQX
            /// splits ZH_QX, so ZH_QX must be set before that call.
            /// </summary>
            public static string ID { get; set; }

            public static string UserName { get; set; }

            public static bool IsAdmin { get; set; }

            public static string SBJBJG_DM { get; set; }

            public static string SBJBJG_MC { get; set; }

            public static string ZGSWJG_DM { get; set; }

            public static string ZGSWJG_MC { get; set; }

            public static string SWJG_DM { get; set; }

            public static string SWJG_MC { get; set; }

            public static JGCode JGModel { get; set; }

            public static string USER_ROLE { get; set; }

            public static string ZH_QX { get; set; }

            public static string XM { get; set; }

            public static string NSRSBH { get; set; }

            public static string NSRMC { get; set; }

        }

        public static string _nsrsbh = string.Empty;



        /// <summary>
        /// Adds "\\Config.ini" with its own separator, while the CSV loaders below append bare file
        /// names and rely on BaseDirectory ending in a separator.
        /// </summary>
        public static string GetConfigPath
        {
            get
            {
                return AppDomain.CurrentDomain.BaseDirectory + "\\Config.ini";
            }
        }

        /// <summary>
        /// Both branches assign InterfaceAddress, so any name, matched or not, yields the same
        /// address, or null if InterfaceAddress was never set.
        /// </summary>
        public static string GetInterface(string name)
        {
            string bs = string.Empty;
            switch (name)
            {
                case "用户登录接口":
                    bs = CommonParam.InterfaceAddress;
                    break;
                default:
                    bs = CommonParam.InterfaceAddress;
                    break;
            }
            return bs;
        }



        /// <summary>
        /// web请求时间
        /// </summary>
        public static int WebTimeOut { get; set; }
        /// <summary>
        /// 征收机关
        /// </summary>
        public static string TaxAgentID { get; set; }

        /// <summary>
        /// 服务地址
        /// </summary>
        public static string InterfaceAddress { get; set; }


        /// <summary>
        /// 是否代理
        /// </summary>
        public static bool IsProxy { get; set; }

        /// <summary>
        /// 代理地址
        /// </summary>
        public static string ProxyAddress { get; set; }

        /// <summary>
        /// 代理端口
        /// </summary>
        public static string ProxyPort { get; set; }
        /// <summary>
        /// 代理用户
        /// </summary>
        public static string ProxyName { get; set; }
        /// <summary>
        /// 代理用户密码
        /// </summary>
        public static string ProxyPwd { get; set; }


        public static string version = string.Empty;
        public static bool IsClear = false;

        public static double LeftWidth = 270d;

        /// <summary>
        /// 是否需要重启
        /// </summary>
        private static bool isrestart = false;
        /// <summary>
        /// Wraps the private isrestart field, which starts false.
        /// </summary>
        public static bool IsReStart
        {
            get
            {
                return CommonParam.isrestart;
            }
            set
            {
                CommonParam.isrestart = value;
            }
        }

        /// <summary>
        /// 升级文件地址
        /// </summary>
        public static string Update_URL
        {
            get
            {
                return "";
            }
        }

        #region 数据字典
        /// <summary>
        /// Reads jg.csv as UTF-8; the counter i only serves to skip the first line. Splitting is a
        /// plain comma split with no quote handling, so a field holding a comma shifts later
        /// columns. Each data line needs at least 8 columns or indexing throws. Columns 6 and 7
        /// become Code and Name, and 4 and 5 become SWJGDM and SWJGMC; columns 0 to 3 are ignored.
        /// A missing file makes the StreamReader constructor throw before anything is stored.
        /// </summary>
        public static void AddJGModel()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory + "jg.csv";

            int i = 0;
            using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (i == 0)
                    {
                        i++;
                        continue;
                    }
                    i++;

                    string[] bl = line.Split(',');

                    // A fresh handle is taken for every row and closed right after that row's
                    // Store, so nothing is held open between lines.
                    var db = DBHelper.GetDBS();
                    JGCode jg = new JGCode();
                    jg.Code = bl[6];
                    jg.Name = bl[7];
                    jg.SWJGDM = bl[4];
                    jg.SWJGMC = bl[5];
                    db.Store(jg);
                    db.Close();
                }
            }
        }

        /// <summary>
        /// 征收项目
        /// </summary>
        public static void LoadZsxmCsv()
        {
            // Same loop as AddJGModel, but each line needs at least 4 columns: 0 and 1 become
            // ZSXM_DM and ZSXMMC, and 2 and 3 become ZSPM_DM and ZSPMMC.
            string path = AppDomain.CurrentDomain.BaseDirectory + "zsxm.csv";
            int i = 0;
            using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (i == 0)
                    {
                        i++;
                        continue;
                    }
                    i++;

                    string[] bl = line.Split(',');

                    var db = DBHelper.GetDBS();
                    ZSPMDMBCode jg = new ZSPMDMBCode();
                    jg.ZSXM_DM = bl[0];
                    jg.ZSXMMC = bl[1];
                    jg.ZSPM_DM = bl[2];
                    jg.ZSPMMC = bl[3];
                    db.Store(jg);
                    db.Close();
                }
            }
        }

        /// <summary>
        /// 行政区域、银行行别、银行营业网点：首行为字段名，各列按字段名赋给同名属性
        /// </summary>
        public static void LoadCodeCsv<T>(string fileName) where T : new()
        {
            // Each header name must be a public property of T, matched case-sensitively by
            // GetProperty, and must accept a string. Otherwise GetProperty returns null and
            // SetValue throws, or the string is rejected. Every data line needs at least as many
            // columns as the header; extra columns are ignored. For example, header "Code,Name"
            // and line "01,X" give code.Code = "01" and code.Name = "X". A blank line splits into
            // one empty field, so it throws when the header has more than one column.
            string path = AppDomain.CurrentDomain.BaseDirectory + fileName;
            string[] head = null;
            using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    string[] bl = line.Split(',');
                    // head is null only before the first line, so that line becomes the
                    // property-name list and is never stored.
                    if (head == null)
                    {
                        head = bl;
                        continue;
                    }

                    var db = DBHelper.GetDBS();
                    T code = new T();
                    for (int j = 0; j < head.Length; j++)
                    {
                        typeof(T).GetProperty(head[j]).SetValue(code, bl[j], null);
                    }
                    db.Store(code);
                    db.Close();
                }
            }
        }

        /// <summary>
        /// Cache for GetQXModel. Once set, it is returned as is, so later edits to qx.csv are not
        /// seen during the process's life.
        /// </summary>
        private static List<QXCode> qxlist = null;

        /// <summary>
        /// Reads qx.csv once. Each data line needs at least 6 columns: Id, Name, Value, ParentId,
        /// an IsRecord flag and a '|'-separated role list. Only entries with an empty ParentId
        /// become roots in the returned list; descendants hang from them through Children and
        /// Parent. For example, rows A (empty parent), B (parent A) and C (parent B) give a list
        /// [A] with A.Children = [B], B.Children = [C] and C.Parent = B. Entries whose parent chain
        /// does not reach a root are read but never appear in the result.
        /// </summary>
        public static List<QXCode> GetQXModel()
        {
            if (qxlist == null)
            {
                // The cache is assigned before the file is read. If reading throws, later calls
                // find this non-null empty list and return it without reading again.
                qxlist = new List<QXCode>();
                string path = AppDomain.CurrentDomain.BaseDirectory + "qx.csv";
                int i = 0;
                List<QXCode> list = new List<QXCode>();
                using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
                {
                    String line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        if (i == 0)
                        {
                            i++;
                            continue;
                        }
                        QXCode model = new QXCode();
                        string[] bl = line.Split(',');
                        model.Id = bl[0];
                        model.Name = bl[1];
                        model.Value = bl[2];
                        model.ParentId = bl[3];
                        // Only the exact text "1" gives true; anything else, including "true" or
                        // an empty cell, gives false.
                        model.IsRecord = bl[4] == "1" ? true : false;
                        // An empty cell gives a one-element array holding an empty string, not an
                        // empty array.
                        model.Role = bl[5].Split('|');

                        list.Add(model);

                        i++;
                    }
                }

                // Roots are entries with a null or empty ParentId, taken in file order.
                foreach (var item in list.Where(q=>string.IsNullOrEmpty(q.ParentId)).ToList())
                {
                    var rs = list.Where(q => q.ParentId == item.Id).ToList();

                    // Where(...).ToList never returns null, so only the count matters. Entries
                    // with no children keep whatever Children value QXCode starts with, because it
                    // is assigned only when matches exist.
                    if (rs != null && rs.Count > 0)
                    {
                        item.Children = rs;
                        foreach (var child in rs)
                        {
                            child.Parent = item;
                        }
                        AddChildren(rs, list);
                    }

                    qxlist.Add(item);
                }


            }

            return qxlist;
        }

        /// <summary>
        /// Links children depth-first by rescanning the whole list for each node. With unique Ids
        /// this ends, because any entry reached from a root has a single parent chain leading back
        /// to that root and cannot lie on a cycle. If Ids repeat, a node can be revisited and the
        /// recursion need not stop.
        /// </summary>
        static void AddChildren(List<QXCode> childrens, List<QXCode> alllist)
        {
            foreach (var children in childrens)
            {
                var rs = alllist.Where(q => q.ParentId == children.Id).ToList();

                if (rs != null && rs.Count > 0)
                {
                    children.Children = rs;
                    foreach (var child in rs)
                    {
                        child.Parent = children;
                    }
                    AddChildren(rs, alllist);
                }
            }
        }

        /// <summary>
        /// Exact, case-sensitive match against the '|'-separated ZH_QX. For example, ZH_QX "x|y"
        /// gives true for "y" and false for "z". An empty segment, as in "x||y" or a trailing '|',
        /// makes CheckQX("") return true. Throws if ZH_QX is null.
        /// </summary>
        public static bool CheckQX(string qx)
        {
            var qxs = CommonParam.UserInfo.ZH_QX.Split('|');

            if (qxs.Contains(qx))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 申报预警
        /// </summary>
        public static void LoadSbyzCsv()
        {
            // Each line of sbyz.csv needs at least 6 columns. Column 3 is handled separately as
            // the length limit, so IsNumber and Remork come from columns 4 and 5.
            string path = AppDomain.CurrentDomain.BaseDirectory + "sbyz.csv";
            int i = 0;
            using (StreamReader sr = new StreamReader(path, Encoding.UTF8))
            {
                String line;
                while ((line = sr.ReadLine()) != null)
                {
                    if (i == 0)
                    {
                        i++;
                        continue;
                    }
                    i++;

                    string[] bl = line.Split(',');

                    var db = DBHelper.GetDBS();
                    SBYZCode jg = new SBYZCode();
                    jg.Code = bl[0];
                    jg.Jdmc = bl[1];
                    jg.IsEmpty = bl[2];
                    jg.IsNumber = bl[4];
                    jg.Remork = bl[5];
                    // An empty cell leaves MaxLength at its default. Digits are parsed, so "20"
                    // gives 20. Any other text gives -1.
                    if (!string.IsNullOrEmpty(bl[3]))
                    {
                        // TryParse sets len to 0 on failure, which overwrites the -1 given here;
                        // that is why the else branch assigns -1 explicitly.
                        int len = -1;
                        if (int.TryParse(bl[3], out len))
                        {
                            jg.MaxLength = len;
                        }
                        else
                        {
                            jg.MaxLength = -1;
                        }
                    }
                    db.Store(jg);
                    db.Close();

                }
            }
        }


        /// <summary>
        /// 个税证件类型
        /// </summary>
        /// <returns></returns>
        public static List<SFZJLX> GetSFZJLXList()
        {

            // Built on the first call and cached. Every call returns the same list instance, so a
            // caller that changes it changes it for all later callers. Each of the 20 codes also
            // appears in GetSFZJLX with the same name.
            if (_sfzjlx == null)
            {
                _sfzjlx = new List<SFZJLX>();
                _sfzjlx.Add(new SFZJLX() { Code = "201", Name = "居民身份证" });
                _sfzjlx.Add(new SFZJLX() { Code = "202", Name = "军官证" });
                _sfzjlx.Add(new SFZJLX() { Code = "203", Name = "武警警官证" });
                _sfzjlx.Add(new SFZJLX() { Code = "204", Name = "士兵证" });
                _sfzjlx.Add(new SFZJLX() { Code = "208", Name = "外国护照" });
                _sfzjlx.Add(new SFZJLX() { Code = "210", Name = "港澳居民来往内地通行证" });
                _sfzjlx.Add(new SFZJLX() { Code = "213", Name = "台湾居民来往大陆通行证" });
                _sfzjlx.Add(new SFZJLX() { Code = "216", Name = "外交官证" });
                _sfzjlx.Add(new SFZJLX() { Code = "219", Name = "香港永久性居民身份证" });
                _sfzjlx.Add(new SFZJLX() { Code = "220", Name = "台湾身份证" });
                _sfzjlx.Add(new SFZJLX() { Code = "221", Name = "澳门特别行政区永久性居民身份证" });

                _sfzjlx.Add(new SFZJLX() { Code = "227", Name = "中国护照" });

                _sfzjlx.Add(new SFZJLX() { Code = "233", Name = "外国人永久居留身份证（外国人永久居留证）" });

                _sfzjlx.Add(new SFZJLX() { Code = "237", Name = "中华人民共和国港澳居民居住证" });
                _sfzjlx.Add(new SFZJLX() { Code = "238", Name = "中华人民共和国台湾居民居住证" });
                _sfzjlx.Add(new SFZJLX() { Code = "239", Name = "中华人民共和国外国人工作许可证（A类）" });
                _sfzjlx.Add(new SFZJLX() { Code = "240", Name = "中华人民共和国外国人工作许可证（B类）" });
                _sfzjlx.Add(new SFZJLX() { Code = "241", Name = "中华人民共和国外国人工作许可证（C类）" });

                _sfzjlx.Add(new SFZJLX() { Code = "291", Name = "医学出生证明" });
                _sfzjlx.Add(new SFZJLX() { Code = "299", Name = "其他个人证件" });
            }

            return _sfzjlx;
        }

        private static List<SFZJLX> _sfzjlx = null;

        /// <summary>
        /// Builds a new list on every call. Items are anonymous objects typed as object, so callers
        /// reach Key and Value through data binding, reflection or dynamic. The first item has an
        /// empty Key and Value.
        /// </summary>
        public static List<object> GetTSRYListyl()
        {

            return new List<object>
            {
                new { Key = "", Value = "" },
                new { Key = "102100000308", Value = "低保重残城乡养老保险" }
            };
        }

        /// <summary>
        /// Maps unit codes 100 to 103 and 199, and personal codes 200 to 241, 291 and 299. A null
        /// or unknown code falls to default and returns string.Empty, because name is never
        /// reassigned.
        /// </summary>
        public static string GetSFZJLX(string code)
        {
            string name = string.Empty;
            switch (code)
            {
                case "100":
                    return "单位";
                case "101":
                    return "组织机构代码证";
                case "102":
                    return "营业执照";
                case "103":
                    return "税务登记证";
                case "199":
                    return "其他单位证件";
                case "200":
                    return "个人";
                case "201":
                    return "居民身份证";
                case "202":
                    return "军官证";
                case "203":
                    return "武警警官证";
                case "204":
                    return "士兵证";
                case "205":
                    return "军队离退休干部证";
                case "206":
                    return "残疾人证";
                case "207":
                    return "残疾军人证（1-8级）";
                case "208":
                    return "外国护照";
                case "209":
                    return "港澳同胞回乡证";
                case "210":
                    return "港澳居民来往内地通行证";
                case "211":
                    return "台胞证";
                case "212":
                    return "中华人民共和国往来港澳通行证";
                case "213":
                    return "台湾居民来往大陆通行证";
                case "214":
                    return "大陆居民往来台湾通行证";
                case "215":
                    return "外国人居留证";
                case "216":
                    return "外交官证";
                case "217":
                    return "使（领事）馆证";
                case "218":
                    return "海员证";
                case "219":
                    return "香港永久性居民身份证";
                case "220":
                    return "台湾身份证";
                case "221":
                    return "澳门特别行政区永久性居民身份证";
                case "222":
                    return "外国人身份证件";
                case "223":
                    return "高校毕业生自主创业证";
                case "224":
                    return "就业失业登记证";
                case "225":
                    return "退休证";
                case "226":
                    return "离休证";
                case "227":
                    return "中国护照";
                case "228":
                    return "城镇退役士兵自谋职业证";
                case "229":
                    return "随军家属身份证明";
                case "230":
                    return "中国人民解放军军官转业证书";
                case "231":
                    return "中国人民解放军义务兵退出现役证";
                case "232":
                    return "中国人民解放军士官退出现役证";
                case "233":
                    return "外国人永久居留身份证（外国人永久居留证）";
                case "234":
                    return "就业创业证";
                case "235":
                    return "香港特别行政区护照";
                case "236":
                    return "澳门特别行政区护照";
                case "237":
                    return "中华人民共和国港澳居民居住证";
                case "238":
                    return "中华人民共和国台湾居民居住证";
                case "239":
                    return "中华人民共和国外国人工作许可证（A类）";
                case "240":
                    return "中华人民共和国外国人工作许可证（B类）";
                case "241":
                    return "中华人民共和国外国人工作许可证（C类）";
                case "291":
                    return "医学出生证明";
                case "299":
                    return "其他个人证件";
                default:
                    break;
            }

            return name;
        }

        /// <summary>
        /// 险种名称
        /// </summary>
        /// <returns></returns>
        public static List<object> GetXZLXList()
        {

            // A new list on every call and, unlike most lists here, it has no empty first item.
            return new List<object>
            {
                new { Key = "170", Value = "城乡居民养老保险" },
                new { Key = "390", Value = "城乡居民医疗保险" },
            };
        }

        /// <summary>
        /// 申报类型
        /// </summary>
        /// <returns></returns>
        public static List<object> GetSBLXList()
        {

            // A new list on every call; Key "0" comes first, ahead of the four type codes.
            return new List<object>
            {
                new { Key = "0", Value = "全部" },
                new { Key = "1", Value = "日常申报" },
                new { Key = "2", Value = "补缴申报" },
                new { Key = "3", Value = "日常申报（缓缴）" },
                new { Key = "4", Value = "补缴申报（缓缴）" },
            };
        }

        /// <summary>
        /// 申报年度
        /// </summary>
        /// <returns></returns>
        public static List<string> GetSSNDList()
        {
            // Fixed span from 2019 through 2029 inclusive: 11 strings, whatever the current date.
            List<string> ls = new List<string>();
            for (int i = 2019; i <= 2029; i++)
            {
                ls.Add(i.ToString());
            }
            return ls;
        }

        public static List<string> GetXXSSNDList()
        {
            List<string> ls = new List<string>();
            // A window around the current year: for year Y it runs from Y-10 to Y+4, 15 strings in
            // all. DateTime.Now is read again on every pass, so if the year changes during the
            // loop the bounds move with it.
            for (int i = DateTime.Now.Year - 10; i <= DateTime.Now.Year + 4; i++)
            {
                ls.Add(i.ToString());
            }
            return ls;
        }

        /// <summary>
        /// A new list on every call, with an empty item first, then two project codes.
        /// </summary>
        public static List<object> GetZSXMList()
        {
            return new List<object>()
            {
                new { Key = "", Value = "" },
                new { Key = "10210", Value = "城乡居民养老保险" },
                new { Key = "10212", Value = "城乡居民医疗保险" }
            };
        }

        /// <summary>
        /// A new list on every call, with an empty item first. The other keys are grouped by the
        /// category named before the comma in each Value.
        /// </summary>
        public static List<object> GetTSRYList()
        {

            return new List<object>
            {
                new { Key = "", Value = "" },

                new { Key = "102120000330", Value = "院校学生,一般人员" },
                new { Key = "102120000331", Value = "院校学生,重度残疾人员" },
                new { Key = "102120000332", Value = "院校学生,享受低保人员" },
                new { Key = "102120000333", Value = "院校学生,民政低收入人员" },
                new { Key = "102120000334", Value = "院校学生,助学学生" },
                new { Key = "102120000335", Value = "院校学生,民政优抚对象" },
                new { Key = "102120000336", Value = "院校学生,民政特殊困难人员" },

                new { Key = "102120000350", Value = "高中以下学生儿童,一般人员" },
                new { Key = "102120000351", Value = "高中以下学生儿童,重度残疾人员" },
                new { Key = "102120000352", Value = "高中以下学生儿童,享受低保人员" },
                new { Key = "102120000353", Value = "高中以下学生儿童,民政低收入人员" },
                new { Key = "102120000354", Value = "高中以下学生儿童,民政优抚对象" },
                new { Key = "102120000355", Value = "高中以下学生儿童,民政特殊困难人员" },

                new { Key = "102120000370", Value = "新生儿,一般人员" },
                new { Key = "102120000371", Value = "新生儿,重度残疾人员" },
                new { Key = "102120000372", Value = "新生儿,享受低保人员" },
                new { Key = "102120000373", Value = "新生儿,民政低收入人员" },
                new { Key = "102120000374", Value = "新生儿,民政优抚对象" },
                new { Key = "102120000375", Value = "新生儿,民政特殊困难人员" },

                new { Key = "102120000310", Value = "成年居民,一般人员" },
                new { Key = "102120000311", Value = "成年居民,重度残疾人员" },
                new { Key = "102120000312", Value = "成年居民,享受低保人员" },
                new { Key = "102120000313", Value = "成年居民,民政低收入人员" },
                new { Key = "102120000314", Value = "成年居民,离休干部配偶" },
                new { Key = "102120000315", Value = "成年居民,民政优抚对象" },
                new { Key = "102120000316", Value = "成年居民,民政特殊困难人员" },
                new { Key = "102120000317", Value = "放弃补贴选高档" },
                new { Key = "102120000318", Value = "放弃补贴选中高档" },
            };
        }

        /// <summary>
        /// A new list on every call, with an empty item first, then six fixed key and name pairs.
        /// </summary>
        public static List<object> GetSQCZList()
        {

            return new List<object>
            {
                new { Key = "", Value = "" },
                new { Key = "120101002022", Value = "中共天津市委老干部局" },
                new { Key = "120103001016", Value = "市残联部门代管重度残疾人员户" },
                new { Key = "120104005057", Value = "市民政部门代管享受低保人员户" },
                new { Key = "120104005058", Value = "市民政部门代管特困救助人员户" },
                new { Key = "120104005059", Value = "市民政部门代管优抚对象人员户" },
                new { Key = "120104005063", Value = "市民政部门代管特殊困难人员户" },
            };
        }
        #endregion
    }
}
