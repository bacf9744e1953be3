/*
 * Runs a query page for flexible-employment social insurance filing records. It builds an XML
 * request from the date range, filing type, ID number, handler and role-dependent authority codes,
 * sends it on a background worker, and turns the XML reply into a DataTable shown ten rows per
 * page. The server returns results in batches named by PC_XH: nowPc holds the batch being asked
 * for and pc_response the batch last received. The list pager converts between global page numbers
 * and local pages at 500 pages per batch, and fetches a new batch only when a move crosses a batch
 * boundary. A row's hyperlink fetches that record's detail rows by PZXH into a second grid with
 * its own in-memory pager, and a copy of them in doutput feeds the export button. GetDTFromXml and
 * GetPagedTable serve both paths, and GetDTFromXml also overwrites totalCount and pc_response from
 * whatever reply it parses.
 */
using MelraFen.Common;
using MelraFen.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Xml;
using Microsoft.Win32;

namespace MelraFen
{
    /// <summary>
    /// LhjyRySbcxPage.xaml 的交互逻辑
    /// </summary>
    public partial class LhjyRySbcxPage : HTBasePage
    {
        #region 变量与构造

        /// <summary>
        /// Copy of the last loaded detail table. It is filled in Hyperlink_Click, then renamed and
        /// trimmed in place by btnOutPut_Click before export, and stays null until a detail reply
        /// has been parsed.
        /// </summary>
        DataTable doutput;
        bool visited = false;
        /// <summary>
        /// Batch number sent as PC_XH in the next list request. btnSearch_Click sets it to 1, and
        /// the pager handlers set it before they call GetTable.
        /// </summary>
        int nowPc = 0;
        /// <summary>
        /// 当前人员信息表
        /// </summary>
        DataTable _dtUserList = null;
        /// <summary>
        /// Detail rows for the record picked through the hyperlink; the MX pager handlers page
        /// through it in memory without further requests.
        /// </summary>
        DataTable _dtDetail = null;
        int pageIndex = 1;
        /// <summary>
        /// Total row count across all batches, read from the TOTAL node of each parsed reply; every
        /// list page count is derived from it.
        /// </summary>
        int totalCount = 0;
        /// <summary>
        /// Row count of the detail table, set when a detail reply arrives.
        /// </summary>
        int totalCountMX = 0;
        /// <summary>
        /// Rows per list page. The literal 500 used throughout the list pager equals pc_Number /
        /// pageSize with the values 5000 and 10, so changing either value means changing that
        /// literal to match.
        /// </summary>
        int pageSize = 10;
        /// <summary>
        /// Current page within the detail table. The value 0 means the detail reply had no rows,
        /// and every detail pager handler returns at once in that state.
        /// </summary>
        int pageIndexMX = 1;
        int pageSizeMX = 10;
        /// <summary>
        /// Batch number from the PC_XH node of the last reply, i.e. which block of rows _dtUserList
        /// holds; it is 0 before the first search.
        /// </summary>
        int pc_response = 0;
        int PC_NUMBER = 0;
        /// <summary>
        /// Rows per server batch, used to count batches from totalCount; for example, 12345 rows
        /// give 3 batches.
        /// </summary>
        int pc_Number = 5000;
        public LhjyRySbcxPage()
        {
            InitializeComponent();
            // Sets up the filters by role. SA sees the tax authority combo and reaches the agency
            // combo through it, A sees only agencies under its own ZGSWJG_DM, and any other role
            // sees neither. The role is upper-cased for these checks.
            if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "SA")
            {
                //超级管理员展示税务机关
                this.spSWJG.Visibility = Visibility.Visible;
                //加载综管下拉菜单
                var dbs = DBHelper.GetDBS();
                // Loads every JGCode record. The loop below keeps only the first record for each
                // SWJGDM, so each authority appears once in the combo.
                var all = dbs.Query<JGCode>().ToList();
                dbs.Close();

                List<JGCode> SWJGList = new List<JGCode>();
                // The "all" entry carries code "0", which GetTable treats as no filter and sends
                // as an empty ZGSWJG_DM.
                JGCode en = new JGCode() { SWJGDM = "0", SWJGMC = "--全部--" };
                SWJGList.Add(en);
                foreach (var item in all)
                {
                    // Count(...) scans the list built so far, so a code that is already present is
                    // skipped.
                    if (SWJGList.Count(c => c.SWJGDM == item.SWJGDM) == 0)
                    {
                        en = new JGCode();
                        en.SWJGDM = item.SWJGDM;
                        en.SWJGMC = item.SWJGMC;
                        SWJGList.Add(en);
                    }
                }
                // Picking an authority fires cbxJG_SelectionChanged, which reloads the agency
                // combo with that authority's records.
                this.txtSWJG.cbxJG.SelectionChanged += new SelectionChangedEventHandler(cbxJG_SelectionChanged);
                this.txtSWJG.cbxJG.ItemsSource = SWJGList;
                this.txtSWJG.cbxJG.DisplayMemberPath = "SWJGMC";
                this.txtSWJG.cbxJG.SelectedValuePath = "SWJGDM";

            }
            else if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "A")
            {
                this.spSWJG.Visibility = Visibility.Collapsed;//管理员用不到
                //加载本机构的合作对社保局数据
                //加载综管下拉菜单
                var dbs = DBHelper.GetDBS();
                // An A user's agency list holds only the records whose SWJGDM matches the user's
                // own authority code.
                var all = dbs.Query<JGCode>(s => s.SWJGDM == CommonParam.UserInfo.ZGSWJG_DM).ToList();
                dbs.Close();


                // Agency entries are displayed by Name and valued by Code, not by SWJGMC/SWJGDM.
                // Code "0" again stands for all agencies.
                JGCode en = new JGCode() { Code = "0", Name = "--全部--" };
                all.Insert(0, en);

                this.txtSBJBJG.cbxJG.ItemsSource = all;
                this.txtSBJBJG.cbxJG.DisplayMemberPath = "Name";
                this.txtSBJBJG.cbxJG.SelectedValuePath = "Code";
            }
            else//普通用户不展示税务机关和社保经办机构
            {
                // Ordinary users are filtered by their own authority and agency codes, which
                // GetTable reads from UserInfo rather than from any combo.
                this.spSWJG.Visibility = Visibility.Collapsed;
                this.spSBJBJG.Visibility = Visibility.Collapsed;
            }
            // Filing-type filter. GetTable sends an empty SBLX when nothing is selected or the
            // selected key is "0".
            this.txtXZ_LX.cbxJG.ItemsSource = CommonParam.GetSBLXList();
            this.txtXZ_LX.cbxJG.DisplayMemberPath = "Value";
            this.txtXZ_LX.cbxJG.SelectedValuePath = "Key";
            this.txtXZ_LX.cbxJG.SelectedIndex = 0;

            // YH users never get the export button, and Hyperlink_Click repeats this check when it
            // shows the button again.
            if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "YH")
            {
                btnOutPut.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 选择税务机关后加载社保经办机构
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rebuilds the agency combo for the selected authority. Picking the "all" entry
            // queries with SWJGDM "0", so the list then holds the inserted "all" entry plus any
            // records stored under that code.
            try
            {
                if (this.txtSWJG.cbxJG.SelectedValue != null)
                {
                    var dbs = DBHelper.GetDBS();
                    var all = dbs.Query<JGCode>(s => s.SWJGDM == this.txtSWJG.cbxJG.SelectedValue.ToString()).ToList();
                    dbs.Close();
                    JGCode en = new JGCode() { Code = "0", Name = "--全部--" };
                    all.Insert(0, en);
                    this.txtSBJBJG.cbxJG.ItemsSource = all;
                    this.txtSBJBJG.cbxJG.DisplayMemberPath = "Name";
                    this.txtSBJBJG.cbxJG.SelectedValuePath = "Code";
                }
            }
            catch (Exception er)
            {
                CommonFun.Log("PrintRecordPage页面下拉选择经办机构发生异常", er.ToString());
            }
        }
        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
        }
        #endregion

        #region 方法

        /// <summary>
        /// Keeps the list pager hidden until a search returns rows.
        /// </summary>
        public override void Initial()
        {
            this.txtPage3.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Requests one batch (nowPc) of list rows and shows one page of it. pI is the global page
        /// number shown to the user, and index is the page within the batch; for example, global
        /// page 734 lives in batch 2 at local page 234. The request is built on the calling thread
        /// and sent in MyProgress's first delegate, and the second delegate fills _dtUserList and
        /// the grid. Callers set nowPc and pageIndex before calling.
        /// </summary>
        private void GetTable(int pI, int index) { 
            try
            {
                // visited is set even when the date checks below return early.
                visited = true;
                lblNoOne.Visibility = Visibility.Collapsed;
                var upload = UpLoadFactory.CreateSBF_LHJY_YJFKPZ_HZXXCX();
                var xmlTreeNode = new XmlTreeNode("ROOT");
                // Both dates are required and the start may not be after the end; otherwise
                // nothing is sent.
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
                // Dates go out as eight digits, year, month, day, with no separators.
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Q", dpStart.SelectedDate.Value.ToString("yyyyMMdd")));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DYRQ_Z", dpEnd.SelectedDate.Value.ToString("yyyyMMdd")));
                // PC_XH tells the server which 5000-row batch to return.
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("PC_XH", nowPc.ToString()));
                // Each optional tag is added in both branches, so the request always carries SBLX,
                // SFZJHM and JBR. An empty value means no filter on that field.
                if (this.txtXZ_LX.cbxJG.SelectedValue != null && this.txtXZ_LX.cbxJG.SelectedValue.ToString() != "0")
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBLX", this.txtXZ_LX.cbxJG.SelectedValue.ToString()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBLX", ""));
                }

                if (!string.IsNullOrEmpty(this.txtSearchID.Text.Trim()))
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", this.txtSearchID.Text.Trim()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", ""));
                }

                // SA may pick any authority and any agency. In either combo, "0" or no selection
                // goes out as an empty code.
                if (CommonParam.UserInfo.USER_ROLE == "SA")//超级管理员
                {
                    if (this.txtSWJG.cbxJG.SelectedValue != null && this.txtSWJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", this.txtSWJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", ""));
                    }
                    if (this.txtSBJBJG.cbxJG.SelectedValue != null && this.txtSBJBJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", this.txtSBJBJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", ""));
                    }
                }
                else if (CommonParam.UserInfo.USER_ROLE == "A")
                {

                    // A users always send their own authority code; only the agency comes from the
                    // combo.
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", CommonParam.UserInfo.ZGSWJG_DM));
                    if (this.txtSBJBJG.cbxJG.SelectedValue != null && this.txtSBJBJG.cbxJG.SelectedValue.ToString() != "0")
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", this.txtSBJBJG.cbxJG.SelectedValue.ToString()));
                    }
                    else
                    {
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", ""));
                    }
                }
                else
                {
                    // Other roles send both codes straight from UserInfo.
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", CommonParam.UserInfo.ZGSWJG_DM));
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", CommonParam.UserInfo.SBJBJG_DM));

                }
                if (!string.IsNullOrEmpty(this.txtJBR.Text.Trim()))
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JBR", this.txtJBR.Text.Trim()));
                }
                else
                {
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JBR", ""));
                }

                // The first delegate runs on a BackgroundWorker and only sends the request.
                // Exceptions there are logged, and the second delegate then acts on whatever
                // upload.Result holds.
                MyProgress myProgress = new MyProgress("正在读取查询信息,请等待...",
                    obj =>
                    {
                        try
                        {
                            (obj as BackgroundWorker).ReportProgress(0, "正在读取查询信息，请等待...");
                            HttpCommon.SetReport(upload, xmlTreeNode);

                            using (HttpHelper httphelper = new HttpHelper("查询社保费用户", upload))
                            {
                                httphelper.GetFromServer();
                            }
                            (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                        }
                        catch (Exception er)
                        {
                            CommonFun.Log("LhjyRySbcxPage页面搜索数据请求发生异常", er.ToString());
                        }
                    },
                    obj =>
                    {
                        try
                        {
                            if (upload.Result)
                            {
                                // GetDTFromXml also sets totalCount and pc_response from this
                                // reply, so the page count below and later pager moves use the
                                // newly received batch.
                                _dtUserList = GetDTFromXml(upload.ResponseStr, "JFTZDLIST");
                                foreach (DataRow item in _dtUserList.Rows)
                                {
                                    // Converts compact server dates to display form: XJRQ becomes
                                    // "yyyy年MM月dd日", and DYRQ also keeps its time. A value that
                                    // does not parse throws into the catch below before the grid
                                    // is touched, so the grid keeps its previous contents.
                                    IFormatProvider ifp = new System.Globalization.CultureInfo("zh-CN", true);
                                    item["XJRQ"] = DateTime.ParseExact(item["XJRQ"].ToString(), "yyyyMMdd", ifp).ToString("yyyy年MM月dd日");
                                    item["DYRQ"] = DateTime.ParseExact(item["DYRQ"].ToString(), "yyyyMMddHHmmss", ifp).ToString("yyyy年MM月dd日 HH:mm:ss");
                                    // SBLX codes 1 to 4 become text labels, and any other value is
                                    // left unchanged. The checks are separate ifs, but a replaced
                                    // label no longer matches a later code.
                                    if (item["SBLX"].ToString() == "1")
                                    {
                                        item["SBLX"] = "日常申报";
                                    }
                                    if (item["SBLX"].ToString() == "2")
                                    {
                                        item["SBLX"] = "补缴申报";
                                    }
                                    if (item["SBLX"].ToString() == "3")
                                    {
                                        item["SBLX"] = "日常申报（缓缴）";
                                    }
                                    if (item["SBLX"].ToString() == "4")
                                    {
                                        item["SBLX"] = "补缴申报（缓缴）";
                                    }
                                }

                                // Total pages is the ceiling of totalCount / pageSize; for
                                // example, 5023 rows give 503 pages.
                                int count = 0;

                                if (this.totalCount % this.pageSize == 0)
                                {
                                    count = this.totalCount / this.pageSize;
                                }
                                else
                                {
                                    count = this.totalCount / this.pageSize + 1;
                                }
                                if (_dtUserList != null && _dtUserList.Rows.Count > 0)
                                {
                                    this.lblNoOne.Visibility = Visibility.Collapsed;
                                }
                                else
                                {
                                    this.lblNoOne.Visibility = Visibility.Visible;
                                }
                                // index picks the page inside the batch, not the global page.
                                // GetPagedTable returns the whole batch when it holds no more than
                                // pageSize rows.
                                DataTable dtMX = this.GetPagedTable(this._dtUserList, index, this.pageSize);
                                dgUserList.ItemsSource = dtMX.DefaultView;
                                // txtPages mirrors the global page so btnConfirm_Click can read it
                                // back as a jump target.
                                this.txtPages.Text = pI.ToString();
                                this.txtPage.Text = "第" + pI.ToString() + "页 ,共" + count + "页 ,总共" + totalCount + "条";
                                // An empty batch resets the grid to an empty view and hides the
                                // pager.
                                if (_dtUserList.Rows.Count > 0)
                                {
                                    txtPage3.Visibility = Visibility.Visible;
                                }
                                else
                                {
                                    txtPage3.Visibility = Visibility.Collapsed;
                                    dgUserList.ItemsSource = new DataTable().DefaultView;
                                    this.lblNoOne.Visibility = Visibility.Visible;
                                }
                            }
                            else
                            {
                                // A failed request clears the grid the same way as an empty
                                // result.
                                txtPage3.Visibility = Visibility.Collapsed;
                                dgUserList.ItemsSource = new DataTable().DefaultView;
                                this.lblNoOne.Visibility = Visibility.Visible;
                            }
                        }
                        catch (Exception er)
                        {
                            CommonFun.Log("LhjyRySbcxPage页面数据赋值发生异常", er.ToString());
                            MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                        }
                    }, true);
                myProgress.Start();
            }

            catch (Exception ex)
            {
                CommonFun.Log("LhjyRySbcxPage页面搜索发生异常", ex.ToString());
            
            }
              
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // A new search always starts from batch 1, global page 1.
            this.nowPc =1;
            int pI = 1;
            this.pageIndex = 1;
            GetTable(pI,1);
            visited = true;
        }
        /// <summary>
        /// Flattens the reply XML into a DataTable of strings, with one row per element named
        /// jdname and one column per distinct child name of the first such element. As side effects
        /// it sets totalCount from TOTAL and pc_response from PC_XH; when several such nodes exist,
        /// the last one wins. Any exception, such as a non-numeric TOTAL, is swallowed and the
        /// table built so far is returned, which may have columns and no rows.
        /// </summary>
        public DataTable GetDTFromXml(string xml,string jdname)
        {
            DataTable dtmx = new DataTable();
            try
            {
                
                XmlDocument doc = new XmlDocument();
                // With no XmlResolver, external resources referenced in the reply are not fetched
                // while it loads.
                doc.XmlResolver = null;
                doc.LoadXml(xml);
                XmlNodeList elements = doc.GetElementsByTagName("TOTAL");
                foreach (XmlNode item in elements)
                {
                    if (item.Name == "TOTAL")
                    {
                        string str = item.InnerText;
                        totalCount = int.Parse(str);
                    }
                    else
                    {
                        MessageBox.Show("TOTAL节点获取失败", MessageBoxStyle.HTOrange);
                    }
                }

                XmlNodeList elements2 = doc.GetElementsByTagName("PC_XH");
                foreach (XmlNode item in elements2)
                {
                    if (item.Name == "PC_XH")
                    {
                        string str = item.InnerText;
                        pc_response = int.Parse(str);
                    }
                    else
                    {
                        MessageBox.Show("PC_XH节点获取失败", MessageBoxStyle.HTOrange);
                    }
                }

                // Columns come only from the first jdname element, because the loop breaks after
                // one pass. Child names that appear only in later elements are skipped by the
                // Contains check in the row loop.
                XmlNodeList ls = doc.GetElementsByTagName(jdname);
                foreach (XmlNode enItem in ls)
                {
                    foreach (XmlNode itItem in enItem.ChildNodes)
                    {
                        if (!dtmx.Columns.Contains(itItem.Name))
                        {
                            dtmx.Columns.Add(itItem.Name);
                        }
                    }
                    break;
                }


                int count = 0;
                // One row is pre-created per element, so count stays in step with the loop over
                // ls.
                DataRow[] myrow = new DataRow[doc.GetElementsByTagName(jdname).Count];
                for (int i = 0; i < myrow.Length; i++)
                {
                    myrow[i] = dtmx.NewRow();
                }
                foreach (XmlNode enItem in ls)
                {
                    foreach (XmlNode itItem in enItem.ChildNodes)
                    {

                        if (dtmx.Columns.Contains(itItem.Name))
                        {
                            myrow[count][itItem.Name] = itItem.InnerText;

                            // The literal text "null", in any letter case, is stored as an empty
                            // string.
                            if (itItem.InnerText.ToLower() == "null")
                            {
                                myrow[count][itItem.Name] = "";
                            }
                        }

                    }
                    count++;
                }
                // Rows are attached to the table only after all their values are set.
                for (int i = 0; i < myrow.Length; i++)
                {
                    dtmx.Rows.Add(myrow[i]);
                }

            }
            catch (Exception)
            {
            }
            return dtmx;

        }
        /// <summary>
        /// 获取需要显示数据的表
        /// </summary>
        /// <param name="dt">表源</param>
        /// <param name="pageIndex">起始位置</param>
        /// <param name="pageSize">每页大小</param>
        /// <returns></returns>
        public DataTable GetPagedTable(DataTable dt, int pageIndex, int pageSize)
        {
            // Page 0 returns the source table itself, not a copy.
            if (pageIndex == 0)
                return dt;//0则为返回初始化DataTable
            // Copy followed by Clear yields an empty table with the same columns.
            DataTable newdt = dt.Copy();
            newdt.Clear();//copy dt中table的框架。

            // For example, 23 rows at size 10 on page 3 give rows 20 to 29, which the clamp below
            // cuts to 20 to 22.
            int rowbegin = (pageIndex - 1) * pageSize;
            int rowend = pageIndex * pageSize;
            // This compares the page size with the row count, so any table of at most pageSize
            // rows is returned whole whatever the page index.
            if ((rowend - rowbegin) >= dt.Rows.Count)
            {
                return dt;
            }
            if (rowend > dt.Rows.Count)
                rowend = dt.Rows.Count;

            // When rowbegin is past the last row, the loop does not run and an empty table is
            // returned.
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

        #endregion

        #region 点击事件
        //第一页
        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            // Goes to global page 1. Batch 1 is fetched when another batch is loaded; otherwise
            // page 1 is sliced from _dtUserList without a request.
            int pI = 1;
            this.pageIndex = 1;
            int count = 0;
            if (this.totalCount % this.pageSize == 0)
            {
                count = this.totalCount / this.pageSize;
            }
            else
            {
                count = this.totalCount / this.pageSize + 1;
            }
            if(this.pc_response != 1)
            {
                this.nowPc = 1;
                this.GetTable(pI,1);
            }
            else
            {
                DataTable dtMX = this.GetPagedTable(this._dtUserList, this.pageIndex, this.pageSize);
                dgUserList.ItemsSource = dtMX.DefaultView;
                this.txtPage.Text = "第" + pI.ToString() + "页 ,共" + count + "页 ,总共" + this.totalCount + "条";
                this.txtPages.Text = pI.ToString();
            }
        }
        //上一页
        private void btnNext1_Click(object sender, RoutedEventArgs e)
        {
            // Steps back one page. pI maps the local pageIndex to the global number; for example,
            // batch 3 local page 12 gives 12 + 1000 = 1012.
            this.pageIndex--;
            int pI = this.pageIndex + 500 * (this.pc_response - 1);
            int count = 0;
            if(this.totalCount % this.pageSize == 0)
            {
                count = totalCount / this.pageSize;
            }
            else
            {
                count = totalCount / this.pageSize + 1;
            }
            // Only batch 1 can drop below global page 1. pageIndex is put back to 1 and the grid
            // stays as shown.
            if (pI < 1)
            {
                this.pageIndex = 1;
                MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
            }
            else if(pI == (this.pc_response - 1) * 500)
            {
                // Stepping back from local page 1 of batch n gives pI = (n-1)*500, the last page
                // of the previous batch; for example, batch 2 page 1 becomes global 500. That
                // batch is fetched and shown at local page 500.
                this.nowPc = this.pc_response - 1;
                this.pageIndex = 500;
                this.GetTable(pI, 500);
                
            }
            else
            {
                // The page is still inside the loaded batch, so it is sliced locally.
                DataTable dtMX = this.GetPagedTable(this._dtUserList, this.pageIndex, this.pageSize);
                dgUserList.ItemsSource = dtMX.DefaultView;
                this.txtPage.Text = "第" + pI.ToString() + "页 ,共" + count + "页 ,总共" + totalCount + "条";
                this.txtPages.Text = pI.ToString();
            }
        }
        //下一页
        private void btnNext2_Click(object sender, RoutedEventArgs e)
        {
            // Steps forward one page; count is the total number of pages over all batches.
            this.pageIndex++;
            int pI = this.pageIndex + 500 * (this.pc_response - 1);
            int count = 0;
            if (this.totalCount % this.pageSize == 0)
            {
               count = totalCount / this.pageSize;
            }
            else
            {
                count = totalCount / this.pageSize + 1;
            }
            // Past the last page, pageIndex becomes the last page's local index and the grid stays
            // as shown. For example, 5023 rows give count 503, num 2 batches and pivot 503 - 500 =
            // 3.
            if (pI > count)
            {
                pI = count;
                int num;
                if (this.totalCount % pc_Number == 0)
                {
                    num = this.totalCount / pc_Number;
                }
                else
                {
                    num = this.totalCount / pc_Number + 1;
                }
                int pivot = pI-(num-1)*500;
                this.pageIndex = pivot;
                MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
            }
            else if(pI == this.pc_response * 500 +1)
            {
                // Moving past local page 500 of batch n gives pI = n*500+1, the first page of
                // batch n+1; for example, 500 becomes 501 in batch 1. That batch is fetched and
                // shown at local page 1.
                this.nowPc = this.pc_response + 1;
                this.pageIndex = 1;
                this.GetTable(pI, 1);
                
            }
            else
            {
                DataTable dtMX = this.GetPagedTable(this._dtUserList, this.pageIndex, this.pageSize);
                dgUserList.ItemsSource = dtMX.DefaultView;
                this.txtPage.Text = "第" + pI.ToString() + "页 ,共" + count + "页 ,总共" + totalCount + "条";
                this.txtPages.Text = pI.ToString();
            }
        }
        //末页
        public void btnLast_Click(object sender, RoutedEventArgs e)
        {
            // lastpage here is the number of batches, not pages: the ceiling of totalCount /
            // pc_Number.
            int lastpage;
            if (this.totalCount % this.pc_Number == 0)
            {
                lastpage = this.totalCount / this.pc_Number;
            }
            else
            {
                lastpage = this.totalCount / this.pc_Number + 1;
            }
            int count = 0;
            if (this.totalCount % this.pageSize == 0)
            {
                count = totalCount / this.pageSize;
            }
            else
            {
                count = totalCount / this.pageSize + 1;
            }
            // The last global page sits in batch lastpage at local page pI - (lastpage-1)*500. For
            // example, 12345 rows give 1235 pages, 3 batches and local page 235.
            int pI = count;
            // The last batch is fetched only when a different batch is loaded; otherwise the page
            // is sliced locally.
            if(this.pc_response != lastpage)
            {
                this.nowPc = lastpage;
                int pivot = pI - (lastpage - 1) * 500;
                this.pageIndex = pivot;
                this.GetTable(pI, pivot);
            }
            else
            {
                
                int pivot = pI - (lastpage - 1) * 500;
                this.pageIndex = pivot;
                DataTable dtMX = this.GetPagedTable(this._dtUserList, this.pageIndex, this.pageSize);
                dgUserList.ItemsSource = dtMX.DefaultView;
                this.txtPage.Text = "第" + pI.ToString() + "页 ,共" + count + "页 ,总共" + totalCount + "条";
                this.txtPages.Text = pI.ToString();

            }
            
        }
        //跳页
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            // Jumps to the page typed in txtPages; num is the total page count.
            int num = 0;
            if (this.totalCount % this.pageSize == 0)
            {
                num = this.totalCount / this.pageSize;
            }
            else
            {
                num = this.totalCount / this.pageSize + 1;
            }
            int page = 0;
            if (!int.TryParse(this.txtPages.Text,out page))
            {
                MessageBox.Show("请正确输入页码",MessageBoxStyle.HTOrange);
                return;
            }
            else
            {
                // nowPc becomes the batch holding the page, the ceiling of page / 500: page 1000
                // is in batch 2 and page 1001 in batch 3. It is assigned before the range checks
                // below.
                if (page % 500 == 0)
                {
                    this.nowPc = page / 500;
                }
                else
                {
                    this.nowPc = page / 500 + 1;
                }
                
                
                if (page < 1)
                {
                    MessageBox.Show("输入页码不能小于1，请重新输入。",MessageBoxStyle.HTOrange);
                    return;
                }
                else if(page > num)
                {
                    MessageBox.Show("输入超过最大页数，请重新输入。", MessageBoxStyle.HTOrange);
                    return;
                }
                else if (this.pc_response != nowPc)
                {
                    // The page is in another batch. The local index is the page minus all pages of
                    // earlier batches; for example, page 1234 in batch 3 gives 234.
                    int pivot = page - (nowPc - 1) * 500;
                    this.pageIndex = pivot;
                    this.GetTable(page, pivot);
                }
                else
                {
                    // Same batch: pI works back out to the entered page, and the slice comes from
                    // _dtUserList.
                    this.pageIndex = page - (pc_response-1)*500;
                    int pI = this.pageIndex + 500 *(this.pc_response-1);
                    DataTable dtMX = this.GetPagedTable(this._dtUserList, this.pageIndex, this.pageSize);
                    dgUserList.ItemsSource = dtMX.DefaultView;
                    this.txtPage.Text = "第" + pI.ToString() + "页 ,共" + num + "页 ,总共" + totalCount + "条";
                    this.txtPages.Text = pI.ToString();
                }
            }
        }




        /// <summary>
        /// Opens the detail view for one list row. The row's DataRowView comes from the hyperlink's
        /// Tag, and its PZXH is the only field sent. The reply resets _dtDetail, doutput and
        /// pageIndexMX.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The list grid is collapsed before the Tag check, so a Tag that is not a
                // DataRowView returns before gridDetail is made visible.
                gridAll.Visibility = Visibility.Collapsed;
                Hyperlink hyper = sender as Hyperlink;
                DataRowView drv = hyper.Tag as DataRowView;
                if (drv == null)
                {
                    return;
                }
                var upload = UpLoadFactory.CreateSBF_LHJY_YJFKPZ_MXXXCX();
                var xmlTreeNode = new XmlTreeNode("ROOT");
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("PZXH", drv["PZXH"].ToString()));
                MyProgress myProgress = new MyProgress("正在读取查询信息,请等待...",
                    obj =>
                    {
                        try
                        {
                            (obj as BackgroundWorker).ReportProgress(0, "正在读取查询信息，请等待...");
                            HttpCommon.SetReport(upload, xmlTreeNode);

                            using (HttpHelper httphelper = new HttpHelper("查询社保费用户", upload))
                            {
                                httphelper.GetFromServer();
                            }
                            (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                        }
                        catch (Exception er)
                        {
                            CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常", er.ToString());
                        }
                    },
                    obj =>
                    {
                        try
                        {
                            if (upload.Result)
                            {
                                // Detail rows are the ROW elements. GetDTFromXml also overwrites
                                // totalCount and pc_response if this reply carries TOTAL or PC_XH
                                // nodes, and the list pager later reads those values.
                                _dtDetail = GetDTFromXml(upload.ResponseStr, "ROW");
                                foreach (DataRow item in _dtDetail.Rows)
                                {
                                    // Dates are reformatted as on the list path, plus JFNY, which
                                    // becomes "yyyy年MM月". An unparseable date throws into the
                                    // catch before the detail grid is updated.
                                    IFormatProvider ifp = new System.Globalization.CultureInfo("zh-CN", true);
                                    item["XJRQ"] = DateTime.ParseExact(item["XJRQ"].ToString(), "yyyyMMdd", ifp).ToString("yyyy年MM月dd日");
                                    item["DYRQ"] = DateTime.ParseExact(item["DYRQ"].ToString(), "yyyyMMddHHmmss", ifp).ToString("yyyy年MM月dd日 HH:mm:ss");
                                    item["JFNY"] = DateTime.ParseExact(item["JFNY"].ToString(), "yyyyMM", ifp).ToString("yyyy年MM月");
                                    if (item["SBLX"].ToString() == "1")
                                    {
                                        item["SBLX"] = "日常申报";
                                    }
                                    if (item["SBLX"].ToString() == "2")
                                    {
                                        item["SBLX"] = "补缴申报";
                                    }
                                    if (item["SBLX"].ToString() == "3")
                                    {
                                        item["SBLX"] = "日常申报（缓缴）";
                                    }
                                    if (item["SBLX"].ToString() == "4")
                                    {
                                        item["SBLX"] = "补缴申报（缓缴）";
                                    }
                                }

                                // The detail pager restarts at page 1 for each new record.
                                pageIndexMX = 1;
                                dgDetail.Visibility = Visibility.Visible;
                                // countMX and count are the same value, the ceiling of rows /
                                // pageSizeMX; for example, 23 rows give 3 pages.
                                int countMX = 0;
                                totalCountMX = _dtDetail.Rows.Count;
                                if (totalCountMX % pageSizeMX == 0)
                                {
                                    countMX = totalCountMX / pageSizeMX;
                                }
                                else
                                {
                                    countMX = totalCountMX / pageSizeMX + 1;
                                }
                                int count = 0;
                                if (_dtDetail.Rows.Count % pageSizeMX == 0)
                                {
                                    count = _dtDetail.Rows.Count / pageSizeMX;
                                }
                                else
                                {
                                    count = _dtDetail.Rows.Count / pageSizeMX + 1;
                                }


                                DataTable dtMX = this.GetPagedTable(this._dtDetail, 1, this.pageSizeMX);
                                dgDetail.ItemsSource = dtMX.DefaultView;
                                // With no rows, pageIndexMX is 0, so every detail pager handler
                                // returns immediately.
                                if (count == 0)
                                {
                                    pageIndexMX = 0;
                                }
                                // Export works on this copy, so renaming its columns leaves
                                // _dtDetail and the grid untouched.
                                doutput = _dtDetail.Copy();
                                this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + totalCountMX + "条";

                                this.txtMXPages.Text = pageIndexMX.ToString();

                                if (_dtDetail.Rows.Count > 0)
                                {
                                    txtMXPage3.Visibility = Visibility.Visible;
                                    this.lblDetailNoOne.Visibility = Visibility.Collapsed;
                                    // The export button is shown only when there are detail rows
                                    // and the role is not YH.
                                    if (CommonParam.UserInfo.USER_ROLE.ToUpper() == "YH")
                                    {
                                        btnOutPut.Visibility = Visibility.Collapsed;
                                    }
                                    else
                                    {
                                        btnOutPut.Visibility = Visibility.Visible;
                                    }
                                }
                                else
                                {
                                    txtMXPage3.Visibility = Visibility.Collapsed;
                                    btnOutPut.Visibility = Visibility.Collapsed;
                                    dgDetail.ItemsSource = new DataTable().DefaultView;
                                    this.lblDetailNoOne.Visibility = Visibility.Visible;
                                }

                            }
                            else
                            {
                                // On failure the detail grid is hidden and btnReturn is shown so
                                // the user can go back to the list.
                                txtMXPage3.Visibility = Visibility.Collapsed;
                                btnOutPut.Visibility = Visibility.Collapsed;
                                this.lblDetailNoOne.Visibility = Visibility.Visible;
                                btnReturn.Visibility = Visibility.Visible;
                                dgDetail.Visibility = Visibility.Collapsed;

                            }

                        }
                        catch (Exception er)
                        {
                            CommonFun.Log("PrintRecordPage页面数据赋值发生异常", er.ToString());
                            MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                        }
                    }, true);
                myProgress.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", ex.ToString());
            }
            // gridDetail is shown whatever the request's outcome; empty or failed results are
            // signalled inside the detail area.
            this.gridDetail.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Switches back to the list, which still shows its last page.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            gridAll.Visibility = Visibility.Visible;
            gridDetail.Visibility = Visibility.Collapsed;
        }
        /// <summary>
        /// Previous detail page, sliced from _dtDetail in memory. The branch for exactly pageSizeMX
        /// rows gives 1, the same as the general ceiling formula.
        /// </summary>
        private void btnNext1MX_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndexMX == 0)
            {
                return;
            }
            int count = 0;
            if (_dtDetail.Rows.Count == pageSizeMX)
            {
                count = 1;
            }
            else
            {
                if (_dtDetail.Rows.Count % pageSizeMX == 0)
                {
                    count = _dtDetail.Rows.Count / pageSizeMX;
                }
                else
                {
                    count = _dtDetail.Rows.Count / pageSizeMX + 1;
                }
            }


            // Going below page 1 puts pageIndexMX back to 1 and leaves the grid as shown.
            pageIndexMX--;

            if (pageIndexMX < 1)
            {
                pageIndexMX = 1;
                MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
                
            }
            else
            {
                DataTable dtMX = this.GetPagedTable(this._dtDetail, pageIndexMX, this.pageSizeMX);
                dgDetail.ItemsSource = dtMX.DefaultView;
                this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + _dtDetail.Rows.Count + "条";

                this.txtMXPages.Text = pageIndexMX.ToString();
            }
        }
        /// <summary>
        /// Next detail page. Past the last page, pageIndexMX is held at count and the grid is left
        /// unchanged.
        /// </summary>
        private void btnNext2MX_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndexMX == 0)
            {
                return;
            }
            int count = 0;
            if (_dtDetail.Rows.Count == pageSizeMX)
            {
                count = 1;
            }
            else
            {
                if (_dtDetail.Rows.Count % pageSizeMX == 0)
                {
                    count = _dtDetail.Rows.Count / pageSizeMX;
                }
                else
                {
                    count = _dtDetail.Rows.Count / pageSizeMX + 1;
                }
            }
            pageIndexMX++;
            if (pageIndexMX > count)
            {
                pageIndexMX = count;

                MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
            }
            else
            {
                DataTable dtMX = this.GetPagedTable(this._dtDetail, pageIndexMX, this.pageSizeMX);
                dgDetail.ItemsSource = dtMX.DefaultView;
                this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + _dtDetail.Rows.Count + "条";

                this.txtMXPages.Text = pageIndexMX.ToString();
            }

        }
        /// <summary>
        /// Jumps to the last detail page; for example, 23 rows give page 3, holding rows 20 to 22.
        /// </summary>
        public void btnLastMX_Click(object sender, RoutedEventArgs e)
        {
            if (this.pageIndexMX == 0)
            {
                return;
            }
            int count = 0;
            if (_dtDetail.Rows.Count == pageSizeMX)
            {
                count = 1;
            }
            else
            {
                if (_dtDetail.Rows.Count % pageSizeMX == 0)
                {
                    count = _dtDetail.Rows.Count / pageSizeMX;
                }
                else
                {
                    count = _dtDetail.Rows.Count / pageSizeMX + 1;
                }
            }
            pageIndexMX = count;
            DataTable dtMX = this.GetPagedTable(this._dtDetail, pageIndexMX, this.pageSizeMX);
            dgDetail.ItemsSource = dtMX.DefaultView;
            this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + _dtDetail.Rows.Count + "条";

            this.txtMXPages.Text = pageIndexMX.ToString();
        }
        /// <summary>
        /// Jumps to the page typed in txtMXPages. pageIndexMX takes the typed value before it is
        /// range-checked.
        /// </summary>
        private void btnConfirmMX_Click(object sender, RoutedEventArgs e)
        {
            if (this.pageIndexMX == 0)
            {
                return;
            }
            int count = 0;
            if (_dtDetail.Rows.Count == pageSizeMX)
            {
                count = 1;
            }
            else
            {
                if (_dtDetail.Rows.Count % pageSizeMX == 0)
                {
                    count = _dtDetail.Rows.Count / pageSizeMX;
                }
                else
                {
                    count = _dtDetail.Rows.Count / pageSizeMX + 1;
                }
            }
            string page = this.txtMXPages.Text;
            int pageno = 0;
            if (!int.TryParse(page, out pageno))
            {
                MessageBox.Show("请正确输入页码", MessageBoxStyle.HTOrange);
                return;
            }
            else
            {
                pageIndexMX = pageno;
                // Below 1, page 1 is shown, but txtMXPages keeps the typed text.
                if (pageno < 1)
                {
                    MessageBox.Show("输入页码不能小于1,请重新输入。", MessageBoxStyle.HTOrange);
                    pageIndexMX = 1;
                    DataTable dtMX = this.GetPagedTable(this._dtDetail, 1, this.pageSizeMX);
                    dgDetail.ItemsSource = dtMX.DefaultView;
                    this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + this._dtDetail.Rows.Count + "条";

                    return;
                }
                else
                {
                    // The typed page is rendered before the upper bound is checked. Past the end
                    // this gives an empty slice, or the whole table when it has at most pageSizeMX
                    // rows, and the branch below then replaces it with the last page.
                    DataTable dtMX = this.GetPagedTable(this._dtDetail, pageIndexMX, this.pageSizeMX);
                    dgDetail.ItemsSource = dtMX.DefaultView;
                    this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + this._dtDetail.Rows.Count + "条";


                    if (pageno > count)
                    {
                        MessageBox.Show("输入超过最大页数，请重新输入。", MessageBoxStyle.HTOrange);
                        pageIndexMX = count;
                        dtMX = this.GetPagedTable(this._dtDetail, pageIndexMX, this.pageSizeMX);
                        dgDetail.ItemsSource = dtMX.DefaultView;
                        this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + this._dtDetail.Rows.Count + "条";

                        return;
                    }
                    else
                    {
                        // In range: the typed page is rendered and echoed back into txtMXPages.
                        DataTable dataTable = this.GetPagedTable(this._dtDetail, pageIndexMX, this.pageSizeMX);
                        dgDetail.ItemsSource = dataTable.DefaultView;
                        if (pageIndexMX == 0)
                        {
                            return;
                        }
                        this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + this._dtDetail.Rows.Count + "条";


                        txtMXPages.Text = pageIndexMX.ToString();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the detail grid to page 1.
        /// </summary>
        private void btnFirstMX_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndexMX == 0)
            {
                return;
            }
            int count = 0;
            if (_dtDetail.Rows.Count == pageSizeMX)
            {
                count = 1;
            }
            else
            {
                if (_dtDetail.Rows.Count % pageSizeMX == 0)
                {
                    count = _dtDetail.Rows.Count / pageSizeMX;
                }
                else
                {
                    count = _dtDetail.Rows.Count / pageSizeMX + 1;
                }
            }
            pageIndexMX = 1;
            DataTable dtMX = this.GetPagedTable(this._dtDetail, pageIndexMX, this.pageSizeMX);
            dgDetail.ItemsSource = dtMX.DefaultView;
            this.txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + count + "页 ,总共" + _dtDetail.Rows.Count + "条";

            this.txtMXPages.Text = pageIndexMX.ToString();
        }

        /// <summary>
        /// Exports doutput. Known field codes are renamed to Chinese headers and code columns are
        /// removed, in place, so a second export of the same copy finds the names already changed
        /// and skips those steps. If no detail reply has been parsed, doutput is null, and the
        /// resulting exception ends in the failure message.
        /// </summary>
        private void btnOutPut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Columns[name] returns null for a missing column, so each rename runs only when
                // the reply contained that field.
                if (doutput.Columns["SBLX"] != null)
                {
                    doutput.Columns["SBLX"].ColumnName = "申报类型";
                }

                if (doutput.Columns["NSRSBH"] != null)
                {
                    doutput.Columns["NSRSBH"].ColumnName = "纳税人识别号";
                }
                if (doutput.Columns["NSRMC"] != null)
                {
                    doutput.Columns["NSRMC"].ColumnName = "姓名";
                }
                if (doutput.Columns["SFZJHM"] != null)
                {
                    doutput.Columns["SFZJHM"].ColumnName = "身份证件号码";
                }
                if (doutput.Columns["SBJBJG_MC"] != null)
                {
                    doutput.Columns["SBJBJG_MC"].ColumnName = "社保经办机构名称";
                }
                if (doutput.Columns["LHJYSBBH"] != null)
                {
                    doutput.Columns["LHJYSBBH"].ColumnName = "人员编号";
                }
                if (doutput.Columns["SBBH"] != null)
                {
                    doutput.Columns["SBBH"].ColumnName = "社会保障号码";
                }
                if (doutput.Columns["ZGSWJG_MC"] != null)
                {
                    doutput.Columns["ZGSWJG_MC"].ColumnName = "主管税务机关名称";
                }
                if (doutput.Columns["FEHJ"] != null)
                {
                    doutput.Columns["FEHJ"].ColumnName = "费额合计";
                }
                if (doutput.Columns["JBR"] != null)
                {
                    doutput.Columns["JBR"].ColumnName = "经办人";
                }
                if (doutput.Columns["XJRQ"] != null)
                {
                    doutput.Columns["XJRQ"].ColumnName = "限缴日期";
                }
                if (doutput.Columns["DYRQ"] != null)
                {
                    doutput.Columns["DYRQ"].ColumnName = "打印日期";
                }
                if (doutput.Columns["SL_ZGSWJG_MC"] != null)
                {
                    doutput.Columns["SL_ZGSWJG_MC"].ColumnName = "受理主管税务机关名称";
                }
                if (doutput.Columns["SL_SBJBJG_MC"] != null)
                {
                    doutput.Columns["SL_SBJBJG_MC"].ColumnName = "受理社保经办机构名称";
                }
                if (doutput.Columns["ZSXM_MC"] != null)
                {
                    doutput.Columns["ZSXM_MC"].ColumnName = "征收项目名称";
                }
                if (doutput.Columns["ZSPM_MC"] != null)
                {
                    doutput.Columns["ZSPM_MC"].ColumnName = "征收品目名称";
                }
                if (doutput.Columns["ZSZM_MC"] != null)
                {
                    doutput.Columns["ZSZM_MC"].ColumnName = "征收子目名称";
                }
                if (doutput.Columns["RYLB"] != null)
                {
                    doutput.Columns["RYLB"].ColumnName = "人员类别";
                }
                if (doutput.Columns["CBRYTSLB_MC"] != null)
                {
                    doutput.Columns["CBRYTSLB_MC"].ColumnName = "参保人员特殊类别名称";
                }
                if (doutput.Columns["JFNY"] != null)
                {
                    doutput.Columns["JFNY"].ColumnName = "缴费年月";
                }
                if (doutput.Columns["YJFE"] != null)
                {
                    doutput.Columns["YJFE"].ColumnName = "应缴费额";
                }
                if (doutput.Columns["JFJS"] != null)
                {
                    doutput.Columns["JFJS"].ColumnName = "缴费基数";
                }
                if (doutput.Columns["JFBL"] != null)
                {
                    doutput.Columns["JFBL"].ColumnName = "缴费比例";
                }

                // The _DM code columns are dropped, so only the name columns reach the file.
                if(doutput.Columns.Contains("SFZJLX_DM" )) doutput.Columns.Remove("SFZJLX_DM");

                if (doutput.Columns.Contains("SBJBJG_DM")) doutput.Columns.Remove("SBJBJG_DM");

                if (doutput.Columns.Contains("ZGSWJG_DM")) doutput.Columns.Remove("ZGSWJG_DM");

                if (doutput.Columns.Contains("ZSXM_DM")) doutput.Columns.Remove("ZSXM_DM");

                if (doutput.Columns.Contains("ZSPM_DM")) doutput.Columns.Remove("ZSPM_DM");

                if(doutput.Columns.Contains("ZSZM_DM")) doutput.Columns.Remove("ZSZM_DM");

                if (doutput.Columns.Contains("CBRYTSLB_DM")) doutput.Columns.Remove("CBRYTSLB_DM");

                if (doutput.Columns.Contains("ZSXM_DM")) doutput.Columns.Remove("ZSXM_DM");

                if (doutput.Columns.Contains("ZSXM_DM")) doutput.Columns.Remove("ZSXM_DM");

                // RYLB was renamed to 人员类别 above, so this removes that column from every export
                // that had it.
                if (doutput.Columns.Contains("人员类别")) doutput.Columns.Remove("人员类别");

                SaveFileDialog dlg;
                bool? result;
                // Over 65536 rows, the row limit of the .xls format, the data goes to CSV;
                // otherwise the user picks .xls or .xlsx in the dialog.
                if (doutput.Rows.Count > 65536)
                {
                    dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.FileName = "灵活就业申报明细信息";
                    dlg.DefaultExt = ".csv";
                    dlg.Filter = "CSV文件|*.csv";

                    // Show save file dialog box
                    result = dlg.ShowDialog();

                    // Process save file dialog box results

                    if (result.GetValueOrDefault() && result == true)
                    {
                        // Save document
                        ExcelHelper.OutputCSV(doutput, dlg.FileName, true);
                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }
                }
                else
                {
                    dlg = new Microsoft.Win32.SaveFileDialog();
                    dlg.FileName = "灵活就业申报明细信息";
                    dlg.DefaultExt = ".xls|.xlsx";
                    dlg.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";

                    // Show save file dialog box
                    result = dlg.ShowDialog();

                    // Process save file dialog box results

                    if (result.GetValueOrDefault() && result == true)
                    {
                        // Save document
                        ExcelHelper.TableToExcel(doutput, dlg.FileName, true);
                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }


                }

            }
            catch (Exception er)
            {
                // Any exception, from renaming, the dialog or the writer, shows this message and
                // is not logged.
                MessageBox.Show("导出失败请关闭页面重试。", MessageBoxStyle.HTOrange);
                return;
            }
        }

        private void btnFDBZC_Click(object sender, RoutedEventArgs e)
        {
        }
        
        #endregion

        private void btnDBZC_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
