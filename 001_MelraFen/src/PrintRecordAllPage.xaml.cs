/*
 * Lets a user query printed social-insurance fee certificates by print-date range, insurance type,
 * ID number and handler, plus tax office and agency depending on role. The user can page through
 * the results and export all of them to a file. Initial fills the filter combos from the local
 * JGCode table according to USER_ROLE. GetTable sends the filters as an XML request for one server
 * batch (PC_XH) through MyProgress, parses the reply with GetDTFromXml and shows one 10-row slice
 * of it via GetPagedTable. Batches hold pc_Number rows, which is 500 pages; the paging buttons
 * turn pc_response and pageIndex into a global page number and fetch another batch only when the
 * target page lies outside the loaded one. Export needs a prior search, fetches every batch in
 * turn through the recursive OutputTable, maps the fields onto the grid's column headers and
 * writes them with OutputCSV.
 */
using MelraFen.Common;
using MelraFen.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using System.Windows;
using System.Xml;
using System.IO;

namespace MelraFen
{
    /// <summary>
    /// PrintRecordAllPage.xaml 的交互逻辑
    /// 全量社保费用凭证打印
    /// </summary>
    public partial class PrintRecordAllPage : HTBasePage
    {
        /// <summary>
        /// Batch number (PC_XH) reported by the last parsed search reply. The paging handlers treat
        /// it as the batch currently held in _dtUserList and compare it with the target batch to
        /// decide whether a new request is needed.
        /// </summary>
        private int pc_response;
        /// <summary>
        /// All rows of the loaded batch, up to pc_Number of them. The grid shows 10-row slices of
        /// it, and Output copies its column schema for the export table.
        /// </summary>
        private DataTable _dtUserList = null;
        /// <summary>
        /// Batch number that the next GetTable call sends as PC_XH. Each handler sets it before
        /// calling GetTable.
        /// </summary>
        private int nowPc = 0;
        /// <summary>
        /// TOTAL from the last parsed reply: the row count across all batches. It drives totalPage,
        /// the last batch number in btnLast_Click and btnNext2_Click, the export batch count and
        /// the 40000-row export prompt.
        /// </summary>
        private int totalCount = 0;
        /// <summary>
        /// Rows per server batch. With pageSize 10 this gives 500 pages per batch, which is the
        /// literal 500 used throughout the paging handlers, so pc_Number / pageSize has to stay 500
        /// unless that literal changes too.
        /// </summary>
        private int pc_Number = 5000;
        /// <summary>
        /// 1-based page inside the loaded batch, normally 1 to 500. The displayed global page is
        /// pageIndex + 500 * (pc_response - 1).
        /// </summary>
        private int pageIndex = 1;
        private int pageSize = 10;

        public PrintRecordAllPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets up the filters by role. SA can pick any tax office and then one of its agencies. A
        /// sees only the agencies under its own ZGSWJG_DM. Any other role gets neither combo, and
        /// GetTable then sends the user's own codes. Every combo list starts with a "--全部--" entry
        /// whose value "0" GetTable turns into an empty code.
        /// </summary>
        public override void Initial()
        {
            txtPage3.Visibility = Visibility.Hidden;
            btnOutput.Visibility = Visibility.Hidden;
            if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "SA")
            {
                spSWJG.Visibility = Visibility.Visible;
                // The connection is closed as soon as the list has been read, before the combo
                // items are built.
                var accounts = DBHelper.GetDBS();
                var queryQb = accounts.Query<JGCode>().ToList();
                accounts.Close();

                List<JGCode> data = new List<JGCode>();
                JGCode jgAll = new JGCode() { SWJGDM = "0", SWJGMC = "--全部--" };
                data.Add(jgAll);
                // Keeps only the first row seen for each SWJGDM, so each tax office appears once
                // even when several JGCode rows share its code.
                foreach (var item in queryQb)
                {
                    if (data.Count(c => c.SWJGDM == item.SWJGDM) == 0)
                    {
                        JGCode jg = new JGCode();
                        jg.SWJGDM = item.SWJGDM;
                        jg.SWJGMC = item.SWJGMC;
                        data.Add(jg);
                    }
                }
                // The agency combo stays empty for SA until a tax office is chosen, which refills
                // it through cbxJG_SelectionChanged.
                txtSWJG.cbxJG.SelectionChanged += cbxJG_SelectionChanged;
                txtSWJG.cbxJG.ItemsSource = data;
                txtSWJG.cbxJG.DisplayMemberPath = "SWJGMC";
                txtSWJG.cbxJG.SelectedValuePath = "SWJGDM";
            }
            else if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "A")
            {
                spSWJG.Visibility = Visibility.Hidden;
                var accounts = DBHelper.GetDBS();
                // For role A only rows of the user's own tax office are loaded; the combo binds
                // Name/Code rather than SWJGMC/SWJGDM.
                var data = accounts.Query<JGCode>(s => s.SWJGDM == CommonParam.UserInfo.ZGSWJG_DM).ToList();
                accounts.Close();
                JGCode jgAll = new JGCode() { Code = "0", Name = "--全部--" };
                data.Insert(0, jgAll);
                txtSBJBJG.cbxJG.ItemsSource = data;
                txtSBJBJG.cbxJG.DisplayMemberPath = "Name";
                txtSBJBJG.cbxJG.SelectedValuePath = "Code";
            }
            else
            {
                spSWJG.Visibility = Visibility.Hidden;
                spSBJBJG.Visibility = Visibility.Hidden;
            }
            // Binds a table with no columns and a single blank row, so the grid holds one empty
            // item until the first search replaces its source.
            DataTable userInfos = new DataTable();
            userInfos.Rows.Add(userInfos.NewRow());
            dgUserList.ItemsSource = userInfos.DefaultView;
            txtXZ_LX.cbxJG.ItemsSource = CommonParam.GetXZLXList();
            txtXZ_LX.cbxJG.DisplayMemberPath = "Value";
            txtXZ_LX.cbxJG.SelectedValuePath = "Key";
            // Preselects the entry whose Key is "390", so GetTable's insurance-type check passes
            // without the user choosing one.
            txtXZ_LX.cbxJG.SelectedValue = "390";
        }

        /// <summary>
        /// Reloads the agency combo with the JGCode rows whose SWJGDM equals the chosen tax office
        /// value, headed by a "0" entry. Choosing "--全部--" queries for SWJGDM "0". Exceptions are
        /// only logged, and the combo then keeps its previous list.
        /// </summary>
        private void cbxJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (txtSWJG.cbxJG.SelectedValue != null)
                {
                    var accounts = DBHelper.GetDBS();
                    var data = accounts.Query<JGCode>(s => s.SWJGDM == txtSWJG.cbxJG.SelectedValue.ToString()).ToList();
                    accounts.Close();
                    JGCode jgAll = new JGCode() { Code = "0", Name = "--全部--" };
                    data.Insert(0, jgAll);
                    txtSBJBJG.cbxJG.ItemsSource = data;
                    txtSBJBJG.cbxJG.DisplayMemberPath = "Name";
                    txtSBJBJG.cbxJG.SelectedValuePath = "Code";
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面下拉选择经办机构发生异常", ex.ToString());
            }
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// 获取数据列表
        /// </summary>
        private void GetTable(int pI,int index)
        {
            // pI is the global page number to display and index the page inside the requested
            // batch. The batch itself comes from nowPc, so callers set nowPc and pageIndex before
            // calling. The first MyProgress delegate sends the request; the second parses the
            // reply into _dtUserList and shows page index of it.
            try
            {
                // Marks that a search was run; btnOutput_Click requires this flag and clears it
                // after each export.
                visited = true;
                lblNoOne.Visibility = Visibility.Hidden;
                UpLoadFiles upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZCX_FY_ALLModel();
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                // Both dates are required and the start may not be after the end; they are sent
                // below as eight-digit yyyyMMdd strings.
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
                if (txtXZ_LX.cbxJG.SelectedValue == null)
                {
                    MessageBox.Show("必须选择险种类型",MessageBoxStyle.HTOrange);
                    return;
                }
                // Every element is added even when its value is empty, so each request carries the
                // same set of fields. CBRLX is always "1".
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1"));
                if (!string.IsNullOrEmpty(txtSearchID.Text.Trim()))
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", txtSearchID.Text.Trim()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", ""));
                }
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Q", dpStart.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Z", dpEnd.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XZLX_DM", txtXZ_LX.cbxJG.SelectedValue.ToString()));

                // Asks for batch nowPc of pc_Number rows; btnSearch_Click sets it to 1.
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("PC_XH", nowPc.ToString()));
                // These branches compare USER_ROLE as stored, without the ToUpper used in Initial.
                // A role other than SA and A sends the user's own ZGSWJG_DM and SBJBJG_DM.
                if (CommonParam.UserInfo.USER_ROLE == "SA")
                {
                    // No selection, or the "--全部--" entry with value "0", is sent as an empty
                    // code.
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
                // The first delegate receives a BackgroundWorker, reports progress and runs the
                // HTTP exchange that fills upload. Exceptions there are only logged, and
                // upload.Result then decides which branch the second delegate takes.
                MyProgress progress = new MyProgress("正在读取查询信息,请等待...",
                                delegate(object obj)
                                {
                                    try
                                    {
                                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在读取查询信息，请等待...");
                                        HttpCommon.SetReport(upload, xmlTreeNode);
                                        using (HttpHelper helper = new HttpHelper("查询社保费用户", upload))
                                        {
                                            helper.GetFromServer();
                                        }
                                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                                    }
                                    catch (Exception ex)
                                    {
                                        CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常", ex.ToString());
                                    }
                                },
                    delegate(object obj)
                    {
                        try
                        {
                            if (upload.Result)
                            {
                                // GetDTFromXml also overwrites totalCount and pc_response from
                                // TOTAL and PC_XH. The page arithmetic below and in every paging
                                // handler relies on those two values.
                                _dtUserList = GetDTFromXml(upload.ResponseStr, "JFTZD");

                                // Converts fields in place for display: CBRLX 1 to 3 become labels
                                // and other codes stay as they are. A 14-digit DYRQ becomes
                                // "yyyy年MM月dd日 HH:mm:ss", and an 8-digit one the same with
                                // 00:00:00. SSSQ_Q and SSSQ_Z become "yyyy年MM月dd日". The reply must
                                // contain these columns, and a date in neither format makes
                                // ParseExact throw into the catch below.
                                foreach (DataRow row in _dtUserList.Rows)
                                {
                                    switch (row["CBRLX"].ToString())
                                    {
                                        case "1":
                                            row["CBRLX"] = "城乡居民";
                                            break;
                                        case "2":
                                            row["CBRLX"] = "城乡虚拟户";
                                            break;
                                        case "3":
                                            row["CBRLX"] = "灵活就业";
                                            break;
                                    }
                                    var culture = new System.Globalization.CultureInfo("zh-CN", true);
                                    if (row["DYRQ"].ToString().Length == 14)
                                    {
                                        row["DYRQ"] = DateTime.ParseExact(row["DYRQ"].ToString(), "yyyyMMddHHmmss", culture).ToString("yyyy年MM月dd日 HH:mm:ss");
                                    }
                                    else
                                    {
                                        row["DYRQ"] = DateTime.ParseExact(row["DYRQ"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日 HH:mm:ss");
                                    }
                                    row["SSSQ_Q"] = DateTime.ParseExact(row["SSSQ_Q"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                                    row["SSSQ_Z"] = DateTime.ParseExact(row["SSSQ_Z"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                                }


                                if (_dtUserList != null && _dtUserList.Rows.Count > 0)
                                {
                                    // The zero-padded date-time text sorts in chronological order,
                                    // so a string sort on DYRQ is enough for the view.
                                    _dtUserList.DefaultView.Sort = "DYRQ ASC";
                                }

                                // Ceiling of totalCount / pageSize across all batches, not just
                                // the loaded one. For example, 12345 rows give 1234 + 1 = 1235
                                // pages.
                                int totalPage = 0;

                                if (totalCount % pageSize == 0)
                                {
                                    totalPage = totalCount / pageSize;
                                }
                                else
                                {
                                    totalPage = (totalCount / pageSize) + 1;
                                }
                                // index picks the slice inside this batch, while pI is the number
                                // shown. For example, batch 2 with index 1 is shown as page 501.
                                DataTable dayOfSellList = GetPagedTable(_dtUserList, index, pageSize);
                                dgUserList.ItemsSource = dayOfSellList.DefaultView;
                                txtPages.Text = pI.ToString();
                                txtPage.Text = "第" + pI.ToString() + "页 ,共" + totalPage.ToString() + "页 ,总共" + totalCount + "条";

                                // The export button is hidden for role YH (compared upper-cased)
                                // and shown for every other role.
                                if (_dtUserList.Rows.Count > 0)
                                {
                                    txtPage3.Visibility = Visibility.Visible;
                                    if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "YH")
                                        btnOutput.Visibility = Visibility.Hidden;
                                    else
                                        btnOutput.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    txtPage3.Visibility = Visibility.Hidden;
                                    btnOutput.Visibility = Visibility.Hidden;
                                    dgUserList.ItemsSource = new DataTable().DefaultView;
                                    lblNoOne.Visibility = Visibility.Visible;
                                }
                            }
                            else
                            {
                                // A failed request looks the same as an empty result: the grid is
                                // cleared and the no-result label is shown.
                                txtPage3.Visibility = Visibility.Hidden;
                                btnOutput.Visibility = Visibility.Hidden;
                                dgUserList.ItemsSource = new DataTable().DefaultView;
                                lblNoOne.Visibility = Visibility.Visible;
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                            MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                        }
                    }, true);
                progress.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", ex.ToString());
            }
        }

        /// <summary>
        /// A new search always restarts at batch 1, page 1.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            nowPc = 1;
            int index = 1;
            pageIndex = 1;
            GetTable(index,1);
            visited = true;
        }

        /// <summary>
        /// Xml转换Datatable
        /// </summary>
        /// <param name="xml"></param>
        /// <param name="jdname"></param>
        /// <returns></returns>
        public DataTable GetDTFromXml(string xml, string jdname)
        {
            // Builds a flat table from the reply. As a side effect it sets totalCount from TOTAL
            // and pc_response from PC_XH; if either element repeats, the last one wins. Columns
            // come from the first jdname element: each child becomes a column, except PZXXLIST,
            // whose own children become columns instead. Each PZXXLIST anywhere in the document
            // becomes one row. Any exception is swallowed and the table is returned as far as it
            // was built.
            DataTable dt = new DataTable();
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, LoadXml does not fetch external resources such as a DTD
                // referenced by the reply.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNodeList nListRoot = doc.GetElementsByTagName("TOTAL");
                foreach (XmlNode node in nListRoot)
                {
                    if (node.Name == "TOTAL")
                    {
                        string total = node.InnerText;
                        // A non-numeric TOTAL makes int.Parse throw. The catch then returns a
                        // table without columns, and totalCount keeps its old value.
                        totalCount = int.Parse(total);
                    }
                    else
                    {
                        MessageBox.Show("TOTAL节点获取失败", MessageBoxStyle.HTOrange);
                    }
                }
                XmlNodeList nListRoot2 = doc.GetElementsByTagName("PC_XH");
                foreach (XmlNode node in nListRoot2)
                {
                    if (node.Name == "PC_XH")
                    {
                        string total = node.InnerText;
                        pc_response = int.Parse(total);
                    }
                    else
                    {
                        MessageBox.Show("PC_XH节点获取失败", MessageBoxStyle.HTOrange);
                    }
                }
                foreach (XmlNode root in doc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode cNode in root.ChildNodes)
                    {
                        if (cNode.Name == "PZXXLIST")
                        {
                            foreach (XmlNode cNodePZXXLIST in cNode.ChildNodes)
                            {
                                if (!dt.Columns.Contains(cNodePZXXLIST.Name))
                                {
                                    dt.Columns.Add(cNodePZXXLIST.Name);
                                }
                            }
                        }
                        else
                        {
                            // Children outside PZXXLIST are added without a Contains check, so a
                            // name repeated inside the first element makes Add throw and the
                            // result comes back without rows.
                            dt.Columns.Add(cNode.Name);
                        }
                    }
                    // Only the first element named jdname defines the schema. Later elements must
                    // use the same child names, or filling their rows throws.
                    break;
                }

                int rowIndex = 0;
                // Rows are created up front and added only after all of them are filled. An
                // exception while filling, such as a field that is not a column, therefore leaves
                // the table with no rows rather than a partial list.
                DataRow[] drs = new DataRow[doc.GetElementsByTagName("PZXXLIST").Count];
                for (int i = 0; i < drs.Length; i++)
                {
                    drs[i] = dt.NewRow();
                }
                foreach (XmlNode cNodePZXXLIST in doc.GetElementsByTagName("PZXXLIST"))
                {
                    // The row's shared fields come from the PZXXLIST's parent. A parent with two
                    // PZXXLIST children yields two rows that repeat those fields.
                    XmlNode cNode = cNodePZXXLIST.ParentNode;
                    foreach (XmlNode node in cNode.ChildNodes)
                    {
                        if (node.Name != "PZXXLIST")
                        {
                            string val = node.InnerText;
                            if (node.Name == "SFZJLX_DM")
                            {
                                // Identity-document type codes are replaced by the text from
                                // CommonParam.GetSFZJLX before being stored.
                                val = CommonParam.GetSFZJLX(val);
                            }
                            drs[rowIndex][node.Name] = val;
                        }
                    }
                    //PZXXLIST节点
                    foreach (XmlNode node2 in cNodePZXXLIST.ChildNodes)
                    {
                        // PZXXLIST children without a matching column are skipped, and the text
                        // "null" in any letter case is stored as an empty string.
                        if (dt.Columns.Contains(node2.Name))
                        {
                            drs[rowIndex][node2.Name] = node2.InnerText;
                            if (node2.InnerText.ToLower() == "null")
                            {
                                drs[rowIndex][node2.Name] = "";
                            }
                        }
                    }
                    rowIndex++;
                }

                for (int i = 0; i < drs.Length; i++)
                {
                    dt.Rows.Add(drs[i]);
                }

            }
            catch (Exception)
            {
            }
            return dt;
        }

        public DataTable GetPagedTable(DataTable dt, int PageIndex, int PageSize)
        {
            // Returns 1-based page PageIndex of dt. PageIndex 0, or a table no longer than one
            // page, returns dt itself rather than a copy. Copy followed by Clear keeps the columns
            // with no rows.
            if (PageIndex == 0)
                return dt;
            DataTable newdt = dt.Copy();
            newdt.Clear();
            // For example, 25 rows, page size 10 and page 3 give rowbegin 20 and rowend 30, which
            // is clamped to 25, so rows 20 to 24 are copied. A page starting past the last row
            // yields an empty table. Rows are read from dt.Rows in stored order.
            int rowbegin = (PageIndex - 1) * PageSize;
            int rowend = PageIndex * PageSize;

            if (rowend - rowbegin >= dt.Rows.Count)
                return dt;

            if (rowend > dt.Rows.Count)
                rowend = dt.Rows.Count;
            for (int i = rowbegin; i <= rowend - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }

        /// <summary>
        /// Set by GetTable and cleared by each export, so a second export needs another search
        /// first.
        /// </summary>
        bool visited = false;
        private void btnOutput_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (visited)
                {
                    // The flag is cleared before the 40000-row prompt, so choosing Yes to narrow
                    // the date range also requires a new search before exporting.
                    visited = false;
                    if (totalCount >= 40000)
                    {
                        MessageBoxResult Msg = MessageBox.Show("导出总条数超过四万条，建议缩短时间范围分批导出(点击是重新选择时间范围，点击否继续导出)。", "提示", MessageBoxButton.YesNo, MessageBoxStyle.HTOrange);
                        if (Msg == MessageBoxResult.Yes)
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
        /// 首页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            // If batch 1 is not the loaded one, it is fetched and shown at page 1. Otherwise page
            // 1 is sliced from _dtUserList without a request.
            int index = 1;
            pageIndex = 1;
            int totalPage = 0;

            if (totalCount % pageSize == 0)
            {
                totalPage = totalCount / pageSize;
            }
            else
            {
                totalPage = (totalCount / pageSize) + 1;
            }
            if (pc_response != 1)
            {
                nowPc = 1;
                GetTable(index, 1);
                return;
            }
            DataTable dayOfSellList = GetPagedTable(_dtUserList, pageIndex, pageSize);
            dgUserList.ItemsSource = dayOfSellList.DefaultView;
            txtPage.Text = "第" + index.ToString() + "页 ,共" + totalPage.ToString() + "页 ,总共" + totalCount + "条";
            txtPages.Text = index.ToString();
        }
        /// <summary>
        /// 前一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext1_Click(object sender, RoutedEventArgs e)
        {
            // Steps back one page; index is the global page. When pageIndex falls to 0, index
            // equals (pc_response - 1) * 500, the last page of the previous batch. For example,
            // with pc_response 2, pageIndex goes 1 → 0, index = 500, so batch 1 is fetched and its
            // page 500 shown.
            pageIndex--;
            int index = pageIndex + 500 * (pc_response - 1);
            int totalPage = 0;

            if (totalCount % pageSize == 0)
            {
                totalPage = totalCount / pageSize;
            }
            else
            {
                totalPage = (totalCount / pageSize) + 1;
            }
            // This check runs before the batch test, so inside batch 1 the index 0 stops here
            // instead of requesting batch 0.
            if (index < 1)
            {
                pageIndex = 1;
                MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
                return;
            }
            if (index == (pc_response - 1) * 500)
            {
                nowPc = pc_response - 1;
                pageIndex = 500;
                GetTable(index, 500);
                return;
            }
            DataTable dayOfSellList = GetPagedTable(_dtUserList, pageIndex, pageSize);
            dgUserList.ItemsSource = dayOfSellList.DefaultView;
            txtPage.Text = "第" + index.ToString() + "页 ,共" + totalPage.ToString() + "页 ,总共" + totalCount + "条";
            txtPages.Text = index.ToString();
        }
        /// <summary>
        /// 后一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext2_Click(object sender, RoutedEventArgs e)
        {
            // Steps forward one page; index is the global page number.
            pageIndex++;
            int index = pageIndex + 500 * (pc_response - 1);
            int totalPage = 0;

            if (totalCount % pageSize == 0)
            {
                totalPage = totalCount / pageSize;
            }
            else
            {
                totalPage = (totalCount / pageSize) + 1;
            }
            // Past the last page nothing is loaded, and pageIndex is set to the last page of the
            // last batch. For example, totalCount 12345 gives totalPage 1235 and pc 3, so
            // pageIndex = 1235 - 1000 = 235.
            if (index > totalPage)
            {
                index = totalPage;
                int pc;
                if (totalCount % pc_Number == 0)
                {
                    pc = totalCount / pc_Number;
                }
                else
                {
                    pc = (totalCount / pc_Number) + 1;
                }
                int pageIndexNi = index - (pc - 1) * 500;
                pageIndex = pageIndexNi;
                MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
                return;
            }
            // pageIndex 501 is one past the batch's 500 pages. For example, with pc_response 1,
            // pageIndex goes 500 → 501, index = 501, so batch 2 is fetched and shown from its page
            // 1.
            if (index == pc_response * 500 + 1)
            {
                nowPc = pc_response + 1;
                pageIndex = 1;
                GetTable(index, 1);
                return;
            }
            DataTable dayOfSellList = GetPagedTable(_dtUserList, pageIndex, pageSize);
            dgUserList.ItemsSource = dayOfSellList.DefaultView;
            txtPage.Text = "第" + index.ToString() + "页 ,共" + totalPage.ToString() + "页 ,总共" + totalCount + "条";
            txtPages.Text = index.ToString();
        }
        /// <summary>
        /// 末页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            // pc is the last batch number, the ceiling of totalCount / pc_Number; for example,
            // 12345 rows give 3.
            int pc;
            if (totalCount % pc_Number == 0)
            {
                pc = (totalCount / pc_Number);
            }
            else
            {
                pc = (totalCount / pc_Number) + 1;
            }
            int totalPage = 0;

            if (totalCount % pageSize == 0)
            {
                totalPage = totalCount / pageSize;
            }
            else
            {
                totalPage = (totalCount / pageSize) + 1;
            }
            int index = totalPage;
            // If the last batch is not loaded, it is fetched. In either case the in-batch page is
            // totalPage - (pc - 1) * 500, for example 1235 - 1000 = 235.
            if (pc_response != pc)
            {
                nowPc = pc;
                int pageIndexSec = index - (pc - 1) * 500;
                pageIndex = pageIndexSec;
                GetTable(index, pageIndexSec);
                return;
            }
            int pageIndexNi = index - (pc - 1) * 500;
            pageIndex = pageIndexNi;
            DataTable dayOfSellList = GetPagedTable(_dtUserList, pageIndex, pageSize);
            dgUserList.ItemsSource = dayOfSellList.DefaultView;
            txtPage.Text = "第" + index.ToString() + "页 ,共" + totalPage.ToString() + "页 ,总共" + totalCount + "条";
            txtPages.Text = index.ToString();
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            int totalPage = 0;

            if (totalCount % pageSize == 0)
            {
                totalPage = totalCount / pageSize;
            }
            else
            {
                totalPage = (totalCount / pageSize) + 1;
            }
            // Jumps to the global page typed into txtPages, fetching its batch only when it
            // differs from the loaded one.
            int tpI = 0;
            if (!int.TryParse(txtPages.Text, out tpI))
            {
                MessageBox.Show("请正确输入页码", MessageBoxStyle.HTOrange);
                return;
            }
            // Batch number is the ceiling of tpI / 500. For example, 1001 gives batch 3 at
            // in-batch page 1, and 500 gives batch 1 at page 500. nowPc is assigned before the
            // range checks, but GetTable only runs for a page that passes them.
            if (tpI % 500 == 0)
            {
                nowPc = tpI / 500;
            }
            else
            {
                nowPc = (tpI / 500) + 1;
            }
            if (tpI < 1)
            {
                MessageBox.Show("输入页码不能小于1，请重新输入。", MessageBoxStyle.HTOrange);
                return;
            }
            if (tpI > totalPage)
            {
                MessageBox.Show("输入超过最大页数，请重新输入。",MessageBoxStyle.HTOrange);
                return;
            }
            if (pc_response != nowPc)
            {
                int index = tpI - (nowPc - 1) * 500;
                pageIndex = index;
                GetTable(tpI, index);
                return;
            }
            pageIndex = tpI - (pc_response - 1) * 500;
            // This works out to tpI again, so the label and box show the page that was typed.
            int index2 = pageIndex + 500 * (pc_response - 1);

            DataTable dayOfSellList = GetPagedTable(_dtUserList, pageIndex, pageSize);
            dgUserList.ItemsSource = dayOfSellList.DefaultView;
            txtPage.Text = "第" + index2.ToString() + "页 ,共" + totalPage.ToString() + "页 ,总共" + totalCount + "条";
            txtPages.Text = index2.ToString();

        }

        #region  导出全部
        private void Output()
        {
            // Produces an empty table with the loaded batch's columns. The export then refetches
            // every batch from 1 rather than reusing the rows in _dtUserList.
            DataTable output = _dtUserList.Copy();
            output.Clear();
            OutputTable(output, 1);
        }

        public static void OutputCSV(DataTable dt, string file)
        {
            // FileMode.Create overwrites an existing file. Encoding.UTF8 makes the writer emit a
            // byte-order mark before the header line of column names.
            FileStream fs = new FileStream(file, FileMode.Create, FileAccess.Write);
            StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
            string data = "";
            for (int i = 0; i < dt.Columns.Count; i++)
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
                    // Quotes are doubled first. A value containing a comma, quote, CR or LF then
                    // has its commas replaced by spaces and is not wrapped in quotes, so line
                    // breaks stay in the text. For example, a,"b" becomes a ""b"".
                    str = str.Replace("\"", "\"\"");
                    if (str.Contains(',')
                         || str.Contains('"')
                         || str.Contains('\r')
                         || str.Contains('\n'))
                    {
                        str = str.Replace(",", " ");
                    }
                    // Each data field, unlike the header names, is written with a leading tab
                    // character.
                    data += "\t" + str;
                    if (j < dt.Columns.Count - 1)
                    {
                        data += ",";
                    }
                }
                sw.WriteLine(data);
            }
            sw.Close();
            fs.Close();
        }

        /// <summary>
        /// Requests batch dc_Pc with filters read from the controls on each call, and appends its
        /// rows to output. It then either calls itself for the next batch or, after batch maxPc,
        /// writes the file. The dates and insurance type must still be selected; otherwise .Value
        /// or ToString throws, and the outer catch only logs it.
        /// </summary>
        private void OutputTable(DataTable output, int dc_Pc)
        {
            // maxPc is the ceiling of totalCount / 5000, using the total from the last search.
            // Each recursive call recomputes it from totalCount, which export responses leave as
            // the search set it.
            int maxPc = 0;
            if (totalCount % pc_Number == 0)
            {
                maxPc = totalCount / pc_Number;
            }
            else
            {
                maxPc = (totalCount / pc_Number) + 1;
            }
            try
            {
                lblNoOne.Visibility = Visibility.Hidden;
                UpLoadFiles upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZCX_FY_ALLModel();
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");

                if (!string.IsNullOrEmpty(txtSearchID.Text.Trim()))
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", txtSearchID.Text.Trim()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", ""));
                }


                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Q", dpStart.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Z", dpEnd.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1"));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XZLX_DM", txtXZ_LX.cbxJG.SelectedValue.ToString()));
                // Uses the export counter rather than nowPc, so exporting leaves nowPc unchanged.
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
                MyProgress progress = new MyProgress("正在读取导出信息,请等待...",
                    delegate(object obj)
                    {
                        try
                        {
                            (obj as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在读取导出信息，请等待...");
                            HttpCommon.SetReport(upload, xmlTreeNode);
                            using (HttpHelper helper = new HttpHelper("查询社保费用户", upload))
                            {
                                helper.GetFromServer();
                            }
                            (obj as System.ComponentModel.BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常", ex.ToString());
                        }
                    },
                    delegate(object obj)
                    {
                        try
                        {
                            if (upload.Result)
                            {
                                // pc_response is saved and restored as well, so after the export
                                // the paging buttons still match the batch shown in the grid.
                                int savedTotalCount = totalCount;
                                int savedPcResponse = pc_response;
                                DataTable dt = GetDTFromXml(upload.ResponseStr, "JFTZD");
                                totalCount = savedTotalCount;
                                pc_response = savedPcResponse;

                                // Applies the same label and date conversions as GetTable, so
                                // exported values match what the grid shows.
                                foreach (DataRow row in dt.Rows)
                                {
                                    switch (row["CBRLX"].ToString())
                                    {
                                        case "1":
                                            row["CBRLX"] = "城乡居民";
                                            break;
                                        case "2":
                                            row["CBRLX"] = "城乡虚拟户";
                                            break;
                                        case "3":
                                            row["CBRLX"] = "灵活就业";
                                            break;
                                    }
                                    var culture = new System.Globalization.CultureInfo("zh-CN", true);
                                    if (row["DYRQ"].ToString().Length == 14)
                                    {
                                        row["DYRQ"] = DateTime.ParseExact(row["DYRQ"].ToString(), "yyyyMMddHHmmss", culture).ToString("yyyy年MM月dd日 HH:mm:ss");
                                    }
                                    else
                                    {
                                        row["DYRQ"] = DateTime.ParseExact(row["DYRQ"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日 HH:mm:ss");
                                    }
                                    row["SSSQ_Q"] = DateTime.ParseExact(row["SSSQ_Q"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                                    row["SSSQ_Z"] = DateTime.ParseExact(row["SSSQ_Z"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                                }


                                if (dt != null && dt.Rows.Count > 0)
                                {
                                    dt.DefaultView.Sort = "DYRQ ASC";
                                }

                                // Copies by column name. A column in this batch that output lacks
                                // makes the indexer throw, and the catch below reports a failure
                                // and ends the chain.
                                for (int i = 0; i < dt.Rows.Count; i++)
                                {
                                    DataRow row = output.NewRow();
                                    DataRow dr = dt.Rows[i];
                                    foreach (DataColumn column in dt.Columns)
                                    {
                                        row[column.ColumnName] = dr[column.ColumnName];
                                    }
                                    output.Rows.Add(row);
                                }
                                dc_Pc++;
                                // For example, totalCount 12345 gives maxPc 3. Calls run with 1, 2
                                // and 3, and after the third the counter is 4, so the file is
                                // written.
                                if (dc_Pc > maxPc)
                                {
                                    // The file's columns are the grid's header texts. Each header
                                    // assigned below must exist among them or the indexer throws;
                                    // grid columns not assigned stay empty.
                                    DataTable info = new DataTable();
                                    foreach (DataGridColumn item in dgUserList.Columns)
                                    {
                                        info.Columns.Add(item.Header.ToString());
                                    }
                                    foreach (DataRow item in output.Rows)
                                    {
                                        DataRow row = info.NewRow();
                                        // Copies already-converted values from the reply's field
                                        // names to the grid's header names.
                                        row["打印日期"] = item["DYRQ"];
                                        row["经办人"] = item["JBR"];
                                        row["参保类型"] = item["CBRLX"];
                                        row["缴费年度"] = item["JFND"];
                                        row["人员姓名"] = item["NSRMC"];
                                        row["身份证件类型"] = item["SFZJLX_DM"];
                                        row["身份证件号码"] = item["SFZJHM"];
                                        row["税务机关"] = item["ZGSWJG_MC"];
                                        row["经办机构"] = item["SBJBJG_MC"];
                                        row["所属期起日"] = item["SSSQ_Q"];
                                        row["所属期止日"] = item["SSSQ_Z"];
                                        row["金额合计"] = item["FEHJ"];
                                        row["征收项目"] = item["ZSXM_MC"];
                                        row["征收品目"] = item["ZSPM_MC"];
                                        row["征收子目"] = item["ZSZM_MC"];
                                        row["应缴金额"] = item["YJFE"];
                                        row["受理税务机关"] = item["SL_ZGSWJG_MC"];
                                        row["受理经办机构"] = item["SL_SBJBJG_MC"];
                                        info.Rows.Add(row);
                                    }
                                    if (info.Rows.Count > 0)
                                    {
                                        Microsoft.Win32.SaveFileDialog fileDialog = new Microsoft.Win32.SaveFileDialog();
                                        fileDialog.DefaultExt = ".xls|.xlsx";
                                        fileDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                                        // The suggested file name depends on the insurance type:
                                        // "170" gives the pension list name, and any other value
                                        // gives the medical one.
                                        if (txtXZ_LX.cbxJG.SelectedValue != null)
                                        {
                                            if (txtXZ_LX.cbxJG.SelectedValue.ToString() == "170")
                                            {
                                                fileDialog.FileName = "城乡居民养老保险申报清册.xls";
                                            }
                                            else
                                            {
                                                fileDialog.FileName = "城乡居民医疗保险申报清册.xls";
                                            }
                                        }
                                        else
                                        {
                                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                                        }

                                        // The file is written only if the dialog is confirmed;
                                        // cancelling discards the collected rows. Whatever name is
                                        // picked, OutputCSV writes comma-separated text.
                                        if (fileDialog.ShowDialog() == true)
                                        {
                                            OutputCSV(info, fileDialog.FileName);
                                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                                        }
                                    }
                                    return;
                                }
                                // The recursive call runs from the completion delegate, so each
                                // batch is requested only after the previous one has been
                                // processed, with output carrying the rows collected so far.
                                OutputTable(output, dc_Pc);

                            }
                            else
                            {
                                // A failed batch request ends the chain, and the rows gathered
                                // from earlier batches are not written.
                                CommonFun.Log("PrintRecordPage页面数据解析发生异常", upload.Error);
                                MessageBox.Show("报文解析失败，请重试", MessageBoxStyle.HTOrange);
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                            MessageBox.Show("网络请求失败(" + ex.Message + ")，请重试", MessageBoxStyle.HTOrange);
                        }
                    }, true);
                progress.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", ex.ToString());
            }
        }
        #endregion
    }
}
