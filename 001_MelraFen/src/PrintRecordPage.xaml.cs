/*
 * Queries print records from a server by date range and filters, shows them ten rows per page in
 * dgUserList, and exports every matching row to a comma-separated file. The server returns rows in
 * batches of pc_Number (5000) chosen by PC_XH, so global page n lies in batch ceil(n / 500) at
 * in-batch page n - 500 * (batch - 1), and only one batch is held in _dtUserList at a time.
 * GetTable sends the request for batch nowPc inside a MyProgress job; its completion delegate
 * parses the XML with GetDTFromXml, which also sets totalCount and pc_response, and cuts one page
 * with GetPagedTable. The navigation handlers slice locally when the target page lies in the
 * loaded batch and call GetTable otherwise. Export needs a prior search (visited) and runs
 * OutputTable once per batch, each call starting the next from its completion delegate, before
 * writing the collected rows through OutputCSV.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using MelraFen.Common;
using MelraFen.Model;
using System.ComponentModel;
using System.IO;
using System.Text;
using Microsoft.Win32;
using System.Globalization;
using System.Xml;
using Db4objects.Db4o;


namespace MelraFen
{
    /// <summary>
    /// PrintRecordPage.xaml 的交互逻辑
    /// </summary>
    public partial class PrintRecordPage : HTBasePage
    {
        /// <summary>
        /// Set whenever GetTable or a search runs, and cleared by both radio-button handlers and by
        /// each export, so btnOutput_Click goes ahead only after a search or page load made since
        /// the last radio click or export.
        /// </summary>
        private bool visited = false;
        /// <summary>
        /// Batch number (PC_XH) of the rows now in _dtUserList, as reported by the server.
        /// Navigation compares the target batch with it to choose between slicing locally and
        /// sending a new request.
        /// </summary>
        private int pc_response = 0;
        /// <summary>
        /// All rows of the loaded batch after the display conversions; pages are cut from it, and
        /// Output copies its schema for the export table.
        /// </summary>
        DataTable _dtUserList = null;
        /// <summary>
        /// Batch number sent as PC_XH by the next GetTable; every caller of GetTable sets it first.
        /// </summary>
        int nowPc = 0;//当前pc
        /// <summary>
        /// Total matching rows across all batches, read from TOTAL. The page count is
        /// ceil(totalCount / pageSize), so 12345 rows give 1235 pages and the batch count is
        /// ceil(12345 / 5000) = 3.
        /// </summary>
        int totalCount = 0; //总条数
        /// <summary>
        /// The literal 500 used throughout navigation equals pc_Number / pageSize, the pages per
        /// batch; changing either field without those literals breaks the page-to-batch mapping.
        /// </summary>
        int pc_Number = 5000;//每pc几条数据
        /// <summary>
        /// 1-based page inside the loaded batch, normally 1..500; the global page shown to the user
        /// is pageIndex + 500 * (pc_response - 1).
        /// </summary>
        int pageIndex = 1;
        int pageSize = 10;
        public PrintRecordPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the filter combo boxes according to the role, upper-cased. SA sees the SWJG list,
        /// whose selection repopulates the SBJBJG list through cbxJG_SelectionChanged; A sees only
        /// the SBJBJG list, limited to the user's own ZGSWJG_DM; any other role sees neither, and
        /// the requests then send the user's own codes.
        /// </summary>
        public override void Initial()
        {
            txtPage3.Visibility = Visibility.Collapsed;
            btnOutput.Visibility = Visibility.Collapsed;
            if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "SA")
            {
                spSWJG.Visibility = Visibility.Visible;

                // ToList materializes the query results before the container is closed, so the
                // list stays usable afterwards.
                IObjectContainer db = DBHelper.GetDBS();
                List<JGCode> list = db.Query<JGCode>().ToList();
                db.Close();
                List<JGCode> jgList = new List<JGCode>();
                // The "0" entry stands for all; the request builders send an empty ZGSWJG_DM when
                // it is selected.
                JGCode quan = new JGCode { SWJGDM = "0", SWJGMC = "--全部--" };
                jgList.Add(quan);
                foreach (JGCode item in list)
                {
                    // Deduplicates by SWJGDM: several JGCode objects with the same SWJGDM give one
                    // entry, and the first one's SWJGMC is the one shown.
                    if (jgList.Count(c => c.SWJGDM == item.SWJGDM) == 0)
                    {
                        JGCode jgitem = new JGCode() { SWJGDM = item.SWJGDM, SWJGMC = item.SWJGMC };
                        jgList.Add(jgitem);
                    }
                }
                // The SWJG list binds SWJGMC/SWJGDM, while the SBJBJG list binds Name/Code of the
                // same JGCode type.
                txtSWJG.cbxJG.SelectionChanged += new SelectionChangedEventHandler(cbxJG_SelectionChanged);
                txtSWJG.cbxJG.ItemsSource = jgList;
                txtSWJG.cbxJG.DisplayMemberPath = "SWJGMC";
                txtSWJG.cbxJG.SelectedValuePath = "SWJGDM";
            }
            else if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "A")
            {
                spSWJG.Visibility = Visibility.Collapsed;

                IObjectContainer db = DBHelper.GetDBS();
                List<JGCode> list = db.Query<JGCode>(s => s.SWJGDM == CommonParam.UserInfo.ZGSWJG_DM).ToList();
                db.Close();
                // Code "0" marks the all entry; the request builders treat it like no selection
                // and send an empty SBJBJG_DM.
                JGCode quan = new JGCode { Code = "0", Name = "--全部--" };
                list.Insert(0, quan);
                txtSBJBJG.cbxJG.ItemsSource = list;
                txtSBJBJG.cbxJG.DisplayMemberPath = "Name";
                txtSBJBJG.cbxJG.SelectedValuePath = "Code";
            }
            else
            {
                spSWJG.Visibility = Visibility.Collapsed;
                spSBJBJG.Visibility = Visibility.Collapsed;
            }
            // FDBZC is preselected so that the first search has a DBZCQCBZ value; GetTable refuses
            // to send when neither radio button is checked.
            rbFDBZC.IsChecked = true;
            // A placeholder table with no columns and one empty row keeps the grid showing a
            // single blank line before any search.
            DataTable dt = new DataTable();
            dt.Rows.Add(dt.NewRow());
            dgUserList.ItemsSource = dt.DefaultView;
        }

        private void cbxJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (txtSWJG.cbxJG.SelectedValue != null)
                {
                    IObjectContainer db = DBHelper.GetDBS();
                    // The selected SWJGDM filters the stored JGCode objects. Choosing the all
                    // entry queries SWJGDM "0" like any other code, and the resulting list always
                    // starts with its own all entry.
                    List<JGCode> list = db.Query<JGCode>(s => s.SWJGDM == txtSWJG.cbxJG.SelectedValue.ToString()).ToList();
                    db.Close();
                    JGCode quan = new JGCode { Code = "0", Name = "--全部--" };
                    list.Insert(0, quan);
                    txtSBJBJG.cbxJG.ItemsSource = list;
                    txtSBJBJG.cbxJG.DisplayMemberPath = "Name";
                    txtSBJBJG.cbxJG.SelectedValuePath = "Code";
                }
            }
            catch (Exception ex)
            {
                // Failures here are only logged, and the SBJBJG list keeps its previous items.
                CommonFun.Log("PrintRecordPage页面下拉选择经办机构发生异常", ex.ToString());
            }
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void btnFDBZC_Click(object sender, RoutedEventArgs e)
        {
            // Changing the DBZC choice invalidates the last search, so export asks for a new one.
            visited = false;
        }

        private void btnDBZC_Click(object sender, RoutedEventArgs e)
        {
            visited = false;
        }

        /// <summary>
        /// pI is the global page number written to txtPages and txtPage; index is the page inside
        /// the returned batch that GetPagedTable cuts. The batch requested is nowPc, not a
        /// parameter. It returns without sending anything when a date is missing, the start is
        /// after the end, or no radio button is checked.
        /// </summary>
        private void GetTable(int pI, int index)
        {
            try
            {
                // Set before the input checks, so it stays true even when one of them returns
                // early.
                visited = true;
                lblNoOne.Visibility = Visibility.Collapsed;
                UpLoadFiles upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZCX_FYModel();

                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                if (!dpStart.SelectedDate.HasValue || !dpEnd.SelectedDate.HasValue)
                {
                    MessageBox.Show("必须选择打印时间范围", MessageBoxStyle.HTOrange);
                    return;
                }

                if (dpStart.SelectedDate.Value > dpEnd.SelectedDate.Value)
                {
                    MessageBox.Show("请正确选择打印时间范围", MessageBoxStyle.HTOrange);
                    return;
                }

                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1"));
                if (!string.IsNullOrEmpty(txtSearchID.Text.Trim()))
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", txtSearchID.Text.Trim()));
                }
                else
                { xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", "")); }
                // Dates go out as yyyyMMdd, and only the date part of each picker is used.
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Q", dpStart.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Z", dpEnd.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("PC_XH", nowPc.ToString()));

                if (CommonParam.UserInfo.USER_ROLE == "SA")
                {
                    // The all entry ("0") and no selection both send an empty value, so the server
                    // receives the element in every case.
                    if (txtSWJG.cbxJG.SelectedValue != null && txtSWJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", txtSWJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", ""));
                    }
                    if (txtSBJBJG.cbxJG.SelectedValue != null && txtSBJBJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", txtSBJBJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", ""));
                    }
                }
                else if (CommonParam.UserInfo.USER_ROLE == "A")
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", CommonParam.UserInfo.ZGSWJG_DM));
                    if (txtSBJBJG.cbxJG.SelectedValue != null && txtSBJBJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", txtSBJBJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", ""));
                    }
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", CommonParam.UserInfo.ZGSWJG_DM));
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", CommonParam.UserInfo.SBJBJG_DM));
                }
                if (!string.IsNullOrEmpty(txtJBR.Text.Trim()))
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JBR", txtJBR.Text.Trim()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JBR", ""));
                }
                // ZH_ID carries the logged-in user's ID on every request.
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZH_ID", CommonParam.UserInfo.ID));
                // DBZCQCBZ is Y for rbDBZC and N for rbFDBZC; the same mapping is repeated in
                // OutputTable.
                if (rbDBZC.IsChecked == true)
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DBZCQCBZ", "Y"));
                }
                else if (rbFDBZC.IsChecked == true)
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DBZCQCBZ", "N"));
                }
                else
                {
                    MessageBox.Show("请选择是否低保重残", MessageBoxStyle.HTOrange);
                    return;
                }

                // MyProgress gets two delegates: the first reports progress through the
                // BackgroundWorker passed as obj and performs the HTTP exchange, and the second
                // reads upload.Result and upload.ResponseStr and updates the controls. Exceptions
                // in the request delegate are only logged.
                MyProgress progress = new MyProgress("正在读取查询信息,请等待...", new dojob(delegate (object obj)
                {
                    try
                    {
                        //获取返回码
                        (obj as BackgroundWorker).ReportProgress(0, "正在读取查询信息，请等待...");
                        HttpCommon.SetReport(upload, xmlTreeNode);
                        using (HttpHelper http = new HttpHelper("查询社保费用户", upload))
                        {
                            http.GetFromServer();
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常", ex.ToString());
                    }
                }), new dojob(delegate (object obj)
                {
                    try
                    {
                        if (upload.Result)
                        {
                            // Besides building the table, this call overwrites totalCount and
                            // pc_response, which the page text below and later navigation rely on.
                            _dtUserList = GetDTFromXml(upload.ResponseStr, "JFTZD");

                            foreach (DataRow dr in _dtUserList.Rows)
                            {
                                // Codes outside 1 to 3 are left as received.
                                switch (dr["CBRLX"].ToString())
                                {
                                    case "1":
                                        dr["CBRLX"] = "城乡居民";
                                        break;
                                    case "2":
                                        dr["CBRLX"] = "城乡虚拟户";
                                        break;
                                    case "3":
                                        dr["CBRLX"] = "灵活就业";
                                        break;
                                    default:
                                        break;
                                }
                                IFormatProvider iformatprovider = new CultureInfo("zh-CN", true);
                                // A 14-character value is parsed with its time; an 8-character
                                // value is parsed as a date only, so it is shown with 00:00:00.
                                // Any other length, or an empty value, makes ParseExact throw, and
                                // the catch below logs it and shows the retry message.
                                if (dr["DYRQ"].ToString().Length == 14)
                                {
                                    dr["DYRQ"] = DateTime.ParseExact(dr["DYRQ"].ToString(), "yyyyMMddHHmmss", iformatprovider).ToString("yyyy年MM月dd日 HH:mm:ss");
                                }
                                else
                                {
                                    dr["DYRQ"] = DateTime.ParseExact(dr["DYRQ"].ToString(), "yyyyMMdd", iformatprovider).ToString("yyyy年MM月dd日 HH:mm:ss");
                                }
                                // The period start and end are reformatted without a time; both
                                // must be exactly yyyyMMdd or parsing throws.
                                dr["SSSQ_Q"] = DateTime.ParseExact(dr["SSSQ_Q"].ToString(), "yyyyMMdd", iformatprovider).ToString("yyyy年MM月dd日");
                                dr["SSSQ_Z"] = DateTime.ParseExact(dr["SSSQ_Z"].ToString(), "yyyyMMdd", iformatprovider).ToString("yyyy年MM月dd日");
                            }

                            if (_dtUserList != null && _dtUserList.Rows.Count > 0)
                            {
                                // All columns are strings, so this sort is textual; the
                                // fixed-width, zero-padded date text makes textual order match
                                // chronological order. It sets only the sort on DefaultView.
                                _dtUserList.DefaultView.Sort = "DYRQ ASC";
                            }
                            int maxPc = 0;//最大pc

                            // Ceiling division for the total page count: 20 rows give 2 pages, 23
                            // rows give 3.
                            if (totalCount % pageSize == 0)
                            {
                                maxPc = totalCount / pageSize;
                            }
                            else
                            {
                                maxPc = totalCount / pageSize + 1;
                            }
                            //给底层客户表缓存赋值
                            DataTable dt = GetPagedTable(_dtUserList, index, pageSize);
                            dgUserList.ItemsSource = dt.DefaultView;
                            txtPages.Text = pI.ToString();
                            txtPage.Text = "第" + pI.ToString() + "页 ,共" + maxPc.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                            // An empty batch hides the export controls and shows lblNoOne over an
                            // empty grid.
                            if (_dtUserList.Rows.Count > 0)
                            {
                                txtPage3.Visibility = Visibility.Visible;
                                btnOutput.Visibility = Visibility.Visible;
                            }
                            else
                            {
                                txtPage3.Visibility = Visibility.Collapsed;
                                btnOutput.Visibility = Visibility.Collapsed;

                                dgUserList.ItemsSource = new DataTable().DefaultView;
                                lblNoOne.Visibility = Visibility.Visible;
                            }
                        }
                        else
                        {
                            // A failed request leaves the same empty state as a search with no
                            // rows.
                            txtPage3.Visibility = Visibility.Collapsed;
                            btnOutput.Visibility = Visibility.Collapsed;

                            dgUserList.ItemsSource = new DataTable().DefaultView;
                            lblNoOne.Visibility = Visibility.Visible;
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                        // Shown for errors raised while converting or displaying rows, including
                        // date-parse failures.
                        MessageBox.Show("网络请求失败（" + ex.Message + "),请重试", MessageBoxStyle.HTOrange);
                    }
                }), true);
                progress.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", ex.ToString());
                MessageBox.Show("请求失败（" + ex.Message + "),请重试", MessageBoxStyle.HTOrange);
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // A new search always starts at batch 1, page 1.
            nowPc = 1;
            int index = 1;
            pageIndex = 1;
            GetTable(index, 1);
            visited = true;
        }
        /// <summary>
        /// Builds a string-column table from the response. Columns come from the first jdname
        /// element: each child becomes a column, except PZXXLIST, whose children become columns
        /// instead. Each PZXXLIST element anywhere in the document yields one row holding its
        /// parent's other fields plus its own fields. For example, a JFTZD with NSRMC "A" and two
        /// PZXXLIST children with FEHJ "10" and "null" gives two rows, (A, 10) and (A, empty). As
        /// side effects it sets totalCount and pc_response.
        /// </summary>
        public DataTable GetDTFromXml(string xml, string jdname)
        {
            DataTable dt = new DataTable();
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // With no resolver, external resources referenced by the XML, such as DTDs, are
                // not fetched during loading.
                xDoc.XmlResolver = null;
                xDoc.LoadXml(xml);
                foreach (XmlNode xNode1 in xDoc.GetElementsByTagName("TOTAL"))
                {
                    if (xNode1.Name == "TOTAL")
                    {
                        string data = xNode1.InnerText;
                        // When several TOTAL elements exist, the last one wins; a non-numeric
                        // value throws into the empty catch below, leaving the table with no
                        // columns.
                        totalCount = int.Parse(data);
                    }
                    else
                    {
                        MessageBox.Show("TOTAL节点获取失败", MessageBoxStyle.HTOrange);
                    }
                }
                foreach (XmlNode xNode1 in xDoc.GetElementsByTagName("PC_XH"))
                {
                    if (xNode1.Name == "PC_XH")
                    {
                        string data = xNode1.InnerText;
                        pc_response = int.Parse(data);
                    }
                    else
                    {
                        MessageBox.Show("PC_XH节点获取失败", MessageBoxStyle.HTOrange);
                    }
                }
                // Only the first matching element defines the schema because of the break below;
                // later elements are assumed to have the same shape.
                foreach (XmlNode xNode1 in xDoc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode xNode in xNode1.ChildNodes)
                    {
                        if (xNode.Name == "PZXXLIST")
                        {
                            foreach (XmlNode jdStuNode in xNode.ChildNodes)
                            {
                                // The Contains check lets repeated PZXXLIST fields map to one
                                // column, while a repeated plain field would make Columns.Add
                                // throw.
                                if (!dt.Columns.Contains(jdStuNode.Name))
                                {
                                    dt.Columns.Add(jdStuNode.Name);
                                }
                            }
                        }
                        else
                        {
                            dt.Columns.Add(xNode.Name);
                        }
                    }
                    break;
                }
                int index = 0;
                // Rows are preallocated, one per PZXXLIST in the whole document, and index walks
                // them in document order.
                var dataRow = new DataRow[xDoc.GetElementsByTagName("PZXXLIST").Count];
                for (int i = 0; i < dataRow.Length; i++)
                {
                    dataRow[i] = dt.NewRow();
                }
                foreach (XmlNode jdStuNode in xDoc.GetElementsByTagName("PZXXLIST"))
                {
                    XmlNode parentNode = jdStuNode.ParentNode;
                    // Every PZXXLIST under the same parent receives a copy of that parent's plain
                    // fields.
                    foreach (XmlNode xNode in parentNode.ChildNodes)
                    {
                        if (xNode.Name != "PZXXLIST")
                        {
                            string str = xNode.InnerText;
                            if (xNode.Name == "SFZJLX_DM")
                            {
                                // SFZJLX_DM is replaced with the result of CommonParam.GetSFZJLX
                                // before being stored.
                                str = CommonParam.GetSFZJLX(str);
                            }
                            // Writing to a name that is not a column throws, which happens when a
                            // later parent carries a field the first one lacked.
                            dataRow[index][xNode.Name] = str;
                        }
                    }
                    foreach (XmlNode jdsubStuNode in jdStuNode.ChildNodes)
                    {
                        // PZXXLIST fields without a column are skipped; the literal text "null",
                        // in any case, is stored as an empty string.
                        if (dt.Columns.Contains(jdsubStuNode.Name))
                        {
                            dataRow[index][jdsubStuNode.Name] = jdsubStuNode.InnerText;
                            if (jdsubStuNode.InnerText.ToLower() == "null")
                            {
                                dataRow[index][jdsubStuNode.Name] = "";
                            }
                        }
                    }
                    index++;
                }
                // Rows join the table only after all of them are filled, so an exception anywhere
                // above leaves a table with its columns but no rows.
                for (int i = 0; i < dataRow.Length; i++)
                {
                    dt.Rows.Add(dataRow[i]);
                }
            }
            catch (Exception)
            {
            }
            return dt;
        }
        /// <summary>
        /// Returns rows (PageIndex - 1) * PageSize up to PageIndex * PageSize - 1 as a new table
        /// with the same schema. PageIndex 0 returns the source table itself.
        /// </summary>
        public DataTable GetPagedTable(DataTable dt, int PageIndex, int PageSize)
        {
            if (PageIndex == 0)
                return dt;
            DataTable newdt = dt.Copy();
            newdt.Clear();

            int rowbegin = (PageIndex - 1) * PageSize;
            int rowend = PageIndex * PageSize;

            // When the whole table fits in one page the source is returned as is, whatever
            // PageIndex is: 7 or 10 rows with PageSize 10 come back unchanged.
            if (rowend - rowbegin < dt.Rows.Count == false) return dt;

            // The last page is clamped: 23 rows, page 3 gives rows 20 to 22. A start beyond the
            // row count gives an empty table.
            if (rowend > dt.Rows.Count)
                rowend = dt.Rows.Count;
            for (int i = rowbegin; i <= rowend - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn dc in dt.Columns)
                {
                    // Values are copied by column name into fresh rows, so the returned page does
                    // not share rows with dt.
                    newdr[dc.ColumnName] = dr[dc.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }

        private void btnOutput_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (visited)
                {
                    // Cleared before exporting, so each export needs another search or page load
                    // first.
                    visited = false;
                    // At 40000 rows or more the user is asked first; Yes cancels so a shorter date
                    // range can be chosen, and No exports all batches.
                    if (totalCount >= 40000)
                    {
                        MessageBoxResult sureresult = MessageBox.Show("导出总条数超过四万条，建议缩短时间范围分批导出(点击是重新选择时间范围，点击否继续导出)。", "提示", MessageBoxButton.YesNo, MessageBoxStyle.HTOrange);
                        if (sureresult == MessageBoxResult.Yes)
                        {
                            return;
                        }
                    }
                    Output();
                }
                else
                {
                    MessageBox.Show("请点击搜索按钮", MessageBoxStyle.HTOrange);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                CommonFun.Log("PrintRecordPage页面数据导出发生异常", ex.ToString());
            }
        }
        /// <summary>
        /// Jumps to global page 1. When batch 1 is loaded it slices locally; otherwise it requests
        /// batch 1 and shows its first page.
        /// </summary>
        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            int index = 1;
            pageIndex = 1;
            int maxPc = 0;//最大pc
            if (totalCount % pageSize == 0)
            {
                maxPc = totalCount / pageSize;
            }
            else
            {
                maxPc = totalCount / pageSize + 1;
            }
            if (pc_response != 1)
            {
                nowPc = 1;
                GetTable(index, 1);
            }
            else
            {

                DataTable dt = GetPagedTable(_dtUserList, pageIndex, pageSize);
                dgUserList.ItemsSource = dt.DefaultView;
                txtPage.Text = "第" + index.ToString() + "页 ,共" + maxPc.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                txtPages.Text = index.ToString();
            }
        }
        /// <summary>
        /// Moves one page back. Stepping before the first page of the loaded batch triggers a
        /// request for the previous batch, opened at its page 500. For example, with pc_response 2
        /// and pageIndex 1, pageIndex becomes 0 and index 500, which equals (2 - 1) * 500, so batch
        /// 1 is requested.
        /// </summary>
        private void btnNext1_Click(object sender, RoutedEventArgs e)
        {
            pageIndex--;
            int index = pageIndex + 500 * (pc_response - 1);
            int maxPc = 0;//最大pc
            if (totalCount % pageSize == 0)
            {
                maxPc = totalCount / pageSize;
            }
            else
            {
                maxPc = totalCount / pageSize + 1;
            }
            // Only in batch 1 can index drop below 1; pageIndex is restored to 1 and nothing is
            // reloaded.
            if (index < 1)
            {
                pageIndex = 1;
                MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
            }
            else
            {
                if (index == (pc_response - 1) * 500)
                {
                    nowPc = pc_response - 1;
                    pageIndex = 500;
                    GetTable(index, 500);
                }
                else
                {
                    DataTable dt = GetPagedTable(_dtUserList, pageIndex, pageSize);
                    dgUserList.ItemsSource = dt.DefaultView;
                    txtPage.Text = "第" + index.ToString() + "页 ,共" + maxPc.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                    txtPages.Text = index.ToString();
                }
            }
        }

        /// <summary>
        /// Moves one page forward. Going past page 500 of the loaded batch requests the next batch
        /// at its page 1: with pc_response 1 and pageIndex 500, pageIndex becomes 501 and index 501
        /// equals 1 * 500 + 1, so nowPc becomes 2.
        /// </summary>
        private void btnNext2_Click(object sender, RoutedEventArgs e)
        {
            pageIndex++;
            int index = pageIndex + 500 * (pc_response - 1);
            int maxPc = 0;//最大pc
            if (totalCount % pageSize == 0)
            {
                maxPc = totalCount / pageSize;
            }
            else
            {
                maxPc = totalCount / pageSize + 1;
            }
            // Past the last page, pageIndex is set to the last page's position inside the last
            // batch: 12345 rows give 1235 pages and 3 batches, so pageIndex becomes 1235 - 2 * 500
            // = 235.
            if (index > maxPc)
            {
                index = maxPc;//最大页数
                int allpage;//最大pc
                if (totalCount % pc_Number == 0)
                {
                    allpage = totalCount / pc_Number;
                }
                else
                {
                    allpage = totalCount / pc_Number + 1;
                }
                int pageIndexModel = index - (allpage - 1) * 500;//模板页数
                pageIndex = pageIndexModel;
                MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
            }
            else
            {
                if (index == pc_response * 500 + 1)
                {
                    nowPc = pc_response + 1;
                    pageIndex = 1;
                    GetTable(index, 1);
                }
                else
                {
                    DataTable dt = GetPagedTable(_dtUserList, pageIndex, pageSize);
                    dgUserList.ItemsSource = dt.DefaultView;
                    txtPage.Text = "第" + index.ToString() + "页 ,共" + maxPc.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                    txtPages.Text = index.ToString();
                }
            }
        }
        /// <summary>
        /// Goes to the last global page. allpc is the batch count and pageIndexModel the last
        /// page's position inside that batch; with 12345 rows, allpc is 3, index 1235 and
        /// pageIndexModel 235. It requests the last batch only if another batch is loaded.
        /// </summary>
        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            int allpc;//最大pc
            if (totalCount % pc_Number == 0)
            {
                allpc = totalCount / pc_Number;
            }
            else
            {
                allpc = totalCount / pc_Number + 1;
            }
            int maxPc = 0;//最大pc
            if (totalCount % pageSize == 0)
            {
                maxPc = totalCount / pageSize;
            }
            else
            {
                maxPc = totalCount / pageSize + 1;
            }
            int index = maxPc;//最大页数
            if (pc_response != allpc)
            {
                nowPc = allpc;
                int pageIndexModel = index - (allpc - 1) * 500;//模板页数
                pageIndex = pageIndexModel;
                GetTable(index, pageIndexModel);
            }
            else
            {
                int pageIndexModel = index - (allpc - 1) * 500;//模板页数
                pageIndex = pageIndexModel;
                DataTable dt = GetPagedTable(_dtUserList, pageIndex, pageSize);
                dgUserList.ItemsSource = dt.DefaultView;
                txtPage.Text = "第" + index.ToString() + "页 ,共" + maxPc.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                txtPages.Text = index.ToString();
            }
        }
        /// <summary>
        /// Jumps to the page typed into txtPages. The containing batch is ceil(page / 500): page
        /// 1234 lies in batch 3, at in-batch page 1234 - 1000 = 234, while page 1000 lies in batch
        /// 2 at page 500.
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            int maxPc = 0;//最大pc
            if (totalCount % pageSize == 0)
            {
                maxPc = totalCount / pageSize;
            }
            else
            {
                maxPc = totalCount / pageSize + 1;
            }
            int index = 0;//最大页数
            if (!int.TryParse(txtPages.Text, out index))
            {
                MessageBox.Show("请正确输入页码", MessageBoxStyle.HTOrange);
                return;
            }
            // nowPc is computed before the range checks but only reaches a request once the page
            // is between 1 and the page count.
            if (index % 500 == 0)
            {
                nowPc = index / 500;
            }
            else
            {
                nowPc = index / 500 + 1;
            }
            if (index < 1)
            {
                MessageBox.Show("输入页码不能小于1，请重新输入。", MessageBoxStyle.HTOrange);
                return;
            }
            else if (index > maxPc)
            {
                MessageBox.Show("输入超过最大页数，请重新输入。", MessageBoxStyle.HTOrange);
                return;
            }
            else
            {
                if (pc_response != nowPc)
                {
                    int pageIndexModel = index - (nowPc - 1) * 500;//模板页数
                    pageIndex = pageIndexModel;
                    GetTable(index, pageIndexModel);
                }
                else
                {
                    pageIndex = index - (pc_response - 1) * 500;
                    // indexNum works back to the typed page, so the text and the box show the same
                    // number that was entered.
                    int indexNum = pageIndex + 500 * (pc_response - 1);
                    DataTable dt = GetPagedTable(_dtUserList, pageIndex, pageSize);
                    dgUserList.ItemsSource = dt.DefaultView;
                    txtPage.Text = "第" + indexNum.ToString() + "页 ,共" + maxPc.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                    txtPages.Text = indexNum.ToString();
                }
            }
        }
        /// <summary>
        /// Starts the export with an empty table that has the loaded batch's columns and fetches
        /// from batch 1. If nothing has been loaded, _dtUserList is null and the exception reaches
        /// the handler in btnOutput_Click.
        /// </summary>
        private void Output()
        {
            DataTable output = _dtUserList.Copy();
            output.Clear();
            OutputTable(output, 1);
        }
        /// <summary>
        /// Writes dt as comma-separated text in UTF-8; StreamWriter with Encoding.UTF8 writes a
        /// byte order mark first. The header row holds the column names unquoted, and the content
        /// is this text whatever extension the chosen file name has.
        /// </summary>
        public static void OutputCSV(DataTable dt, string file)
        {
            FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write);
            StreamWriter writer = new StreamWriter(fs, Encoding.UTF8);
            // 列头
            string cs = "";
            for (int i = 0; i < dt.Columns.Count; i++)
            {
                cs += dt.Columns[i].ColumnName.ToString();
                if (i < dt.Columns.Count - 1)
                {
                    cs += ",";
                }
            }
            writer.WriteLine(cs);
            // 每行结果
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                cs = "";
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    string str = dt.Rows[j][i].ToString();
                    // Quotes are doubled, then the field is wrapped in quotes if it holds a comma,
                    // quote, CR or LF: the value a,"b" becomes "a,""b""".
                    str = str.Replace("\"", "\"\"");
                    // 对字符进行处理..
                    if (str.Contains(',')
                           || str.Contains('\"')
                           || str.Contains('\r')
                           || str.Contains('\n'))
                    {
                        str = string.Format("\"{0}\"", str);
                    }
                    // Every data field starts with a tab, placed before any surrounding quotes,
                    // while the header fields get none.
                    cs += "\t" + str;
                    if (i < dt.Columns.Count - 1)
                    {
                        cs += ",";
                    }
                }
                writer.WriteLine(cs);
            }

            // Closing the writer flushes buffered text to the file; nothing is flushed if an
            // exception occurs before this point.
            writer.Close();
            fs.Close();
        }
        /// <summary>
        /// Fetches batch dc_Pc with the current filters and appends its rows to output, then calls
        /// itself for the next batch from the completion delegate, so batches are fetched one after
        /// another. After the last batch it maps the rows to the grid's column headers and asks
        /// where to save.
        /// </summary>
        private void OutputTable(DataTable output, int dc_Pc)
        {
            // Here maxPc is the batch count, ceil(totalCount / pc_Number), not the page count used
            // elsewhere.
            int maxPc;
            if (totalCount % pc_Number == 0)
            {
                maxPc = totalCount / pc_Number;
            }
            else
            {
                maxPc = totalCount / pc_Number + 1;
            }
            try
            {
                lblNoOne.Visibility = Visibility.Collapsed;
                UpLoadFiles upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZCX_FYModel();

                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT"); if (!string.IsNullOrEmpty(txtSearchID.Text.Trim()))
                {

                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", txtSearchID.Text.Trim()));
                }
                else
                { xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", "")); }
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Q", dpStart.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Z", dpEnd.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1"));
                // PC_XH comes from dc_Pc rather than nowPc, so an export does not touch the paging
                // state.
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("PC_XH", dc_Pc.ToString()));

                if (CommonParam.UserInfo.USER_ROLE == "SA")
                {
                    if (txtSWJG.cbxJG.SelectedValue != null && txtSWJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", txtSWJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", ""));
                    }
                    if (txtSBJBJG.cbxJG.SelectedValue != null && txtSBJBJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", txtSBJBJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", ""));
                    }
                }
                else if (CommonParam.UserInfo.USER_ROLE == "A")
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", CommonParam.UserInfo.ZGSWJG_DM));
                    if (txtSBJBJG.cbxJG.SelectedValue != null && txtSBJBJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", txtSBJBJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", ""));
                    }
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", CommonParam.UserInfo.ZGSWJG_DM));
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", CommonParam.UserInfo.SBJBJG_DM));
                }
                if (!string.IsNullOrEmpty(txtJBR.Text.Trim()))
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JBR", txtJBR.Text.Trim()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JBR", ""));
                }
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZH_ID", CommonParam.UserInfo.ID));
                // There is no check here for neither button being checked; in that case DBZCQCBZ
                // is simply left out.
                if (rbDBZC.IsChecked == true)
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DBZCQCBZ", "Y"));
                }
                else if (rbFDBZC.IsChecked == true)
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DBZCQCBZ", "N"));
                }
                MyProgress progress = new MyProgress("正在读取导出信息,请等待...", new dojob(delegate (object obj)
                {
                    try
                    {
                        //获取返回码
                        (obj as BackgroundWorker).ReportProgress(0, "正在读取导出信息，请等待...");
                        HttpCommon.SetReport(upload, xmlTreeNode);
                        using (HttpHelper http = new HttpHelper("查询社保费用户", upload))
                        {
                            http.GetFromServer();
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常",ex.ToString());
                    }
                }), new dojob(delegate (object obj)
                {
                    try
                    {
                        if (upload.Result)
                        {
                            // GetDTFromXml overwrites totalCount and pc_response; saving and
                            // restoring them keeps the displayed page and later navigation
                            // consistent with the loaded batch.
                            int savedTotalCount = totalCount;
                            int savedPcResponse = pc_response;
                            DataTable dt = GetDTFromXml(upload.ResponseStr, "JFTZD");
                            totalCount = savedTotalCount;
                            pc_response = savedPcResponse;

                            foreach (DataRow dr in dt.Rows)
                            {
                                switch (dr["CBRLX"].ToString())
                                {
                                    case "1":
                                        dr["CBRLX"] = "城乡居民";
                                        break;
                                    case "2":
                                        dr["CBRLX"] = "城乡虚拟户";
                                        break;
                                    case "3":
                                        dr["CBRLX"] = "灵活就业";
                                        break;
                                    default:
                                        break;
                                }
                                IFormatProvider iformatprovider = new CultureInfo("zh-CN", true);
                                if (dr["DYRQ"].ToString().Length == 14)
                                {
                                    dr["DYRQ"] = DateTime.ParseExact(dr["DYRQ"].ToString(), "yyyyMMddHHmmss", iformatprovider).ToString("yyyy年MM月dd日 HH:mm:ss");
                                }
                                else
                                {
                                    dr["DYRQ"] = DateTime.ParseExact(dr["DYRQ"].ToString(), "yyyyMMdd", iformatprovider).ToString("yyyy年MM月dd日 HH:mm:ss");
                                }
                                dr["SSSQ_Q"] = DateTime.ParseExact(dr["SSSQ_Q"].ToString(), "yyyyMMdd", iformatprovider).ToString("yyyy年MM月dd日");
                                dr["SSSQ_Z"] = DateTime.ParseExact(dr["SSSQ_Z"].ToString(), "yyyyMMdd", iformatprovider).ToString("yyyy年MM月dd日");
                            }
                            if (dt != null && dt.Rows.Count > 0)
                            {
                                dt.DefaultView.Sort = "DYRQ ASC";
                            }
                            // Rows are copied by column name into output, which has the schema of
                            // _dtUserList, so every column of each batch must also exist there.
                            for (int i = 0; i < dt.Rows.Count; i++)
                            {
                                DataRow dr = output.NewRow();
                                DataRow dr1 = dt.Rows[i];
                                foreach (DataColumn dc in dt.Columns)
                                {
                                    dr[dc.ColumnName] = dr1[dc.ColumnName];
                                }
                                output.Rows.Add(dr);
                            }
                            dc_Pc = dc_Pc + 1;
                            // With 12345 rows, batches 1, 2 and 3 are fetched, and the file is
                            // written only after the third.
                            if (dc_Pc <= maxPc)
                            {
                                OutputTable(output, dc_Pc);
                            }
                            else
                            {
                                DataTable dt1 = new DataTable();
                                // The export table's columns are the grid's headers, in grid
                                // order, so the file columns follow the grid layout.
                                foreach (DataGridColumn item in dgUserList.Columns)
                                {
                                    dt1.Columns.Add(item.Header.ToString());
                                }
                                foreach (DataRow dr in output.Rows)
                                {
                                    DataRow drn = dt1.NewRow();
                                    // Each header name written here must be one of the grid's
                                    // headers; a missing one throws, and the catch below reports
                                    // it as a failed request.
                                    drn["打印日期"] = dr["DYRQ"];
                                    drn["经办人"] = dr["JBR"];
                                    drn["参保类型"] = dr["CBRLX"];
                                    drn["缴费年度"] = dr["JFND"];
                                    drn["人员姓名"] = dr["NSRMC"];
                                    drn["身份证件类型"] = dr["SFZJLX_DM"];
                                    drn["身份证件号码"] = dr["SFZJHM"];
                                    drn["税务机关"] = dr["ZGSWJG_MC"];
                                    drn["经办机构"] = dr["SBJBJG_MC"];
                                    drn["所属期起日"] = dr["SSSQ_Q"];
                                    drn["所属期止日"] = dr["SSSQ_Z"];
                                    drn["金额合计"] = dr["FEHJ"];
                                    drn["征收项目"] = dr["ZSXM_MC"];
                                    drn["征收品目"] = dr["ZSPM_MC"];
                                    drn["征收子目"] = dr["ZSZM_MC"];
                                    drn["应缴金额"] = dr["YJFE"];
                                    drn["受理税务机关"] = dr["SL_ZGSWJG_MC"];
                                    drn["受理经办机构"] = dr["SL_SBJBJG_MC"];
                                    dt1.Rows.Add(drn);
                                }
                                // With no rows there is no dialog and no message.
                                if (dt1.Rows.Count > 0)
                                {
                                    Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
                                    saveFileDialog.DefaultExt = ".xls|.xlsx";
                                    saveFileDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                                    // The suggested name depends on which radio button is checked
                                    // at the moment of saving.
                                    saveFileDialog.FileName = rbDBZC.IsChecked == true ? "低保重残人员申报清册.xls" : "一般人员申报清册.xls";
                                    if (saveFileDialog.ShowDialog() == true)
                                    {
                                        OutputCSV(dt1, saveFileDialog.FileName);
                                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Unlike GetTable, a failed batch request is logged with upload.Error
                            // and stops the export, discarding the batches already collected.
                            CommonFun.Log("PrintRecordPage页面数据解析发生异常", upload.Error);
                            MessageBox.Show("数据解析请求失败，请重试", MessageBoxStyle.HTOrange);
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                        MessageBox.Show("网络请求失败，请重试", MessageBoxStyle.HTOrange);
                    }
                }), true);
                progress.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", ex.ToString());
                MessageBox.Show("网络请求失败（" + ex.Message + "），请重试", MessageBoxStyle.HTOrange);
            }
        }
    }
}
