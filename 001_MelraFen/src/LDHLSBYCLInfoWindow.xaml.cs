/*
 * Shows the result of a check of uploaded records and lets the user submit the checked data and
 * export the results. A caller builds the window with result tables or an import file path. It
 * then fills the result grid either by parsing a response XML with Checkdata or by translating the
 * passed-in table with LoadYCLResult, and each of them reveals the submit button only on success.
 * Submitting sends the XLH kept by LoadYCLResult with the constructor's JFND and XNHDJXH, parses
 * the reply through GetDTFromXml and switches the view to the detail grid. Export buttons write
 * the grids to Excel or CSV. When Checkdata met embedded row lists, messages are instead written
 * back into the imported table and saved to its file.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.VirtualModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace MelraFen
{
    /// <summary>
    /// LDHLSBYCLInfoWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LDHLSBYCLInfoWindow : Window
    {
        DataTable dt_ryxxdt; //上一个页面传过来的值
        DataTable dt_cfryxx;//上一个页面传过来的值
        private object _data;

        /// <summary>
        /// Serial of the last row that LoadYCLResult marked Y. btnGoOn_Click sends it as XLH, so it
        /// stays empty when the window was filled through Checkdata.
        /// </summary>
        private string xlh = string.Empty;
        /// <summary>
        /// Path of the imported workbook, set only by the two-argument constructor.
        /// btnOutput1_Click writes the annotated dt_ryxxdt back to it and reports failure when it
        /// is empty.
        /// </summary>
        private string file = string.Empty;
        /// <summary>
        /// jfnd and xnhdjxh come only from the five-argument constructor and are sent unchanged as
        /// JFND and XNHDJXH in the submission.
        /// </summary>
        private string jfnd = string.Empty;
        private string xnhdjxh = string.Empty;
        private string _nsrsbh = string.Empty;//保存纳税人识别号信息
        private string _LS_XLH = string.Empty;//保存临时序列号信息
        /// <summary>
        /// Checkdata adds one entry per row element found inside a braced TSXX, and
        /// btnOutput1_Click reads them to match messages to ID numbers. The list is never cleared,
        /// so calling Checkdata again adds to it.
        /// </summary>
        List<SBF_SCJY_Response> tsxxList = new List<SBF_SCJY_Response>();//提示信息
        /// <summary>
        /// Becomes true once Checkdata meets a TSXX containing '{'. btnOutput1_Click then writes
        /// messages back into dt_ryxxdt instead of exporting the check grid.
        /// </summary>
        private bool _isWrite = false;

        public LDHLSBYCLInfoWindow()
        {
            InitializeComponent();


        }
        /// <summary>
        /// For results that come from an imported file: LoadYCLResult shows dt_ryxxdt and the path
        /// is the write-back target. dt_cfryxx stays null, so the duplicate section is hidden.
        /// </summary>
        public LDHLSBYCLInfoWindow(DataTable _ryxxdt, string files)
        {
            InitializeComponent();
            dt_ryxxdt = _ryxxdt;
            file = files;
        }
        /// <summary>
        /// dt1 becomes the result table and dt2 the duplicate list, which may be null. jfnd,
        /// xnhdjxh and nsrsbh are kept for btnGoOn_Click and the page buttons.
        /// </summary>
        public LDHLSBYCLInfoWindow(DataTable dt1, DataTable dt2, string jfnd, string xnhdjxh, string nsrsbh)
        {
            InitializeComponent();
            _nsrsbh = nsrsbh;
            dt_cfryxx = dt2;
            dt_ryxxdt = dt1;
            this.jfnd = jfnd;
            this.xnhdjxh = xnhdjxh;
        }


        /// <summary>
        /// 校验报文
        /// </summary>
        /// <returns></returns>
        public bool Checkdata(UpLoadFiles upload, object data)
        {
            // Parses upload.ResponseStr into a grid table. Each SBB element gives one row with its
            // TSXX and the message of its BBJY/MX, followed by one row per embedded row element.
            // Returns false with a message when LS_XLH is missing or empty or when any step
            // throws; controls changed before the failure keep their new state.
            try
            {
                _nsrsbh = upload.Nsrsbh;

                this._data = data;
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources referenced by the response, such as a DTD,
                // are not fetched while loading.
                doc.XmlResolver = null;
                doc.LoadXml(upload.ResponseStr);
                // LS_XLH is required; only its first occurrence is read and kept in _LS_XLH.
                if (doc.GetElementsByTagName("LS_XLH").Count == 0)
                {
                    MessageBox.Show("缺少临时序列号", MessageBoxStyle.HTOrange);
                    return false;
                }
                _LS_XLH = doc.GetElementsByTagName("LS_XLH")[0].InnerText; //记录临时序列号
                if (string.IsNullOrEmpty(_LS_XLH))
                {
                    MessageBox.Show("临时序列号值为空", MessageBoxStyle.HTOrange);
                    return false;
                }
                // These column names are the keys btnOutput1_Click reads back from the grid rows,
                // so renaming one here needs the same change there.
                DataTable dt = new DataTable();
                dt.Columns.Add("BBLX");
                dt.Columns.Add("TSXX1");
                dt.Columns.Add("TSXX2");
                dt.Columns.Add("JFRSBH");
                dt.Columns.Add("RYBH");
                dt.Columns.Add("RYMC");
                var ZTJG_DM = doc.GetElementsByTagName("ZTJG_DM").Count > 0 ? doc.GetElementsByTagName("ZTJG_DM")[0].InnerText : "";
                var BBLX = doc.GetElementsByTagName("BBLX").Count > 0 ? doc.GetElementsByTagName("BBLX")[0].InnerText : "";
                //文件上传成功
                if (ZTJG_DM == "00")
                {
                    // Only the status code "00" reveals submit; any other value, or a missing
                    // ZTJG_DM, leaves the button's visibility unchanged.
                    this.btnGoOn.Visibility = System.Windows.Visibility.Visible;
                }
                foreach (XmlNode node in doc.GetElementsByTagName("SBB"))
                {

                    DataRow row = dt.NewRow();
                    // tstr ends up holding the inner XML of the last braced TSXX in this SBB, and
                    // only that one is parsed by the second pass below.
                    string tstr = string.Empty;
                    foreach (XmlNode node2 in node.ChildNodes)
                    {
                        if (node2.Name == "TSXX")
                        {
                            row["TSXX1"] = node2.InnerText;
                        }
                        else if (node2.Name == "BBJY")
                        {
                            // An empty BBJY ends the scan of this SBB's remaining children, but
                            // the row is still added below.
                            if (node2.ChildNodes.Count == 0)
                            {
                                break;
                            }
                            foreach (XmlNode node3 in node2.ChildNodes)
                            {
                                if (node3.Name == "MX")
                                {
                                    foreach (XmlNode node4 in node3.ChildNodes)
                                    {
                                        if (node4.Name == "TSXX")
                                        {
                                            // A message with braces carries an XML fragment: the
                                            // text before the first '{' is the message, and what
                                            // lies between the first '{' and the first '}' is
                                            // parsed as XML. For InnerText "ABC{...}",
                                            // IndexOf('{') is 3 and TSXX2 becomes "ABC".
                                            if (node4.InnerText.Contains("{"))
                                            {
                                                _isWrite = true;
                                                row["TSXX2"] = node4.InnerText.Substring(0, node4.InnerText.IndexOf('{'));
                                                var inners = node4.InnerXml;
                                                var text = node4.InnerText.Substring(0, node4.InnerText.IndexOf('{'));
                                                // InnerXml is cut rather than InnerText so the
                                                // embedded row tags are kept. The substring must
                                                // form one well-formed element, or LoadXml throws
                                                // and the whole check returns false.
                                                tstr = inners.Substring(inners.IndexOf("{") + 1, inners.IndexOf("}") - (inners.IndexOf("{") + 1));
                                                XmlDocument xmldoc = new XmlDocument();
                                                xmldoc.XmlResolver = null;
                                                xmldoc.LoadXml(tstr);
                                                var xmlList = xmldoc.GetElementsByTagName("row");
                                                foreach (XmlNode item in xmlList)
                                                {
                                                    // An entry is added for every row element, but
                                                    // SFZJHM and TSXX are set only when a jfrsbh child
                                                    // is present, so a row without one adds an entry
                                                    // with both unset.
                                                    SBF_SCJY_Response model = new SBF_SCJY_Response();
                                                    foreach (XmlNode cnode in item.ChildNodes)
                                                    {
                                                        if (cnode.Name == "jfrsbh")
                                                        {
                                                            model.SFZJHM = cnode.InnerText;
                                                            model.TSXX = text;
                                                            continue;
                                                        }

                                                    }
                                                    tsxxList.Add(model);
                                                }
                                            }
                                            else
                                            {
                                                // A plain message goes into TSXX2 as it is; a later
                                                // MX/TSXX in the same SBB overwrites an earlier one.
                                                row["TSXX2"] = node4.InnerText;
                                            }
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The summary row is added before its detail rows, so the grid lists each SBB
                    // followed by the people named in its fragment.
                    dt.Rows.Add(row);

                    if (!string.IsNullOrEmpty(tstr))
                    {
                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.XmlResolver = null;
                        xmldoc.LoadXml(tstr);
                        // Each row element under a root element becomes its own grid row with only
                        // JFRSBH, RYBH and RYMC filled; children with other names are ignored.
                        foreach (XmlNode rootNode in xmldoc.GetElementsByTagName("root"))
                        {
                            if (rootNode.Name == "root")
                            {
                                foreach (XmlNode xtNode in rootNode.ChildNodes)
                                {
                                    if (xtNode.Name == "row")
                                    {
                                        row = dt.NewRow();
                                        foreach (XmlNode cnode in xtNode.ChildNodes)
                                        {
                                            if (cnode.Name == "jfrsbh")
                                            {
                                                row["JFRSBH"] = cnode.InnerText;
                                                continue;
                                            }
                                            if (cnode.Name == "rybh")
                                            {
                                                row["RYBH"] = cnode.InnerText;
                                                continue;
                                            }
                                            if (cnode.Name == "rymc")
                                            {
                                                row["RYMC"] = cnode.InnerText;
                                                continue;
                                            }
                                        }
                                        dt.Rows.Add(row);
                                    }
                                }
                            }
                        }
                    }
                }
                // The grid is bound only after every SBB has been processed, so a failure midway
                // leaves the previous ItemsSource in place.
                this.dgResult.ItemsSource = dt.DefaultView;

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
        /// 将批量校验返回报文展示
        /// </summary>
        /// <returns></returns>
        public bool LoadYCLResult()
        {

            // Rewrites dt_ryxxdt in place for display: CLJG codes Y and N become 成功 and 失败, other
            // values stay, and an empty CWXX becomes 无. Running it again leaves translated values
            // as they are, since they fall into the default case. A null dt_ryxxdt throws inside
            // the try and returns false.
            try
            {
                foreach (DataRow row in dt_ryxxdt.Rows)
                {
                    switch (row["CLJG"].ToString())
                    {
                        case "Y":
                            row["CLJG"] = "成功";
                            // With several Y rows the last one's XLH is kept, and any Y row makes
                            // submit visible.
                            xlh = row["XLH"].ToString();
                            this.btnGoOn.Visibility = System.Windows.Visibility.Visible;
                            break;
                        case "N":
                            row["CLJG"] = "失败";
                            break;
                        default:
                            break;
                    }
                    if (string.IsNullOrEmpty(row["CWXX"].ToString()))
                    {
                        row["CWXX"] = "无";
                    }
                }
                this.dgResult.ItemsSource = dt_ryxxdt.DefaultView;
                this.dgResult.Visibility = System.Windows.Visibility.Visible;

                // The duplicate grid, its export button and its heading are shown only when the
                // constructor received a duplicate table.
                if (dt_cfryxx != null)
                {
                    this.btnOutCfry.Visibility = Visibility.Visible;
                    this.dgResultcfryxx.ItemsSource = dt_cfryxx.DefaultView;
                    this.dgResultcfryxx.Visibility = System.Windows.Visibility.Visible;
                    this.cfxx.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnOutCfry.Visibility = Visibility.Collapsed;
                    this.chongfuxx.Visibility = Visibility.Collapsed;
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
        /// Sends a ROOT element holding XNHDJXH, XLH and JFND through the SBF_LDH_SBBC upload. The
        /// first delegate receives a BackgroundWorker, as its casts show, and performs the request
        /// while reporting progress 0, 50 and 100. The second delegate reads upload.Result and
        /// either fills dgDetail or shows upload.Error.
        /// </summary>
        private void btnGoOn_Click(object sender, RoutedEventArgs e)
        {
            //发送申报请求

            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XNHDJXH", xnhdjxh));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XLH", xlh));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JFND", jfnd));
            UpLoadFiles upload = UpLoadFactory.CreateSBF_LDH_SBBC();
            WaitWindowBar win = new WaitWindowBar("正在发送数据,请等待...", new dojob(doing =>
            {
                (doing as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在发送数据，请等待...");
                // SetReport fills the upload with the ROOT tree before HttpHelper sends it; the
                // helper is disposed right after GetFromServer.
                HttpCommon.SetReport(upload, xmlTreeNode);
                (doing as System.ComponentModel.BackgroundWorker).ReportProgress(50, string.Format("正在发送数据，请等待..."));
                using (var http = new HttpHelper("申报存库", upload))
                {
                    http.GetFromServer();
                }
                (doing as System.ComponentModel.BackgroundWorker).ReportProgress(100, "发送数据完成...");


            }), new dojob(doing =>
            {
                try
                {
                    if (upload.Result)
                    {
                        // Every ROOT element in the reply becomes one row, with columns taken from
                        // the first ROOT's children.
                        var dt = this.GetDTFromXml(upload.ResponseStr, "ROOT");
                        foreach (DataRow dataRow in dt.Rows)
                        {
                            // Only the exact lowercase strings true and false are translated;
                            // anything else, including True, is shown unchanged.
                            switch (dataRow["RESULT"].ToString())
                            {
                                case "true":
                                    dataRow["RESULT"] = "成功";
                                    break;
                                case "false":
                                    dataRow["RESULT"] = "失败";
                                    break;
                                default:
                                    break;
                            }
                        }
                        // On success the check grid, the check export, the submit button and the
                        // duplicate heading are hidden and the result export is shown, so a second
                        // submission cannot be started from this view.
                        this.dgDetail.ItemsSource = dt.DefaultView;
                        this.dgDetail.Visibility = System.Windows.Visibility.Visible;
                        this.dgResult.Visibility = System.Windows.Visibility.Collapsed;
                        this.btnOutput2.Visibility = System.Windows.Visibility.Visible;
                        this.btnGoOn.Visibility = System.Windows.Visibility.Collapsed;
                        this.jyjg.Visibility = System.Windows.Visibility.Collapsed;
                        this.sbjg.Visibility = System.Windows.Visibility.Visible;
                        this.btnOutput1.Visibility = System.Windows.Visibility.Collapsed;
                        this.cfxx.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                    MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                }

            }));
            // Owner plus ShowDialog keeps this window blocked until the wait window closes.
            win.Owner = this;
            win.ShowDialog();

        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Writes dt as UTF-8 text to file, replacing any existing file: a comma-joined header
        /// line, then one line per row. In each field quotes are doubled, the field is wrapped in
        /// quotes when it contains a comma, quote, CR or LF, and a tab is written before it. For
        /// example a"b becomes a""b, then "a""b", then a tab followed by "a""b". Column names are
        /// written without this quoting.
        /// </summary>
        public static void OutputCSV(DataTable dt, string file)
        {
            FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write);
            System.IO.StreamWriter stream = new System.IO.StreamWriter(fs, System.Text.Encoding.UTF8);
            string data = "";
            //写出列名称
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                data += dt.Columns[i].ColumnName.ToString();
                if (i < dt.Columns.Count - 1)
                {
                    data += ",";
                }
            }
            stream.WriteLine(data);
            //写出各行数据
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                data = "";
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    string str = dt.Rows[i][j].ToString();
                    //str为特殊字符进行处理
                    str = str.Replace("\"", "\"\"");
                    if (str.Contains(',') || str.Contains('"') || str.Contains('\r') || str.Contains('\n'))
                    {
                        str = string.Format("\"{0}\"", str);
                    }

                    data += "\t" + str;
                    if (j < dt.Columns.Count - 1)
                    {
                        data += ",";
                    }
                }
                stream.WriteLine(data);
            }
            stream.Close();
            fs.Close();
        }

        /// <summary>
        /// Copies dgDetail's rows into a table whose columns are the grid headers, so each of the
        /// seven header texts used below must be among them, or the assignment throws and the catch
        /// reports failure. Items must be DataRowView, which holds once btnGoOn_Click binds a
        /// DataView. No dialog opens when the grid has no rows.
        /// </summary>
        private void btnOutput2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataTable table = new DataTable();
                foreach (DataGridColumn item in this.dgDetail.Columns)
                {
                    table.Columns.Add(item.Header.ToString());
                }
                foreach (var item in this.dgDetail.Items)
                {
                    DataRowView row = item as DataRowView;
                    DataRow dtRow = table.NewRow();
                    dtRow["报表类型"] = row["BBLX"];
                    dtRow["申报结果"] = row["SBJG"];
                    dtRow["提示信息"] = row["TSXX"];
                    dtRow["所属属期起"] = row["SSSQ_Q"];
                    dtRow["所属属期止"] = row["SSSQ_Z"];
                    dtRow["应征凭证序号"] = row["YZPZXH"];
                    dtRow["费款"] = row["SE"];
                    table.Rows.Add(dtRow);
                }
                if (table.Rows.Count > 0)
                {
                    var save = new Microsoft.Win32.SaveFileDialog();
                    save.DefaultExt = ".xls|.xlsx";
                    save.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                    save.FileName = "申报结果.xls";
                    if (save.ShowDialog() == true)
                    {
                        ExcelHelper.TableToExcel(table, save.FileName, true);
                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }
                }

            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                MessageBox.Show("网络请求失败，请重试(导出失败)", MessageBoxStyle.HTOrange);
            }
        }

        /// <summary>
        /// Turns every element named jdname into one row. Columns come only from the children of
        /// the first match: with two matches holding A,B and A,C, the table gets columns A and B
        /// and the second row fills only A. A child whose text is null in any letter case is stored
        /// as an empty string.
        /// </summary>
        public DataTable GetDTFromXml(string xml, string jdname)
        {
            DataTable dt = new DataTable();
            try
            {
                //加载XML文件 
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                //对各 节点名字,创建成列
                foreach (XmlNode node in doc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode node2 in node.ChildNodes)
                    {
                        if (!dt.Columns.Contains(node2.Name))
                        {
                            dt.Columns.Add(node2.Name);
                        }
                    }
                    break;
                }
                int index = 0;
                // Rows are created up front, one per match, and added only after all are filled,
                // so index follows the document order of the matches.
                DataRow[] rowArray = new DataRow[doc.GetElementsByTagName(jdname).Count];

                for (int i = 0; i < rowArray.Length; i++)
                {
                    rowArray[i] = dt.NewRow();
                }

                foreach (XmlNode node in doc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode node2 in node.ChildNodes)
                    {
                        if (dt.Columns.Contains(node2.Name))
                        {
                            rowArray[index][node2.Name] = node2.InnerText;
                            switch (node2.InnerText.ToLower())
                            {
                                case "null":
                                    rowArray[index][node2.Name] = "";
                                    break;
                                default: break;
                            }
                        }
                    }
                    index++;
                }
                for (int i = 0; i < rowArray.Length; i++)
                {
                    dt.Rows.Add(rowArray[i]);
                }
            }
            catch (Exception ex)
            {

            }
            // Also returned when loading or filling throws, so a caller may receive a table
            // without rows or columns.
            return dt;
        }

        /// <summary>
        /// The window closes before the page is added. The taxpayer id reaches the page only
        /// through the static CommonParam._nsrsbh, set by Checkdata or the five-argument
        /// constructor.
        /// </summary>
        private void btnSFXY_JF_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            SFXYMoneyPage page = new SFXYMoneyPage();
            page.Tag = "SFXY_JF";
            CommonParam._nsrsbh = _nsrsbh;
            ControlFactory.GetControl("AddPage", page);
        }

        /// <summary>
        /// Same hand-off as btnSFXY_JF_Click, but opens PrintRecordYHCXXNPage with tag YH_CXJF.
        /// </summary>
        private void btnYH_JF_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
            PrintRecordYHCXXNPage page = new PrintRecordYHCXXNPage();
            page.Tag = "YH_CXJF";
            CommonParam._nsrsbh = _nsrsbh;
            ControlFactory.GetControl("AddPage", page);
        }

        /// <summary>
        /// The mode depends on _isWrite. When it is set, rows of dt_ryxxdt from index 3 on whose
        /// column 3 equals an entry's SFZJHM get that entry's message plus a semicolon appended in
        /// column 7, so two matching entries with message M add "M;M;". The whole table is then
        /// written to the imported file. When it is not set, the check grid is exported through a
        /// save dialog.
        /// </summary>
        private void btnOutput1_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (_isWrite)
                {

                    string ss = string.Empty;
                    for (int i = 3; i < dt_ryxxdt.Rows.Count; i++)
                    {
                        ss = dt_ryxxdt.Rows[i][3].ToString();
                        var t = "";
                        foreach (SBF_SCJY_Response item in tsxxList)
                        {
                            if (item.SFZJHM == ss)
                            {
                                t += item.TSXX + ";";
                            }
                        }
                        if (!string.IsNullOrEmpty(t))
                        {
                            // The text is appended to the cell's existing content rather than
                            // replacing it.
                            dt_ryxxdt.Rows[i][7] += t;
                        }
                    }

                    // Without a file path, which only the two-argument constructor sets, nothing
                    // is written, though the cells above have already been changed.
                    if (!string.IsNullOrEmpty(file))
                    {
                        //导出全部
                        ExcelHelper.TableToExcel(dt_ryxxdt, file, false);
                        MessageBox.Show("导出成功，错误信息已写入到您导入的Excel中", MessageBoxStyle.HTBlue);
                    }
                    else
                    {
                        MessageBox.Show("导出失败", MessageBoxStyle.HTBlue);
                        return;
                    }
                    //是写入到excel中去
                }
                else
                {
                    // The grid headers must include the five texts below, and each row is read by
                    // the column names Checkdata created.
                    DataTable table = new DataTable();
                    foreach (DataGridColumn item in this.dgResult.Columns)
                    {
                        table.Columns.Add(item.Header.ToString());
                    }
                    foreach (var item in this.dgResult.Items)
                    {
                        DataRowView row = item as DataRowView;
                        DataRow dtRow = table.NewRow();
                        dtRow["校验结果"] = row["TSXX1"];
                        dtRow["提示信息"] = row["TSXX2"];
                        dtRow["人员名称"] = row["RYMC"];
                        dtRow["人员编号"] = row["RYBH"];
                        dtRow["缴费人识别号"] = row["JFRSBH"];
                        table.Rows.Add(dtRow);

                    }
                    var save = new Microsoft.Win32.SaveFileDialog();
                    save.FileName = "申报校验结果";
                    save.DefaultExt = ".xls|.xlsx";
                    save.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                    if (save.ShowDialog() == true)
                    {
                        ExcelHelper.TableToExcel(table, save.FileName, true);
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

        /// <summary>
        /// Exports dt_cfryxx with four columns renamed to readable headers, and restores the
        /// original names in finally so the table keeps its column names after the export. More
        /// than 65536 rows go to a CSV file and 65536 or fewer to Excel; for 70000 rows the CSV
        /// dialog opens.
        /// </summary>
        private void btnOutCfry_Click(object sender, RoutedEventArgs e)
        {
            //导出重复人员

            dt_cfryxx.Columns["JFRXM"].ColumnName = "缴费人姓名";
            dt_cfryxx.Columns["SBHM"].ColumnName = "社保号码";
            dt_cfryxx.Columns["SFZJLX_DM"].ColumnName = "身份证件类型代码";
            dt_cfryxx.Columns["SFZJHM"].ColumnName = "身份证件号码";
            try
            {
            if (dt_cfryxx.Rows.Count > 65536)//超过65536行 一个sheet装不下
            {
                var save = new Microsoft.Win32.SaveFileDialog();
                save.FileName = "重复人员信息";
                save.DefaultExt = ".csv";
                save.Filter = "CSV文件|*.csv";
                if (save.ShowDialog() == true)
                {
                    ExcelHelper.OutputCSV(dt_cfryxx, save.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
            }
            else
            {
                var save = new Microsoft.Win32.SaveFileDialog();
                save.FileName = "重复人员信息";
                save.DefaultExt = ".xls|.xlsx";
                save.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                if (save.ShowDialog() == true)
                {
                    ExcelHelper.TableToExcel(dt_cfryxx, save.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
            }
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
            }
            finally
            {
            dt_cfryxx.Columns["缴费人姓名"].ColumnName = "JFRXM";
            dt_cfryxx.Columns["社保号码"].ColumnName = "SBHM";
            dt_cfryxx.Columns["身份证件类型代码"].ColumnName = "SFZJLX_DM";
            dt_cfryxx.Columns["身份证件号码"].ColumnName = "SFZJHM";
            }
            // dgResult is rebound to dt_ryxxdt's default view after the export attempt, whether it
            // succeeded or not.
            this.dgResult.ItemsSource = dt_ryxxdt.DefaultView;
        }
    }
}
