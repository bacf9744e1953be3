/*
 * Shows the results of a declaration round trip in a WPF window: XML replies from the server are
 * parsed into DataTables, bound to one of several grids, and then exported to Excel or CSV or
 * written back into the workbook the user imported. A caller builds the window, optionally with
 * the imported member table and its path, then calls a Checkdata overload, which keeps _nsrsbh,
 * _LS_XLH, tsxxList and _isWrite for the later handlers. btnGoOn_Click sends NSRSBH and LS_XLH
 * back and keeps the reply's TRANS_SEQ. btnNextCaseClick then queries the result with that
 * sequence and stores dtSbjgResult for btnOutput2sbjg_Click. These fields carry state from one
 * step to the next, so the handlers depend on being called in that order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Windows;
using System.Xml;
using System.Windows.Controls;
using System.ComponentModel;
using MelraFen.Model;
using MelraFen.Common;
using MelraFen.Model.VirtualModel;
using Microsoft.Win32;
namespace MelraFen
{
    /// <summary>
    /// Interaction logic for DeclareInfoWindow.xaml
    /// </summary>
    public partial class DeclareInfoWindow : Window
    {
        /// <summary>
        /// Path of the workbook the member table came from; only the second constructor sets it.
        /// btnOutput1_Click and btnOutput2sbjg_Click write dt_ryxxdt back to this path. When it is
        /// empty, btnOutput1_Click reports the export as failed instead of writing.
        /// </summary>
        string file = string.Empty;
        /// <summary>
        /// Imported member table that results are written into. The code skips the rows before
        /// index 3 and relies on fixed column positions: column 3 holds the identity number matched
        /// against tsxxList, column 6 the count that FromXhToIndex adds up, and column 7 the text
        /// that messages are appended to. It stays null when the parameterless constructor is used.
        /// </summary>
        DataTable dt_ryxxdt;
        /// <summary>
        /// Identifier sent as NSRSBH with every later request. The Checkdata overloads that take
        /// data copy it from the upload, and the public btnNextCaseClick copies it from
        /// CommonParam._nsrsbh. The payment buttons hand it back to CommonParam._nsrsbh before
        /// opening their pages.
        /// </summary>
        string _nsrsbh = string.Empty;
        /// <summary>
        /// Value of the first LS_XLH element in the check reply. Both Checkdata overloads that take
        /// data refuse to go on when it is missing or empty. btnGoOn_Click and btnGoOn_Click2 send
        /// it back together with NSRSBH.
        /// </summary>
        string _LS_XLH = string.Empty;
        /// <summary>
        /// Sequence used to query the declaration result. The non-LSB branch of btnGoOn_Click
        /// clears it before each submit, then keeps the last non-empty TRANS_SEQ among the reply
        /// rows. The private btnNextCaseClick sends it, and the public overload sets it from its
        /// seq argument.
        /// </summary>
        string _TRANS_SEQ = string.Empty;
        /// <summary>
        /// Set by the caller before btnGoOn is clicked. True selects the branch of btnGoOn_Click
        /// that shows the submit reply directly; false selects the branch that keeps TRANS_SEQ and
        /// offers a follow-up result query.
        /// </summary>
        public bool isLSB = false;
        object _data;
        /// <summary>
        /// Messages per person gathered from braced payloads in TSXX elements. Each row element
        /// yields one entry holding its jfrsbh text as SFZJHM and the text before the brace as
        /// TSXX. Entries accumulate across Checkdata calls, and btnOutput1_Click joins them per
        /// identity number into the member table.
        /// </summary>
        List<SBF_SCJY_Response> tsxxList = new List<SBF_SCJY_Response>();
        /// <summary>
        /// Becomes true as soon as any TSXX text holds a brace. It switches btnOutput1_Click from
        /// exporting the grid to writing the gathered messages into the imported workbook.
        /// </summary>
        bool _isWrite = false;
        /// <summary>
        /// Table last built by Checkdata(upload, data), in whichever of its two layouts isodlcheck
        /// records.
        /// </summary>
        public DataTable dtdaochu1 = null;
        /// <summary>
        /// 针对一条错误或成功可一次全部写入到EXCEL的那种，true为一行多个的，flase为多行
        /// </summary>
        public bool isodlcheck = true;
        /// <summary>
        /// Per-person table built by Checkdata(upload) and exported by btnOutputReturn_Click; it
        /// stays null until that overload has run.
        /// </summary>
        DataTable dtReturn = null;
        public DataTable _ryxxdt = null;//保存明细表
        /// <summary>
        /// Copy of the table shown in dgDetai2 after a result query. Its column order is fixed:
        /// CODE, MESSAGE, SE, YZPZXH, SBRQ, JFMXXH, SBYY, SFZJHM. In the failure case row 0 is the
        /// summary row. btnOutput2sbjg_Click relies on both when it reads columns 5 and 6 from row
        /// 1 on.
        /// </summary>
        DataTable dtSbjgResult;
        public string FileName = "";
        /// <summary>
        /// Outcome text of the last query made through the private btnNextCaseClick;
        /// DoWorkCompleted does not set it. btnOutput2sbjg_Click writes errors back into the
        /// workbook only when it equals the failure text, and otherwise exports dtSbjgResult.
        /// </summary>
        string codeOutPut;
        /// <summary>
        /// Both constructors attach this handler to Closed, so every close of the window ends with
        /// a forced garbage collection.
        /// </summary>
        public void FooClosed(object sender, EventArgs e)
        {
            GC.Collect();
        }
        /// <summary>
        /// 申报详情无成员列表构造函数
        /// </summary>
        public DeclareInfoWindow()
        {
            // InitializeComponent must run first, so that jgts and the other named controls exist
            // before the constructor sets them.
            InitializeComponent();
            // Chooses the hint shown in jgts from the user's role. ToUpper makes the test
            // case-insensitive: a role of "a" becomes "A" and gets the shorter query name, as do
            // SA and U. Any other role, and an empty or null role, get the wording that starts
            // with 单位. The same block recurs in the second constructor and in the submit and query
            // handlers, so the hint is refreshed each time.
            string role = CommonParam.UserInfo.USER_ROLE;
            this.Closed += new EventHandler(FooClosed);
            if (!String.IsNullOrEmpty(role))
            {
                if (role.ToUpper() != "SA" && role.ToUpper() != "A" && role.ToUpper() != "U")
                {
                    jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
                }
                else
                {
                    jgts.Text = "提示：申报成功可以通过“虚拟户医疗申报汇总明细查询”核实申报结果";
                }
            }
            else
            {
                jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
            }
        }

        /// <summary>
        /// 无申报详情有成员列表构造函数
        /// </summary>
        /// <param name="_ryxxdt"></param>
        public DeclareInfoWindow(DataTable _ryxxdt, string files)
        {
            // Same start as the parameterless constructor: the controls are created, the close
            // handler is attached and the role hint is set.
            InitializeComponent();
            this.Closed += new EventHandler(FooClosed);
            string role = CommonParam.UserInfo.USER_ROLE;
            if (!String.IsNullOrEmpty(role))
            {
                if (role.ToUpper() != "SA" && role.ToUpper() != "A" && role.ToUpper() != "U")
                {
                    jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
                }
                else
                {
                    jgts.Text = "提示：申报成功可以通过“虚拟户医疗申报汇总明细查询”核实申报结果";
                }
            }
            else
            {
                jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
            }
            // Keeps the member table and its path for the write-back exports. Both are only read
            // later, by btnOutput1_Click, btnOutput2sbjg_Click and FromXhToIndex.
            dt_ryxxdt = _ryxxdt;
            file = files;
            // All four result grids start collapsed, so nothing shows until a Checkdata overload
            // fills one grid and makes it visible.
            dgResult1.Visibility = Visibility.Collapsed;
            dgResult.Visibility = Visibility.Collapsed;
            dgDetail.Visibility = Visibility.Collapsed;
            dgLDHResult1.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Parses the check reply in upload.ResponseStr into dgResult and returns true. Each SBB
        /// element gives one summary row, followed by one row per person from any braced payload.
        /// It shows a message and returns false when LS_XLH is missing or empty, or when anything
        /// in the parse throws. It keeps the identifier, LS_XLH, the messages in tsxxList and the
        /// _isWrite flag for the later handlers. Unlike Checkdata(upload, data), it sets neither
        /// isodlcheck nor dtdaochu1.
        /// </summary>
        public bool Checkdata1(UpLoadFiles upload, object data)
        {
            try
            {
                // The identifier is stored before any check, so a reply rejected further on still
                // leaves it in place for later handlers.
                _nsrsbh = upload.Nsrsbh;
                _data = data;
                // XmlResolver is null, so the parser fetches no external resources named in the
                // reply. Every XmlDocument in the window is created the same way.
                XmlDocument xxd = new XmlDocument { XmlResolver = null };
                xxd.LoadXml(upload.ResponseStr);
                // GetElementsByTagName searches the whole document, so LS_XLH may sit at any
                // depth; only the first match is used.
                if (xxd.GetElementsByTagName("LS_XLH").Count == 0)
                {
                    MessageBox.Show("缺少临时序列号", MessageBoxStyle.HTOrange);
                    return false;
                }
                _LS_XLH = xxd.GetElementsByTagName("LS_XLH")[0].InnerText;
                if (string.IsNullOrEmpty(_LS_XLH))
                {
                    MessageBox.Show("临时序列号值为空", MessageBoxStyle.HTOrange);
                    return false;
                }

                // All six columns hold text. Summary rows fill TSXX1 and TSXX2, and person rows
                // fill JFRSBH, RYBH and RYMC; every other cell stays empty.
                DataTable dt = new DataTable();
                dt.Columns.Add("BBLX");
                dt.Columns.Add("TSXX1");
                dt.Columns.Add("TSXX2");
                dt.Columns.Add("JFRSBH");
                dt.Columns.Add("RYBH");
                dt.Columns.Add("RYMC");

                // A missing ZTJG_DM or BBLX element yields an empty string rather than an
                // exception.
                string ZTJG_DM = xxd.GetElementsByTagName("ZTJG_DM").Count > 0 ? xxd.GetElementsByTagName("ZTJG_DM")[0].InnerText : "";
                string BBLX = xxd.GetElementsByTagName("BBLX").Count > 0 ? xxd.GetElementsByTagName("BBLX")[0].InnerText : "";

                // The submit button appears only for ZTJG_DM values 00 and 10. Any other value, or
                // none, leaves it as the XAML set it.
                if (ZTJG_DM == "00" || ZTJG_DM == "10")
                {
                    btnGoOn.Visibility = System.Windows.Visibility.Visible;
                }
                // Each SBB element gives one summary row. Its direct TSXX child goes to TSXX1, and
                // the TSXX inside each MX of its BBJY goes to TSXX2; when several MX carry a TSXX,
                // the last one wins.
                foreach (XmlNode xxn in xxd.GetElementsByTagName("SBB"))
                {
                    DataRow dr = dt.NewRow();
                    string xmlitem = string.Empty;
                    foreach (XmlNode n in xxn.ChildNodes)
                    {
                        if (n.Name == "TSXX")
                        {
                            dr["TSXX1"] = n.InnerText;
                        }
                        else if (n.Name == "BBJY")
                        {
                            // An empty BBJY ends the scan of this SBB's children, so a TSXX placed
                            // after it is not read. The row is still added below with whatever it
                            // has.
                            if (n.ChildNodes.Count == 0)
                            {
                                break;
                            }
                            foreach (XmlNode mItem in n.ChildNodes)
                            {
                                if (mItem.Name == "MX")
                                {
                                    foreach (XmlNode mxItem in mItem.ChildNodes)
                                    {
                                        if (mxItem.Name == "TSXX")
                                        {
                                            // A TSXX whose text holds a brace carries an embedded
                                            // document. Example: with InnerXml
                                            // 人员有误{<root><row><jfrsbh>X1</jfrsbh></row></root>},
                                            // the InnerText prefix 人员有误 goes to TSXX2 and xmlitem
                                            // becomes <root><row><jfrsbh>X1</jfrsbh></row></root>.
                                            // The payload is cut from InnerXml because InnerText
                                            // has lost the tags. The cut runs from the first
                                            // opening brace to the first closing brace, so the
                                            // payload must be one well-formed element with no
                                            // braces of its own.
                                            if (mxItem.InnerText.Contains('{'))
                                            {
                                                _isWrite = true;
                                                dr["TSXX2"] = mxItem.InnerText.Substring(0, mxItem.InnerText.IndexOf('{'));
                                                var aaasds = mxItem.InnerXml;
                                                var aa22222 = mxItem.InnerText.Substring(0, mxItem.InnerText.IndexOf('{'));
                                                xmlitem = aaasds.Substring(aaasds.IndexOf("{") + 1, aaasds.IndexOf("}") - (aaasds.IndexOf("{") + 1));

                                                XmlDocument xxdmxItem = new XmlDocument { XmlResolver = null };
                                                // Parsing the payload here fills tsxxList. The same
                                                // text is parsed again below to build the person
                                                // rows.
                                                xxdmxItem.LoadXml(xmlitem);

                                                var list2 = xxdmxItem.GetElementsByTagName("row");

                                                // Every row element adds one entry, even one without
                                                // a jfrsbh child; that entry keeps the model's
                                                // defaults.
                                                foreach (XmlNode even in list2)
                                                {
                                                    SBF_SCJY_Response model = new SBF_SCJY_Response();
                                                    foreach (XmlNode evn in even.ChildNodes)
                                                    {
                                                        if (evn.Name == "jfrsbh")
                                                        {
                                                            model.SFZJHM = evn.InnerText;
                                                            model.TSXX = aa22222;
                                                        }
                                                    }
                                                    tsxxList.Add(model);
                                                }
                                            }
                                            else
                                            {
                                                dr["TSXX2"] = mxItem.InnerText;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The summary row goes in before its person rows, so the grid shows each SBB's
                    // message directly above the people it names.
                    dt.Rows.Add(dr);
                    // xmlitem holds the payload of the last braced TSXX in this SBB. Its rows
                    // become person rows with JFRSBH, RYBH and RYMC and nothing in the message
                    // columns.
                    if (!string.IsNullOrEmpty(xmlitem))
                    {
                        XmlDocument document = new XmlDocument { XmlResolver = null };
                        document.LoadXml(xmlitem);
                        // Only row elements that are direct children of a root element are taken.
                        // Children other than jfrsbh, rybh and rymc are ignored.
                        foreach (XmlNode item in document.GetElementsByTagName("root"))
                        {
                            if (item.Name == "root")
                            {
                                foreach (XmlNode drItem in item.ChildNodes)
                                {
                                    if (drItem.Name == "row")
                                    {
                                        DataRow dri = dt.NewRow();
                                        foreach (XmlNode drTtemItem in drItem.ChildNodes)
                                        {
                                            if (drTtemItem.Name == "jfrsbh")
                                            {
                                                dri["JFRSBH"] = drTtemItem.InnerText;
                                            }
                                            if (drTtemItem.Name == "rybh")
                                            {
                                                dri["RYBH"] = drTtemItem.InnerText;
                                            }
                                            if (drTtemItem.Name == "rymc")
                                            {
                                                dri["RYMC"] = drTtemItem.InnerText;
                                            }
                                        }
                                        dt.Rows.Add(dri);
                                    }
                                }
                            }
                        }
                    }
                }
                // The grid is bound only after every SBB is parsed, so a reply that fails half way
                // leaves the grid as it was.
                dgResult.ItemsSource = dt.DefaultView;
            }
            catch (Exception ex)
            {
                // Any exception, including malformed XML in the reply or in a braced payload, is
                // logged in full and reported as a parse failure.
                MessageBox.Show("报文解析失败", MessageBoxStyle.HTOrange);
                CommonFun.Log("DeclareInfoWindow窗口", ex.ToString());
                return false;

            }
            return true;
        }

        /// <summary>
        /// Parses the check reply like Checkdata1 but picks the layout from the number of MX
        /// elements, and records the choice for the export. With at most one MX it builds the
        /// SBB-per-row table in dgResult1 and sets isodlcheck true. Otherwise it builds a numbered
        /// table of every BBJY child in dgResult and sets isodlcheck false. Either table is also
        /// kept in dtdaochu1. It returns false after a message when LS_XLH is missing or empty, or
        /// when the parse throws.
        /// </summary>
        public bool Checkdata(UpLoadFiles upload, object data)
        {
            try
            {
                // G counts MX elements anywhere in the reply. Example: one BBJY with three MX
                // children gives G = 3 and the numbered layout; a reply with a single MX, or none,
                // gives the SBB layout.
                int G = 0;
                //保存响应报文的nsrsbh
                _nsrsbh = upload.Nsrsbh;
                _data = data;
                XmlDocument xxs = new XmlDocument { XmlResolver = null };
                xxs.LoadXml(upload.ResponseStr);
                if (xxs.GetElementsByTagName("LS_XLH").Count == 0)
                {
                    MessageBox.Show("缺少临时序列号", MessageBoxStyle.HTOrange);
                    return false;
                }
                _LS_XLH = xxs.GetElementsByTagName("LS_XLH")[0].InnerText;
                if (string.IsNullOrEmpty(_LS_XLH))
                {
                    MessageBox.Show("临时序列号值为空", MessageBoxStyle.HTOrange);
                    return false;
                }
                foreach (XmlNode mItem in xxs.GetElementsByTagName("MX"))
                {
                    G++;
                }
                // The SBB layout parses exactly as Checkdata1 does, with the same columns and the
                // same handling of braced payloads; only the target grid and the flags differ.
                if (G <= 1)
                {
                    DataTable dt = new DataTable();
                    dt.Columns.Add("BBLX");
                    dt.Columns.Add("TSXX1");
                    dt.Columns.Add("TSXX2");
                    dt.Columns.Add("JFRSBH");
                    dt.Columns.Add("RYBH");
                    dt.Columns.Add("RYMC");

                    string ZTJG_DM = xxs.GetElementsByTagName("ZTJG_DM").Count > 0 ? xxs.GetElementsByTagName("ZTJG_DM")[0].InnerText : "";
                    string BBLX = xxs.GetElementsByTagName("BBLX").Count > 0 ? xxs.GetElementsByTagName("BBLX")[0].InnerText : "";

                    if (ZTJG_DM == "00" || ZTJG_DM == "10")
                    {
                        btnGoOn.Visibility = System.Windows.Visibility.Visible;
                    }
                    foreach (XmlNode xxn in xxs.GetElementsByTagName("SBB"))
                    {
                        DataRow dr = dt.NewRow();
                        string xmlitem = string.Empty;
                        foreach (XmlNode n in xxn.ChildNodes)
                        {
                            if (n.Name == "TSXX")
                            {
                                dr["TSXX1"] = n.InnerText;
                            }
                            else if (n.Name == "BBJY")
                            {
                                if (n.ChildNodes.Count == 0)
                                {
                                    break;
                                }
                                foreach (XmlNode mItem in n.ChildNodes)
                                {
                                    if (mItem.Name == "MX")
                                    {
                                        foreach (XmlNode mxItem in mItem.ChildNodes)
                                        {
                                            if (mxItem.Name == "TSXX")
                                            {
                                                if (mxItem.InnerText.Contains('{'))
                                                {
                                                    _isWrite = true;
                                                    dr["TSXX2"] = mxItem.InnerText.Substring(0, mxItem.InnerText.IndexOf('{'));
                                                    var aaasds = mxItem.InnerXml;
                                                    var aa22222 = mxItem.InnerText.Substring(0, mxItem.InnerText.IndexOf('{'));
                                                    xmlitem = aaasds.Substring(aaasds.IndexOf("{") + 1, aaasds.IndexOf("}") - (aaasds.IndexOf("{") + 1));

                                                    XmlDocument xxdmxItem = new XmlDocument { XmlResolver = null };
                                                    xxdmxItem.LoadXml(xmlitem);

                                                    var list2 = xxdmxItem.GetElementsByTagName("row");

                                                    foreach (XmlNode even in list2)
                                                    {
                                                        SBF_SCJY_Response model = new SBF_SCJY_Response();
                                                        foreach (XmlNode evn in even.ChildNodes)
                                                        {
                                                            if (evn.Name == "jfrsbh")
                                                            {
                                                                model.SFZJHM = evn.InnerText;
                                                                model.TSXX = aa22222;
                                                            }
                                                        }
                                                        tsxxList.Add(model);
                                                    }
                                                }
                                                else
                                                {
                                                    dr["TSXX2"] = mxItem.InnerText;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        dt.Rows.Add(dr);
                        if (!string.IsNullOrEmpty(xmlitem))
                        {
                            XmlDocument document = new XmlDocument { XmlResolver = null };
                            document.LoadXml(xmlitem);
                            foreach (XmlNode item in document.GetElementsByTagName("root"))
                            {
                                if (item.Name == "root")
                                {
                                    foreach (XmlNode drItem in item.ChildNodes)
                                    {
                                        if (drItem.Name == "row")
                                        {
                                            DataRow dri = dt.NewRow();
                                            foreach (XmlNode drTtemItem in drItem.ChildNodes)
                                            {
                                                if (drTtemItem.Name == "jfrsbh")
                                                {
                                                    dri["JFRSBH"] = drTtemItem.InnerText;
                                                }
                                                if (drTtemItem.Name == "rybh")
                                                {
                                                    dri["RYBH"] = drTtemItem.InnerText;
                                                }
                                                if (drTtemItem.Name == "rymc")
                                                {
                                                    dri["RYMC"] = drTtemItem.InnerText;
                                                }
                                            }
                                            dt.Rows.Add(dri);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // isodlcheck true tells btnOutput1_Click to read dgResult1 with its five
                    // headers. dgResult is hidden rather than collapsed, so it still takes its
                    // layout space.
                    dtdaochu1 = dt;
                    isodlcheck = true;
                    dgResult1.ItemsSource = dt.DefaultView;
                    dgResult1.Visibility = System.Windows.Visibility.Visible;
                    dgResult.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    // The numbered layout starts with four columns; JFRSBH, RYBH and RYMC are
                    // added only once a braced payload turns up.
                    DataTable dt = new DataTable();
                    dt.Columns.Add("XH");
                    dt.Columns.Add("TSXX");
                    dt.Columns.Add("JYBS");
                    dt.Columns.Add("TSXX2");

                    string ZTJG_DM = xxs.GetElementsByTagName("ZTJG_DM").Count > 0 ? xxs.GetElementsByTagName("ZTJG_DM")[0].InnerText : "";
                    string BBLX = xxs.GetElementsByTagName("BBLX").Count > 0 ? xxs.GetElementsByTagName("BBLX")[0].InnerText : "";

                    if (ZTJG_DM == "00" || ZTJG_DM == "10")
                    {
                        btnGoOn.Visibility = System.Windows.Visibility.Visible;
                    }
                    // Only the first BBJY decides between the two sub-layouts. A reply with no
                    // BBJY makes mItem null, the next line throws, and the catch reports a parse
                    // failure.
                    XmlNode mItem = xxs.GetElementsByTagName("BBJY")[0];
                    if (mItem.ChildNodes.Count == 0)
                    {
                        // With an empty first BBJY, each SBB becomes one row holding its direct
                        // TSXX child.
                        foreach (XmlNode xxn in xxs.GetElementsByTagName("SBB"))
                        {

                            DataRow dr = dt.NewRow();
                            int j = 1;
                            dr["XH"] = (j++).ToString();
                            foreach (XmlNode n in xxn.ChildNodes)
                            {
                                if (n.Name == "TSXX")
                                {
                                    dr["TSXX"] = n.InnerText;
                                }
                            }
                            dt.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        string aa22222 = string.Empty;
                        // Each child of each BBJY becomes one row numbered by j. j starts again at
                        // 1 for every BBJY and counts only these rows, not the person rows
                        // inserted after them. Example: a BBJY with three MX children yields rows
                        // numbered 1, 2 and 3, each followed by any people from its payload.
                        foreach (XmlNode xxn in xxs.GetElementsByTagName("BBJY"))
                        {

                            int j = 1;

                            foreach (XmlNode drItme in xxn)
                            {

                                DataRow dr = dt.NewRow();
                                string xmlitem = string.Empty;
                                foreach (XmlNode drTtemItem in drItme)
                                {
                                    // XH is set while the child's own children are read, so a
                                    // child without children gets a row with no number.
                                    dr["XH"] = (j).ToString();
                                    if (drTtemItem.Name == "JYBS")
                                    {
                                        dr["JYBS"] = drTtemItem.InnerText;
                                    }
                                    if (drTtemItem.Name == "TSXX")
                                    {
                                        // A braced TSXX is split as in the SBB layout. The text
                                        // before the brace becomes TSXX. The payload adds one
                                        // tsxxList entry per row element and, further down, one
                                        // person row per row element.
                                        if (drTtemItem.InnerText.Contains('{'))
                                        {
                                            _isWrite = true;
                                            aa22222 = drTtemItem.InnerText.Substring(0, drTtemItem.InnerText.IndexOf('{'));
                                            dr["TSXX"] = drTtemItem.InnerText.Substring(0, drTtemItem.InnerText.IndexOf('{'));
                                            var aaasds = drTtemItem.InnerXml;
                                            var bbbb2222 = drTtemItem.InnerText.Substring(0, drTtemItem.InnerText.IndexOf('{'));
                                            xmlitem = aaasds.Substring(aaasds.IndexOf("{") + 1, aaasds.IndexOf("}") - (aaasds.IndexOf("{") + 1));

                                            XmlDocument xxdmxItem = new XmlDocument { XmlResolver = null };
                                            xxdmxItem.LoadXml(xmlitem);

                                            var list2 = xxdmxItem.GetElementsByTagName("row");

                                            foreach (XmlNode even in list2)
                                            {
                                                SBF_SCJY_Response model = new SBF_SCJY_Response();
                                                foreach (XmlNode evn in even.ChildNodes)
                                                {
                                                    if (evn.Name == "jfrsbh")
                                                    {
                                                        model.SFZJHM = evn.InnerText;
                                                        model.TSXX = bbbb2222;
                                                    }
                                                }
                                                tsxxList.Add(model);
                                            }
                                        }
                                        else
                                        {
                                            dr["TSXX"] = drTtemItem.InnerText;
                                        }
                                    }
                                }
                                dt.Rows.Add(dr);
                                if (!string.IsNullOrEmpty(xmlitem))
                                {
                                    // The person columns are added when first needed; rows added
                                    // earlier simply have empty cells in them.
                                    if (!dt.Columns.Contains("JFRSBH"))
                                        dt.Columns.Add("JFRSBH");
                                    if (!dt.Columns.Contains("RYBH"))
                                        dt.Columns.Add("RYBH");
                                    if (!dt.Columns.Contains("RYMC"))
                                        dt.Columns.Add("RYMC");
                                    XmlDocument document = new XmlDocument { XmlResolver = null };
                                    document.LoadXml(xmlitem);
                                    foreach (XmlNode item in document.GetElementsByTagName("root"))
                                    {
                                        if (item.Name == "root")
                                        {
                                            foreach (XmlNode drItem in item.ChildNodes)
                                            {
                                                if (drItem.Name == "row")
                                                {
                                                    DataRow dri = dt.NewRow();
                                                    foreach (XmlNode drTtemItem in drItem.ChildNodes)
                                                    {
                                                        if (drTtemItem.Name == "jfrsbh")
                                                        {
                                                            dri["JFRSBH"] = drTtemItem.InnerText;
                                                        }
                                                        if (drTtemItem.Name == "rybh")
                                                        {
                                                            dri["RYBH"] = drTtemItem.InnerText;
                                                        }
                                                        if (drTtemItem.Name == "rymc")
                                                        {
                                                            dri["RYMC"] = drTtemItem.InnerText;
                                                        }
                                                    }
                                                    dt.Rows.Add(dri);
                                                }
                                            }
                                        }
                                    }
                                }
                                j++;
                            }
                        }
                    }
                    // isodlcheck false tells btnOutput1_Click to export dgResult with its three
                    // headers.
                    isodlcheck = false;
                    dtdaochu1 = dt;
                    dgResult.ItemsSource = dt.DefaultView;
                    dgResult.Visibility = System.Windows.Visibility.Visible;
                    dgResult1.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("报文解析失败", MessageBoxStyle.HTOrange);
                CommonFun.Log("DeclareInfoWindow窗口", ex.ToString());
                return false;

            }
            return true;
        }

        /// <summary>
        /// 加载未申报的数据
        /// </summary>
        /// <param name="upload"></param>
        /// <returns></returns>
        public bool Checkdata(UpLoadFiles upload)
        {
            try
            {
                // Reads a per-person reply. The counts CGCLRS and CLRS go into jyjgLDH, and each
                // ROW element becomes one row in dgLDHResult1. Unlike the other overloads, it
                // neither checks LS_XLH nor stores the identifier. It keeps the table in dtReturn
                // for btnOutputReturn_Click.
                XmlDocument xxs = new XmlDocument { XmlResolver = null };
                xxs.LoadXml(upload.ResponseStr);
                DataTable dt = new DataTable();
                dt.Columns.Add("SFZJLX_DM");
                dt.Columns.Add("SFZJHM");
                dt.Columns.Add("RYMC");
                dt.Columns.Add("CLJG");
                dt.Columns.Add("CWXX");

                // Only the first CGCLRS and CLRS are read. If either is missing, the indexer gives
                // null and InnerText throws. The catch then reports a parse failure, so no grid is
                // shown.
                string countGood = xxs.GetElementsByTagName("CGCLRS")[0].InnerText;
                string countFalse = xxs.GetElementsByTagName("CLRS")[0].InnerText;
                // Example: CGCLRS 8 and CLRS 2 produce two lines, 处理成功：8人 and 处理失败：2人.
                jyjgLDH.Text = "处理成功：" + countGood.ToString() + "人\n" + "处理失败：" + countFalse.ToString() + "人";
                jyjgLDH.Visibility = Visibility.Visible;
                // ROW is matched by exact, case-sensitive name anywhere in the reply; children
                // with other names are ignored.
                foreach (XmlNode xxn in xxs.GetElementsByTagName("ROW"))
                {
                    DataRow dr = dt.NewRow();
                    foreach (XmlNode n in xxn)
                    {
                        if (n.Name == "SFZJLX_DM") //身份证件类型
                        {
                            dr["SFZJLX_DM"] = n.InnerText;
                        }
                        if (n.Name == "SFZJHM")//身份证件号码
                        {
                            dr["SFZJHM"] = n.InnerText;
                        }
                        if (n.Name == "RYMC")//人员姓名
                        {
                            dr["RYMC"] = n.InnerText;
                        }
                        // Only the exact value N reads as failure; any other value, including an
                        // empty one, is shown as success.
                        if (n.Name == "CLJG")//处理结果
                        {
                            if (n.InnerText == "N")
                                dr["CLJG"] = "处理失败";
                            else
                                dr["CLJG"] = "处理成功";
                        }
                        // While CWXX is still unset, the first other child sets it to an empty
                        // string, so a row without CWXX shows an empty cell. A CWXX that comes
                        // later still overwrites it.
                        if (n.Name == "CWXX")//提示信息
                        {
                            dr["CWXX"] = n.InnerText;
                        }
                        else if (dr.IsNull("CWXX"))
                        {
                            dr["CWXX"] = "";
                        }
                    }
                    dt.Rows.Add(dr);
                }
                // The table is kept so that btnOutputReturn_Click can rename its columns for
                // export; the grid binds to the same table.
                dtReturn = dt;
                dgLDHResult1.ItemsSource = dt.DefaultView;
                dgResult.Visibility = Visibility.Hidden;
                dgResult1.Visibility = Visibility.Hidden;
                dgLDHResult1.Visibility = Visibility.Visible;
                // This layout has its own export button, so the check-result export is hidden.
                btnOutput1.Visibility = Visibility.Collapsed;
                btnOutputReturn.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MessageBox.Show("报文解析失败", MessageBoxStyle.HTOrange);
                CommonFun.Log("DeclareInfoWindow窗口", ex.ToString());
                return false;

            }
            return true;
        }

        /// <summary>
        /// Sends NSRSBH and LS_XLH from the last check and shows the submit reply in dgDetail, one
        /// row per SBB, with codes and dates turned into text. It works like the LSB branch of
        /// btnGoOn_Click. It also shows both payment buttons when a row reports code 00.
        /// </summary>
        private void btnGoOn_Click2(object sender, RoutedEventArgs e)
        {
            // The request body is a ROOT element with NSRSBH and LS_XLH children;
            // HttpCommon.SetReport puts it into upload before the send.
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", _nsrsbh));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("LS_XLH", _LS_XLH));
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            upload.Nsrsbh = _nsrsbh;
            // WaitWindowBar takes two delegates. The first receives a BackgroundWorker, reports
            // progress at 0, 50 and 100 and performs the send. The second reads the reply that the
            // send left in upload and updates the controls.
            WaitWindowBar s = new WaitWindowBar("正在发送数据,请等待...", obj =>
            {

                (obj as BackgroundWorker).ReportProgress(0, "正在发送数据，请等待...");
                HttpCommon.SetReport(upload, xmlTreeNode);
                (obj as BackgroundWorker).ReportProgress(50, string.Format("正在发送数据，请等待..."));
                // The HttpHelper is disposed as soon as GetFromServer returns.
                using (HttpHelper http = new HttpHelper("申报存库", upload))
                {
                    http.GetFromServer();
                }
                (obj as BackgroundWorker).ReportProgress(100, "发送数据完成...");
            }, obj =>
            {
                try
                {
                    // Columns come from the first SBB in the reply, so SBJG, SSSQ_Q, SSSQ_Z and
                    // SFSKBZ must be among its children. A missing one makes the indexers below
                    // throw, and the catch shows the retry message with the grid unchanged. A
                    // reply without SBB yields an empty table, and the loop does nothing.
                    DataTable dt = GetDTFromXml(upload.ResponseStr, "SBB");
                    foreach (DataRow item in dt.Rows)
                    {
                        // Known codes become text: 00 is success, 10 means already declared this
                        // period, 20 and 30 are errors of the two systems, and 40 means the main
                        // tax was not declared. Any other code is left as it came.
                        switch (item["SBJG"].ToString())
                        {
                            case "00": item["SBJG"] = "申报成功";
                                SFXY_JF.Visibility = Visibility.Visible;
                                YH_JF.Visibility = Visibility.Visible;
                                break;
                            case "10": item["SBJG"] = "本期已申报"; break;
                            case "20": item["SBJG"] = "征管系统申报异常"; break;
                            case "30": item["SBJG"] = "申报系统申报异常"; break;
                            case "40": item["SBJG"] = "主税未申报"; break;
                        }
                        // BBLX is overwritten with the same form title for every row, whatever the
                        // reply said.
                        item["BBLX"] = "《社会保险费缴费申报表(适用城乡居民虚拟户汇总申报)》";
                        // Both period dates must be exactly eight digits in yyyyMMdd form; they
                        // are rewritten as year年month月day日. GetDTFromXml turns a literal null into
                        // an empty string. Such a value, or any other form, throws here, and the
                        // catch drops the whole reply.
                        IFormatProvider culture = new CultureInfo("zh-CN", true);
                        item["SSSQ_Q"] = DateTime.ParseExact(item["SSSQ_Q"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                        item["SSSQ_Z"] = DateTime.ParseExact(item["SSSQ_Z"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                        // SFSKBZ Y and N become 是 and 否; other values stay as they are.
                        switch (item["SFSKBZ"].ToString())
                        {
                            case "Y":
                                item["SFSKBZ"] = "是";
                                break;
                            case "N":
                                item["SFSKBZ"] = "否";
                                break;
                            default:
                                break;
                        }
                    }
                    // On success dgDetail replaces dgResult and the detail export button appears.
                    // The submit button is hidden, which keeps the same LS_XLH from being sent
                    // again from this window.
                    dgDetail.ItemsSource = dt.DefaultView;
                    dgDetail.Visibility = Visibility.Visible;
                    dgResult.Visibility = Visibility.Collapsed;
                    btnOutput2.Visibility = Visibility.Visible;
                    btnGoOn.Visibility = Visibility.Collapsed;
                    jyjg.Visibility = Visibility.Collapsed;
                    sbjg.Visibility = Visibility.Visible;
                    btnOutput1.Visibility = Visibility.Collapsed;
                }
                catch (Exception ex)
                {
                    CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                    MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                }
            });
            // Owner keeps the wait window above this one, and ShowDialog blocks until the wait
            // window closes.
            s.Owner = this;
            s.ShowDialog();
        }

        /// <summary>
        /// Submits the checked data. With isLSB, the reply is shown as in btnGoOn_Click2 but
        /// without the payment buttons. Otherwise, code 00 is shown as accepted and the window
        /// switches to the accepted state with btnNextCase. The reply's TRANS_SEQ is kept so that
        /// btnNextCaseClick can query the final result.
        /// </summary>
        private void btnGoOn_Click(object sender, RoutedEventArgs e)
        {
            if (isLSB)
            {
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", _nsrsbh));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("LS_XLH", _LS_XLH));
                UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
                upload.Nsrsbh = _nsrsbh;
                WaitWindowBar s = new WaitWindowBar("正在发送数据,请等待...", obj =>
                {
                    (obj as BackgroundWorker).ReportProgress(0, "正在发送数据，请等待...");
                    HttpCommon.SetReport(upload, xmlTreeNode);
                    (obj as BackgroundWorker).ReportProgress(50, string.Format("正在发送数据，请等待..."));
                    using (HttpHelper http = new HttpHelper("申报存库", upload))
                    {
                        http.GetFromServer();
                    }
                    (obj as BackgroundWorker).ReportProgress(100, "发送数据完成...");
                }, obj =>
                {
                    try
                    {
                        DataTable dt = GetDTFromXml(upload.ResponseStr, "SBB");
                        foreach (DataRow item in dt.Rows)
                        {
                            // Same code mapping as btnGoOn_Click2, but success here does not
                            // reveal the payment buttons.
                            switch (item["SBJG"].ToString())
                            {
                                case "00": item["SBJG"] = "申报成功"; break;
                                case "10": item["SBJG"] = "本期已申报"; break;
                                case "20": item["SBJG"] = "征管系统申报异常"; break;
                                case "30": item["SBJG"] = "申报系统申报异常"; break;
                                case "40": item["SBJG"] = "主税未申报"; break;
                            }
                            item["BBLX"] = "《社会保险费缴费申报表(适用城乡居民虚拟户汇总申报)》";
                            IFormatProvider culture = new CultureInfo("zh-CN", true);
                            item["SSSQ_Q"] = DateTime.ParseExact(item["SSSQ_Q"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                            item["SSSQ_Z"] = DateTime.ParseExact(item["SSSQ_Z"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                            switch (item["SFSKBZ"].ToString())
                            {
                                case "Y":
                                    item["SFSKBZ"] = "是";
                                    break;
                                case "N":
                                    item["SFSKBZ"] = "否";
                                    break;
                                default:
                                    break;
                            }
                        }
                        dgDetail.ItemsSource = dt.DefaultView;
                        dgDetail.Visibility = Visibility.Visible;
                        dgResult.Visibility = Visibility.Collapsed;
                        btnOutput2.Visibility = Visibility.Visible;
                        btnGoOn.Visibility = Visibility.Collapsed;
                        jyjg.Visibility = Visibility.Collapsed;
                        sbjg.Visibility = Visibility.Visible;
                        btnOutput1.Visibility = Visibility.Collapsed;
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                        MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                    }
                });
                s.Owner = this;
                s.ShowDialog();
            }
            else
            {
                //缴费页面的打开判断
                string role = CommonParam.UserInfo.USER_ROLE;
                if (!String.IsNullOrEmpty(role))
                {
                    if (role.ToUpper() != "SA" && role.ToUpper() != "A" && role.ToUpper() != "U")
                    {
                        jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
                    }
                    else
                    {
                        jgts.Text = "提示：申报成功可以通过“虚拟户医疗申报汇总明细查询”核实申报结果";
                    }
                }
                else
                {
                    jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
                }
                // The detail export is hidden and the previous TRANS_SEQ is cleared, so a reply
                // without one leaves nothing stale for btnNextCaseClick to send.
                btnOutput2.Visibility = Visibility.Collapsed;
                _TRANS_SEQ = string.Empty;
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", _nsrsbh));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("LS_XLH", _LS_XLH));

                UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
                upload.Nsrsbh = _nsrsbh;
                WaitWindowBar s = new WaitWindowBar("正在发送数据,请等待...", obj =>
                {
                    (obj as BackgroundWorker).ReportProgress(0, "正在发送数据，请等待...");
                    HttpCommon.SetReport(upload, xmlTreeNode);
                    (obj as BackgroundWorker).ReportProgress(50, string.Format("正在发送数据，请等待..."));
                    using (HttpHelper http = new HttpHelper("申报存库", upload))
                    {
                        http.GetFromServer();
                    }
                    (obj as BackgroundWorker).ReportProgress(100, "发送数据完成...");
                }, obj =>
                {
                    try
                    {
                        DataTable dt = GetDTFromXml(upload.ResponseStr, "SBB");
                        foreach (DataRow item in dt.Rows)
                        {
                            switch (item["SBJG"].ToString())
                            {
                                // Code 00 here means accepted, not yet declared. btnNextCase and
                                // slts appear, btnClose is hidden, and the first grid row shrinks
                                // to 150 until btnNextCaseClick sets it back to 300. The hint in
                                // jgts is recomputed from the role as in the constructors.
                                case "00":
                                    {
                                        item["SBJG"] = "受理成功";
                                        btnNextCase.Visibility = Visibility.Visible;
                                        slts.Visibility = Visibility.Visible;

                                        btnClose.Visibility = Visibility.Collapsed;
                                        firstHeight.Height = new GridLength(150);
                                        //缴费页面的打开判断 
                                        string rolet = CommonParam.UserInfo.USER_ROLE;
                                        if (!String.IsNullOrEmpty(rolet))
                                        {
                                            if (rolet.ToUpper() != "SA" && rolet.ToUpper() != "A" && rolet.ToUpper() != "U")
                                            {
                                                jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
                                            }
                                            else
                                            {
                                                jgts.Text = "提示：申报成功可以通过“虚拟户医疗申报汇总明细查询”核实申报结果";
                                            }
                                        }
                                        else
                                        {
                                            jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
                                        }
                                        break;
                                    }
                                case "10": item["SBJG"] = "本期已申报"; break;
                                case "20": item["SBJG"] = "征管系统申报异常"; break;
                                case "30": item["SBJG"] = "申报系统申报异常"; break;
                                case "40": item["SBJG"] = "主税未申报"; break;
                            }
                            item["BBLX"] = "《社会保险费缴费申报表(适用城乡居民虚拟户汇总申报)》";
                            IFormatProvider culture = new CultureInfo("zh-CN", true);
                            item["SSSQ_Q"] = DateTime.ParseExact(item["SSSQ_Q"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                            item["SSSQ_Z"] = DateTime.ParseExact(item["SSSQ_Z"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                            switch (item["SFSKBZ"].ToString())
                            {
                                case "Y":
                                    item["SFSKBZ"] = "是";
                                    break;
                                case "N":
                                    item["SFSKBZ"] = "否";
                                    break;
                                default:
                                    break;
                            }
                            // item["TRANS_SEQ"] throws when the first SBB had no TRANS_SEQ child,
                            // and the catch reports it. Over several rows the last non-empty value
                            // wins. Example: rows with TRANS_SEQ values S1, empty and S3 leave
                            // _TRANS_SEQ as S3.
                            if (item["TRANS_SEQ"] != null)
                            {
                                if (!string.IsNullOrEmpty(item["TRANS_SEQ"].ToString()))
                                {
                                    _TRANS_SEQ = item["TRANS_SEQ"].ToString();
                                }
                            }
                        }
                        // Unlike the LSB branch, sbjg stays collapsed and sljg is shown instead,
                        // and no export button is revealed.
                        dgDetail.ItemsSource = dt.DefaultView;
                        dgDetail.Visibility = Visibility.Visible;
                        dgResult.Visibility = Visibility.Collapsed;
                        btnGoOn.Visibility = Visibility.Collapsed;
                        jyjg.Visibility = Visibility.Collapsed;
                        sbjg.Visibility = Visibility.Collapsed;
                        btnOutput1.Visibility = Visibility.Collapsed;
                        sljg.Visibility = Visibility.Visible;
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                        MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                    }
                });
                s.Owner = this;
                s.ShowDialog();
            }
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 导出CSV格式全部数据
        /// </summary>
        /// <param name="dt"></param>
        public static void OutputCSV(DataTable dt, string file)
        {
            // Writes the table as UTF-8 text, replacing any existing file. The header line joins
            // the column names with commas, unquoted. In data lines every field is prefixed with a
            // tab, and fields are separated by commas. Example: fields a and b,c give a line of a
            // tab, a, a comma, a tab, then b,c in quotes.
            FileStream fs = new FileStream(file, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.UTF8);
            string data = "";
            for (int i = 0; i < dt.Columns.Count; i++)//写列名
            {
                data += dt.Columns[i].ColumnName.ToString();
                if (i < dt.Columns.Count - 1)
                {
                    data += ",";
                }
            }
            sw.WriteLine(data);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                data = "";
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    string str = dt.Rows[i][j].ToString();
                    // Quotes are doubled before the wrapping test, so any field that held a quote
                    // is always wrapped: 5"x becomes "5""x".
                    str = str.Replace("\"", "\"\"");//英文双引号需要换成两个双引号
                    if (str.Contains(',') || str.Contains('"')
                        || str.Contains('\r') || str.Contains('\n')) //含逗号 引号 换行符的需要放到引号中
                    {
                        str = string.Format("\"{0}\"", str);
                    }
                    data = data + "\t" + str;
                    if (j < dt.Columns.Count - 1)
                    {
                        data += ",";
                    }
                }
                sw.WriteLine(data);
            }
            // The writer is closed before the stream so that its buffered text is flushed into the
            // file.
            sw.Close();
            fs.Close();
        }

        //导出每条错误或成功信息写入到EXCEL中
        private void btnOutput2_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Builds an export table whose columns are the dgDetail headers, then copies five
                // fields by header text. The headers must therefore include 报表类型, 处理结果, 提示信息,
                // 所属属期起 and 所属属期止; a missing one throws, and the catch shows the exception text.
                // Values are copied already converted, so dates appear as year年month月day日 and
                // codes as text.
                DataTable dt = new DataTable();
                foreach (DataGridColumn item in dgDetail.Columns)
                {
                    dt.Columns.Add(item.Header.ToString());
                }
                foreach (var item in dgDetail.Items)
                {
                    var drv = item as DataRowView;
                    DataRow dr = dt.NewRow();
                    dr["报表类型"] = drv["BBLX"];
                    dr["处理结果"] = drv["SBJG"];
                    dr["提示信息"] = drv["TSXX"];
                    dr["所属属期起"] = drv["SSSQ_Q"];
                    dr["所属属期止"] = drv["SSSQ_Z"];
                    dt.Rows.Add(dr);
                }
                // With an empty grid no dialog is shown and nothing is reported.
                if (dt.Rows.Count > 0)
                {
                    Microsoft.Win32.SaveFileDialog sfd = new Microsoft.Win32.SaveFileDialog();
                    // The dialog offers both Excel formats and proposes 申报结果.xls; the path the
                    // user picks is passed to ExcelHelper.TableToExcel unchanged.
                    sfd.DefaultExt = ".xls|.xlsx";
                    sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                    sfd.FileName =  "申报结果.xls" ;
                    bool? result = sfd.ShowDialog();
                    if (result == true)
                    {
                        ExcelHelper.TableToExcel(dt, sfd.FileName, true);
                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }
                }

            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                // Unlike the other exports, this failure message shows the full exception text.
                MessageBox.Show("(导出失败)" + ex.ToString(), MessageBoxStyle.HTOrange);
            }
        }

        /// <summary>
        /// 获取报文节点，自动生成表
        /// </summary>
        /// <param name="xml">xml格式字符串</param>
        /// <param name="jdname">需要生成表的节点名称,必须为重复的节点</param>
        /// <returns></returns>
        public DataTable GetDTFromXml(string xml, string jdname)
        {
            // The columns come from the children of the first matching node only. A child name
            // that appears only in later nodes is dropped. A parse error, such as a missing or
            // malformed reply, is thrown on to the caller, which reports it.
            DataTable dt = new DataTable();
            try
            {
                XmlDocument xd = new XmlDocument { XmlResolver = null };
                xd.LoadXml(xml);
                // With no matching node the loop body never runs, so the result has neither
                // columns nor rows, and callers that loop over its rows do nothing.
                foreach (XmlNode xxn in xd.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode n in xxn.ChildNodes)
                    {
                        if (!dt.Columns.Contains(n.Name))
                        {
                            dt.Columns.Add(n.Name);
                        }
                    }
                    break;
                }
                // One row per matching node is created before any filling, and j walks the nodes
                // in document order, so row i always belongs to the i-th node. Example: three SBB
                // nodes give three rows, even if the last one has no children.
                int j = 0;
                DataRow[] drs = new DataRow[xd.GetElementsByTagName(jdname).Count];
                for (int i = 0; i < drs.Length; i++)
                {
                    drs[i] = dt.NewRow();
                }

                foreach (XmlNode xxn in xd.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode n in xxn.ChildNodes)
                    {
                        // Children whose names are not columns are dropped. When a node repeats a
                        // child name, the later value overwrites the earlier one.
                        if (dt.Columns.Contains(n.Name))
                        {
                            drs[j][n.Name] = n.InnerText;
                            // A literal null in any letter case, such as NULL or Null, is stored
                            // as an empty string.
                            if (n.InnerText.ToLower() == "null")
                                drs[j][n.Name] = "";
                        }
                    }
                    j++;
                }
                for (int i = 0; i < drs.Length; i++)
                {
                    dt.Rows.Add(drs[i]);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return dt;
        }

        private void btnSFXY_JF_Click(object sender, RoutedEventArgs e)
        {
            // The window closes first and the handler then carries on. The identifier is published
            // through CommonParam._nsrsbh because the page is built without arguments.
            // ControlFactory is then asked to add the page tagged SFXY_JF.
            this.Close();
            SFXYMoneyPage p4 = new SFXYMoneyPage();
            p4.Tag = "SFXY_JF";
            CommonParam._nsrsbh = _nsrsbh;
            ControlFactory.GetControl("AddPage", new object[] { p4 });
        }

        private void btnYH_JF_Click(object sender, RoutedEventArgs e)
        {
            // Same sequence as btnSFXY_JF_Click, here opening PrintRecordYHCXXNPage tagged
            // YH_CXJF.
            this.Close();
            PrintRecordYHCXXNPage p1 = new PrintRecordYHCXXNPage();
            p1.Tag = "YH_CXJF";
            CommonParam._nsrsbh = _nsrsbh;
            ControlFactory.GetControl("AddPage", new object[] { p1 });
        }

        private void btnOutput1_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                //独立代办
                if (_isWrite == true)
                {
                    // Write-back mode. Each member row from index 3 on is matched by its column 3
                    // value against the SFZJHM of the tsxxList entries, and the distinct messages
                    // of all matches are joined with semicolons. Example: entries for X1 with TSXX
                    // A, B and A again give A;B;. The duplicate test is a substring test on the
                    // text gathered so far.
                    string errInfo = string.Empty;
                    for (int i = 3; i < dt_ryxxdt.Rows.Count; i++)
                    {
                        errInfo = dt_ryxxdt.Rows[i][3].ToString();
                        string tsx = "";
                        foreach (var item in tsxxList)
                        {
                            if (item.SFZJHM == errInfo)
                            {
                                if (!tsx.Contains(item.TSXX + ";"))
                                {
                                    tsx += item.TSXX + ";";
                                }
                            }
                        }
                        // The joined text is appended to column 7 only when that cell does not
                        // already contain it whole, so exporting twice does not repeat it. A null
                        // dt_ryxxdt, as after the parameterless constructor, throws, and the catch
                        // reports 导出失败.
                        if (!string.IsNullOrEmpty(tsx))
                        {
                            if (!dt_ryxxdt.Rows[i][7].ToString().Contains(tsx))
                            {
                                dt_ryxxdt.Rows[i][7] += tsx;
                            }
                        }
                    }
                    // The table is written back to the imported file itself. Without a path, the
                    // messages stay only in memory and failure is reported.
                    if (!String.IsNullOrEmpty(file))
                    {
                        ExcelHelper.TableToExcel(dt_ryxxdt, file, false);
                        MessageBox.Show("导出成功，错误信息已写入到您导入的Excel中", MessageBoxStyle.HTBlue);
                    }
                    else
                    {
                        MessageBox.Show("导出失败", MessageBoxStyle.HTBlue);
                        return;
                    }
                }
                else
                {
                    DataTable dt = new DataTable();
                    // isodlcheck, set by Checkdata(upload, data), says which grid holds the check
                    // result. Each branch copies fields by header text, so the grid headers must
                    // match the names used here: five in dgResult1 and three in dgResult. A
                    // mismatch throws, and the catch reports failure.
                    if (isodlcheck == true)
                    {
                        foreach (DataGridColumn item in dgResult1.Columns)
                        {
                            dt.Columns.Add(item.Header.ToString());
                        }
                        foreach (var item in dgResult1.Items)
                        {
                            var drv = item as DataRowView;
                            DataRow dr = dt.NewRow();
                            dr["校验结果"] = drv["TSXX1"];
                            dr["提示信息"] = drv["TSXX2"];
                            dr["人员名称"] = drv["RYMC"];
                            dr["人员编号"] = drv["RYBH"];
                            dr["缴费人识别号"] = drv["JFRSBH"];
                            dt.Rows.Add(dr);
                        }
                    }
                    else
                    {
                        foreach (DataGridColumn item in dgResult.Columns)
                        {
                            dt.Columns.Add(item.Header.ToString());
                        }
                        foreach (var item in dgResult.Items)
                        {
                            var drv = item as DataRowView;
                            DataRow dr = dt.NewRow();
                            dr["序号"] = drv["XH"];
                            dr["校验标识"] = drv["JYBS"];
                            dr["校验结果"] = drv["TSXX"];
                            dt.Rows.Add(dr);
                        }
                    }
                    // The default name is 申报校验结果. The chosen path goes to
                    // ExcelHelper.TableToExcel, and cancelling the dialog exports nothing.
                    var sfd = new Microsoft.Win32.SaveFileDialog();
                    sfd.FileName = "申报校验结果";
                    sfd.DefaultExt = ".xls|.xlsx";
                    sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                    bool? result = sfd.ShowDialog();
                    if (result == true)
                    {
                        ExcelHelper.TableToExcel(dt, sfd.FileName, true);
                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }
                }

            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
            }
        }

        private void btnOutputReturn_Click(object sender, RoutedEventArgs e)
        {
            // The headers are renamed for the export and restored below, because dgLDHResult1
            // binds to the code names. A failed export is reported and the names still restored.
            dtReturn.Columns["SFZJLX_DM"].ColumnName = "身份证件类型";
            dtReturn.Columns["SFZJHM"].ColumnName = "身份证件号码";
            dtReturn.Columns["RYMC"].ColumnName = "人员名称";
            dtReturn.Columns["CLJG"].ColumnName = "处理结果";
            dtReturn.Columns["CWXX"].ColumnName = "提示信息";
            try
            {
                // Tables with more than 65536 rows go only to CSV; that number is the per-sheet
                // row limit of the Excel 97-2003 format offered in the other branch.
                if (dtReturn.Rows.Count > 65536)
                {
                    var sfd = new Microsoft.Win32.SaveFileDialog();
                    sfd.FileName = "撤销校验结果";
                    sfd.DefaultExt = ".csv";
                    sfd.Filter = "CSV文件|*.csv";
                    bool? result = sfd.ShowDialog();
                    if (result == true)
                    {
                        ExcelHelper.OutputCSV(dtReturn, sfd.FileName, true);
                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }

                }
                else
                {
                    var sfd = new Microsoft.Win32.SaveFileDialog();
                    sfd.FileName = "撤销校验结果";
                    sfd.DefaultExt = ".xls|.xlsx";
                    sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";

                    bool? result = sfd.ShowDialog();
                    if (result == true)
                    {
                        ExcelHelper.TableToExcel(dtReturn, sfd.FileName, true);
                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("DeclareInfoWindow窗口", ex.ToString());
                MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
            }
            dtReturn.Columns["身份证件类型"].ColumnName = "SFZJLX_DM";
            dtReturn.Columns["身份证件号码"].ColumnName = "SFZJHM";
            dtReturn.Columns["人员名称"].ColumnName = "RYMC";
            dtReturn.Columns["处理结果"].ColumnName = "CLJG";
            dtReturn.Columns["提示信息"].ColumnName = "CWXX"; 
        }

        /// <summary>
        /// 批量查询每条下份的申报结果页面
        /// </summary>
        private void btnNextCaseClick(object sender, RoutedEventArgs e)
        {
            //缴费页面的打开判断
            string role = CommonParam.UserInfo.USER_ROLE;
            // Refreshes the role hint as in the constructors before querying.
            if (!String.IsNullOrEmpty(role))
            {
                if (role.ToUpper() != "SA" && role.ToUpper() != "A" && role.ToUpper() != "U")
                {
                    jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
                }
                else
                {
                    jgts.Text = "提示：申报成功可以通过“虚拟户医疗申报汇总明细查询”核实申报结果";
                }
            }
            else
            {
                jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
            }
            // Undoes the accepted state set by btnGoOn_Click: btnClose returns, slts goes, and the
            // first grid row goes back to 300.
            btnClose.Visibility = Visibility.Visible;
            slts.Visibility = Visibility.Collapsed;
            firstHeight.Height = new GridLength(300);
            // The query sends NSRSBH with the TRANS_SEQ kept from the submit reply; an empty
            // _TRANS_SEQ is sent as it is.
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", _nsrsbh));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("TRANS_SEQ", _TRANS_SEQ));

            UpLoadFiles upload = UpLoadFactory.SBF_XNH_SBJGCXModel();
            upload.Nsrsbh = _nsrsbh;
            WaitWindowBar s = new WaitWindowBar("请等待...", obj =>
            {
                (obj as BackgroundWorker).ReportProgress(0, "正在获取核心征管申报结果...");
                HttpCommon.SetReport(upload, xmlTreeNode);
                (obj as BackgroundWorker).ReportProgress(50, string.Format("正在获取核心征管申报结果..."));
                using (HttpHelper http = new HttpHelper("申报存库", upload))
                {
                    http.GetFromServer();
                }
                (obj as BackgroundWorker).ReportProgress(100, "正在获取核心征管申报结果...");
            }, obj =>
            {
                try
                {
                    // The reply is used when the request reports success or when any reply text
                    // came back. Only when both fail is the retry message shown.
                    if (upload.Result || upload.ResponseStr != null)
                    {
                        // The columns are fixed. JFMXXH is typed int, so the later sort is
                        // numeric: values 2, 10 and 9 sort as 2, 9, 10 rather than as text 10, 2,
                        // 9. Assigning a non-numeric JFMXXH throws, and the catch shows the retry
                        // message.
                        DataTable dt = new DataTable();
                        dt.Columns.Add("CODE");
                        dt.Columns.Add("MESSAGE");
                        dt.Columns.Add("SE");
                        dt.Columns.Add("YZPZXH");
                        dt.Columns.Add("SBRQ");
                        dt.Columns.Add("JFMXXH", typeof(int));
                        dt.Columns.Add("SBYY");
                        dt.Columns.Add("SFZJHM");
                        DataTable dtOne = GetDTFromXml(upload.ResponseStr, "ROOT");
                        string code = string.Empty;
                        string message = string.Empty;
                        string se = string.Empty;
                        string sbrq = string.Empty;
                        string yzpzxh = string.Empty;

                        XmlDocument xmlDoc = new XmlDocument { XmlResolver = null };
                        xmlDoc.LoadXml(upload.ResponseStr);

                        jgts.Visibility = Visibility.Visible;

                        // Only the first CODE decides the outcome. 00000 is success and reveals
                        // both payment buttons; 10001 is still processing and reveals
                        // btnFindsbResult. Every other code is failure, which also hides that
                        // button and the hint. A reply without CODE throws here, and the catch
                        // reports it. codeOutPut keeps the outcome for btnOutput2sbjg_Click.
                        switch (xmlDoc.GetElementsByTagName("CODE")[0].InnerText)
                        {
                            //主系统成功返回数
                            case "00000":
                                {
                                    code = "申报成功";
                                    codeOutPut = code;
                                    SFXY_JF.Visibility = Visibility.Visible;
                                    YH_JF.Visibility = Visibility.Visible;
                                    break;
                                }
                            case "10001":
                                {
                                    code = "正在处理";
                                    codeOutPut = code;
                                    btnFindsbResult.Visibility = Visibility.Visible;
                                    break;
                                }
                            default:
                                {
                                    code = "申报失败";
                                    codeOutPut = code;
                                    btnFindsbResult.Visibility = Visibility.Collapsed;
                                    jgts.Visibility = Visibility.Collapsed;
                                    break;
                                }
                        }
                        #region 数据显示方式
                        // The XmlNodeList indexer yields null for a missing element, so an absent
                        // MESSAGE, SE, SBRQ or YZPZXH leaves its string empty instead of throwing.
                        if (xmlDoc.GetElementsByTagName("MESSAGE")[0] != null)
                        {
                            message = xmlDoc.GetElementsByTagName("MESSAGE")[0].InnerText;
                        }
                        if (xmlDoc.GetElementsByTagName("SE")[0] != null)
                        {
                            se = xmlDoc.GetElementsByTagName("SE")[0].InnerText;
                        }
                        if (xmlDoc.GetElementsByTagName("SBRQ")[0] != null)
                        {
                            sbrq = xmlDoc.GetElementsByTagName("SBRQ")[0].InnerText;
                        }
                        if (xmlDoc.GetElementsByTagName("YZPZXH")[0] != null)
                        {
                            yzpzxh = xmlDoc.GetElementsByTagName("YZPZXH")[0].InnerText;
                        }
                        if (code == "申报成功")
                        {
                            // Success gives a single row with the code text and the four reply
                            // values.
                            DataRow dr = dt.NewRow();
                            dr["CODE"] = code;
                            if (message != null)
                            {
                                dr["MESSAGE"] = message;
                            }
                            if (se != null)
                            {
                                dr["SE"] = se;
                            }
                            if (sbrq != null)
                            {
                                dr["SBRQ"] = sbrq;

                            }
                            if (sbrq != null)
                            {
                                dr["YZPZXH"] = yzpzxh;
                            }
                            dt.Rows.Add(dr);
                        }
                        else if (code == "正在处理")
                        {
                            // Processing gives a single row telling the user to query later with
                            // the 申报结果查询 button rather than declare again.
                            DataRow dr = dt.NewRow();
                            dr["CODE"] = code;
                            dr["MESSAGE"] = "请稍后点击\"申报结果查询\"按钮查看结果，切勿重复申报";
                            dt.Rows.Add(dr);
                        }
                        else if (code == "申报失败")
                        {
                            DataTable dt1 = GetDTFromXml(upload.ResponseStr, "ROW");
                            // Failure gives one row per child of every ERROR_LIST, filled from its
                            // JFMXXH, SBYY and SFZJHM children; other children are ignored.
                            foreach (XmlNode xxnd in xmlDoc.GetElementsByTagName("ERROR_LIST"))
                            {
                                for (int i = 0; i < xxnd.ChildNodes.Count; i++)
                                {
                                    DataRow dr = dt.NewRow();
                                    XmlNode xxt = xxnd.ChildNodes[i];
                                    for (int j = 0; j < xxt.ChildNodes.Count; j++)
                                    {
                                        XmlNode xxtt = xxt.ChildNodes[j];
                                        if (xxtt.Name == "JFMXXH")
                                        {
                                            dr["JFMXXH"] = xxtt.InnerText;
                                        }
                                        if (xxtt.Name == "SBYY")
                                        {
                                            dr["SBYY"] = xxtt.InnerText;
                                        }
                                        if (xxtt.Name == "SFZJHM")
                                        {
                                            dr["SFZJHM"] = xxtt.InnerText;
                                        }
                                    }
                                    dt.Rows.Add(dr);
                                }
                            }
                            // Sorting by JFMXXH and copying with ToTable produces a new table in
                            // that order, and rows without JFMXXH sort first. The summary row is
                            // inserted at index 0 afterwards, so it stays on top and
                            // btnOutput2sbjg_Click can skip it by starting at row 1.
                            DataView dv = dt.DefaultView;
                            dv.Sort = "JFMXXH";
                            dt = dv.ToTable();


                            DataRow drOne = dt.NewRow();
                            drOne["CODE"] = code;
                            if (message != null)
                            {
                                drOne["MESSAGE"] = message;
                            }
                            if (se != null)
                            {
                                drOne["SE"] = se;
                            }
                            if (sbrq != null)
                            {
                                drOne["SBRQ"] = sbrq;

                            }
                            dt.Rows.InsertAt(drOne, 0);
                        }
                        #endregion
                        // The grid binds to dt while dtSbjgResult is a separate copy, so the
                        // export can rename the copy's columns without touching what the grid
                        // binds to.
                        dgDetai2.ItemsSource = dt.DefaultView;
                        dtSbjgResult = dt.Copy();
                        dgDetai2.Visibility = Visibility.Visible;
                        sbjg.Visibility = Visibility.Visible;
                        // The result view replaces the accepted view: sbjg and the export button
                        // appear, while sljg and btnNextCase are hidden.
                        btnOutPut22.Visibility = Visibility.Visible;
                        sljg.Visibility = Visibility.Collapsed;
                        btnNextCase.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        // Reached when the request failed and no reply text came back; the window
                        // stays open for another try.
                        CommonFun.Log("申报缴费查询页面数据赋值发生异常", "局端返回数据为空");
                        MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("申报缴费查询页面数据赋值发生异常", ex.ToString());
                    MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                }
            });
            s.Owner = this;
            s.ShowDialog();
        }

        /// <summary>
        /// 批量查询每条下份的申报结果页面(跳出执行操作)
        /// </summary>
        public void btnNextCaseClick(string nsrsbh, string seq)
        {
            //缴费页面的打开判断
            string role = CommonParam.UserInfo.USER_ROLE;
            // Lets another part of the program open this window straight on a result query. The
            // role hint is set, the controls of the check and submit steps are hidden, and
            // DoWorkCompleted handles the reply.
            if (!String.IsNullOrEmpty(role))
            {
                if (role.ToUpper() != "SA" && role.ToUpper() != "A" && role.ToUpper() != "U")
                {
                    jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
                }
                else
                {
                    jgts.Text = "提示：申报成功可以通过“虚拟户医疗申报汇总明细查询”核实申报结果";
                }
            }
            else
            {
                jgts.Text = "提示：申报成功可以通过“单位虚拟户医疗申报汇总明细查询”核实申报结果";
            }
            // _nsrsbh is taken from CommonParam._nsrsbh, while the request below carries the
            // nsrsbh argument. The field is what upload.Nsrsbh and the payment buttons use
            // afterwards.
            _nsrsbh = CommonParam._nsrsbh.ToString();
            // 正在处理时再查（申报结果查询按钮）按这一流水号
            _TRANS_SEQ = seq;
            btnOutput2.Visibility = Visibility.Collapsed;
            dgResult.Visibility = Visibility.Collapsed;
            btnGoOn.Visibility = Visibility.Collapsed;
            jyjg.Visibility = Visibility.Collapsed;
            sbjg.Visibility = Visibility.Collapsed;
            btnOutput1.Visibility = Visibility.Collapsed;
            slts.Visibility = Visibility.Collapsed;
            firstHeight.Height = new GridLength(300);
            // The request body is a ROOT element whose NSRSBH and TRANS_SEQ children come from the
            // arguments.
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", nsrsbh));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("TRANS_SEQ", seq));

            UpLoadFiles upload = UpLoadFactory.SBF_XNH_SBJGCXModel();
            upload.Nsrsbh = _nsrsbh;
            // The completion delegate only hands upload to DoWorkCompleted, which either fills the
            // result view or closes the window.
            WaitWindowBar s = new WaitWindowBar("请等待...", obj =>
            {
                (obj as BackgroundWorker).ReportProgress(0, "正在获取核心征管申报结果...");
                HttpCommon.SetReport(upload, xmlTreeNode);
                (obj as BackgroundWorker).ReportProgress(50, string.Format("正在获取核心征管申报结果..."));
                using (HttpHelper http = new HttpHelper("申报存库", upload))
                {
                    http.GetFromServer();
                }
                (obj as BackgroundWorker).ReportProgress(100, "正在获取核心征管申报结果...");
            }, obj =>
            {
                DoWorkCompleted(upload);
            });
            s.ShowDialog();
        }

        /// <summary>
        /// Shows the result of a query started by the public btnNextCaseClick. It follows the
        /// completion code of the private handler with three differences: codeOutPut is not set,
        /// the hint stays visible on failure, and dgLDHResult1 is hidden. When there is no usable
        /// reply, or anything throws, it shows a message and closes the window.
        /// </summary>
        private void DoWorkCompleted(UpLoadFiles up)
        {
            try
            {
                if (up.Result || up.ResponseStr != null)
                {
                    DataTable dt = new DataTable();
                    dt.Columns.Add("CODE");
                    dt.Columns.Add("MESSAGE");
                    dt.Columns.Add("SE");
                    dt.Columns.Add("YZPZXH");
                    dt.Columns.Add("SBRQ");
                    dt.Columns.Add("JFMXXH", typeof(int));
                    dt.Columns.Add("SBYY");
                    dt.Columns.Add("SFZJHM");
                    DataTable dtOne = GetDTFromXml(up.ResponseStr, "ROOT");
                    string code = string.Empty;
                    string message = string.Empty;
                    string se = string.Empty;
                    string sbrq = string.Empty;
                    string yzpzxh = string.Empty;

                    XmlDocument xmlDoc = new XmlDocument { XmlResolver = null };
                    xmlDoc.LoadXml(up.ResponseStr);

                    jgts.Visibility = Visibility.Visible;

                    // Same code mapping as the private handler: 00000 is success with the payment
                    // buttons, 10001 is processing with btnFindsbResult, and anything else is
                    // failure.
                    switch (xmlDoc.GetElementsByTagName("CODE")[0].InnerText)
                    {
                        //主系统成功返回数
                        case "00000":
                            {
                                code = "申报成功";
                                SFXY_JF.Visibility = Visibility.Visible;
                                YH_JF.Visibility = Visibility.Visible;
                                break;
                            }
                        case "10001":
                            {
                                code = "正在处理";
                                btnFindsbResult.Visibility = Visibility.Visible;
                                break;
                            }
                        default:
                            {
                                code = "申报失败";
                                btnFindsbResult.Visibility = Visibility.Collapsed;
                                break;
                            }
                    }
                    #region 数据显示方式
                    // As in the private handler, a missing element gives null here, and the string
                    // stays empty.
                    if (xmlDoc.GetElementsByTagName("MESSAGE")[0] != null)
                    {
                        message = xmlDoc.GetElementsByTagName("MESSAGE")[0].InnerText;
                    }
                    if (xmlDoc.GetElementsByTagName("SE")[0] != null)
                    {
                        se = xmlDoc.GetElementsByTagName("SE")[0].InnerText;
                    }
                    if (xmlDoc.GetElementsByTagName("SBRQ")[0] != null)
                    {
                        sbrq = xmlDoc.GetElementsByTagName("SBRQ")[0].InnerText;
                    }
                    if (xmlDoc.GetElementsByTagName("YZPZXH")[0] != null)
                    {
                        yzpzxh = xmlDoc.GetElementsByTagName("YZPZXH")[0].InnerText;
                    }
                    if (code == "申报成功")
                    {
                        DataRow dr = dt.NewRow();
                        dr["CODE"] = code;
                        if (message != null)
                        {
                            dr["MESSAGE"] = message;
                        }
                        if (se != null)
                        {
                            dr["SE"] = se;
                        }
                        if (sbrq != null)
                        {
                            dr["SBRQ"] = sbrq;

                        }
                        if (sbrq != null)
                        {
                            dr["YZPZXH"] = yzpzxh;
                        }
                        dt.Rows.Add(dr);
                    }
                    else if (code == "正在处理")
                    {
                        DataRow dr = dt.NewRow();
                        dr["CODE"] = code;
                        // The processing message matches the private handler's, apart from the
                        // missing quotes around the button name.
                        dr["MESSAGE"] = "请稍后点击申报结果查询按钮查看结果，切勿重复申报";
                        dt.Rows.Add(dr);
                    }
                    else if (code == "申报失败")
                    {
                        DataTable dt1 = GetDTFromXml(up.ResponseStr, "ROW");
                        // Failure rows are built from ERROR_LIST children exactly as in the
                        // private handler.
                        foreach (XmlNode xxnd in xmlDoc.GetElementsByTagName("ERROR_LIST"))
                        {
                            for (int i = 0; i < xxnd.ChildNodes.Count; i++)
                            {
                                DataRow dr = dt.NewRow();
                                XmlNode xxt = xxnd.ChildNodes[i];
                                for (int j = 0; j < xxt.ChildNodes.Count; j++)
                                {
                                    XmlNode xxtt = xxt.ChildNodes[j];
                                    if (xxtt.Name == "JFMXXH")
                                    {
                                        dr["JFMXXH"] = xxtt.InnerText;
                                    }
                                    if (xxtt.Name == "SBYY")
                                    {
                                        dr["SBYY"] = xxtt.InnerText;
                                    }
                                    if (xxtt.Name == "SFZJHM")
                                    {
                                        dr["SFZJHM"] = xxtt.InnerText;
                                    }
                                }
                                dt.Rows.Add(dr);
                            }
                        }
                        // Same numeric sort, with the summary row on top, as in the private
                        // handler.
                        DataView dv = dt.DefaultView;
                        dv.Sort = "JFMXXH";
                        dt = dv.ToTable();


                        DataRow drOne = dt.NewRow();
                        drOne["CODE"] = code;
                        if (message != null)
                        {
                            drOne["MESSAGE"] = message;
                        }
                        if (se != null)
                        {
                            drOne["SE"] = se;
                        }
                        if (sbrq != null)
                        {
                            drOne["SBRQ"] = sbrq;

                        }
                        dt.Rows.InsertAt(drOne, 0);
                    }
                    #endregion
                    // dtSbjgResult is refreshed here too, so a later export uses this result. The
                    // export's branch still depends on codeOutPut, which this method leaves
                    // unchanged.
                    dgDetai2.ItemsSource = dt.DefaultView;
                    dtSbjgResult = dt.Copy();
                    dgDetai2.Visibility = Visibility.Visible;
                    sbjg.Visibility = Visibility.Visible;
                    btnOutPut22.Visibility = Visibility.Visible;
                    sljg.Visibility = Visibility.Collapsed;
                    btnNextCase.Visibility = Visibility.Collapsed;
                    dgLDHResult1.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // A non-empty up.Error is logged, shown to the user, and closes the window.
                    // With no error text, a generic retry message is shown instead, and the window
                    // closes as well.
                    if (!string.IsNullOrEmpty(up.Error))
                    {
                        CommonFun.Log(up.Error, up.Error);
                        MessageBox.Show(up.Error, MessageBoxStyle.HTOrange);
                        this.Close();
                        return;
                    }
                    CommonFun.Log("申报缴费查询页面数据赋值发生异常", "局端返回数据为空");
                    MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                    this.Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged and likewise closes the window.
                CommonFun.Log("申报缴费查询页面数据赋值发生异常", ex.ToString());
                MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                this.Close();
            }
        }
        /// <summary>
        /// 下份查询导出申报结果
        /// </summary>
        private void btnOutput2sbjg_Click(object sender, RoutedEventArgs e)
        {


            if (codeOutPut == "申报失败")    //JFMXXH在循环和返送之后不再是之前的从1开始自增
            {
                try
                {
                    // Failure export. Row 0 is the summary, so rows are read from 1 on; in the
                    // fixed column order built by the query, column 5 holds JFMXXH and column 6
                    // holds SBYY. FromXhToIndex maps each JFMXXH to a member row, whose column 7
                    // receives the reason unless it already contains it. An empty JFMXXH makes
                    // int.Parse throw, and the catch reports 导出失败 before anything is written.
                    string errInfo = string.Empty;
                    bool isok = true;
                    for (int count = 1; count < dtSbjgResult.Rows.Count; count++)
                    {
                        int i = int.Parse(dtSbjgResult.Rows[count][5].ToString());
                        int indexSbjg = FromXhToIndex(i);
                        // FromXhToIndex returns 0 when no member row matches, and row 0 is never a
                        // member row, so such reasons are skipped.
                        if (indexSbjg != 0)
                        {
                            //填充Excel
                            if (dt_ryxxdt.Rows[indexSbjg][7] == null)
                            {
                                dt_ryxxdt.Rows[indexSbjg][7] += dtSbjgResult.Rows[count][6].ToString();
                            }
                            if (dt_ryxxdt.Rows[indexSbjg][7] != null && (!dt_ryxxdt.Rows[indexSbjg][7].ToString().Contains(dtSbjgResult.Rows[count][6].ToString())))
                            {
                                dt_ryxxdt.Rows[indexSbjg][7] += dtSbjgResult.Rows[count][6].ToString();
                            }
                            isok = false;
                        }
                    }
                    // The workbook is written back to its own path only when at least one reason
                    // was placed; otherwise nothing is saved and no message appears.
                    if (!isok)
                    {
                        ExcelHelper.TableToExcel(dt_ryxxdt, file, false);
                        MessageBox.Show("填写数据有误，错误信息已写入到您导入的Excel中，请修改后重新导入。", MessageBoxStyle.HTOrange);
                        isok = true;
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("DeclareInfoWindow窗口", ex.ToString());
                    MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                }
            }
            else
            {
                #region 数据显示方式
                // Non-failure export. Columns get display names for the file, and the code names
                // are restored afterwards even when the export fails. The same 65536-row rule as
                // in btnOutputReturn_Click chooses between CSV and Excel.
                dtSbjgResult.Columns["CODE"].ColumnName = "申报结果";
                dtSbjgResult.Columns["MESSAGE"].ColumnName = "提示信息";
                dtSbjgResult.Columns["SE"].ColumnName = "税额";
                dtSbjgResult.Columns["YZPZXH"].ColumnName = "应征凭证序号";
                dtSbjgResult.Columns["SBRQ"].ColumnName = "申报日期";
                dtSbjgResult.Columns["JFMXXH"].ColumnName = "缴费明细序号";
                dtSbjgResult.Columns["SBYY"].ColumnName = "失败原因";
                dtSbjgResult.Columns["SFZJHM"].ColumnName = "身份证件号码";
                try
                {
                    if (dtSbjgResult.Rows.Count > 65536)
                    {
                        var sfd = new Microsoft.Win32.SaveFileDialog();
                        sfd.FileName = "申报结果";
                        sfd.DefaultExt = ".csv";
                        sfd.Filter = "CSV文件|*.csv";
                        bool? result = sfd.ShowDialog();
                        if (result == true)
                        {
                            ExcelHelper.OutputCSV(dtSbjgResult, sfd.FileName, true);
                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                        }
                    }
                    else
                    {
                        var sfd = new Microsoft.Win32.SaveFileDialog();
                        sfd.FileName = "申报结果";
                        sfd.DefaultExt = ".xls|.xlsx";
                        sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";

                        bool? result = sfd.ShowDialog();
                        if (result == true)
                        {
                            ExcelHelper.TableToExcel(dtSbjgResult, sfd.FileName, true);
                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                        }
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("DeclareInfoWindow窗口", ex.ToString());
                    MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                }
                dtSbjgResult.Columns["申报结果"].ColumnName = "CODE";
                dtSbjgResult.Columns["提示信息"].ColumnName = "MESSAGE";
                dtSbjgResult.Columns["税额"].ColumnName = "SE";
                dtSbjgResult.Columns["应征凭证序号"].ColumnName = "YZPZXH";
                dtSbjgResult.Columns["申报日期"].ColumnName = "SBRQ";
                dtSbjgResult.Columns["缴费明细序号"].ColumnName = "JFMXXH";
                dtSbjgResult.Columns["失败原因"].ColumnName = "SBYY";
                dtSbjgResult.Columns["身份证件号码"].ColumnName = "SFZJHM";
                #endregion
            }
        }

        /// <summary>
        /// 计算序号出现的cell位置
        /// </summary>
        /// <param name="XH"></param>
        /// <returns></returns>
        private int FromXhToIndex(int XH)
        {
            // Finds the member row that holds a given sequence number. Starting at row 3, each
            // row's column 6 is read as a count that covers numbers from the running total sx to
            // sx plus that count, both ends included. The first covering row is returned, or 0
            // when none covers XH.
            int ss = 0, sx = 0, zutuan = 0;

            for (int j = 3; j < dt_ryxxdt.Rows.Count; j++)
            {
                try
                {
                    // int.Parse throws on blank or non-numeric text, and the catch turns that into
                    // a count of 1.
                    zutuan = int.Parse(dt_ryxxdt.Rows[j][6].ToString());
                }
                catch (Exception)
                {
                    zutuan = 1;
                }
                // Example: counts 2, blank and 3 in rows 3 to 5 give ranges 0 to 2, 2 to 3 and 3
                // to 6, so XH 4 returns 5. A number on a shared end, such as 2, belongs to the
                // earlier row, here row 3.
                if (XH >= sx && XH <= sx + zutuan)
                {
                    ss = j;
                    break;
                }
                sx = sx + zutuan;
            }
            return ss;
        }
    }
}
