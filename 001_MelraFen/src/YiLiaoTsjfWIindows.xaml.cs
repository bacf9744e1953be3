/*
 * Looks up a person's medical special-payment registration records and then submits them as a save
 * request whose reply drives a print dialog. A search keys the person either by taxpayer
 * identification number or by ID document type plus number, with a start and end month, and runs
 * the HTTP call through MyProgress: the first lambda sends the request and the second parses the
 * reply and updates the page. A successful search fills response1, myList1 and csxx1. The save
 * handler later reads those three fields, so it depends on a search having completed first. Each
 * search hides the save button, and only a search whose response is fully processed shows it
 * again. Radio buttons switch between the two key modes, and a card-reader button can fill the ID
 * number field.
 */
using MelraFen.Common;
using MelraFen.GetYearKJ;
using MelraFen.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;

namespace MelraFen
{
    /// <summary>
    /// 医疗特殊缴费
    /// </summary>
    public partial class YiLiaoTsjfWIindows : HTBasePage
    {
        /// <summary>
        /// Holds the last parsed query response. It is assigned as soon as a reply with a true
        /// Result is deserialized, before the null and code checks, so a rejected reply replaces it
        /// too. The save handler takes the request header fields from its DJ_ZRR.
        /// </summary>
        private Model.YLTSJFModel.QUERY_TSJFYILIAODJXX_Response response1 = new Model.YLTSJFModel.QUERY_TSJFYILIAODJXX_Response();

        public YiLiaoTsjfWIindows()
        {
            // The page opens in ID-number mode: the taxpayer box is hidden and the ID number box
            // is shown. This matches the default isCheck of true, which HTBasePage_Loaded uses to
            // tick the radio buttons.
            InitializeComponent();
            this.txtNSRSBH.Visibility = Visibility.Collapsed;
            this.txtSFZHM.Visibility = Visibility.Visible;
            // The combo items come from CommonParam.GetSFZJLXList. Each item shows its Name, and
            // its Code becomes SelectedValue, which is what the query sends as SFZJLX_DM.
            this.txtSFZJLX.cbxJG.ItemsSource = CommonParam.GetSFZJLXList();
            this.txtSFZJLX.cbxJG.DisplayMemberPath = "Name";
            this.txtSFZJLX.cbxJG.SelectedValuePath = "Code";
            // The handler is hooked up in code so the card-reader button follows every change of
            // document type, including the reset to index -1 in a taxpayer-number search.
            this.txtSFZJLX.cbxJG.SelectionChanged += cbxJG_SelectionChanged;
        }

        void cbxJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The card-reader button is visible only while the selected code is the string "201".
            // A cleared selection (SelectedValue null) hides it, as does any other code.
            if (this.txtSFZJLX.cbxJG.SelectedValue != null && this.txtSFZJLX.cbxJG.SelectedValue.ToString() == "201")
            {
                this.btnIDCard.Visibility = Visibility.Visible;
            }
            else
            {
                this.btnIDCard.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 医疗/生育特殊缴费单位：查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearchLHJY_Click(object sender, RoutedEventArgs e)
        {
            // Clears the person summary and hides the save button before any validation. A search
            // that fails validation or is rejected therefore leaves no old person on screen with a
            // usable save button.
            tableNsrsbh.Text = "";
            tableXM.Text = "";
            this.btnSelectMonth.Visibility = Visibility.Collapsed;
            tableSfzjlx.Text = "";
            tableSfzjhm.Text = "";
            // The zh-CN provider is captured by the completion lambda and used to parse the
            // yyyy-MM month strings in the reply.
            IFormatProvider ifp = new CultureInfo("zh-CN", true);
            var query = new QueryModel();

            // IsChecked is a nullable bool, so the cast needs a non-null value. Only one mode
            // fills its key; the other key fields are sent as empty strings, so the request always
            // carries all three elements.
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

                // Clears the ID-mode inputs so the form agrees with the key actually sent. Setting
                // SelectedIndex to -1 also fires cbxJG_SelectionChanged, which hides the
                // card-reader button.
                this.txtSFZJLX.cbxJG.SelectedIndex = -1;
                this.txtSFZHM.Text = "";
            }
            else if ((bool)this.rbSFZJHM.IsChecked)
            {

                // In ID mode both a document type and a trimmed non-empty number are required.
                // Whitespace-only input counts as empty because of Trim.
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
                query.Sfzjlx_dm = this.txtSFZJLX.cbxJG.SelectedValue.ToString();
                query.Sfzjhm = this.txtSFZHM.Text.Trim();

                this.txtNSRSBH.Text = "";
            }
            else
            {
                MessageBox.Show("请先选择查询类型", MessageBoxStyle.HTOrange);
                return;
            }


            // Both pickers are required, and a start later than the end is rejected. The
            // comparison uses full DateTime values while only yyyy-MM is sent. For example, a
            // start on the 10th and an end on the 1st of the same month are refused, even though
            // both would send the same month.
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

            if ((this.dpStart.SelectedDate != null) && (this.dpEnd.SelectedDate != null))
            {
                if (this.dpStart.SelectedDate.Value > this.dpEnd.SelectedDate.Value)
                {
                    MessageBox.Show("请正确选择税费所属期范围", MessageBoxStyle.HTOrange);
                    return;
                }
            }

            // The query body is a ROOT node with five children, built in this order. The two
            // period bounds keep only year and month, in yyyy-MM form.
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_TSJF_LHJYYB_DJXX();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJLX_DM", query.Sfzjlx_dm));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", query.Sfzjhm));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("FKSQ_QR", this.dpStart.SelectedDate.Value.ToString("yyyy-MM")));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("FKSQ_ZR", this.dpEnd.SelectedDate.Value.ToString("yyyy-MM")));
            // MyProgress gets a work lambda, whose argument is cast to BackgroundWorker for
            // progress reports, and a completion lambda that touches the page's controls. The
            // trailing true is passed through as given.
            MyProgress pro = new MyProgress("正在读取数据,请等待...",
                (obj) =>
                {
                    #region //执行
                    // An exception in the network step is only logged and not rethrown. The
                    // outcome is judged afterwards solely from upload's Result, ResponseStr and
                    // Error.
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");
                        // SetReport attaches the XML tree to upload before HttpHelper sends it.
                        // The helper is disposed by the using block right after GetFromServer
                        // returns or throws.
                        HttpCommon.SetReport(upload, xmlTreeNode);
                        using (HttpHelper http = new HttpHelper("用户登录接口", upload))
                        {
                            http.GetFromServer();
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                    }
                    catch (Exception ex)
                    {

                        CommonFun.Log("灵活就业医疗特殊缴费页面数据赋值发生异常页面搜索数据请求发生异常", ex.ToString());
                    }
                    #endregion
                },
                (obj) =>
                {
                    try
                    {
                        #region// 后续
                        // A false Result means the exchange itself did not succeed; that case ends
                        // in the generic no-data message further down.
                        if (upload.Result)
                        {
                            // The reply string is deserialized into the response model. A null
                            // result falls to the else branch, which prefers upload.Error over the
                            // generic message.
                            Model.YLTSJFModel.QUERY_TSJFYILIAODJXX_Response result = CommonFun.GetModelFromXML<Model.YLTSJFModel.QUERY_TSJFYILIAODJXX_Response>(upload.ResponseStr);
                            this.response1 = result;
                            if (result != null)
                            {

                                // Any code other than "00000" stops here. The server's
                                // TSJF_JK_MESS is shown if present, otherwise a fixed message, and
                                // the grid and summary stay cleared.
                                if (result.TSJF_JK_CODE != "00000")
                                {
                                    if (!string.IsNullOrEmpty(result.TSJF_JK_MESS))
                                    {
                                        MessageBox.Show(result.TSJF_JK_MESS.ToString(), MessageBoxStyle.HTOrange);
                                        return;
                                    }
                                    else
                                    {
                                        MessageBox.Show("交款失败", MessageBoxStyle.HTOrange);
                                        return;
                                    }
                                }

                                // Personal data comes from DJ_ZRR plus the top-level SBJKYH. csxx1
                                // is replaced only when DJ_ZRR is present, otherwise it keeps the
                                // previous search's values. The save step later passes
                                // csxx1.SBJKYH to the print window.
                                MyYangLaoDjXx csxx = new MyYangLaoDjXx();
                                List<MyYiLiaoTsjfModel> yiliaoTsjfList = new List<MyYiLiaoTsjfModel>();
                                if (result.DJ_ZRR != null)
                                {

                                    csxx.XM = result.DJ_ZRR.XM;
                                    csxx.NSRSBH = result.DJ_ZRR.NSRSBH;
                                    csxx.DJXH = result.DJ_ZRR.DJXH;
                                    csxx.SFZJLX_DM = result.DJ_ZRR.SFZJLX_DM;
                                    csxx.SFZJHM = result.DJ_ZRR.SFZJHM;
                                    csxx.SBJKYH = result.SBJKYH;
                                    this.csxx1 = csxx;
                                }

                                // Each level of TSJF_RDXX.lhjyDjxxList.djxx is null-checked. A
                                // missing level simply leaves yiliaoTsjfList empty, which yields
                                // an empty grid rather than an error.
                                if (result.TSJF_RDXX != null)
                                {
                                    if (result.TSJF_RDXX.lhjyDjxxList != null)
                                    {
                                        if (result.TSJF_RDXX.lhjyDjxxList.djxx!= null)
                                        {
                                            foreach (Model.YLTSJFModel.djxx item in result.TSJF_RDXX.lhjyDjxxList.djxx)
                                            {
                                                 // Each djxx record is copied property by property
                                                 // into the page's own flat model, which is what both
                                                 // the grid and the later save request are built
                                                 // from.
                                                 MyYiLiaoTsjfModel yiLiaoTsjfModel = new MyYiLiaoTsjfModel
                                                 {
                                                     hdId = item.hdId,
                                                     lhjysbbm = item.lhjysbbm,
                                                     fkssrqq = item.fkssrqq,
                                                     fkssqz = item.fkssqz,
                                                     jhsx = item.jhsx,
                                                     sbjbjgDm = item.sbjbjgDm,
                                                     sbjbjgMc = item.sbjbjgMc,
                                                     sblsh = item.sblsh,
                                                     sjly = item.sjly,
                                                     sjscrq = item.sjscrq,
                                                     xxh = item.xxh,
                                                     zgswjgDm = item.zgswjgDm,
                                                     zgswjgMc = item.zgswjgMc,
                                                     yjfe = item.yjfe,
                                                     zjtzlsh = item.zjtzlsh,
                                                     zjyxrq = item.zjyxrq,
                                                     zspmDm = item.zspmDm,
                                                     zspmMc = item.zspmMc,
                                                     zsxmDm = item.zsxmDm,
                                                     zsxmMc = item.zsxmMc,
                                                     zszmDm = item.zszmDm,
                                                     zszmMc = item.zszmMc,
                                                     jfjs = item.jfjs,
                                                     jfbl = item.jfbl,
                                                 };
                                                 yiliaoTsjfList.Add(yiLiaoTsjfModel);
                                            }
                                        }
                                    }
                                }
                                //表格
                                DataTable dataTable = new DataTable();
                                // DataColumnCollection.Add with only a name creates string
                                // columns. The grid therefore receives every value as text, in the
                                // column names listed here.
                                dataTable.Columns.Add("hdId");
                                dataTable.Columns.Add("fkssrqq");
                                dataTable.Columns.Add("fkssqz");
                                dataTable.Columns.Add("jhsx");
                                dataTable.Columns.Add("zgswjgDm");
                                dataTable.Columns.Add("zgswjgMc");
                                dataTable.Columns.Add("sblsh");
                                dataTable.Columns.Add("sjly");
                                dataTable.Columns.Add("sjscrq");
                                dataTable.Columns.Add("xxh");                                
                                dataTable.Columns.Add("yjfe");
                                dataTable.Columns.Add("zjtzlsh");
                                dataTable.Columns.Add("zjyxrq");
                                dataTable.Columns.Add("zspmDm");
                                dataTable.Columns.Add("zspmMc");
                                dataTable.Columns.Add("zsxmDm");
                                dataTable.Columns.Add("zsxmMc");
                                dataTable.Columns.Add("zszmDm");
                                dataTable.Columns.Add("zszmMc");
                                dataTable.Columns.Add("sbjbjgDm");
                                dataTable.Columns.Add("sbjbjgMc");
                                dataTable.Columns.Add("lhjysbbm");
                                dataTable.Columns.Add("jfjs");
                                dataTable.Columns.Add("jfbl");
                                // Rows are added in the order the server listed the records.
                                // Columns not set for a row stay DBNull.
                                foreach (MyYiLiaoTsjfModel item in yiliaoTsjfList)
                                {
                                    DataRow row = dataTable.NewRow();
                                    row["lhjysbbm"] = item.lhjysbbm;
                                    row["hdId"] = item.hdId;
                                    row["jfjs"] = item.jfjs;
                                    row["jfbl"] = item.jfbl;
                                    // The two period months are converted from yyyy-MM to yyyy年MM月
                                    // for display only. Any other format makes ParseExact throw,
                                    // and the outer catch then logs the error and shows the retry
                                    // message.
                                    row["fkssrqq"] =  DateTime.ParseExact(item.fkssrqq, "yyyy-MM", ifp).ToString("yyyy年MM月");
                                    row["fkssqz"] =  DateTime.ParseExact(item.fkssqz, "yyyy-MM", ifp).ToString("yyyy年MM月");
                                    row["jhsx"] = item.jhsx;
                                    row["sbjbjgDm"] = item.sbjbjgDm;
                                    row["sbjbjgMc"] = item.sbjbjgMc;
                                    row["zgswjgDm"] = item.zgswjgDm;
                                    row["zgswjgMc"] = item.zgswjgMc;
                                    row["sblsh"] = item.sblsh;
                                    row["sjly"] = item.sjly;
                                    row["sjscrq"] = item.sjscrq;
                                    row["xxh"] = item.xxh;
                                    row["yjfe"] = item.yjfe;
                                    row["zjtzlsh"] = item.zjtzlsh;
                                    row["zjyxrq"] = item.zjyxrq;
                                    row["zspmDm"] = item.zspmDm;
                                    row["zspmMc"] = item.zspmMc;
                                    row["zsxmDm"] = item.zsxmDm;
                                    row["zsxmMc"] = item.zsxmMc;
                                    row["zszmDm"] = item.zszmDm;
                                    row["zszmMc"] = item.zszmMc;

                                    dataTable.Rows.Add(row);
                                }
                                // myList1 keeps the unconverted yyyy-MM strings, so the save
                                // request sends the months in the server's original form, not the
                                // display form.
                                this.myList1 = yiliaoTsjfList;
                                this.dgUserList.ItemsSource = dataTable.DefaultView;
                                // The summary labels come from DJ_ZRR. The document type code is
                                // turned back into its display name through the same list that
                                // fills the combo box.
                                string name = result.DJ_ZRR.XM.ToString();
                                string nsrsbh = result.DJ_ZRR.NSRSBH.ToString();
                                string LHSfzjlxdm = result.DJ_ZRR.SFZJLX_DM.ToString();
                                var ct = CommonParam.GetSFZJLXList().Find(a => a.Code == LHSfzjlxdm).Name.ToString();
                                string sfzjhm = result.DJ_ZRR.SFZJHM.ToString();
                                tableNsrsbh.Text = nsrsbh;
                                tableXM.Text = name;
                                tableSfzjlx.Text = ct;
                                tableSfzjhm.Text = sfzjhm;
                                // The save button becomes visible only at the end of this fully
                                // successful path. It is the only point where this code makes it
                                // visible.
                                this.btnSelectMonth.Visibility = Visibility.Visible;



                            }
                            else
                            {
                                // Result was true but the reply did not deserialize to a model:
                                // the transport error text is preferred when there is one.
                                if (!String.IsNullOrEmpty(upload.Error))
                                {
                                    MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                                    return;
                                }
                                else
                                {
                                    MessageBox.Show("无有效信息", MessageBoxStyle.HTOrange);
                                    return;
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("无有效信息", MessageBoxStyle.HTOrange);
                            return;
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {

                        // Any exception while building the grid or summary is logged and reported
                        // as a generic retry message. Controls already cleared at the start of the
                        // search stay cleared.
                        CommonFun.Log("灵活就业医疗特殊缴费页面数据赋值发生异常", ex.ToString());
                        MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                    }
                },
                true);
            pro.Start();
        }
        /// <summary>
        /// myList1 and csxx1 carry the last successful search over to the save handler. myList1 is
        /// replaced only when a response passes the code check.
        /// </summary>
        private List<MyYiLiaoTsjfModel> myList1 = new List<MyYiLiaoTsjfModel>();
        private MyYangLaoDjXx csxx1 = new MyYangLaoDjXx();
        /// <summary>
        /// A flat, all-string copy of one registration record. Values such as amounts and rates
        /// stay as the text the server sent.
        /// </summary>
        public class MyYiLiaoTsjfModel
        {
            public string hdId { get; set; }
            public string sjly { get; set; }
            public string jhsx { get; set; }
            public string zjtzlsh { get; set; }
            public string sblsh { get; set; }
            public string xxh { get; set; }
            public string zgswjgDm { get; set; }
            public string zgswjgMc { get; set; }
            public string sbjbjgDm { get; set; }
            public string sbjbjgMc { get; set; }
            public string lhjysbbm { get; set; }
            public string fkssrqq { get; set; }
            public string fkssqz { get; set; }
            public string zsxmDm { get; set; }
            public string zsxmMc { get; set; }
            public string zspmDm { get; set; }
            public string zspmMc { get; set; }
            public string zszmDm { get; set; }
            public string zszmMc { get; set; }
            public string jfjs { get; set; }
            public string jfbl { get; set; }
            public string yjfe { get; set; }
            public string sjscrq { get; set; }
            public string zjyxrq { get; set; }
        }
        /// <summary>
        /// 我的养老，个人信息模型
        /// </summary>
        public class MyYangLaoDjXx
        {
            public string XM { get; set; }
            public string NSRSBH { get; set; }
            public string SFZJLX_DM { get; set; }
            public string SFZJHM { get; set; }
            public string DJXH { get; set; }
            /// <summary>
            /// SBJKYH is filled from the top level of the response, not from DJ_ZRR, and is handed
            /// to the print window as its last argument.
            /// </summary>
            public string SBJKYH { get; set; }
        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSelectMonth_Click(object sender, RoutedEventArgs e)
        {
            // The zh-CN provider parses the DYSJ timestamp returned by the save reply.
            IFormatProvider ifp = new CultureInfo("zh-CN", true);
            UpLoadFiles upload = UpLoadFactory.CreateSBF_TSJF_LHJYYB_YJFKPZBC();
            Model.YLTSJFModel.yiliaoTSJF_SB_SAVE_Request request = new Model.YLTSJFModel.yiliaoTSJF_SB_SAVE_Request();
            List<Model.YLTSJFModel.PZXXLIST> pzxxList = new List<Model.YLTSJFModel.PZXXLIST>();
            // The request header repeats the person from response1.DJ_ZRR. The save button is
            // shown only after a completed search, which is what makes these fields available.
            request.DJXH = this.response1.DJ_ZRR.DJXH;
            request.NSRMC = this.response1.DJ_ZRR.XM;
            request.NSRSBH = this.response1.DJ_ZRR.NSRSBH;
            request.SFZJHM = this.response1.DJ_ZRR.SFZJHM;
            request.SFZJLX_DM = this.response1.DJ_ZRR.SFZJLX_DM;
            // One PZXXLIST node is built per stored record, in grid order, with the raw month
            // strings. Note that sjscrq is written into hdscrq.
            foreach (MyYiLiaoTsjfModel item in myList1)
            {
                Model.YLTSJFModel.PZXXLIST node = new Model.YLTSJFModel.PZXXLIST();
                node.hdId = item.hdId;
                node.sjly = item.sjly;
                node.jhsx = item.jhsx;
                node.zjtzlsh = item.zjtzlsh;
                node.sblsh = item.sblsh;
                node.xxh = item.xxh;
                node.zgswjgDm = item.zgswjgDm;
                node.zgswjgMc = item.zgswjgMc;
                node.sbjbjgDm = item.sbjbjgDm;
                node.sbjbjgMc = item.sbjbjgMc;
                node.lhjysbbm = item.lhjysbbm;
                node.fkssrqq = item.fkssrqq;
                node.fkssqz = item.fkssqz;
                node.zsxmDm = item.zsxmDm;
                node.zsxmMc = item.zsxmMc;
                node.zspmDm = item.zspmDm;
                node.zspmMc = item.zspmMc;
                node.zszmDm = item.zszmDm;
                node.zszmMc = item.zszmMc;
                node.jfjs = item.jfjs;
                node.jfbl = item.jfbl;
                node.yjfe = item.yjfe;
                node.hdscrq = item.sjscrq;
                node.zjyxrq = item.zjyxrq;
                pzxxList.Add(node);
            }
            // The node list is kept as well as the array, because the print window receives
            // pzxxList directly.
            request.PZXXLIST = pzxxList.ToArray();

            // The save request goes out through this XML file under the application folder.
            // SetReport below is called without a node, unlike the query, which builds its body
            // from XmlTreeNode.
            CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            // Both calls use the same path, built by plain string concatenation of BaseDirectory,
            // DirName and Filename, so any separator has to come from DirName or Filename.
            CommonFun.SetXmlFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            //loading
            MyProgress pro = new MyProgress("正在读取数据,请等待...",
                 (obj) =>
                 {
                     #region //执行
                     try
                     {
                         (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");
                         // SetReport is given only upload here; the XML file prepared above is the
                         // request body.
                         HttpCommon.SetReport(upload);
                         using (HttpHelper http = new HttpHelper("用户登录接口", upload))
                         {
                             http.GetFromServer();
                         }
                         (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                     }
                     catch (Exception ex)
                     {

                         CommonFun.Log("PrintRecordPage页面搜索数据请求发生异常", ex.ToString());
                     }
                     #endregion
                 },
                 (obj) =>
                 {
                     #region// 后续
                     try
                     {
                         // A false Result appends upload.Error to the failure message shown below.
                         if (upload.Result)
                         {
                             try
                             {
                                 // These defaults are replaced by the DYSJ and PZXH values read
                                 // from the reply before the print window is created.
                                 DateTime dateTime = new DateTime();
                                 string PZXH = string.Empty;
                                 XmlDocument htXmlDoc = new XmlDocument();
                                 htXmlDoc.LoadXml(upload.ResponseStr);
                                 if (htXmlDoc.GetElementsByTagName("RESULT") != null)
                                 {
                                     string IsSuccess = htXmlDoc.GetElementsByTagName("RESULT")[0].InnerText.ToString().ToUpper();
                                     // RESULT is compared after ToUpper, so "true", "True" and
                                     // "TRUE" all count as success. Any other text shows the
                                     // print-failure message.
                                     if (htXmlDoc.GetElementsByTagName("RESULT")[0].InnerText.ToString().ToUpper() == "TRUE")
                                     {
                                         if (htXmlDoc.GetElementsByTagName("DYSJ") != null)
                                         {
                                             // DYSJ is expected as a 14-digit timestamp from year
                                             // down to seconds with no separators. Any other shape
                                             // throws into the inner catch.
                                             dateTime = DateTime.ParseExact(htXmlDoc.GetElementsByTagName("DYSJ")[0].InnerText.ToString(), "yyyyMMddHHmmss", ifp);
                                         }
                                         if (htXmlDoc.GetElementsByTagName("PZXH") != null)
                                         {
                                             PZXH = htXmlDoc.GetElementsByTagName("PZXH")[0].InnerText.ToString();
                                         }
                                         // The print window receives the request that was sent,
                                         // the node list, the server timestamp, the voucher number
                                         // PZXH and the SBJKYH from the last search. It is owned
                                         // by MainWindow, and its dialog result changes nothing
                                         // here.
                                         PrintPersonTSJFYILIAOWindow showDialog = new PrintPersonTSJFYILIAOWindow(request, pzxxList, dateTime, PZXH,this.csxx1.SBJKYH);
                                         showDialog.Owner = MainWindow;
                                         if ((bool)showDialog.ShowDialog())
                                         {
                                         }
                                     }
                                     else
                                     {
                                         MessageBox.Show("打印失败", MessageBoxStyle.HTOrange);
                                         return;
                                     }
                                 }
                                 else
                                 {
                                     MessageBox.Show("打印失败", MessageBoxStyle.HTOrange);
                                     return;
                                 }

                             }
                             catch (Exception excep)
                             {
                                 // The inner catch covers reply parsing and the print window. It
                                 // logs the error and warns the user not to operate the software
                                 // until printing is done.
                                 CommonFun.Log("打印机调用异常（增加页眉页脚所影响）", excep.ToString());
                                 MessageBox.Show("打印未完成时，请勿对软件进行操作。如未成功打印，请重试", MessageBoxStyle.HTOrange);
                             }

                         }
                         else
                         {
                             MessageBox.Show("打印处理失败 " + upload.Error, MessageBoxStyle.HTOrange);
                             return;
                         }
                     }
                     catch (Exception ex)
                     {
                         // The outer catch handles anything the inner handling does not, with a
                         // generic retry message.
                         CommonFun.Log("特殊缴费页面数据赋值发生异常", ex.ToString());
                         MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                     }
                     #endregion
                 },
                 true);
            pro.Start();
        }


        /// <summary>
        /// Remembers the last key mode chosen by the user. HTBasePage_Loaded reads it to tick the
        /// matching radio button each time the page loads.
        /// </summary>
        private bool isCheck = true;
        private void rbNSRSBH_Click(object sender, RoutedEventArgs e)
        {
            // Switching to taxpayer mode hides the ID number box and the card-reader button. The
            // document type combo keeps its selection until a search clears it.
            isCheck = false;
            if ((bool)this.rbNSRSBH.IsChecked)
            {
                this.txtNSRSBH.Visibility = Visibility.Visible;
                this.txtSFZHM.Visibility = Visibility.Collapsed;
                this.btnIDCard.Visibility = Visibility.Collapsed;
            }
        }

        private void txtSFZHM_LostFocus(object sender, RoutedEventArgs e)
        {
        }
        private void rbSFZJHM_Click(object sender, RoutedEventArgs e)
        {
            // Switching back to ID mode re-applies the "201" rule, because the card-reader button
            // was hidden while taxpayer mode was active.
            isCheck = true;
            if ((bool)this.rbSFZJHM.IsChecked)
            {
                this.txtNSRSBH.Visibility = Visibility.Collapsed;
                this.txtSFZHM.Visibility = Visibility.Visible;
                if (this.txtSFZJLX.cbxJG.SelectedValue != null && this.txtSFZJLX.cbxJG.SelectedValue.ToString() == "201")
                {
                    this.btnIDCard.Visibility = Visibility.Visible;
                }
                else
                {
                    this.btnIDCard.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void btnIDCard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string readResult = string.Empty;
                string sfzhm = "";

                // Read2 reports through its ref arguments: the ID number on success, or a message
                // that is shown on failure. A successful read fills only the number; the document
                // type is left as selected.
                bool readSuccess = IDR210Helper.Read2(ref sfzhm,ref readResult);
                if (readSuccess)
                {
                    this.txtSFZHM.Text = sfzhm;

                }
                else
                {
                    MessageBox.Show(readResult, MessageBoxStyle.HTOrange);
                }
                try
                {
                    // The three image files in the application folder are deleted whether or not
                    // the read succeeded. Failures while deleting are silently ignored, so they
                    // never reach the outer log.
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "1.jpg"))
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "1.jpg");
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "2.jpg"))
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "2.jpg");
                    if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + "photo.bmp"))
                        File.Delete(AppDomain.CurrentDomain.BaseDirectory + "photo.bmp");

                }
                catch
                {

                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("灵活就业医疗特殊缴费页面数据赋值发生异常页面读取IDCard", ex.ToString());
            }
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Ticks the radio buttons from isCheck without running their Click handlers.
                // Visibility is therefore left to whatever the constructor or the last Click set.
                if (isCheck)
                {
                    this.rbSFZJHM.IsChecked = true;
                    this.rbNSRSBH.IsChecked = false;
                }
                else
                {
                    this.rbSFZJHM.IsChecked = false;
                    this.rbNSRSBH.IsChecked = true;
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("灵活就业医疗特殊缴费页面数据赋值发生异常页面加载", ex.ToString());
            }

        }

        private void dpStart_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each picker writes to the same static flag, so DatePickerCalendar.IsStarTime records
            // which of the two changed last: true for the start picker.
            DatePickerCalendar.IsStarTime = true;
        }

        private void dpEnd_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            // The end picker sets the shared flag to false.
            DatePickerCalendar.IsStarTime = false;
        }
    }
}
