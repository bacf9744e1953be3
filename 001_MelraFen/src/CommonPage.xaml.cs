/*
 * Runs a spreadsheet-based social insurance declaration page. The sheet logic belongs to an
 * HTGeoPage chosen from the menu key given to the constructor. A lookup by taxpayer ID or by
 * identity document first fills the registration sheet. After that, the query controls are locked
 * and row editing, printing and saving are enabled. Each long operation runs through MyProgress in
 * two steps: a worker delegate reports progress through a BackgroundWorker and stores results in
 * captured locals or UpLoadFiles objects, and a completion delegate reads them to show messages or
 * open print windows. Initial must run before any handler, because it wires the grid and popup
 * into _geoPage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using MelraFen.Common;
using MelraFen.Model;
using System.Data.OleDb;
using unvell.ReoGrid.Events;
using unvell.ReoGrid;

namespace MelraFen
{
    /// <summary>
    /// CommonPage.xaml 的交互逻辑
    /// </summary>
    public partial class CommonPage : HTBasePage
    {
        #region 参数定义
        /// <summary>
        /// 当前页面逻辑控制类，由菜单Key决定
        /// </summary>
        private HTGeoPage _geoPage = null;
        /// <summary>
        /// 当前工作表名称
        /// </summary>
        private string SheetName = "";
        /// <summary>
        /// 查询类型：false 纳税人识别号，true 身份证件
        /// </summary>
        private bool isCheck = true;
        /// <summary>
        /// Reset to false at the start of each lookup. If it is true when the lookup completes,
        /// AutoSelectPattern reselects the registration sheet.
        /// </summary>
        private bool isYlbz = false;
        /// <summary>
        /// 登记信息已载入
        /// </summary>
        private bool visited = false;
        /// <summary>
        /// Gets a new sequential GUID each time a lookup completes with data.
        /// </summary>
        private Guid yljyguid;
        /// <summary>
        /// This and the next three fields are cleared at the start of each lookup, and their
        /// current values are passed to ShowLog once the lookup finishes.
        /// </summary>
        private string _sfzjlx_dm = "";
        private string _sfzjhm = "";
        private string _xm = "";
        private string _zsxm_dm = "";
        /// <summary>
        /// 二维码报文
        /// </summary>
        private string _erweima = "";
        /// <summary>
        /// Passed to ShowLog with the lookup details. Unlike the fields above, it is not cleared
        /// when a new lookup starts.
        /// </summary>
        private string _nsrmc = "";

        /// <summary>
        /// 社会保险类型
        /// </summary>
        public string SbType { get; set; }
        #endregion

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="key">菜单唯一Key值</param>
        public CommonPage(string key)
        {
            InitializeComponent();
            this.Tag = key;
            // The document-type combo shows Name and stores Code, so SelectedValue later yields a
            // code string such as "201". Both the selection handler and the lookup compare against
            // that code.
            txtSFZJLX.cbxJG.ItemsSource = CommonParam.GetSFZJLXList();
            txtSFZJLX.cbxJG.DisplayMemberPath = "Name";
            txtSFZJLX.cbxJG.SelectedValuePath = "Code";
            txtSFZJLX.cbxJG.SelectionChanged += cbxJG_SelectionChanged;
            // Any key other than these five leaves _geoPage null, so Initial and every button
            // handler need one of these keys.
            switch (key)
            {
                case "CXJM_GRSB": _geoPage = new HTPersonalYiLPage(); break;
                case "BHCXJM_GRSB": _geoPage = new HTPersonalBHYiLPage(); break;
                case "CXJM_GRSB_YL": _geoPage = new HTPersonalPage(); break;
                case "BHCXJM_GRSB_YL": _geoPage = new HTPersonalBHYLPage(); break;
                // 灵活就业人员：登记信息（HTFreeSearchSheet）查询后按所属期获取基础数据，可修改缴费基数
                case "lh-sb":
                    _geoPage = new HTFreePage();
                    // 登记信息按纳税人识别号查询
                    rbNSRSBH.IsChecked = true;
                    // Setting IsChecked in code does not raise Click, so the handler is called
                    // directly to set isCheck to false and to show the taxpayer ID box instead of
                    // the document fields.
                    rbNSRSBH_Click(rbNSRSBH, null);
                    dpStart.Visibility = dpEnd.Visibility = btnData.Visibility = btnXGJS.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// 初始化页面
        /// </summary>
        public override void Initial()
        {
            // The grid, main window and date popup are attached before Init so that Init can use
            // them.
            _geoPage.RgControl = rgCell;
            _geoPage.MainWindow = this.MainWindow;
            _geoPage.DatePickerCell.SetGrid(gdPop);
            _geoPage.DatePickerCell.SetPopup(popCale);
            _geoPage.Init();
            // Read after Init, so SheetName holds whatever sheet name Init left. btnSave later
            // tests this name to choose the medical flow.
            SheetName = _geoPage._sheetName;
        }

        /// <summary>
        /// For example, selecting code "201" shows the card-reader button, while any other code, or
        /// no selection, collapses it.
        /// </summary>
        void cbxJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 只有居民身份证(201)可以读卡
            if (txtSFZJLX.cbxJG.SelectedValue != null && txtSFZJLX.cbxJG.SelectedValue.ToString() == "201")
            {
                btnIDCard.Visibility = Visibility.Visible;
            }
            else
            {
                btnIDCard.Visibility = Visibility.Collapsed;
            }
        }

        private void btnIDCard_Click(object sender, RoutedEventArgs e)
        {
            // Fills the identity number box from a card read.
            ReadIDCard(txtSFZHM, "CommonPage页面读取IDCard");
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure in the sheet's row operation is only logged, so the user sees no
                // message.
                _geoPage.AddRow();
            }
            catch (Exception ex)
            {
                CommonFun.Log("CommonPage页面添加行", ex.ToString());
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _geoPage.DeleteRow();
            }
            catch (Exception ex)
            {
                CommonFun.Log("CommonPage页面删除行", ex.ToString());
            }
        }

        /// <summary>
        /// 打印申报表
        /// </summary>
        private void btnParam_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Printing gets the main window so any dialog it opens can be owned by it.
                _geoPage.Print(this.MainWindow);
            }
            catch (Exception ex)
            {
                CommonFun.Log("CommonPage页面打印申报表", ex.ToString());
            }
        }

        /// <summary>
        /// 保存选中行的应缴费款凭证，获取二维码并打印凭证
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the first checked row is saved. For example, with rows 3 and 5 checked,
                // index is 3 and row 5 is ignored.
                List<int> rows = _geoPage.traversalRow();
                if (rows.Count == 0)
                {
                    MessageBox.Show("请先勾选要缴费的行", MessageBoxStyle.HTOrange);
                    return;
                }
                int index = rows[0];
                // A sheet name containing "医疗" switches on the medical flow. That flow passes
                // _ylxjrq when building the report and opens the medical print window with
                // _sqcz_mc and _ylxjrq.
                bool yiliao = SheetName.Contains("医疗");
                UpLoadFiles upload = UpLoadFactory.CreateSBF_CXJM_YJFKPZBCModel();
                upload.Djxh = _djxh;
                upload.Nsrsbh = _nsrsbh;
                // The worker delegate runs three stages: build the voucher data, upload it, then
                // request the QR message. Progress is reported at 0, 40, 70 and 100. Each stage
                // runs only while upload.Result is still true.
                MyProgress mp = new MyProgress("正在保存数据,请等待...",
                    (obj) =>
                    {
                        try
                        {
                            ((BackgroundWorker)obj).ReportProgress(0, "正在生成凭证数据，请等待...");
                            if (yiliao)
                                _geoPage.GetReportData(upload, index, _ylxjrq);
                            else
                                _geoPage.GetReportData(upload, index);
                            if (upload.Result)
                            {
                                ((BackgroundWorker)obj).ReportProgress(40, "正在保存凭证，请等待...");
                                _geoPage.UpLoad(upload);
                            }
                            if (upload.Result)
                            {
                                ((BackgroundWorker)obj).ReportProgress(70, "正在生成二维码，请等待...");
                                UpLoadFiles ewm = UpLoadFactory.CreateSbf_Jk_ScylewmbwModel();
                                XmlTreeNode rootNode = new XmlTreeNode("ROOT");
                                rootNode.ChildrenNode.Add(new XmlTreeNode("PZXH", upload.PZXH));
                                HttpCommon.SetReport(ewm, rootNode);
                                if (ewm.Result)
                                {
                                    using (HttpHelper http = new HttpHelper("生成二维码报文接口", ewm))
                                    {
                                        // SCYLEWMBW parses the reply and stores the QR message in
                                        // _erweima. The print window in the completion delegate
                                        // reads that value.
                                        http.analysisInterfaceUpload = SCYLEWMBW;
                                        http.GetFromServer();
                                    }
                                }
                                // The QR request's outcome is copied back onto upload, so the
                                // completion delegate only has to check one flag for the whole
                                // chain.
                                upload.Result = ewm.Result;
                                upload.Error = ewm.Error;
                            }
                            ((BackgroundWorker)obj).ReportProgress(100, "完成保存数据...");
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the worker counts as a failed save. The completion
                            // delegate then shows the failure text along with whatever
                            // upload.Error holds.
                            upload.Result = false;
                            CommonFun.Log("CommonPage页面保存凭证", ex.ToString());
                        }
                    }, (obj) =>
                    {
                        try
                        {
                            if (!upload.Result)
                            {
                                MessageBox.Show("保存失败。" + upload.Error, MessageBoxStyle.HTOrange);
                                return;
                            }
                            // The request object that GetReportData stored in upload.Tag is reused
                            // for printing. It is given the voucher number (PZXH) returned by the
                            // upload.
                            Model.PersonalModel.SBF_CXJM_YJFKPZBC_Request request = upload.Tag as Model.PersonalModel.SBF_CXJM_YJFKPZBC_Request;
                            request.PZXH = upload.PZXH;
                            Window win;
                            if (yiliao)
                                win = new PrintPersonalYLWXTSWindow(request, upload.OperTime, upload.SBJKYH, _erweima, _sqcz_mc, _ylxjrq);
                            else
                                win = new PrintPersonalWXTSWindow(request, upload.OperTime, upload.SBJKYH, _erweima);
                            // Owned by the main window and shown modally, so the completion
                            // delegate waits until the voucher window closes.
                            win.Owner = this.MainWindow;
                            win.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("CommonPage页面打印凭证", ex.ToString());
                        }
                    }, false);
                mp.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("CommonPage页面保存凭证", ex.ToString());
            }
        }

        /// <summary>
        /// 获取基础数据：按查到的登记序号和所选所属期查询灵活就业人员核定信息（QUERY_LHJY_JCSJ）填入申报表
        /// </summary>
        private void btnData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A registration lookup and both period dates are required. Without them the user
                // gets a prompt and nothing is queried.
                if (_registrationQuery == null || dpStart.SelectedDate == null || dpEnd.SelectedDate == null)
                {
                    MessageBox.Show("请先查询登记信息并选择所属期", MessageBoxStyle.HTOrange);
                    return;
                }
                QueryModel query = new QueryModel { Nsrsbh = _registrationQuery.Nsrsbh, Djxh = _registrationQuery.Djxh, StartTime = dpStart.SelectedDate.Value, EndTime = dpEnd.SelectedDate.Value };
                // The sheet is selected and reloaded before the worker starts, so the worker only
                // fetches data and the completion delegate fills a fresh sheet.
                _geoPage.SelectSheet();
                _geoPage.Reload();
                object data = null;
                MyProgress mp = new MyProgress("正在读取数据,请等待...",
                    (obj) =>
                    {
                        try
                        {
                            // Locally stored data is used first. The web service is called only
                            // when GetDataFromDB returns null, and the service's reply is then
                            // parsed by ReadData.
                            data = _geoPage.GetDataFromDB(query);
                            if (data == null)
                            {
                                UpLoadFiles upload = _geoPage.GetDataFromWeb(query);
                                if (upload.Result)
                                    data = _geoPage.ReadData(query, upload.ResponseStr);
                                else
                                    query.Message = upload.Error;
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("CommonPage页面获取基础数据", ex.ToString());
                            query.Message = "读取数据失败";
                        }
                    }, (obj) =>
                    {
                        try
                        {
                            // query.Message doubles as the error channel. Either the web error or
                            // "读取数据失败" stops the sheet from being filled.
                            if (!string.IsNullOrEmpty(query.Message))
                            {
                                MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                                return;
                            }
                            // 缴费人与受理信息先填，受理行随数据行下移
                            _geoPage.SetRDXXZRRFromDB(query);
                            _geoPage.SetDataToSheet(data);
                            // Changing the payment base only becomes possible once base data has
                            // actually been loaded into the sheet.
                            btnXGJS.IsEnabled = data != null;
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("CommonPage页面获取基础数据赋值控件部分", ex.ToString());
                        }
                    }, false);
                mp.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("CommonPage页面获取基础数据", ex.ToString());
            }
        }

        /// <summary>
        /// 修改缴费基数：把申报表中改后的缴费基数报送（UPDATE_LHJY_JFJS）
        /// </summary>
        private void btnXGJS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The taxpayer ID and registration number come from _registrationQuery, so a
                // lookup must have set it first. btnData enables this button only after data
                // loads.
                UpLoadFiles upload = UpLoadFactory.CreateUPDATE_LHJY_JFJSModel();
                upload.Nsrsbh = _registrationQuery.Nsrsbh;
                upload.Djxh = _registrationQuery.Djxh;
                _geoPage.SelectSheet();
                MyProgress mp = new MyProgress("正在修改缴费基数,请等待...",
                    (obj) =>
                    {
                        try
                        {
                            ((BackgroundWorker)obj).ReportProgress(0, "正在修改缴费基数，请等待...");
                            // GetXGJSFromSheet reads the edited base from the sheet into upload
                            // and sets upload.Result. The value is sent only when reading
                            // succeeds.
                            _geoPage.GetXGJSFromSheet(upload);
                            if (upload.Result)
                                _geoPage.SendXGJSToWeb(upload);
                            ((BackgroundWorker)obj).ReportProgress(100, "完成修改缴费基数...");
                        }
                        catch (Exception ex)
                        {
                            upload.Result = false;
                            CommonFun.Log("CommonPage页面修改缴费基数", ex.ToString());
                        }
                    }, (obj) =>
                    {
                        try
                        {
                            // The reply is parsed only on success. A null result means either the
                            // request failed or the XML could not be turned into the model, and
                            // both cases show the failure text.
                            Model.FreeModel.Respnose.UPDATE_LHJY_JFJS_Respnose_V1_0 result = upload.Result ? CommonFun.GetModelFromXML<Model.FreeModel.Respnose.UPDATE_LHJY_JFJS_Respnose_V1_0>(upload.ResponseStr) : null;
                            if (result == null)
                                MessageBox.Show("修改缴费基数失败。" + upload.Error, MessageBoxStyle.HTOrange);
                            else
                                MessageBox.Show(result.JFJS_JK_CODE == "00000" ? "修改缴费基数成功" : result.JFJS_JK_MESS, MessageBoxStyle.HTOrange);
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("CommonPage页面修改缴费基数", ex.ToString());
                        }
                    }, false);
                mp.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("CommonPage页面修改缴费基数", ex.ToString());
            }
        }

        /// <summary>
        /// 登记信息载入后按单元格选择，点击档次、缴费年度单元格即选中该行
        /// </summary>
        private void ChangeCellStyle()
        {
            rgCell.CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Cell;
        }

        /// <summary>
        /// 选中登记信息所在的工作表
        /// </summary>
        private void AutoSelectPattern(string zsxm_dm)
        {
            // The zsxm_dm argument is not used here; the choice of sheet is left to _geoPage.
            _geoPage.SelectSheet();
        }

        /// <summary>
        /// 记录本次查询的登记信息
        /// </summary>
        private void ShowLog(string sfzjlx_dm, string sfzjhm, string xm, string zsxm_dm, string nsrsbh, string nsrmc, string erweima)
        {
            // Logs the sheet name and query details under a fixed title, so lookups can be traced
            // in the log.
            CommonFun.Log("CommonPage页面查询登记信息", string.Format("{0} 证件类型:{1} 证件号码:{2} 姓名:{3} 征收项目:{4} 纳税人识别号:{5} 纳税人名称:{6}", SheetName, sfzjlx_dm, sfzjhm, xm, zsxm_dm, nsrsbh, nsrmc));
        }

        /// <summary>
        /// 显示或隐藏按钮
        /// </summary>
        private void SetBtn(bool show)
        {
            // Toggles the whole button panel at once instead of each button separately.
            spButton.Visibility = show ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// 表格只读
        /// </summary>
        private void ReadOnly()
        {
            // Locks editing on whichever worksheet is current when this is called.
            rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
        }

        /// <summary>
        /// Used as the HttpHelper callback for the QR request, so it runs inside the save worker.
        /// The response must contain RESULT and YL_EWMBW elements.
        /// </summary>
        private void SCYLEWMBW(UpLoadFiles upload)
        {
            try
            {
                if (upload.Result)
                {
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml(upload.ResponseStr);
                    string result = xml.GetElementsByTagName("RESULT")[0].InnerText;
                    bool resul = false;
                    // bool.TryParse accepts "true" or "false" in any letter case. A value like "1"
                    // fails and sets a parse error instead. When RESULT is "false", Result becomes
                    // false but _erweima is still overwritten.
                    if (bool.TryParse(result, out resul))
                    {
                        upload.Result = resul;
                        _erweima = xml.GetElementsByTagName("YL_EWMBW")[0].InnerText;
                    }
                    else
                    {
                        upload.Result = false;
                        upload.Error = "生成二维码返回的RESULT解析失败";
                    }
                }
            }
            catch (Exception e)
            {
                // A malformed XML reply or a missing element lands here and marks the request as
                // failed.
                upload.Result = false;
                upload.Error = "返回的RESULT解析失败";
                CommonFun.Log("登录页面分析返回报文", e.ToString());
            }
        }
        /// <summary>
        /// 是否为闰年
        /// </summary>
        private bool isRuInian(int year)
        {
            bool isr = false;
            // Delegates to DateTime.IsLeapYear. For example, 2024 and 2000 give true, and 1900
            // gives false.
            isr = DateTime.IsLeapYear(year);
            return isr;
        }


        private void btnQRCOde_Click(object sender, RoutedEventArgs e)
        {

        }

        private void rbNSRSBH_Click(object sender, RoutedEventArgs e)
        {
            isCheck = false;
            // isCheck is set even if the button ends up unchecked. Only the visibility changes
            // depend on IsChecked.
            if (rbNSRSBH.IsChecked == true)
            {
                txtNSRSBH.Visibility = Visibility.Visible;
                txtSFZHM.Visibility = Visibility.Collapsed;
                btnIDCard.Visibility = Visibility.Collapsed;
            }
        }

        private void rbSFZJHM_Click(object sender, RoutedEventArgs e)
        {
            isCheck = true;
            if (rbSFZJHM.IsChecked == true)
            {
                txtNSRSBH.Visibility = Visibility.Collapsed;
                txtSFZHM.Visibility = Visibility.Visible;
                // Coming back to document mode restores the card-reader button only for document
                // type "201", matching the combo's selection handler.
                if (txtSFZJLX.cbxJG.SelectedValue != null && txtSFZJLX.cbxJG.SelectedValue.ToString() == "201")
                {
                    btnIDCard.Visibility = Visibility.Visible;
                }
                else
                {
                    btnIDCard.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void btnSelectMonth_Click(object sender, RoutedEventArgs e)
        {
            // Opens the month selection dialog modally. A true result means the dialog was
            // confirmed.
            LhjyRyRcSbWindow win = new LhjyRyRcSbWindow();
            if (win.ShowDialog() == true)
            {

            }
        }
        /// <summary>
        /// 查询登记信息
        /// </summary>
        private void btnSearchLHJY_Click(object sender, RoutedEventArgs e)
        {
            // All state from the previous lookup is cleared before validation. An early return
            // therefore still leaves these fields and SheetName empty.
            isYlbz = false;
            _sfzjlx_dm = "";
            _sfzjhm = "";
            _xm = "";
            _zsxm_dm = "";
            _erweima = "";
            SheetName = "";
            try
            {

                // 有登记信息表的页面（灵活就业人员）在登记信息表上查询
                _geoPage.AddSearchSheet();
                _geoPage.Reload();
                SheetName = _geoPage._sheetName;

                QueryModel query = new QueryModel();
                if (rbNSRSBH.IsChecked == true)
                {
                    if (String.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
                    {
                        MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                        return;
                    }
                    else
                    {
                        // Only one key is sent per lookup. The other key is blanked in the query
                        // and in the UI, so a stale identity number cannot travel with a taxpayer
                        // ID.
                        query.Nsrsbh = txtNSRSBH.Text.Trim();
                        query.Sfzjhm = "";
                        query.Sfzjlx_dm = "";
                        txtSFZJLX.cbxJG.SelectedIndex = -1;
                        txtSFZHM.Text = "";
                    }
                }
                else if (rbSFZJHM.IsChecked == true)
                {
                    // A document type is checked before the number, so an empty type and an empty
                    // number produce only the type prompt.
                    if (txtSFZJLX.cbxJG.SelectedValue == null)
                    {
                        MessageBox.Show("请先选择身份证件类型", MessageBoxStyle.HTOrange);
                        return;
                    }
                    else if (String.IsNullOrEmpty(txtSFZHM.Text.Trim()))
                    {
                        MessageBox.Show("请先输入身份证件号码", MessageBoxStyle.HTOrange);
                        return;
                    }
                    else
                    {
                        query.Nsrsbh = "";
                        query.Sfzjlx_dm = txtSFZJLX.cbxJG.SelectedValue.ToString();
                        query.Sfzjhm = txtSFZHM.Text.Trim();
                        txtNSRSBH.Text = "";
                    }
                }
                else
                {
                    MessageBox.Show("请先选择查询类型", MessageBoxStyle.HTOrange);
                    return;
                }
                object data = null;
                UpLoadFiles upload = null;
                // visited is set before the worker starts, and the completion delegate locks the
                // page only while it is still true.
                visited = true; MyProgress mp = new MyProgress("正在读取数据,请等待...",
                    (obj) =>
                    {
                        try
                        {
                            ((BackgroundWorker)obj).ReportProgress(0, "正在读取数据，请等待...");
                            // The same order is used as for base data: local store first, then the
                            // web at 30%, then parsing at 60%. A failed web call leaves data null
                            // and sets query.Message.
                            data = _geoPage.GetDataFromDB(query);
                            if (data == null)
                            {
                                ((BackgroundWorker)obj).ReportProgress(30, "正在请求数据，请等待...");
                                upload = _geoPage.GetDataFromWeb(query);
                                if (upload.Result)
                                {
                                    ((BackgroundWorker)obj).ReportProgress(60, "正在解析数据，请等待...");
                                    data = _geoPage.ReadData(query, upload.ResponseStr);
                                }
                                else
                                {
                                    query.Message = upload.Error;
                                }
                            }
                            ((BackgroundWorker)obj).ReportProgress(100, "完成读取数据...");
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("CommonPage页面登记信息数据请求", ex.ToString());
                            query.Message = "读取数据失败";
                        }
                    }, (obj) =>
                    {
                        try
                        {
                            // Any non-empty message shows a dialog and skips both FillData and the
                            // lock-down below.
                            if (query.Message != "")
                            {
                                MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                            }
                            else
                            {
                                // FillData puts the registration data into the sheet first,
                                // because the logging and the cell-selection change that follow
                                // depend on what it loaded.
                                FillData(query, data);
                                if (isYlbz)
                                {
                                    AutoSelectPattern(_zsxm_dm);
                                }
                                if (visited)
                                {
                                    ShowLog(_sfzjlx_dm, _sfzjhm, _xm, _zsxm_dm, txtNSRSBH.Text.Trim(), _nsrmc, _erweima);
                                    // A fresh sequential GUID marks this completed lookup.
                                    yljyguid = MelraFen.Common.GuidHelper.GetSequentialGuid();
                                    btnSave.IsEnabled = true;
                                    btnParam.IsEnabled = true;
                                    btnAdd.IsEnabled = true;
                                    btnDelete.IsEnabled = true;
                                    // Once a lookup succeeds, the search, query inputs, dates and
                                    // base-data button are disabled, while saving, printing and
                                    // row editing are enabled. None of the code in this class
                                    // turns the query controls back on.
                                    btnSearch.IsEnabled = false;

                                    rbNSRSBH.IsEnabled = false;
                                    rbSFZJHM.IsEnabled = false;
                                    txtNSRSBH.IsEnabled = false;
                                    txtSFZJLX.IsEnabled = false;
                                    txtSFZHM.IsEnabled = false;
                                    dpEnd.IsEnabled = false;
                                    dpStart.IsEnabled = false;
                                    btnIDCard.IsEnabled = false;
                                    btnData.IsEnabled = false;
                                    spButton.IsEnabled = true;
                                    // Cell selection mode lets clicking a grade or payment-year
                                    // cell select its row, as ChangeCellStyle's comment describes.
                                    ChangeCellStyle();

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("CommonPage页面登记信息", ex.ToString());
                        }
                    }, false);
                // Starting the progress runs the worker and then the completion delegate. The
                // click handler returns right after this call.
                mp.Start();


            }
            catch (Exception ex)
            {
                CommonFun.Log("CommonPage页面登记信息", ex.ToString());
            }

        }
    }
}
