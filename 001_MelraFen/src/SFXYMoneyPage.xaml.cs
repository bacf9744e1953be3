/*
 * Looks up a taxpayer's outstanding levy details from a server, shows them ten rows per page with
 * tick boxes, and sends the ticked vouchers as one payment request before showing the per-item
 * results. GetTable sends the taxpayer number through MyProgress and HttpHelper, flattens the
 * JKXXMX/YZPZMX response into all_dtUserList, and adds a radio button for each SFXYXX agreement.
 * The paging handlers cut all_dtUserList into the page held in _dtUserList with GetPagedTable.
 * cbxItem_Click records ticks in drvList and in the ischecked column of both tables, and
 * btnMoney_Click reads ischecked from all_dtUserList, groups the rows by YZPZXH and posts them. A
 * search must fill all_dtUserList before paging or paying, and an agreement number must be in
 * _sfxyh before btnMoney_Click will send anything.
 */
using System;
using System.Windows;
using System.Data;
using MelraFen.Common;
using MelraFen.Model;
using System.ComponentModel;
using System.Windows.Controls;
using System.Xml;
using MelraFen.Model.MoneyModel;
using System.Collections.Generic;

namespace MelraFen
{
    public partial class SFXYMoneyPage : HTBasePage
    {
        string _role = "";
        /// <summary>
        /// SFXYH, JKZH and JKZHMC are overwritten for each SFXYXX node in GetTable, so they end up
        /// holding the last agreement parsed; rb_Click then replaces JKZH and JKZHMC with the
        /// clicked button's values, and btnMoney_Click sends JKZH and JKZHMC.
        /// </summary>
        String SFXYH;
        String JKZH;
        String JKZHMC;
        /// <summary>
        /// Rows of the page bound to dgUserList. When all rows fit on one page, GetPagedTable
        /// returns its input, so this is then the very same object as all_dtUserList and writes to
        /// one show in the other.
        /// </summary>
        DataTable _dtUserList = null;
        DataTable _dtUserList1 = null;
        /// <summary>
        /// Full flattened search result. Paging always slices from it, and btnMoney_Click reads the
        /// ischecked flags from it rather than from the current page.
        /// </summary>
        DataTable all_dtUserList = null;
        bool isselectsfxyh = false;
        /// <summary>
        /// Row count of the last successful search, used by every handler to work out the page
        /// count by rounding up: 23 rows with pageSize 10 give 3 pages.
        /// </summary>
        int totalCount = 0;
        int totalPage = 0;
        /// <summary>
        /// One-based index of the page shown; it becomes 0 only when the page count is 0, and
        /// GetPagedTable treats 0 as "return the whole table".
        /// </summary>
        int pageIndex = 1;
        int pageSize = 10;
        /// <summary>
        /// Agreement number used for payment; empty means btnMoney_Click refuses to pay. It is set
        /// by rb_Click or by the single-agreement branch of GetTable and cleared by
        /// btnSearch_Click.
        /// </summary>
        string _sfxyh = string.Empty;
        int pageindex = 1;
        int pagesize = 10;
        private bool LSB_GX = true;
        /// <summary>
        /// Row views ticked through cbxItem_Click. GetPagedTable checks them when rebuilding a
        /// page, and btnLink_Click requires all of them to share one YZPZXH.
        /// </summary>
        List<System.Data.DataRowView> drvList = new List<System.Data.DataRowView>();

        public SFXYMoneyPage()
        {
            InitializeComponent();
            // The pay button, page bar and both "no data" labels stay hidden until a search has
            // decided what to show.
            btnMoney.Visibility = Visibility.Hidden;
            txtPage3.Visibility = Visibility.Hidden;
            lblDetailNoOne.Visibility = Visibility.Hidden;
            lblNoOne.Visibility = Visibility.Hidden;

            try
            {
                _role = CommonParam.UserInfo.USER_ROLE;
                bool roleFlag = false;
                // Roles SA, A and U, in any case, leave the taxpayer box editable; any other role,
                // or an empty one, locks the box to the logged-in user's number. For example "a"
                // becomes "A" and gives false, while an empty role gives true.
                if (!string.IsNullOrEmpty(_role))
                {
                    if (_role.ToUpper() != "SA" && _role.ToUpper() != "A" && _role.ToUpper() != "U")
                    {
                        roleFlag = true;
                    }
                    else
                    {
                        roleFlag = false;
                    }
                }
                else
                {
                    roleFlag = true;
                }
                if (roleFlag)
                {
                    txtNSRSBH.IsEnabled = false;
                    txtNSRSBH.Text = CommonParam.UserInfo.ID;
                    txtNSRSBH.Text = CommonParam.UserInfo.NSRSBH;
                    // With no user ID the constructor stops after the message, leaving the box
                    // locked with whatever NSRSBH was copied.
                    if (string.IsNullOrEmpty(CommonParam.UserInfo.ID))
                    {
                        MessageBox.Show("读取角色失败，数据为空。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }

            }
            catch (Exception ex)
            {
                // Any exception here, such as a missing UserInfo, is only logged, and the page is
                // still constructed.
                CommonFun.Log("登录页面初始化Ukey信息失败", ex.ToString());//记录日志
            }
        }
        #region 查询应征明细
        /// <summary>
        /// Runs the search for the number in txtNSRSBH: the first lambda below makes the HTTP call
        /// and reports progress through the BackgroundWorker it is given, and the second reads
        /// upload.Result and upload.ResponseStr to fill the grid, the agreement buttons and the
        /// page text.
        /// </summary>
        private void GetTable()
        {
            try
            {
                // Agreement buttons from an earlier search are removed first so they do not pile
                // up.
                spSFXYH.Children.Clear();
                btnMoney.Visibility = Visibility.Visible;
                if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    btnMoney.Visibility = Visibility.Hidden;
                    return;
                }
                // The request body is a ROOT node holding only the trimmed NSRSBH.
                var upload = UpLoadFactory.CreateSBF_JK_01Model();
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
                //获取应征明细
                MyProgress progress1 = new MyProgress("正在读取数据,请等待...",

                    obj =>
                    {
                        try
                        {
                            (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");
                            HttpCommon.SetReport(upload, xmlTreeNode);
                            using (HttpHelper httpHelper = new HttpHelper("用户登录接口", upload))
                            {
                                httpHelper.GetFromServer();
                            }
                            (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                        }
                        catch (Exception ex)
                        {
                            // A failed call is only logged here; the second lambda decides what to
                            // show from upload.Result and upload.Error.
                            CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常", ex.ToString());
                        }
                    },

                   obj =>
                   {
                       try
                       {
                           //将得到的信息放在表格中
                           if (upload.Result)
                           {
                               DataTable Search = new DataTable();
                               // ischecked is a string column placed first; it carries the tick
                               // state that paging, cbxItem_Click and btnMoney_Click all read or
                               // write.
                               Search.Columns.Add("ischecked", typeof(string));
                               XmlDocument xmlDoc = new XmlDocument();
                               xmlDoc.XmlResolver = null;
                               xmlDoc.LoadXml(upload.ResponseStr);
                               // The column set comes from the first JKXXMX only, skipping its
                               // YZPZMX children; if a later JKXXMX has a child with another name,
                               // the row assignment below throws and the catch at the end reports
                               // the failure.
                               foreach (XmlNode parentNode in xmlDoc.GetElementsByTagName("JKXXMX"))
                               {
                                   foreach (XmlNode columnNameNode in parentNode.ChildNodes)
                                   {
                                       if (columnNameNode.Name != "YZPZMX")
                                       {
                                           Search.Columns.Add(columnNameNode.Name);
                                       }
                                   }
                                   break;
                               }
                               // Columns for the detail fields are taken from the first YZPZMX. A
                               // name already added from JKXXMX would make Columns.Add throw,
                               // which the same catch handles.
                               foreach (XmlNode parentNode in xmlDoc.GetElementsByTagName("YZPZMX"))
                               {
                                   foreach (XmlNode childNode in parentNode.ChildNodes)
                                   {
                                       Search.Columns.Add(childNode.Name);
                                   }
                                   break;
                               }
                               // One row is made per YZPZMX, with the fields of its parent JKXXMX
                               // copied in. A JKXXMX holding two YZPZMX nodes gives two rows that
                               // share the parent's values, such as YZPZXH, and differ in detail
                               // fields like YZPZMXXH and QFJE.
                               foreach (XmlNode parentNode in xmlDoc.GetElementsByTagName("YZPZMX"))
                               {
                                   DataRow dr = Search.NewRow();
                                   foreach (XmlNode ParentNode2 in parentNode.ParentNode.ChildNodes)
                                   {
                                       if (ParentNode2.Name != "YZPZMX")
                                       {
                                           dr[ParentNode2.Name] = ParentNode2.InnerText;
                                       }
                                   }
                                   foreach (XmlNode childNode in parentNode.ChildNodes)
                                   {
                                       dr[childNode.Name] = childNode.InnerText;
                                   }
                                   // Every fresh row starts unticked as the string "false".
                                   dr["ischecked"] = "false";
                                   Search.Rows.Add(dr);
                               }
                               // Both fields point at one table, so the date rewrite below changes
                               // all_dtUserList too, and btnMoney_Click later parses the dates
                               // back from the rewritten form.
                               _dtUserList = Search;
                               all_dtUserList = Search;
                               //保存用户协议号
                               foreach (XmlNode parentNode in xmlDoc.GetElementsByTagName("SFXYXX"))
                               {
                                   // Each SFXYXX node becomes one radio button, read from its
                                   // SFXYH, JKZHMC and JKZH children; a missing child leaves that
                                   // value empty.
                                   string TempSFXYH = "";
                                   string TempDKZHMC = "";
                                   string TempJKZH = "";
                                   foreach (XmlNode childNode in parentNode.ChildNodes)
                                   {
                                       if (childNode.Name == "SFXYH")
                                       {
                                           TempSFXYH = childNode.InnerText;
                                           SFXYH = childNode.InnerText;
                                       }
                                       if (childNode.Name == "JKZHMC")
                                       {
                                           TempDKZHMC = childNode.InnerText;
                                           JKZHMC = childNode.InnerText;
                                       }
                                       if (childNode.Name == "JKZH")
                                       {
                                           TempJKZH = childNode.InnerText;
                                           JKZH = childNode.InnerText;
                                       }
                                   }
                                   // All buttons share one group, so picking one clears the others
                                   // and rb_Click sees only the chosen one checked.
                                   RadioButton rb = new RadioButton();
                                   rb.Click += new RoutedEventHandler(rb_Click);
                                   rb.GroupName = "rbSFXYH";
                                   rb.Content = TempDKZHMC + " " + TempSFXYH;
                                   // The account of each agreement goes with its button, so the
                                   // payment uses the account of the agreement chosen.
                                   rb.Tag = new string[] { TempJKZH, TempDKZHMC };
                                   spSFXYH.Children.Add(rb);
                               }
                               // With exactly one agreement it is selected in code and _sfxyh is
                               // taken from it; several agreements leave the choice to the user
                               // through rb_Click.
                               if (spSFXYH.Children.Count == 1)
                               {
                                   RadioButton rb0 = spSFXYH.Children[0] as RadioButton;
                                   rb0.IsChecked = true;
                                   // The content is "JKZHMC SFXYH" joined by one space, so element
                                   // 1 is the agreement number only when the account name itself
                                   // has no space.
                                   string[] rbstr = rb0.Content.ToString().Split(' ');
                                   _sfxyh = rbstr[1];
                                   if (string.IsNullOrEmpty(_sfxyh))
                                   {
                                       spSFXYH.Visibility = Visibility.Hidden;
                                   }
                                   else
                                   {
                                       spSFXYH.Visibility = Visibility.Visible;
                                   }
                               }
                               // Dates arrive as yyyyMMdd and are shown in the Chinese long form,
                               // for example 20240101 becomes 2024年01月01日; an empty or differently
                               // shaped value makes ParseExact throw into the catch below.
                               foreach (DataRow dr in _dtUserList.Rows)
                               {
                                   //税款所属期起止，转换
                                   System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo("zh-CN", true);
                                   dr["SKSSQQ"] = DateTime.ParseExact(dr["SKSSQQ"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                                   dr["SKSSQZ"] = DateTime.ParseExact(dr["SKSSQZ"].ToString(), "yyyyMMdd", culture).ToString("yyyy年MM月dd日");
                               }
                               int TotalPage = 0;
                               totalCount = _dtUserList.Rows.Count;
                               if (totalCount % pageSize == 0)
                               {
                                   TotalPage = totalCount / pageSize;
                               }
                               else
                               {
                                   TotalPage = totalCount / pageSize + 1;
                               }
                               // pageIndex is 1 after btnSearch_Click, so this shows the first
                               // page; when all rows fit on one page GetPagedTable returns the
                               // table itself.
                               DataTable dtpage = GetPagedTable(_dtUserList, pageIndex, pageSize);
                               //显示
                               dgUserList.ItemsSource = dtpage.DefaultView;
                               _dtUserList = dtpage;
                               txtPages.Text = pageIndex.ToString();
                               txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + TotalPage.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                               // An empty result hides the pay button and page bar and binds an
                               // empty view so no rows from an earlier search remain.
                               if (_dtUserList.Rows.Count > 0)
                               {
                                   txtPage3.Visibility = Visibility.Visible;
                                   btnMoney.Visibility = Visibility.Visible;
                                   dgUserList.Visibility = Visibility.Visible;
                                   lblDetailNoOne.Visibility = Visibility.Hidden;
                                   lblNoOne.Visibility = Visibility.Hidden;
                               }
                               else
                               {
                                   txtPage3.Visibility = Visibility.Hidden;
                                   btnMoney.Visibility = Visibility.Hidden;
                                   dgUserList.ItemsSource = new DataTable().DefaultView;
                                   lblNoOne.Visibility = Visibility.Visible;
                               }
                           }
                           else
                           {
                               // A failed request with no error text shows no message but still
                               // clears the grid and shows the no-data label.
                               if (upload.Error != null)
                               {
                                   MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                               }
                               txtPage3.Visibility = Visibility.Hidden;
                               dgUserList.ItemsSource = new DataTable().DefaultView;
                               lblNoOne.Visibility = Visibility.Visible;
                               btnMoney.Visibility = Visibility.Hidden;
                           }
                       }
                       catch (Exception ex)
                       {
                           // Parse errors, including the ParseExact and column failures noted
                           // above, end here with a log entry and a retry message.
                           CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                           MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                       }
                   }, true);
                progress1.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", ex.ToString());
            }
        }
        /// <summary>
        /// Takes the agreement number from the button text and the account number and name from its
        /// Tag, so the payment uses the account paired with the agreement picked.
        /// </summary>
        private void rb_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rb = sender as RadioButton;
            // The null-conditional test skips senders that are not radio buttons or not checked.
            if (rb?.IsChecked == true)
            {
                string[] rbstr = rb.Content.ToString().Split(' ');
                _sfxyh = rbstr[1];
                JKZH = ((string[])rb.Tag)[0];
                JKZHMC = ((string[])rb.Tag)[1];
            }
        }
        /// <summary>
        /// A taxpayer number left in CommonParam._nsrsbh by another part of the program fills the
        /// box and starts a search at once; clearing it first means it is used only once.
        /// </summary>
        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(CommonParam._nsrsbh))
            {
                txtNSRSBH.Text = CommonParam._nsrsbh;
                CommonParam._nsrsbh = "";
                btnSearch_Click(this.btnSearch, new RoutedEventArgs());
            }
        }
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // Each new search starts on page 1, which GetTable then uses for its first slice.
            pageIndex = 1;
            GetTable();
            // Clearing the agreement number here means btnMoney_Click refuses to pay until it is
            // set again, by rb_Click or by the single-agreement branch of GetTable's completion if
            // that runs after this line.
            _sfxyh = "";
        }
        /// <summary>
        /// Turns every element named jdname into a row, with one column per child name of the first
        /// such element. Children of later elements whose names are not columns are skipped, and
        /// any exception returns the table built so far, possibly empty.
        /// </summary>
        public DataTable GetDTFromXml(string xml, string jdname)
        {
            DataTable dt = new DataTable();
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(xml);
                foreach (XmlNode parentNode in xmlDoc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode columnNameNode in parentNode.ChildNodes)
                    {
                        if (!dt.Columns.Contains(columnNameNode.Name))
                        {
                            dt.Columns.Add(columnNameNode.Name);
                        }
                    }
                    break;
                }
                int j = 0;
                // Rows are made up front, one per matching element, and filled in document order
                // by the counter j.
                DataRow[] dts = new DataRow[xmlDoc.GetElementsByTagName(jdname).Count];
                for (int i = 0; i < dts.Length; i++)
                {
                    dts[i] = dt.NewRow();
                }
                foreach (XmlNode parentNode in xmlDoc.GetElementsByTagName(jdname))
                {
                    foreach (XmlNode columnNameNode in parentNode.ChildNodes)
                    {
                        if (dt.Columns.Contains(columnNameNode.Name))
                        {
                            dts[j][columnNameNode.Name] = columnNameNode.InnerText;
                            // A child whose text is "null" in any case, such as "NULL", is stored
                            // as an empty string.
                            if (columnNameNode.InnerText.ToLower() == "null")
                            {
                                dts[j][columnNameNode.Name] = "";
                            }
                        }
                    }
                    j++;
                }
                for (int i = 0; i < dts.Length; i++)
                {
                    dt.Rows.Add(dts[i]);
                }
            }
            catch (Exception ex)
            {
            }
            return dt;
        }

        /// <summary>
        /// Returns the rows of one page as a new table with the ischecked column set for each row.
        /// The input table comes back unchanged when pageIndex is 0 or when pageSize alone covers
        /// every row.
        /// </summary>
        public DataTable GetPagedTable(DataTable dt, int pageIndex, int pageSize)
        {
            if (pageIndex == 0)
                return dt;
            // Copy then Clear keeps the columns and drops the rows, giving an empty table of the
            // same shape to fill.
            DataTable newdt = dt.Copy();
            newdt.Clear();
            // For page 3 of 23 rows with pageSize 10, rowbegin is 20 and rowend is 30, which the
            // clamp below cuts to 23 so rows 20 to 22 are copied.
            int rowbegin = (pageIndex - 1) * pageSize;
            int rowend = pageIndex * pageSize;

            // 一页即可容纳全部数据时直接返回
            if (rowend - rowbegin >= dt.Rows.Count)
                return dt;

            // The last page may be short, so rowend is capped at the row count to keep the index
            // in range.
            if (rowend > dt.Rows.Count)
                rowend = dt.Rows.Count;

            if (!newdt.Columns.Contains("ischecked"))
            {
                newdt.Columns.Add("ischecked");
            }
            for (int i = rowbegin; i <= rowend - 1; i++)
            {
                DataRow newdr = newdt.NewRow();
                DataRow dr = dt.Rows[i];
                foreach (DataColumn column in dt.Columns)
                {
                    newdr[column.ColumnName] = dr[column.ColumnName];
                }
                // Each copied row starts unticked; the drvList loop can then set it to true.
                newdr["ischecked"] = false;
                foreach (DataRowView drv in drvList)
                {
                    if (drv["YZPZXH"] == dr["YZPZXH"])
                    {
                        newdr["ischecked"] = true;
                        break;
                    }
                }
                newdt.Rows.Add(newdr);
            }
            return newdt;
        }

        //缴款
        private void btnMoney_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                // Payment needs an agreement number; without one nothing is sent and the list
                // stays visible.
                if (_sfxyh == "")
                {
                    MessageBox.Show("没有三方协议号不能进行缴费", MessageBoxStyle.HTOrange);
                    return;
                }
                // The list is hidden before the request is built and shown again only if nothing
                // turns out to be ticked.
                gridAll.Visibility = Visibility.Hidden;
                lblNoOne.Visibility = Visibility.Hidden;
                var upload = UpLoadFactory.CreateSBF_JK_02Model();
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                SBF_JK_01_Response sBF_JK_01_Response = new SBF_JK_01_Response();
                SBF_JK_02_Reqeust sBF_JK_02_Reqeust = new SBF_JK_02_Reqeust();
                bool flag = false;
                List<YZMX> YZList = new List<YZMX>();
                List<List<YZMX>> liYZ = new List<List<YZMX>>();
                // Reads ticks from the full table so rows ticked on other pages are included; the
                // lower-case test accepts both the "false" string written at parse time and the
                // bool values written by cbxItem_Click.
                foreach (DataRow dr in all_dtUserList.Rows)
                {
                    if (dr["ischecked"] != null)
                    {
                        string str = dr["ischecked"].ToString();
                        if (str.ToLower() == "true")
                        {
                            // Taxpayer and account fields are filled once, from the first ticked
                            // row, so all ticked rows are paid in one request under a single
                            // header.
                            if (!flag)
                            {
                                flag = true;
                                sBF_JK_02_Reqeust.NSRSBH = dr["NSRSBH"].ToString();
                                sBF_JK_02_Reqeust.NSRMC = dr["NSRMC"].ToString();
                                sBF_JK_02_Reqeust.DJXH = dr["DJXH"].ToString();
                                sBF_JK_02_Reqeust.SFXYH = _sfxyh;
                                sBF_JK_02_Reqeust.JKZH = JKZH;
                                sBF_JK_02_Reqeust.JKZHMC = JKZHMC;

                            }
                            YZMX yZMX = new YZMX();
                            List<YZPZMX> YZPZList = new List<YZPZMX>();
                            // Collects every row with the same YZPZXH as the ticked row as one
                            // YZMX, whether or not those rows were ticked themselves. For example,
                            // rows A1 and A2 with YZPZXH A and row B1 give one YZMX A with two
                            // details when A is ticked.
                            foreach (DataRow dr0 in all_dtUserList.Rows)
                            {
                                YZPZMX yZPZMX = new YZPZMX();
                                if (dr["YZPZXH"].ToString() == dr0["YZPZXH"].ToString())
                                {
                                    yZMX.YZPZXH = dr0["YZPZXH"].ToString();
                                    yZPZMX.YZPZMXXH = dr0["YZPZMXXH"].ToString();
                                    yZPZMX.ZSUUID = dr0["ZSUUID"].ToString();
                                    yZPZMX.QFJE = dr0["QFJE"].ToString();
                                    // Dates were rewritten for display in GetTable, so they are
                                    // parsed back from the long form to yyyyMMdd for the request.
                                    yZPZMX.SKSSQQ = DateTime.ParseExact(dr0["SKSSQQ"].ToString(), "yyyy年MM月dd日", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyyMMdd");
                                    yZPZMX.SKSSQZ = DateTime.ParseExact(dr0["SKSSQZ"].ToString(), "yyyy年MM月dd日", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyyMMdd");
                                    yZPZMX.ZSXM_DM = dr0["ZSXM_DM"].ToString();
                                    YZPZList.Add(yZPZMX);
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            yZMX.YZPZMX = YZPZList.ToArray();
                            // Several ticked rows of one voucher would build the same YZMX; only
                            // the first is kept, so each YZPZXH appears once.
                            if (!YZList.Exists(y => y.YZPZXH == yZMX.YZPZXH))
                            {
                                YZList.Add(yZMX);
                            }
                        }
                    }
                }
                sBF_JK_02_Reqeust.YZMX = YZList.ToArray();
                // Whether anything is selected is decided by the ischecked values scanned above.
                if (!flag)
                {
                    MessageBox.Show("请至少选择一条缴款", MessageBoxStyle.HTOrange);
                    gridAll.Visibility = Visibility.Visible;
                    return;
                }
                // The request object is written to a file under the application base directory,
                // and that same path is then passed to SetXmlFile before the upload is prepared.
                CommonFun.CreateXMLFile(sBF_JK_02_Reqeust, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                CommonFun.SetXmlFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                HttpCommon.SetReport(upload);
                // Like GetTable, the first lambda sends the request and reports progress, while
                // the second reads the result from upload to fill dgDetail.
                MyProgress progress2 = new MyProgress("正在读取数据,请等待...",

                                   obj =>
                                   {
                                       try
                                       {
                                           (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");
                                           using (HttpHelper httpHelper = new HttpHelper("查询社保费用户", upload))
                                           {
                                               httpHelper.GetFromServer();
                                           }
                                           (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                                       }
                                       catch (Exception ex)
                                       {
                                           CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常", ex.ToString());
                                       }
                                   },

                                  obj =>
                                  {
                                      try
                                      {
                                          if (upload.Result)
                                          {
                                              XmlDocument xmlDoc = new XmlDocument();
                                              xmlDoc.XmlResolver = null;
                                              xmlDoc.LoadXml(upload.ResponseStr);
                                              DataTable dt = new DataTable();


                                              // Columns come from the first JKXXMX only: NSRSBH
                                              // and NSRMC, then its children, then the other
                                              // children of its parent.
                                              if (xmlDoc.GetElementsByTagName("JKJGMX").Count > 0)
                                              {
                                                  //添加列
                                                  dt.Columns.Add("NSRSBH");
                                                  dt.Columns.Add("NSRMC");
                                                  foreach (XmlNode node in xmlDoc.GetElementsByTagName("JKJGMX"))
                                                  {
                                                      foreach (XmlNode node0 in node.ChildNodes)
                                                      {
                                                          dt.Columns.Add(node0.Name);
                                                      }
                                                      //第二级（金额）父级的子节点（详细税款税种信细）
                                                      foreach (XmlNode node0 in node.ParentNode.ChildNodes)
                                                      {
                                                          if (node0.Name != "JKJGMX")
                                                          {
                                                              dt.Columns.Add(node0.Name);
                                                          }
                                                      }
                                                      break;
                                                  }
                                              }
                                              else
                                              {
                                                  // With no result nodes the method returns after the
                                                  // message, while the list stays hidden and the
                                                  // detail grid stays visible but empty.
                                                  MessageBox.Show("缺少节点", MessageBoxStyle.HTOrange);
                                                  return;
                                              }
                                              // Counts failed items, so the k-th result marked N
                                              // takes the k-th TSXX message in the document.
                                              int tsxxIndex = 0;
                                              foreach (XmlNode node in xmlDoc.GetElementsByTagName("JKJGMX"))
                                              {
                                                  DataRow dr = dt.NewRow();
                                                  // Taxpayer number and name are taken from the first
                                                  // such elements anywhere in the response and
                                                  // repeated on every row.
                                                  dr["NSRSBH"] = xmlDoc.GetElementsByTagName("NSRSBH")[0].InnerText;
                                                  dr["NSRMC"] = xmlDoc.GetElementsByTagName("NSRMC")[0].InnerText;
                                                  foreach (XmlNode node0 in node.ChildNodes)
                                                  {
                                                      if (node0.Name == "JKJG")
                                                      {
                                                          // JKJG N shows the server's message for that item;
                                                          // any other value shows the fixed success text.
                                                          if (node0.InnerText == "N")
                                                          {
                                                              dr[node0.Name] = xmlDoc.GetElementsByTagName("TSXX")[tsxxIndex++].InnerText;
                                                          }
                                                          else
                                                          {
                                                              dr[node0.Name] = "交款成功";
                                                          }
                                                      }
                                                      else
                                                      {
                                                          dr[node0.Name] = node0.InnerText;
                                                      }
                                                      // Non-empty dates in the results are shown in the
                                                      // same long form as the list; empty ones stay empty.
                                                      if (node0.Name == "SKSSQQ")
                                                      {
                                                          if (!string.IsNullOrEmpty(node0.InnerText))
                                                          {
                                                              dr[node0.Name] = DateTime.ParseExact(node0.InnerText, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy年MM月dd日");
                                                          }
                                                      }
                                                      if (node0.Name == "SKSSQZ")
                                                      {
                                                          if (!string.IsNullOrEmpty(node0.InnerText))
                                                          {
                                                              dr[node0.Name] = DateTime.ParseExact(node0.InnerText, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture).ToString("yyyy年MM月dd日");
                                                          }
                                                      }
                                                  }
                                                  //第二级（金额）父级的子节点（详细税款税种信细）
                                                  foreach (XmlNode node0 in node.ParentNode.ChildNodes)
                                                  {
                                                      // Fields shared by all items of a parent node are
                                                      // copied onto each of its rows.
                                                      if (node0.Name != "JKJGMX")
                                                      {
                                                          dr[node0.Name] = node0.InnerText;
                                                      }
                                                  }
                                                  dt.Rows.Add(dr);
                                              }
                                              dgDetail.ItemsSource = dt.DefaultView;

                                          }
                                          else
                                          {
                                              // On failure the error is shown and logged, and
                                              // dgDetail keeps whatever it was bound to before.
                                              MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                                              CommonFun.Log("缴款失败", upload.Error);
                                          }
                                      }
                                      catch (Exception ex)
                                      {
                                          MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                                          CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                                      }
                                  }, true);

                progress2.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("PrintRecordPage页面搜索发生异常", ex.ToString());
            }

            // Runs once the request has been started or its setup has failed, but not after the
            // two early returns above, which leave the list visible instead.
            gridDetail.Visibility = Visibility.Visible;
        }

        #endregion

        #region 按钮事件

        /// <summary>
        /// 首页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            // Like the other paging handlers, this expects a search to have filled all_dtUserList,
            // and it recomputes the page count from totalCount.
            pageIndex = 1;
            int TotalPage = 0;
            if (totalCount % pageSize == 0)
            {
                TotalPage = totalCount / pageSize;
            }
            else
            {
                TotalPage = totalCount / pageSize + 1;
            }
            DataTable dtpage = GetPagedTable(all_dtUserList, pageIndex, pageSize);
            _dtUserList = dtpage;
            dgUserList.ItemsSource = dtpage.DefaultView;
            txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + TotalPage.ToString() + "页 ,总共" + totalCount.ToString() + "条";
            txtPages.Text = pageIndex.ToString();
        }

        /// <summary>
        /// 上一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext1_Click(object sender, RoutedEventArgs e)
        {
            // Steps back one page; from page 1 it stays on page 1, shows a message and leaves the
            // grid unchanged.
            pageIndex--;
            int TotalPage = 0;
            if (totalCount % pageSize == 0)
            {
                TotalPage = totalCount / pageSize;
            }
            else
            {
                TotalPage = totalCount / pageSize + 1;
            }
            if (pageIndex < 1)
            {
                pageIndex = 1;
                MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
            }
            else
            {
                DataTable dtpage = GetPagedTable(all_dtUserList, pageIndex, pageSize);
                _dtUserList = dtpage;
                dgUserList.ItemsSource = dtpage.DefaultView;
                txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + TotalPage.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                txtPages.Text = pageIndex.ToString();
            }
        }
        /// <summary>
        /// 下一页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext2_Click(object sender, RoutedEventArgs e)
        {
            // Steps forward one page; past the last page it moves back to the last page with a
            // message and leaves the grid unchanged.
            pageIndex++;
            int TotalPage = 0;
            if (totalCount % pageSize == 0)
            {
                TotalPage = totalCount / pageSize;
            }
            else
            {
                TotalPage = totalCount / pageSize + 1;
            }
            // With no rows the page count is 0, so pageIndex is set to 0.
            if (pageIndex > TotalPage)
            {
                pageIndex = TotalPage;
                MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
            }
            else
            {
                DataTable dtpage = GetPagedTable(all_dtUserList, pageIndex, pageSize);
                _dtUserList = dtpage;
                dgUserList.ItemsSource = dtpage.DefaultView;
                txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + TotalPage.ToString() + "页 ,总共" + totalCount.ToString() + "条";
                txtPages.Text = pageIndex.ToString();
            }
        }

        /// <summary>
        /// 末页
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void btnLast_Click(object sender, RoutedEventArgs e)
        {
            int TotalPage = 0;
            if (totalCount % pageSize == 0)
            {
                TotalPage = totalCount / pageSize;
            }
            else
            {
                TotalPage = totalCount / pageSize + 1;
            }
            // With no rows pageIndex becomes 0, and GetPagedTable then returns the whole empty
            // table.
            pageIndex = TotalPage;
            DataTable dtpage = GetPagedTable(all_dtUserList, pageIndex, pageSize);
            _dtUserList = dtpage;
            //显示
            dgUserList.ItemsSource = dtpage.DefaultView;
            txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + TotalPage.ToString() + "页 ,总共" + totalCount.ToString() + "条";
            txtPages.Text = pageIndex.ToString();
        }

        /// <summary>
        /// 确定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            int TotalPage = 0;
            if (totalCount % pageSize == 0)
            {
                TotalPage = totalCount / pageSize;
            }
            else
            {
                TotalPage = totalCount / pageSize + 1;
            }
            int index = 0;
            // Non-numeric input shows a message and changes nothing.
            if (!int.TryParse(txtPages.Text, out index))
            {
                MessageBox.Show("请正确输入页码", MessageBoxStyle.HTOrange);
                return;
            }
            else
            {
                pageIndex = int.Parse(txtPages.Text);
            }
            // Accepted pages run from 1 to the page count; with 23 rows, 1 to 3.
            if (index < 1)
            {
                MessageBox.Show("输入页码不能小于1，请重新输入。", MessageBoxStyle.HTOrange);
                return;
            }
            else if (index > TotalPage)
            {
                MessageBox.Show("输入超过最大页数，请重新输入。", MessageBoxStyle.HTOrange);
                return;
            }
            DataTable dtpage = GetPagedTable(all_dtUserList, pageIndex, pageSize);
            _dtUserList = dtpage;
            //显示
            dgUserList.ItemsSource = dtpage.DefaultView;
            txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + TotalPage.ToString() + "页 ,总共" + totalCount.ToString() + "条";
            txtPages.Text = pageIndex.ToString();
        }
        /// <summary>
        /// 复选框事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbxItem_Click(object sender, RoutedEventArgs e)
        {
            // Ticking a row adds the current-page rows with the same voucher number to drvList.
            // Unticking removes only that voucher's rows, so the other selections stay.
            int check = 0;
            // A checked box means tick, anything else means untick.
            CheckBox cb = sender as CheckBox;
            if (cb.IsChecked == true)
            {
                check = 1;
            }
            else
            {
                check = 0;
            }
            string YZPZXH = string.Empty;
            // Tag carries the row view of the clicked grid row; without it YZPZXH stays empty.
            if (cb != null && cb.Tag != null)
            {
                DataRowView drv = cb.Tag as DataRowView;
                YZPZXH = drv["YZPZXH"].ToString();
            }
            //筛选出需要缴款的DATAROW 放到DATAROWVIEW里
            DataTable dt2 = _dtUserList.Copy();
            // Accepting first turns the copied rows from Added to Unchanged, so Delete only marks
            // them and the indexes in the loop stay stable until the second AcceptChanges removes
            // them.
            dt2.AcceptChanges();
            for (int i = 0; i < dt2.Rows.Count; i++)
            {
                if (!string.Equals(dt2.Rows[i]["YZPZXH"].ToString(), YZPZXH))
                {
                    dt2.Rows[i].Delete();
                }
            }
            dt2.AcceptChanges();
            DataView dv = new DataView(dt2);
            foreach (DataRowView drv in dv)
            {
                if (check == 1)
                {
                    drvList.Add(drv);
                }
                else
                {
                    // Unticking removes every entry with this voucher number at once, so the later
                    // passes of the loop find nothing more to remove.
                    drvList.RemoveAll(d => d["YZPZXH"].ToString() == YZPZXH);
                }
            }
            // The flag is written to both tables; when they are the same object, the second loop
            // only repeats the first.
            if (check == 1 && drvList.Count > 0)
            {
                string YZPZXH1 = YZPZXH;
                if (!string.IsNullOrEmpty(YZPZXH1))
                {
                    if (!dt2.Columns.Contains("ischecked"))
                    {
                        dt2.Columns.Add("ischecked");
                    }
                    foreach (DataRow dr2 in _dtUserList.Rows)
                    {
                        if (YZPZXH1 == dr2["YZPZXH"].ToString())
                        {
                            dr2["ischecked"] = true;
                        }
                    }
                    foreach (DataRow dr2 in all_dtUserList.Rows)
                    {
                        if (YZPZXH1 == dr2["YZPZXH"].ToString())
                        {
                            dr2["ischecked"] = true;
                        }
                    }
                }
            }

            else
            {
                // Unticking clears the flag on every row of the voucher in both tables.
                foreach (DataRow dr2 in _dtUserList.Rows)
                {
                    if (YZPZXH == dr2["YZPZXH"].ToString())
                    {
                        dr2["ischecked"] = false;

                    }
                }
                foreach (DataRow dr2 in all_dtUserList.Rows)
                {
                    if (YZPZXH == dr2["YZPZXH"].ToString())
                    {
                        dr2["ischecked"] = false;

                    }
                }

            }
        }
        #endregion

        /// <summary>
        /// 返回按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Leaves the result grid and returns to the list, keeping the list's ticks and page.
            dgDetail.ItemsSource = null;
            gridAll.Visibility = Visibility.Visible;
            gridDetail.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Allows linking only when all ticked entries share one YZPZXH; it then flags just the
        /// first row of that voucher on the current page.
        /// </summary>
        private void btnLink_Click(object sender, RoutedEventArgs e)
        {
            if (drvList.Count > 0)
            {
                String first = "";
                foreach (DataRowView drv in drvList)
                {
                    String YZPZXH = drv["YZPZXH"].ToString();
                    // A second voucher number anywhere in drvList stops the handler with a message
                    // and changes nothing.
                    if (!String.IsNullOrEmpty(first) && first != YZPZXH)
                    {
                        MessageBox.Show("请选择同一应征凭证序号关联", MessageBoxStyle.HTOrange);
                        return;
                    }
                    else
                    {
                        first = YZPZXH;
                    }
                }
                if (!String.IsNullOrEmpty(first))
                {
                    if (!_dtUserList.Columns.Contains("ischecked"))
                    {
                        _dtUserList.Columns.Add("ischecked");
                    }
                    foreach (DataRow dr2 in _dtUserList.Rows)
                    {
                        if (first == dr2["YZPZXH"].ToString())
                        {
                            dr2["ischecked"] = true;
                            // Only the first matching row on the current page gets the flag.
                            break;
                        }
                    }
                }
            }
        }
    }
}
