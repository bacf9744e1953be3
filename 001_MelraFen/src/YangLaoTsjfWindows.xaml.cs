/*
 * Urban-rural resident pension special payment: query a person's registration and payable periods,
 * then save a voucher and print it. The query is built from a taxpayer ID, or from an ID type and
 * number, plus a month range, and runs through MyProgress. On success the reply, its periods from
 * YangLaoTsjfHelper.GetPeriods, and a person summary are stored in response1, myList1 and csxx1
 * and shown. btnSelectMonth_Click, visible only after such a success, builds the save request from
 * those stored fields, writes it to a file and sends it. It then opens PrintPersonTSJFWindow with
 * the voucher number and print time from the reply. isCheck remembers the chosen query mode across
 * reloads of the page.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.TSJFModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace MelraFen
{
    /// <summary>
    /// 城乡居民养老特殊缴费（YiLiaoTsjfWIindows的养老版）
    /// </summary>
    public partial class YangLaoTsjfWindows : HTBasePage
    {
        /// <summary>
        /// Holds the last reply that passed GetPeriods; btnSelectMonth_Click builds its request
        /// from it together with myList1.
        /// </summary>
        private QUERY_TSJFYLAODJXX_Response response1 = null;
        /// <summary>
        /// Holds the periods with their original yyyy-MM strings, used for saving and printing; the
        /// grid shows a reformatted copy.
        /// </summary>
        private List<PZXXLIST> myList1 = new List<PZXXLIST>();
        private YiLiaoTsjfWIindows.MyYangLaoDjXx csxx1 = new YiLiaoTsjfWIindows.MyYangLaoDjXx();
        /// <summary>
        /// True means query by ID number; the constructor shows the ID-number box to match this
        /// default.
        /// </summary>
        private bool isCheck = true;

        public YangLaoTsjfWindows()
        {
            InitializeComponent();
            this.txtNSRSBH.Visibility = Visibility.Collapsed;
            this.txtSFZHM.Visibility = Visibility.Visible;
            this.txtSFZJLX.cbxJG.ItemsSource = CommonParam.GetSFZJLXList();
            this.txtSFZJLX.cbxJG.DisplayMemberPath = "Name";
            this.txtSFZJLX.cbxJG.SelectedValuePath = "Code";
            // The handler is hooked in code so the card-reader button follows every change of ID
            // type, including the reset to -1 in taxpayer-ID mode.
            this.txtSFZJLX.cbxJG.SelectionChanged += cbxJG_SelectionChanged;
        }

        void cbxJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 证件类型201才可读卡
            this.btnIDCard.Visibility = (this.txtSFZJLX.cbxJG.SelectedValue != null && this.txtSFZJLX.cbxJG.SelectedValue.ToString() == "201") ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 养老特殊缴费：查询
        /// </summary>
        private void btnSearchLHJY_Click(object sender, RoutedEventArgs e)
        {
            // The header fields and the save button are cleared before validation, so a rejected
            // or failed query never leaves an earlier person's data ready to save.
            tableNsrsbh.Text = "";
            tableXM.Text = "";
            tableSfzjlx.Text = "";
            tableSfzjhm.Text = "";
            this.btnSelectMonth.Visibility = Visibility.Collapsed;
            var query = new QueryModel();
            if ((bool)this.rbNSRSBH.IsChecked)
            {
                if (string.IsNullOrEmpty(this.txtNSRSBH.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }
                query.Nsrsbh = this.txtNSRSBH.Text.Trim();
                query.Sfzjhm = "";
                query.Sfzjlx_dm = "";
                // Taxpayer-ID mode clears the ID inputs, and ID mode clears the taxpayer ID below,
                // so the request carries only one identity.
                this.txtSFZJLX.cbxJG.SelectedIndex = -1;
                this.txtSFZHM.Text = "";
            }
            else if ((bool)this.rbSFZJHM.IsChecked)
            {
                if (this.txtSFZJLX.cbxJG.SelectedValue == null)
                {
                    MessageBox.Show("请先选择身份证件类型", MessageBoxStyle.HTOrange);
                    return;
                }
                if (string.IsNullOrEmpty(this.txtSFZHM.Text.Trim()))
                {
                    MessageBox.Show("请先输入身份证件号码", MessageBoxStyle.HTOrange);
                    return;
                }
                query.Nsrsbh = "";
                // The selected value is the Code of an ID-type entry, because the constructor set
                // SelectedValuePath to "Code".
                query.Sfzjlx_dm = this.txtSFZJLX.cbxJG.SelectedValue.ToString();
                query.Sfzjhm = this.txtSFZHM.Text.Trim();
                this.txtNSRSBH.Text = "";
            }
            else
            {
                MessageBox.Show("请先选择查询类型", MessageBoxStyle.HTOrange);
                return;
            }
            if (this.dpStart.SelectedDate == null)
            {
                MessageBox.Show("必须选择费款所属期起日", MessageBoxStyle.HTOrange);
                return;
            }
            if (this.dpEnd.SelectedDate == null)
            {
                MessageBox.Show("必须选择费款所属期止日", MessageBoxStyle.HTOrange);
                return;
            }
            // Full dates are compared but only year and month are sent. A start later in the same
            // month than the end is still rejected, although both would send the same yyyy-MM.
            if (this.dpStart.SelectedDate.Value > this.dpEnd.SelectedDate.Value)
            {
                MessageBox.Show("请正确选择税费所属期范围", MessageBoxStyle.HTOrange);
                return;
            }

            UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_TSJF_CXJMYL_DJXX();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJLX_DM", query.Sfzjlx_dm));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", query.Sfzjhm));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("FKSQ_QR", this.dpStart.SelectedDate.Value.ToString("yyyy-MM")));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("FKSQ_ZR", this.dpEnd.SelectedDate.Value.ToString("yyyy-MM")));
            // Follows the same two-stage pattern as HTQueryHelper.Send, written out here. The
            // first delegate performs the request and only logs failures; the second judges
            // success from upload.Result.
            MyProgress pro = new MyProgress("正在读取数据,请等待...",
                (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");
                        HttpCommon.SetReport(upload, xmlTreeNode);
                        using (HttpHelper http = new HttpHelper("查询城乡居民养老特殊缴费登记信息", upload))
                        {
                            http.GetFromServer();
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("养老特殊缴费页面搜索数据请求发生异常", ex.ToString());
                    }
                },
                (obj) =>
                {
                    try
                    {
                        // A failed request or an unparsable reply stops here with upload.Error or
                        // a no-valid-information notice. The previously stored state stays, but
                        // the save button is already hidden.
                        QUERY_TSJFYLAODJXX_Response result = upload.Result ? CommonFun.GetModelFromXML<QUERY_TSJFYLAODJXX_Response>(upload.ResponseStr) : null;
                        if (result == null)
                        {
                            MessageBox.Show(string.IsNullOrEmpty(upload.Error) ? "无有效信息" : upload.Error, MessageBoxStyle.HTOrange);
                            return;
                        }
                        string message;
                        // GetPeriods returns null together with a message for the user when it
                        // rejects the reply; nothing is stored in that case.
                        List<PZXXLIST> list = YangLaoTsjfHelper.GetPeriods(result, out message);
                        if (list == null)
                        {
                            MessageBox.Show(message, MessageBoxStyle.HTOrange);
                            return;
                        }
                        // State is stored only after both checks pass, so response1, myList1 and
                        // csxx1 always describe the same reply.
                        this.response1 = result;
                        this.myList1 = list;
                        // SBJKYH is kept in csxx1 because the print window takes it separately
                        // from the request.
                        csxx1 = new YiLiaoTsjfWIindows.MyYangLaoDjXx { XM = result.DJ_ZRR.XM, NSRSBH = result.DJ_ZRR.NSRSBH, DJXH = result.DJ_ZRR.DJXH, SFZJLX_DM = result.DJ_ZRR.SFZJLX_DM, SFZJHM = result.DJ_ZRR.SFZJHM, SBJKYH = result.SBJKYH };

                        // 期次列表，月份显示为"yyyy年MM月"，保存仍用原值
                        IFormatProvider ifp = new CultureInfo("zh-CN", true);
                        DataTable dataTable = new DataTable();
                        // One text column is made per public property of PZXXLIST and filled by
                        // reflection, so a new property appears in the grid without a change here.
                        foreach (var p in typeof(PZXXLIST).GetProperties())
                        {
                            dataTable.Columns.Add(p.Name);
                        }
                        foreach (PZXXLIST item in list)
                        {
                            DataRow row = dataTable.NewRow();
                            foreach (var p in typeof(PZXXLIST).GetProperties())
                            {
                                row[p.Name] = p.GetValue(item, null);
                            }
                            // A yyyy-MM value becomes yyyy年MM月; any other form makes ParseExact
                            // throw, which ends in the generic failure message below.
                            row["fkssqq"] = DateTime.ParseExact(item.fkssqq, "yyyy-MM", ifp).ToString("yyyy年MM月");
                            row["fkssqz"] = DateTime.ParseExact(item.fkssqz, "yyyy-MM", ifp).ToString("yyyy年MM月");
                            dataTable.Rows.Add(row);
                        }
                        this.dgUserList.ItemsSource = dataTable.DefaultView;
                        tableNsrsbh.Text = csxx1.NSRSBH;
                        tableXM.Text = csxx1.XM;
                        // Shows the ID type's name from the code list, falling back to the raw
                        // code when the code is not listed.
                        var ct = CommonParam.GetSFZJLXList().Find(a => a.Code == csxx1.SFZJLX_DM);
                        tableSfzjlx.Text = ct == null ? csxx1.SFZJLX_DM : ct.Name;
                        tableSfzjhm.Text = csxx1.SFZJHM;
                        this.btnSelectMonth.Visibility = Visibility.Visible;
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("养老特殊缴费页面数据赋值发生异常", ex.ToString());
                        MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                    }
                },
                true);
            pro.Start();
        }

        /// <summary>
        /// 保存并打印
        /// </summary>
        private void btnSelectMonth_Click(object sender, RoutedEventArgs e)
        {
            // The zh-CN provider is used only to parse DYSJ from the save reply.
            IFormatProvider ifp = new CultureInfo("zh-CN", true);
            UpLoadFiles upload = UpLoadFactory.CreateSBF_TSJF_CXJMYL_YJFKPZBC();
            // The request uses the stored reply and periods from the last successful query; the
            // button stays hidden until such a query exists.
            TSJF_SB_SAVE_Request request = YangLaoTsjfHelper.CreateRequest(this.response1, this.myList1);
            // The request file lives under the application base directory; the folder is created
            // on first use so CreateXMLFile can write into it.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
            }
            CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            CommonFun.SetXmlFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            MyProgress pro = new MyProgress("正在读取数据,请等待...",
                 (obj) =>
                 {
                     try
                     {
                         (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");
                         // This overload takes no XmlTreeNode; the request file was written above
                         // before the worker starts.
                         HttpCommon.SetReport(upload);
                         using (HttpHelper http = new HttpHelper("保存城乡居民养老特殊缴费凭证信息", upload))
                         {
                             http.GetFromServer();
                         }
                         (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                     }
                     catch (Exception ex)
                     {
                         CommonFun.Log("养老特殊缴费页面保存请求发生异常", ex.ToString());
                     }
                 },
                 (obj) =>
                 {
                     try
                     {
                         // upload.Error is appended to the message and may be empty.
                         if (!upload.Result)
                         {
                             MessageBox.Show("打印处理失败 " + upload.Error, MessageBoxStyle.HTOrange);
                             return;
                         }
                         XmlDocument htXmlDoc = new XmlDocument();
                         htXmlDoc.LoadXml(upload.ResponseStr);
                         // Success requires the RESULT element to read TRUE in any letter case; a
                         // missing RESULT element throws and ends in the catch below.
                         if (htXmlDoc.GetElementsByTagName("RESULT")[0].InnerText.ToUpper() != "TRUE")
                         {
                             MessageBox.Show("打印失败", MessageBoxStyle.HTOrange);
                             return;
                         }
                         // DYSJ must be in yyyyMMddHHmmss form. It becomes the print time passed
                         // to the print window together with PZXH, the stored request, myList1 and
                         // csxx1.SBJKYH.
                         DateTime dateTime = DateTime.ParseExact(htXmlDoc.GetElementsByTagName("DYSJ")[0].InnerText, "yyyyMMddHHmmss", ifp);
                         string PZXH = htXmlDoc.GetElementsByTagName("PZXH")[0].InnerText;
                         PrintPersonTSJFWindow showDialog = new PrintPersonTSJFWindow(request, myList1, dateTime, PZXH, this.csxx1.SBJKYH);
                         showDialog.Owner = MainWindow;
                         showDialog.ShowDialog();
                     }
                     catch (Exception ex)
                     {
                         CommonFun.Log("养老特殊缴费打印异常", ex.ToString());
                         // Any failure after a successful request, including one in the print
                         // window, lands here with this notice.
                         MessageBox.Show("打印未完成时，请勿对软件进行操作。如未成功打印，请重试", MessageBoxStyle.HTOrange);
                     }
                 },
                 true);
            pro.Start();
        }

        private void rbNSRSBH_Click(object sender, RoutedEventArgs e)
        {
            // Each radio click records the mode so HTBasePage_Loaded can restore it.
            isCheck = false;
            if ((bool)this.rbNSRSBH.IsChecked)
            {
                this.txtNSRSBH.Visibility = Visibility.Visible;
                this.txtSFZHM.Visibility = Visibility.Collapsed;
                this.btnIDCard.Visibility = Visibility.Collapsed;
            }
        }

        private void rbSFZJHM_Click(object sender, RoutedEventArgs e)
        {
            isCheck = true;
            if ((bool)this.rbSFZJHM.IsChecked)
            {
                this.txtNSRSBH.Visibility = Visibility.Collapsed;
                this.txtSFZHM.Visibility = Visibility.Visible;
                // Re-evaluates the card-reader button for the ID type still selected, because no
                // selection change fires here.
                cbxJG_SelectionChanged(null, null);
            }
        }

        private void txtSFZHM_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void btnIDCard_Click(object sender, RoutedEventArgs e)
        {
            ReadIDCard(txtSFZHM, "养老特殊缴费页面读取IDCard");
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Setting IsChecked in code does not raise Click, so the box visibility set by the
            // last Click handler stays as it was.
            this.rbSFZJHM.IsChecked = isCheck;
            this.rbNSRSBH.IsChecked = !isCheck;
        }

        private void dpStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Records on the static DatePickerCalendar.IsStarTime which picker changed last; the
            // flag is shared by every user of that class.
            DatePickerCalendar.IsStarTime = true;
        }

        private void dpEnd_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            DatePickerCalendar.IsStarTime = false;
        }
    }
}
