/*
 * Loads the data behind the list and detail grids and turns it into paged views. GetTable and
 * Hyperlink_Click each build a ROOT XML request and hand it to MyProgress with two delegates: the
 * first sends it through HttpHelper, and the second reads upload.Result and upload.ResponseStr.
 * The response rows become a DataTable through GetDTFromXml, and their date fields are reformatted
 * for display. GetPagedTable then cuts out the current page. Hyperlink_Click needs a list row
 * produced by GetTable, because it parses that row's reformatted period fields back into years.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using System.Xml;
using MelraFen.Common;
using MelraFen.Model;

namespace MelraFen
{
    public partial class PrintRecordXXXNPage : HTBasePage
    {
        /// <summary>
        /// Set to true by GetTable and btnSearch_Click.
        /// </summary>
        private bool visited = false;
        /// <summary>
        /// Full result of the last list query. It is null until the first query completes, and
        /// every list navigation handler reads it.
        /// </summary>
        private System.Data.DataTable _dtUserList = null;
        /// <summary>
        /// Full result of the last detail query; a copy of it goes to doutput for export.
        /// </summary>
        private System.Data.DataTable _dtDetail = null;
        /// <summary>
        /// One-based list page. The query step sets it to 0 when a query returned no rows, which
        /// disables the navigation handlers.
        /// </summary>
        private int pageIndex = 1;
        /// <summary>
        /// Row count of the last detail result, shown in txtMXPage.
        /// </summary>
        private int totalCount = 0;
        /// <summary>
        /// Rows per page for the list grid; it is also used to count detail pages.
        /// </summary>
        private int pageSize = 10;
        private int pageIndexMX = 1;
        private int pageSizeMX = 10;

        public PrintRecordXXXNPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Prepares the page before use. Both year pickers get the same list from
        /// CommonParam.GetSSNDList, and the id box is locked.
        /// </summary>
        public override void Initial()
        {
            txtPage3.Visibility = System.Windows.Visibility.Collapsed;
            dpStart.cbxJG.ItemsSource = CommonParam.GetSSNDList();
            dpEnd.cbxJG.ItemsSource = CommonParam.GetSSNDList();
            txtNSRSBH.IsEnabled = false;
            // The box is written twice. The second assignment wins, so it shows UserInfo.NSRSBH,
            // and an empty value triggers the warning below.
            txtNSRSBH.Text = CommonParam.UserInfo.ID;
            txtNSRSBH.Text = CommonParam.UserInfo.NSRSBH;
            if (string.IsNullOrEmpty(txtNSRSBH.Text))
            {
                MessageBox.Show("读取角色失败，数据为空", MessageBoxStyle.HTOrange);
            }
        }

        /// <summary>
        /// Validates the year range and id, then runs the list query asynchronously. It returns
        /// before any data arrives, and the results are applied later by the second delegate.
        /// </summary>
        private void GetTable()
        {
            try
            {
                visited = true;
                lblNoOne.Visibility = System.Windows.Visibility.Collapsed;
                UpLoadFiles upload = UpLoadFactory.CreateQUERY_XNHHZSBXXModel();
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                // SelectedItem is null until the user picks a year in that box.
                if (dpStart.cbxJG.SelectedItem == null || dpEnd.cbxJG.SelectedItem == null)
                {
                    MessageBox.Show("必须选择所属年度范围", MessageBoxStyle.HTOrange);
                    return;
                }
                if (dpStart.cbxJG.SelectedItem.ToString() == null || dpEnd.cbxJG.SelectedItem.ToString() == null)
                {
                    MessageBox.Show("必须选择所属年度范围", MessageBoxStyle.HTOrange);
                    return;
                }
                // int.Parse throws on a non-numeric item, and the outer catch only logs it.
                int startYear = int.Parse(dpStart.cbxJG.SelectedItem.ToString());
                int endYear = int.Parse(dpEnd.cbxJG.SelectedItem.ToString());
                // An equal start and end year is accepted; only start > end is refused.
                if (startYear > endYear)
                {
                    MessageBox.Show("请正确选择所属年度范围", MessageBoxStyle.HTOrange);
                    return;
                }
                if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
                {
                    MessageBox.Show("必须输入缴费人识别号", MessageBoxStyle.HTOrange);
                    return;
                }
                // The request is a ROOT node whose children carry the id, the start year (NDQ),
                // the end year (NDZ) and a fixed ZSXM_DM code.
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDQ", dpStart.cbxJG.SelectedItem.ToString()));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDZ", dpEnd.cbxJG.SelectedItem.ToString()));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", "10212"));
                // The first delegate receives a BackgroundWorker and reports 0 and 100 around the
                // request. The second delegate reads what the first left in upload.
                MyProgress progress = new MyProgress("正在读取查询信息,请等待...", new dojob(obj =>
                {
                    try
                    {
                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在读取查询信息，请等待...");
                        // HttpCommon.SetReport is given the XML tree and the upload object, and
                        // GetFromServer sends the request; upload.Result and upload.ResponseStr
                        // are read afterward.
                        HttpCommon.SetReport(upload, xmlTreeNode);
                        using (HttpHelper helper = new HttpHelper("查询社保费用户", upload))
                        {
                            helper.GetFromServer();
                        }
                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        // A request failure is only logged, so the second delegate still runs and
                        // decides by upload.Result.
                        CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常", ex.ToString());
                    }
                }), new dojob(obj =>
                {
                    try
                    {
                        // When upload.Result is false, the else branch clears the grid and shows
                        // lblNoOne.
                        if (upload.Result)
                        {
                            _dtUserList = GetDTFromXml(upload.ResponseStr, "ROW");
                            foreach (System.Data.DataRow row in _dtUserList.Rows)
                            {
                                IFormatProvider culture = new System.Globalization.CultureInfo("zh-CN", true);
                                // "yyyy-MM" becomes "yyyy年MM月", for example "2023-05" →
                                // "2023年05月". A value in any other format makes ParseExact throw,
                                // which ends here in the catch with a retry message.
                                row["FKSSQQ"] = DateTime.ParseExact(row["FKSSQQ"].ToString(), "yyyy-MM", culture).ToString("yyyy年MM月");
                                row["FKSSQZ"] = DateTime.ParseExact(row["FKSSQZ"].ToString(), "yyyy-MM", culture).ToString("yyyy年MM月");
                                row["SLRQ"] = DateTime.ParseExact(row["SLRQ"].ToString(), "yyyy-MM-dd", culture).ToString("yyyy年MM月dd日");
                            }
                            // A new result always opens on page 1.
                            pageIndex = 1;
                            if (_dtUserList != null && _dtUserList.Rows.Count > 0)
                            {
                                lblNoOne.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                lblNoOne.Visibility = System.Windows.Visibility.Visible;
                            }
                            int pageCount = 0;
                            if (_dtUserList.Rows.Count % pageSize == 0)
                            {
                                pageCount = _dtUserList.Rows.Count / pageSize;
                            }
                            else
                            {
                                pageCount = _dtUserList.Rows.Count / pageSize + 1;
                            }
                            // An empty table gives pageCount 0. GetPagedTable returns the empty
                            // table unchanged, because its 10-row page spans all 0 rows.
                            System.Data.DataTable dt = GetPagedTable(_dtUserList, pageIndex, pageSize);
                            dgUserList.ItemsSource = dt.DefaultView;
                            // Setting pageIndex to 0 is what the navigation guards test, so the
                            // buttons stay inert on an empty result.
                            if (pageCount == 0)
                            {
                                pageIndex = 0;
                            }
                            // Shows the current page number in the jump box, so btnConfirm_Click
                            // starts from it.
                            txtPages.Text = pageIndex.ToString();
                            txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + pageCount.ToString() + "页 ,总共" + _dtUserList.Rows.Count.ToString() + "条";
                            if (_dtUserList.Rows.Count > 0)
                            {
                                txtPage3.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                txtPage3.Visibility = System.Windows.Visibility.Collapsed;
                                dgUserList.ItemsSource = new System.Data.DataTable().DefaultView;
                                lblNoOne.Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                        else
                        {
                            txtPage3.Visibility = System.Windows.Visibility.Collapsed;
                            dgUserList.ItemsSource = new System.Data.DataTable().DefaultView;
                            lblNoOne.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                        MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                    }
                }), true);
                progress.Start();
            }
            catch (Exception e)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", e.ToString());
            }
        }

        /// <summary>
        /// Resets to page 1 and starts the query; the grid updates later, when the query's second
        /// delegate runs.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            pageIndex = 1;
            GetTable();
            visited = true;
        }

        /// <summary>
        /// Turns the response XML into a table of string columns. Columns come from the child
        /// element names of the first jdname element only. Each jdname element becomes one row, and
        /// children whose names are not among those columns are dropped.
        /// </summary>
        public System.Data.DataTable GetDTFromXml(string xml, string jdname)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            try
            {
                XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, LoadXml fetches no external DTDs or entities.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                foreach (XmlNode node in doc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (!dt.Columns.Contains(child.Name))
                        {
                            dt.Columns.Add(child.Name);
                        }
                    }
                    // The break stops after the first element, so the first element alone defines
                    // the schema.
                    break;
                }
                int rowIndex = 0;
                // One row is created for each matching element, in document order, before any
                // values are filled in.
                System.Data.DataRow[] rows = new System.Data.DataRow[doc.GetElementsByTagName(jdname).Count];
                for (int i = 0; i < rows.Length; i++)
                {
                    rows[i] = dt.NewRow();
                }
                foreach (XmlNode node in doc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode child in node.ChildNodes)
                    {
                        if (dt.Columns.Contains(child.Name))
                        {
                            rows[rowIndex][child.Name] = child.InnerText;
                            // The text "null" in any letter case is stored as an empty string. For
                            // example, <ROW><A>1</A><B>NULL</B></ROW> gives A = "1" and B = "".
                            if (child.InnerText.ToLower() == "null")
                            {
                                rows[rowIndex][child.Name] = "";
                            }
                        }
                    }
                    rowIndex++;
                }
                // Rows are added only after every value is set. If parsing throws midway, the
                // table keeps its columns but has no rows.
                for (int i = 0; i < rows.Length; i++)
                {
                    dt.Rows.Add(rows[i]);
                }
            }
            catch (Exception)
            {
            }
            // Malformed XML or any other failure is swallowed, so callers get an empty or partial
            // table instead of an exception.
            return dt;
        }

        /// <summary>
        /// Returns the rows of one one-based page as a new table with the same columns. Page 0
        /// returns the input table itself.
        /// </summary>
        public System.Data.DataTable GetPagedTable(System.Data.DataTable dt, int pageIndex, int pageSize)
        {
            if (pageIndex == 0)
            {
                return dt;
            }
            // Copy followed by Clear gives an empty table with the same schema to add the page
            // rows to.
            System.Data.DataTable newdt = dt.Copy();
            newdt.Clear();
            int rowbegin = (pageIndex - 1) * pageSize;
            int rowend = pageIndex * pageSize;
            // rowend - rowbegin is always pageSize, so when one page can hold every row the
            // original table is returned rather than a copy.
            if (rowend - rowbegin >= dt.Rows.Count)
            {
                return dt;
            }
            // The last page is cut short. For 23 rows and page 3, rowbegin 20 and rowend 30 become
            // 20 to 23, and rows 20 to 22 are copied.
            if (rowend > dt.Rows.Count)
            {
                rowend = dt.Rows.Count;
            }
            // If rowbegin is at or past the row count, the loop copies nothing and an empty table
            // comes back.
            for (int i = rowbegin; i <= rowend - 1; i++)
            {
                System.Data.DataRow newdr = newdt.NewRow();
                System.Data.DataRow dr = dt.Rows[i];
                foreach (System.Data.DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }

        /// <summary>
        /// Opens the detail view for the clicked list row. Its Tag carries the DataRowView, and its
        /// fields become the detail query.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The list view is hidden before the Tag check, so a missing Tag returns with the
                // list collapsed.
                gridAll.Visibility = System.Windows.Visibility.Collapsed;
                System.Windows.Documents.Hyperlink link = sender as System.Windows.Documents.Hyperlink;
                System.Data.DataRowView rowView = link.Tag as System.Data.DataRowView;
                if (rowView == null)
                {
                    return;
                }
                UpLoadFiles upload = UpLoadFactory.CreateQUERY_XNHMXSBXXModel();
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.ToString()));
                // RYBH and XM are sent as empty elements; the row's YZPZXH is sent when that
                // column exists.
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("RYBH", ""));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XM", ""));
                if (rowView.Row.Table.Columns.Contains("YZPZXH") && rowView["YZPZXH"] != null)
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("YZPZXH", rowView["YZPZXH"].ToString()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("YZPZXH", ""));
                }
                int startYear = int.Parse(dpStart.cbxJG.SelectedItem.ToString());
                int endYear = int.Parse(dpEnd.cbxJG.SelectedItem.ToString());
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", "10212"));
                IFormatProvider provider = new System.Globalization.CultureInfo("zh-CN", true);
                if (rowView.Row.Table.Columns.Contains("FKSSQQ") && rowView["FKSSQQ"] != null)
                {
                    // The period was turned into "yyyy年MM月" by GetTable, so only the year is
                    // parsed back out here. For example, "2023年05月" gives NDQ = "2023".
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDQ", DateTime.ParseExact(rowView["FKSSQQ"].ToString(), "yyyy年MM月", provider).Year.ToString()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDQ", ""));
                }
                if (rowView.Row.Table.Columns.Contains("FKSSQZ") && rowView["FKSSQZ"] != null)
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDZ", DateTime.ParseExact(rowView["FKSSQZ"].ToString(), "yyyy年MM月", provider).Year.ToString()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDZ", ""));
                }
                // The detail query uses the same two-step MyProgress flow as GetTable, with a
                // different UpLoadFactory model.
                MyProgress progress = new MyProgress("正在读取查询信息,请等待...", new dojob(obj =>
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
                }), new dojob(obj =>
                {
                    try
                    {
                        if (upload.Result)
                        {
                            _dtDetail = GetDTFromXml(upload.ResponseStr, "ROW");
                            foreach (System.Data.DataRow row in _dtDetail.Rows)
                            {
                                IFormatProvider culture = new System.Globalization.CultureInfo("zh-CN", true);
                                // Detail periods arrive as full dates, so "yyyy-MM-dd" becomes
                                // "yyyy年MM月dd日".
                                row["FKSSQQ"] = DateTime.ParseExact(row["FKSSQQ"].ToString(), "yyyy-MM-dd", culture).ToString("yyyy年MM月dd日");
                                row["FKSSQZ"] = DateTime.ParseExact(row["FKSSQZ"].ToString(), "yyyy-MM-dd", culture).ToString("yyyy年MM月dd日");
                            }
                            pageIndexMX = 1;
                            if (_dtDetail != null && _dtDetail.Rows.Count > 0)
                            {
                                lblNoOne.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                lblNoOne.Visibility = System.Windows.Visibility.Visible;
                            }
                            totalCount = _dtDetail.Rows.Count;
                            int pageCount = 0;
                            if (_dtDetail.Rows.Count % pageSize == 0)
                            {
                                pageCount = _dtDetail.Rows.Count / pageSize;
                            }
                            else
                            {
                                pageCount = _dtDetail.Rows.Count / pageSize + 1;
                            }
                            // The first detail page is sliced with pageSize.
                            System.Data.DataTable dt = GetPagedTable(_dtDetail, pageIndexMX, pageSize);
                            dgDetail.ItemsSource = dt.DefaultView;
                            if (pageCount == 0)
                            {
                                // This resets the detail index, not pageIndex. The list page
                                // variable keeps its value.
                                pageIndexMX = 0;
                            }
                            // doutput is taken after the date reformatting, so the export sees the
                            // display form of the periods.
                            doutput = _dtDetail.Copy();
                            txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + pageCount.ToString() + "页 ,总共" + totalCount + "条";
                            if (_dtDetail.Rows.Count > 0)
                            {
                                txtMXPage3.Visibility = System.Windows.Visibility.Visible;
                                lblDetailNoOne.Visibility = System.Windows.Visibility.Collapsed;
                            }
                            else
                            {
                                txtMXPage3.Visibility = System.Windows.Visibility.Collapsed;
                                lblDetailNoOne.Visibility = System.Windows.Visibility.Collapsed;
                                dgUserList.ItemsSource = new System.Data.DataTable().DefaultView;
                                lblNoOne.Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                        else
                        {
                            txtMXPage3.Visibility = System.Windows.Visibility.Collapsed;
                            dgDetail.ItemsSource = new System.Data.DataTable().DefaultView;
                            lblDetailNoOne.Visibility = System.Windows.Visibility.Visible;
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                        MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                    }
                }), true);
                progress.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", ex.ToString());
            }
            // Runs right after the query starts, whether or not it succeeds. The detail grid is
            // shown at once and fills when the second delegate runs.
            gridDetail.Visibility = System.Windows.Visibility.Visible;
        }
    }
}
