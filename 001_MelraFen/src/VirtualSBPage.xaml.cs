using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.VirtualModel;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using unvell.ReoGrid;

namespace MelraFen
{
    public partial class VirtualSBPage : HTBasePage
    {
        #region 参数
        /// <summary>
        /// Overwritten with each CBXZ entry's CBRYTSLB_DM while rows are checked. The four switch
        /// blocks in the import read it to pick which category checks apply to that entry, so it
        /// only ever holds the code of the entry being examined.
        /// </summary>
        private string _cbrytslb_dm = string.Empty;
        private DateTime _ylxjrq; //医疗保险参保人员到期日期（截止日期）
        /// <summary>
        /// Set from DJXX.CSRQ only when that text parses and is exactly ten characters long.
        /// Otherwise it keeps the value from an earlier record or earlier import, and the newborn
        /// deadline checks read whatever it holds.
        /// </summary>
        private DateTime _csrq; //人员出生年月
        /// <summary>
        /// Created in the constructor and connected to rgCell in Initial. Every sheet read, sheet
        /// write, request and upload step in this page goes through it, so Initial has to run
        /// before any button handler.
        /// </summary>
        private HTGeoPage _geoPage = null;
        /// <summary>
        /// Parsed from the server's FWQSJ text in the exact form yyyyMMdd, so its time of day is
        /// always midnight. Every date-window comparison in the import checks depends on that. For
        /// example, on the first of January servertime equals new DateTime(Year, 1, 1), so a strict
        /// "greater than January 1" test is false on that day.
        /// </summary>
        private DateTime servertime;//当前时间
        /// <summary>
        /// Read once in the constructor from CommonParam.UserInfo and only used to decide isschool.
        /// Both Reload and Reload1 empty it.
        /// </summary>
        private string _role = "";//用户角色
        /// <summary>
        /// True for any role other than SA, A or U, including an empty role. It locks the ID box in
        /// the constructor, picks the wording of the zero-amount message and decides whether Return
        /// calls Reload1 or Reload.
        /// </summary>
        public bool isschool = false;//是否是学校
        /// <summary>
        /// Taken from the ID box when a search starts, before any result arrives. Save refuses to
        /// run while it is empty, and btnGoOn copies it onto its upload. Reload empties it but
        /// Reload1 keeps it, because a school's ID box stays fixed.
        /// </summary>
        private string _nsrsbh = string.Empty;//纳税人识别号
        /// <summary>
        /// Copied from query.Djxh at the end of a search. The import refuses to send its request
        /// and Save refuses to run while it is empty, and the import sends it as the DJXH node.
        /// </summary>
        private string _djxh = string.Empty;//登记序号
        /// <summary>
        /// Set only when the search result carries DJ_SBF. The import stops with a message while it
        /// is empty, and otherwise sends it as ZGSWSKFJ_DM.
        /// </summary>
        private string _zgswskfj_dm = string.Empty;//主管税务科所
        /// <summary>
        /// Taken from the first CBXZ of the first CBXX in the search result and sent as SQCZ_DM
        /// with the import request. It stays empty when the result isn't a QUERY_XNH response.
        /// </summary>
        private string _sqcz_dm = string.Empty;//税区操作代码
        /// <summary>
        /// Set to false by any failed row check. It is reset to true at the start of each import,
        /// after errors are written back and by Reload or Reload1.
        /// </summary>
        private bool ischeck = true; //校验参保人员失败
        /// <summary>
        /// Set from CBXX.CBRYXZ for each entry checked, and it is not cleared between rows or
        /// between imports until Reload or Reload1. An entry with an empty CBRYXZ therefore uses
        /// the value left by the previous entry. The four-thousand-row limit is also decided by the
        /// value left from the last import.
        /// </summary>
        private string _cbryxz = string.Empty; //人员性质
        private string _gzyxm18bz = string.Empty;//高中以下学生未满18岁标志
        /// <summary>
        /// Set true by the import completion as soon as server data has been put on the sheet,
        /// before the row checks run. Save refuses to run while it is false. It is reset by the
        /// import's catch block and by both reload methods.
        /// </summary>
        private bool isInput = false;
        /// <summary>
        /// Holds the imported workbook as ten string columns, c0 to c9. Rows 0 to 2 are header
        /// rows, and cell [1][1] holds the payment year. Data rows start at index 3. Column 3 is
        /// the ID number, column 4 the category text used to choose among several registrations,
        /// column 5 the amount, column 6 the length of study and column 7 the collected error text.
        /// </summary>
        private DataTable _ryxxdt = null;//人员信息
        /// <summary>
        /// The parsed import response. The row checks read its CWMX error rows and its XNPL_DJXX
        /// registrations, and every filled column-0 cell gets it as its Tag.
        /// </summary>
        private QUERY_XNPLCXJM_DJXX_Respnose_V1_0 _response = null;//批量参保登记
        /// <summary>
        /// Full path of the last workbook picked for import. A failed check writes the error table
        /// back to the dialog's path, and DeclareInfoWindow receives this path after a successful
        /// upload.
        /// </summary>
        private string file = string.Empty;//用于记录excel的name
        #endregion
        /// <summary>
        /// Chooses between school mode and administrator mode from the logged-in role, and hides
        /// every action button until a search or import makes them relevant.
        /// </summary>
        public VirtualSBPage()
        {
            InitializeComponent();
            // Held through the base type, so every sheet operation in this page uses HTGeoPage's
            // members. It is not usable until Initial has given it the grid and the main window.
            _geoPage = new HTMultPersonalPage();

            // Only btnSearch and the ID box start visible. A search shows import and export, a
            // successful import shows Return and then Save, and Return brings the import button
            // back.
            btnReturn.Visibility = Visibility.Collapsed;
            btnSave.Visibility = Visibility.Collapsed;
            btnOutputExcel.Visibility = Visibility.Collapsed;
            btnInput_ryxx.Visibility = Visibility.Collapsed;
            // Any exception while reading the user info, such as a missing UserInfo, is only
            // logged, and isschool then keeps its false default.
            try
            {
                _role = MelraFen.Common.CommonParam.UserInfo.USER_ROLE;
                if (!string.IsNullOrEmpty(_role))
                {
                    if ((_role.ToUpper() != "SA") && (_role.ToUpper() != "A") && (_role.ToUpper() != "U"))
                    {
                        isschool = true;
                    }
                    else
                    {
                        isschool = false ;
                    }
                }
                else
                {
                    isschool = true;
                }
                if (isschool)
                {
                    // In school mode the ID can't be typed and is filled from the logged-in user's
                    // NSRSBH. The search then always queries the user's own account.
                    txtXNDJXH.IsEnabled = false;
                    txtXNDJXH.Text = MelraFen.Common.CommonParam.UserInfo.NSRSBH;
                    // An empty user ID only shows a message. The return leaves the constructor
                    // with the buttons already hidden and the ID box already filled.
                    if (string.IsNullOrEmpty(MelraFen.Common.CommonParam.UserInfo.ID))
                    {
                        MessageBox.Show("读取角色失败，数据为空。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("登录页面初始化Ukey信息失败", ex.ToString());
            }
        }

        /// <summary>
        /// Must run before any handler that touches _geoPage. It gives the helper the grid and the
        /// owning window before Init, and Init may depend on both.
        /// </summary>
        public override void Initial()
        {

            // Cell selection mode keeps the user's selection to single cells on the first
            // worksheet.
            this.rgCell.CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Cell;
            _geoPage.RgControl = rgCell;
            _geoPage.MainWindow = this.MainWindow;
            _geoPage.Init();
        }

        /// <summary>
        /// Hides the action buttons when the user switches worksheets. The registration sheet
        /// always hides them. Any other sheet hides them only when it is not read-only, so a sheet
        /// that a search or import has locked keeps whatever buttons were showing. Every branch
        /// also hides the search box and button, and only Reload or Reload1 show those again.
        /// </summary>
        private void rgCell_CurrentWorksheetChanged(object sender, EventArgs e)
        {
            if (rgCell.CurrentWorksheet.Name == "登记信息")
            {
                btnSave.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
                btnReturn.Visibility = Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "汇总查询")
            {
                // Search and import set Edit_Readonly on the sheet they fill, and this early
                // return is what keeps their buttons visible when the user comes back to that
                // sheet.
                bool hasshelp = this.rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly);
                if (hasshelp)
                {
                    return;
                }
                btnSave.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
                btnReturn.Visibility = Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "导入查询")
            {
                bool hasshelp = this.rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly);
                if (hasshelp)
                {
                    return;
                }
                btnSave.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
                btnReturn.Visibility = Visibility.Collapsed;
            }
            else
            {
                // Applies to every other sheet name, including the detail sheet that the import
                // switches to.
                bool hasshelp = this.rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly);
                if (hasshelp)
                {
                    return;
                }
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnSave.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
                btnReturn.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Loads the account's registration data for the typed ID. The first callback tries the
        /// local store and falls back to the web service, and the second puts the result on the
        /// sheet and captures the codes that the import needs.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trim is applied here and again below, so an ID entered with only spaces is
                // rejected and surrounding spaces never reach the query.
                if (string.IsNullOrEmpty(txtXNDJXH.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }

                //请求数据
                QueryModel query = new QueryModel();
                query.Nsrsbh = txtXNDJXH.Text.Trim();
                // Recorded before the request runs, so _nsrsbh holds the typed ID even when the
                // search then fails.
                this._nsrsbh = txtXNDJXH.Text.Trim();
                // The search sheet is added before any data is requested, so it exists even when
                // no data comes back.
                _geoPage.AddSearchSheet();

                // Both locals are captured by the two callbacks. The first callback assigns them
                // and the second reads them after the work has finished.
                object data = null;
                UpLoadFiles upload = null;

                MyProgress progress = new MyProgress("正在读取数据,请等待...", (obj) =>
                {
                    try
                    {
                        ((BackgroundWorker)obj).ReportProgress(0, "正在读取数据，请等待...");

                        // A non-null result from the local store skips the web request entirely.
                        // In that case upload stays null and query.Message keeps whatever the
                        // store call left in it.
                        data = _geoPage.GetDataFromDB(query);

                        if (data == null)
                        {
                            upload = _geoPage.GetDataFromWeb(query);
                            // On a failed web request the error text goes into query.Message, and
                            // the completion callback shows it and hides the import button.
                            if (upload.Result)
                            {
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
                        // Exceptions in the worker are only logged. data then stays null and the
                        // completion still runs, which skips the code extraction but still applies
                        // the read-only lock and the button changes.
                        MelraFen.Common.CommonFun.Log("CommonPage页面登记信息数据请求", ex.ToString());
                    }
                }, (obj) =>
                {
                    try
                    {
                        // A null result skips straight to the _djxh assignment, so the lock and
                        // the buttons are set even when nothing was loaded.
                        if (data != null)
                        {
                            _geoPage.SetDataToSheet(data);
                            // Only a QUERY_XNH response supplies the office and operation codes.
                            // Any other data type is placed on the sheet without setting them.
                            var respons = data as MelraFen.Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0;
                            if (respons != null)
                            {
                                if (respons.XNH_RDXX != null)
                                {
                                    if (respons.XNH_RDXX.CBXX != null)
                                    {
                                        // The office code comes from DJ_SBF and is set
                                        // independently of the CBXZ test below, so it can be
                                        // filled even when that test then stops the callback.
                                        if (respons.DJ_SBF != null)
                                            this._zgswskfj_dm = respons.DJ_SBF.ZGSWSKFJ_DM;
                                        if (respons.XNH_RDXX.CBXX != null)
                                        {
                                            // Reads element 0 of both the CBXX array and the CBXZ
                                            // array. An empty array throws, and the exception is
                                            // logged by the catch at the end of this callback.
                                            if (respons.XNH_RDXX.CBXX[0].CBXZ != null)
                                            {
                                                this._sqcz_dm = respons.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                            }
                                            else
                                            {
                                                // This return skips the _djxh assignment, the
                                                // read-only lock and the button changes, so the
                                                // import stays hidden and the import's _djxh check
                                                // will fail.
                                                MessageBox.Show("未找到该虚拟户参保信息。", MessageBoxStyle.HTOrange);
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                        }
                        // Copied whether or not data arrived. The import and Save later refuse to
                        // run when it is empty.
                        this._djxh = query.Djxh;

                        // Locks the sheet that was just filled. The tab handler's read-only test
                        // then leaves the buttons alone when the user returns to it.
                        this.rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);

                        btnInput_ryxx.Visibility = Visibility.Visible;
                        btnOutputExcel.Visibility = Visibility.Visible;
                        btnReturn.Visibility = Visibility.Collapsed;

                        // Any message, including the web error stored above, is shown, and the
                        // import button is hidden again while the export button stays visible.
                        if (!string.IsNullOrEmpty(query.Message))
                        {
                            MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                            btnInput_ryxx.Visibility = Visibility.Collapsed;
                        }

                    }
                    catch (Exception ex)
                    {
                        MelraFen.Common.CommonFun.Log("VirtualPage页面登记信息数据赋值", ex.ToString());
                    }
                }, true
                );
                progress.Start();
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面登记信息", ex.ToString());
            }
        }

        /// <summary>
        /// 申报保存
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // Requires a finished search and a finished import. Then it sends the sheet through
            // _geoPage's four upload steps and shows the declaration result window.
            try
            {
                // Both values come from the search. Without them the report built by the upload
                // steps would carry no account.
                if (string.IsNullOrEmpty(_nsrsbh) || string.IsNullOrEmpty(_djxh))
                {
                    MessageBox.Show("请先获取基础信息", MessageBoxStyle.HTOrange);
                    return;
                }
                // isInput is set only by the import's completion callback, so Save can't run
                // before the server data has been loaded.
                if (!this.isInput)
                {
                    MessageBox.Show("请先导入数据", MessageBoxStyle.HTOrange);
                    return;
                }

                // The upload object carries the account through the whole chain. Each step below
                // receives it and returns the object that the next step uses.
                MelraFen.Model.UpLoadFiles upload = new UpLoadFiles();
                upload.Nsrsbh = this._nsrsbh;
                upload.Djxh = this._djxh;

                // Must be called before the report is built, because it prepares the upload model
                // that the steps fill in.
                MelraFen.Common.UpLoadFactory.SetSBF_SCJYModel(upload);
                MyProgress progress = new MyProgress("正在提交数据,请等待...", (obj) =>
                {
                    try
                    {
                        ((BackgroundWorker)obj).ReportProgress(0, "正在保存数据，请等待...");

                        // Each later step runs only while the previous one left Result true. The
                        // first failure ends the chain, and its Error is shown by the completion
                        // callback.
                        upload = _geoPage.GetReportData(upload);

                        if (upload.Result)
                        {
                            upload = _geoPage.GetFileEncryption(upload);
                        }

                        if (upload.Result)
                        {
                            upload = _geoPage.GetXMLFile(upload);
                        }

                        if (upload.Result)
                        {
                            upload = _geoPage.UpLoad(upload);
                        }

                        ((BackgroundWorker)obj).ReportProgress(100, "完成读取数据...");

                    }
                    catch (Exception ex)
                    {
                        // An exception is only logged. The completion callback then reads upload
                        // as the last step left it.
                        MelraFen.Common.CommonFun.Log("VirtualPage页面申报保存请求", ex.ToString());
                    }
                }, (obj) =>
                {
                   
                    // Counts as success only when the final step left Result true and also
                    // returned a non-empty response. A true Result with an empty response goes to
                    // the failure branch.
                    if (upload.Result && !string.IsNullOrEmpty(upload.ResponseStr))
                    {
                        //赋值
                        object data1 = _geoPage.GetSBDataFromSheet();

                        // The window receives the imported table and its file path along with the
                        // response. It is shown only when Checkdata accepts the response.
                        MelraFen.DeclareInfoWindow Message = new MelraFen.DeclareInfoWindow(_ryxxdt, file);
                        Message.Owner = this.MainWindow;
                        //解析并弹窗
                        if (Message.Checkdata(upload, data1))
                        {
                            if (Message.ShowDialog() == true)
                            {

                            }
                        }
                    }
                    else
                    {
                        // Supplies a generic failure text when no step set an error, so the
                        // message box never shows an empty string.
                        if (string.IsNullOrEmpty(upload.Error))
                        {
                            upload.Error = "申报失败";
                        }

                        MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                    }
                }, true
                );

                progress.Start();
                // Runs right after Start, independent of how the upload ends.
                btnSave.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面申报保存", ex.ToString());
            }
        }
        /// <summary>
        /// 打印回执
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            // Hands printing to _geoPage with the main window as owner. Any exception is only
            // logged.
            try
            {
                _geoPage.Print(this.MainWindow);
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面打印", ex.ToString());
            }
        }
        /// <summary>
        /// 加载事件
        /// </summary>
        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides the grid's left sidebar by walking rgCell's visual tree, which must be a Panel
            // whose first child is a Grid. Any other shape gives null, the property access then
            // throws, and the exception is logged.
            try
            {
                //电子表格左侧侧栏
                (((this.rgCell.Children[0] as Panel).Children[0] as UIElement) as Grid).Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面加载", ex.ToString());
            }
        }

        /// <summary>
        /// Saves a copy of the declaration template from the temp folder to a path the user picks,
        /// overwriting any file already there.
        /// </summary>
        private void btnOutputExcel_Click(object sender, RoutedEventArgs e)
        {
            //导出Excel
            var saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Title = "请选择要保存的文件路径";
            // The default file name already ends in .xls, so the first filter entry matches it.
            saveFileDialog.DefaultExt = ".xls|.xlsx";
            saveFileDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
            saveFileDialog.FileName = "城乡居民虚拟户医疗社会保险费申报模板.xls";
            if (saveFileDialog.ShowDialog() == true)
            {
                // A relative path is resolved against the process's current directory, not the
                // executable's folder. If the template is not found there, only the failure
                // message is shown.
                var path = ".\\temp\\城乡居民虚拟户医疗社会保险费申报模板.xls";
                var file = new System.IO.FileInfo(path);
                if (file.Exists)
                {
                    // The second argument allows the copy to replace an existing file at the
                    // chosen path.
                    file.CopyTo(saveFileDialog.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
                else
                {
                    MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                }
            }
        }

        /// <summary>
        /// Sends one storage request through HttpHelper. The XML body holds two literal child
        /// nodes, while the upload object carries _nsrsbh.
        /// </summary>
        private void btnGoOn_Click(object sender, RoutedEventArgs e)
        {
            MelraFen.Model.XmlTreeNode xmlTreeNode = new MelraFen.Model.XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new MelraFen.Model.XmlTreeNode("NSRSBH", "000000000000000000"));
            xmlTreeNode.ChildrenNode.Add(new MelraFen.Model.XmlTreeNode("LS_XLH", "288538"));
            // The upload model comes from the factory, and only its Nsrsbh is set here, from the
            // field that the search filled.
            var upload = MelraFen.Common.UpLoadFactory.CreateSBF_SBBCModel();
            upload.Nsrsbh = this._nsrsbh;
            // WaitWindowBar takes a work callback and a completion callback. ShowDialog at the end
            // blocks until the window closes.
            WaitWindowBar waitWindowBar = new WaitWindowBar("正在发送数据,请等待...", (obj) =>
            {
                (obj as BackgroundWorker).ReportProgress(0, "正在发送数据，请等待...");
                // SetReport places the XML tree on the upload before HttpHelper sends it. The
                // using block disposes the helper after the single request.
                MelraFen.Common.HttpCommon.SetReport(upload, xmlTreeNode);
                (obj as BackgroundWorker).ReportProgress(50, "正在发送数据，请等待...");
                using (MelraFen.Common.HttpHelper helper = new MelraFen.Common.HttpHelper("申报存库", upload))
                {
                    helper.GetFromServer();
                }
                (obj as BackgroundWorker).ReportProgress(100, "发送数据完成...");
            }, (obj) =>
            {
                // The completion callback reads nothing from the response. Its catch only logs and
                // asks the user to retry.
                try
                {
                }
                catch (Exception ex)
                {
                    MelraFen.Common.CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                    MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                }
            });
            waitWindowBar.ShowDialog();
        }

        /// <summary>
        /// Imports the workbook the user picks, sends its ID numbers with the search codes to the
        /// server, checks every row against the reply and either writes errors back into the
        /// workbook or fills the detail sheet.
        /// </summary>
        private void btnInput_ryxx_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A new import starts with no failures recorded. Only the row checks below clear
                // this flag.
                this.ischeck = true;
                // A table left from an earlier import is emptied and replaced, so no rows or error
                // text from that import survive into this one.
                if (this._ryxxdt != null)
                {
                    this._ryxxdt.Rows.Clear();
                    this._ryxxdt = new DataTable();
                }
                //调用导入接口
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = false;
                dialog.DefaultExt = ".xls|.xlsx";
                dialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                // These locals are captured by the completion callback. paymentYear comes from
                // header cell [1][1], and paymentYearValue stays 0 when that cell is empty.
                string paymentYear = string.Empty;//缴费年度
                string idCardNo = string.Empty;//身份证号码
                int paymentYearValue = 0;//年度转数字

                // Accumulates every distinct non-empty ID number with a "|" after each one. Two
                // rows with IDs A and B give "A|B|", and that string is sent to the server as
                // CBCXJM_SFZJHM.
                string idCardList = "";
                if (dialog.ShowDialog() == true)
                {
                    this.file = dialog.FileName;
                    string SheetName = string.Empty;
                    // A null return makes the user close the workbook in Excel first. Only the OK
                    // answer leaves the handler here.
                    ArrayList arrayList = ExcelHelper.ExcelToDataSetSheetName(file, out SheetName);
                    if (arrayList == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    string strErrorMsg = string.Empty;
                    // Either way the table ends up with exactly ten string columns, c0 to c9,
                    // before ExcelToCell fills it through the ref parameter.
                    if (this._ryxxdt == null)
                    {
                        _ryxxdt = new DataTable();
                        for (int s = 0; s < 10; s++)
                        {
                            this._ryxxdt.Columns.Add("c" + s);
                        }
                    }
                    else
                    {
                        this._ryxxdt.Columns.Clear();
                        for (int s = 0; s < 10; s++)
                        {
                            this._ryxxdt.Columns.Add("c" + s);
                        }
                    }
                    // ExcelToCell can replace the table with null, in which case strErrorMsg
                    // carries its reason and both messages are shown.
                    ExcelHelper.ExcelToCell(file, 10, 0, ref strErrorMsg, ref _ryxxdt);
                    if (this._ryxxdt == null)
                    {
                        MessageBox.Show("导入申报信息有错", MessageBoxStyle.HTOrange);
                        MessageBox.Show(strErrorMsg, MessageBoxStyle.HTOrange);
                        return;
                    }
                    // Three or fewer rows means only the header rows came in, so the template was
                    // empty.
                    if (this._ryxxdt.Rows.Count <= 3)
                    {
                        MessageBox.Show("导入空模板", MessageBoxStyle.HTOrange);
                        return;
                    }
                    // Commits the newly added rows first. Delete then only marks each blank row
                    // instead of removing it at once, so row indices stay stable while the loop
                    // below runs.
                    this._ryxxdt.AcceptChanges();
                    //删除空行
                    for (int j = 3; j < this._ryxxdt.Rows.Count; j++)
                    {
                        // A row counts as blank when columns 0 to 7 all trim to empty text. The
                        // AcceptChanges that follows removes the marked rows, so later loops see
                        // only filled rows.
                        if (string.IsNullOrEmpty((this._ryxxdt.Rows[j][0].ToString().Trim() + this._ryxxdt.Rows[j][1].ToString().Trim()
                            + this._ryxxdt.Rows[j][2].ToString().Trim() + this._ryxxdt.Rows[j][3].ToString().Trim()
                            + this._ryxxdt.Rows[j][4].ToString().Trim() + this._ryxxdt.Rows[j][5].ToString().Trim()
                            + this._ryxxdt.Rows[j][6].ToString().Trim() + this._ryxxdt.Rows[j][7].ToString().Trim())))
                        {
                            this._ryxxdt.Rows[j].Delete();
                        }
                    }
                    this._ryxxdt.AcceptChanges();
                    //修改逗号问题
                    for (int i = 3; i < this._ryxxdt.Rows.Count; i++)
                    {
                        // A full-width comma in column 4 is replaced by an ASCII comma before the
                        // category text is compared with the server's names.
                        if (!string.IsNullOrEmpty(this._ryxxdt.Rows[i][4].ToString().Trim()))
                        {
                            if (this._ryxxdt.Rows[i][4].ToString().Contains("，"))
                                this._ryxxdt.Rows[i][4] = this._ryxxdt.Rows[i][4].ToString().Replace("，", ",");
                        }

                    }
                    // _cbryxz still holds the value from the previous import, so the limit is
                    // skipped only when that value is "7". After Reload it is empty and the limit
                    // always applies.
                    if (this._cbryxz != "7")
                    {
                        // Three header rows plus four thousand data rows gives 4003. A sheet with
                        // 4004 rows is rejected before any request is sent.
                        if (this._ryxxdt.Rows.Count > 4003)
                        {
                            MessageBox.Show("单次申报最多四千条。(提示校验)", MessageBoxStyle.HTOrange);
                            return;
                        }
                    }
                    //身份证号码
                    string sfzjhm = string.Empty;
                    // Scans the data rows to build the ID list and to flag repeated IDs. Rows with
                    // an empty ID are skipped here, and the row checks flag them later.
                    for (int i = 3; i < this._ryxxdt.Rows.Count; i++)
                    {
                        sfzjhm = this._ryxxdt.Rows[i][3].ToString().Trim();
                        //身份证号去重
                        if (string.IsNullOrEmpty(sfzjhm)) continue;
                        // The test is a substring search on the "|"-joined list. When the ID text
                        // is already present, the row gets the duplicate text in column 7 and
                        // ischeck is cleared. The ID is still sent once.
                        if (idCardList != null && (!idCardList.ToString().Contains(this._ryxxdt.Rows[i][3].ToString())))
                        {
                            //过滤特殊符号
                            idCardList = idCardList.Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim();
                            idCardList = idCardList + sfzjhm + "|";
                        }
                        else
                        {
                            if (this._ryxxdt.Rows[i][7] != null)
                                if (!this._ryxxdt.Rows[i][7].ToString().Contains("身份证件号码重复;"))
                                    this._ryxxdt.Rows[i][7] += "身份证件号码重复;";
                            this.ischeck = false;
                        }
                    }
                    // When every data row's ID was empty, there is nothing to send, so the import
                    // stops before the request.
                    if (string.IsNullOrEmpty(idCardList.Trim()))
                    {
                        MessageBox.Show("身份证件号码为空", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                else
                {
                    return;
                }
                //请求数据
                QueryModel query = new QueryModel();
                // Both codes come from a finished search, and the server request below can't be
                // built without them.
                if (string.IsNullOrEmpty(_djxh))
                {
                    MessageBox.Show("请先确认登记信息", MessageBoxStyle.HTOrange);
                    return;
                }
                if (string.IsNullOrEmpty(_zgswskfj_dm))
                {
                    MessageBox.Show("登记信息中主管税务科所为空", MessageBoxStyle.HTOrange);
                    return;
                }

                //需要传出的数据
                object data = null;
                UpLoadFiles upload = null;
                MyProgress progress = new MyProgress("正在请求数据,请等待...", (obj) =>
                {
                    try
                    {
                        ((BackgroundWorker)obj).ReportProgress(0, "正在分析数据，请等待...");

                        // Builds the request from a fresh factory model. The XML body carries the
                        // registration key, the office code, the operation code and the joined ID
                        // list.
                        upload = MelraFen.Common.UpLoadFactory.CreateQUERY_XNPLCXJM_DJXXModel();

                        XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DJXH", this._djxh));
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", this._zgswskfj_dm));
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SQCZ_DM", this._sqcz_dm));
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("CBCXJM_SFZJHM", idCardList));
                        MelraFen.Common.HttpCommon.SetReport(upload, xmlTreeNode);

                        // The using block disposes the helper after its single request. Result and
                        // ResponseStr on upload tell the rest of the callback whether the request
                        // worked.
                        using (MelraFen.Common.HttpHelper helper = new MelraFen.Common.HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", upload))
                        {
                            helper.GetFromServer();
                        }

                        if (upload.Result)
                        {
                            this._response = MelraFen.Common.CommonFun.GetModelFromXML<QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                            data = this._response;
                        }
                    }
                    catch (Exception ex)
                    {
                        MelraFen.Common.CommonFun.Log("VirtualSBCXPage页面获取批量城乡居民参保登记信息", ex.ToString());
                    }
                }, (obj) =>
                {
                    try
                    {
                        // The culture is zh-CN, and both ParseExact calls that use it have purely
                        // numeric formats.
                        CultureInfo enUS = new CultureInfo("zh-CN", true);
                        if (data != null)
                        {
                            //跳转sheet
                            unvell.ReoGrid.Worksheet Sheet = this.rgCell.GetWorksheetByName("明细申报");
                            this.rgCell.CurrentWorksheet = Sheet;

                            _geoPage.Reload();

                            btnReturn.Visibility = Visibility.Visible;
                            isInput = true;
                            _geoPage.SetDataToSheet(data);
                            // The literal text "null" in this field means the account has no
                            // linked people. The import stops with the server data already on the
                            // sheet.
                            if (!string.IsNullOrEmpty(this._response.JCSJ_SBF_MESS))
                            {
                                if (this._response.JCSJ_SBF_MESS == "null")
                                {
                                    MessageBox.Show("查询虚拟户关联人员为空，无法申报", MessageBoxStyle.HTOrange);
                                    return;
                                }
                            }
                            // FWQSJ must be exactly eight characters so that the yyyyMMdd parse
                            // can succeed. Any other length stops the import before any row is
                            // checked.
                            if (!string.IsNullOrEmpty(this._response.FWQSJ) && this._response.FWQSJ.Length == 8)
                            {
                                this.servertime = DateTime.ParseExact(this._response.FWQSJ, "yyyyMMdd", enUS);
                            }
                            else
                            {
                                MessageBox.Show("服务器时间返回错误。", MessageBoxStyle.HTOrange);
                                return;
                            }

                            //校验
                            paymentYear = this._ryxxdt.Rows[1][1].ToString().Trim();
                            //缴费年度
                            if (!string.IsNullOrEmpty(paymentYear))
                            {
                                // A non-numeric year stops the whole import with a message, and no
                                // errors are written back into the workbook.
                                if (!int.TryParse(paymentYear.ToString(), out paymentYearValue))
                                {
                                    MessageBox.Show("缴费年度填写错误，请正常填写数字类型。", MessageBoxStyle.HTOrange);
                                    return;
                                }
                            }

                            //用ischeck 判断失败情况
                            for (int j = 1; j < this._ryxxdt.Rows.Count; j++)
                            {
                                if (j >= 3)
                                {
                                    // Catches a blank row that reached this point and flags it.
                                    // The continue skips all further checks for that row.
                                    if (string.IsNullOrEmpty(this._ryxxdt.Rows[j][0].ToString().Trim() + this._ryxxdt.Rows[j][1].ToString().Trim()
                                        + this._ryxxdt.Rows[j][2].ToString().Trim() + this._ryxxdt.Rows[j][3].ToString().Trim()
                                        + this._ryxxdt.Rows[j][4].ToString().Trim() + this._ryxxdt.Rows[j][5].ToString().Trim()
                                        + this._ryxxdt.Rows[j][6].ToString().Trim() + this._ryxxdt.Rows[j][7].ToString().Trim()))
                                    {
                                        this._ryxxdt.Rows[j][7] += "请删除空白行;";
                                        this.ischeck = false;
                                        continue;
                                    }
                                    //身份证非空
                                    idCardNo = this._ryxxdt.Rows[j][3].ToString();
                                    //批量参保人员参保校验
                                    if (this._response.CWMX != null)
                                    {
                                        if (this._response.CWMX.ROW != null)
                                        {
                                            foreach (ROW rOW in this._response.CWMX.ROW)
                                            {
                                                if (string.IsNullOrEmpty(this._ryxxdt.Rows[j][3].ToString()))
                                                {
                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("身份证不允许为空"))
                                                        {
                                                            this._ryxxdt.Rows[j][7] += "身份证不允许为空;";
                                                        }
                                                    this.ischeck = false;
                                                }
                                                if (idCardNo == rOW.SFZJHM)
                                                {
                                                    if (rOW.CWYY != null && !string.IsNullOrEmpty(rOW.CWYY))
                                                    {
                                                        // This pair of tests, used throughout the checks,
                                                        // appends a message at most once per row. The first
                                                        // handles a cell holding null, and the second skips
                                                        // text that is already in the cell.
                                                        if (this._ryxxdt.Rows[j][7] == null)
                                                            this._ryxxdt.Rows[j][7] += rOW.CWYY + ";";
                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains(rOW.CWYY + ";"))
                                                                this._ryxxdt.Rows[j][7] += rOW.CWYY + ";";
                                                        this.ischeck = false;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // Counts how many registrations the server returned for this
                                    // ID. With more than one, the category text in column 4 has to
                                    // choose among them below.
                                    int dsCBRY = 0;
                                    //同一身份证号多条
                                    foreach (DJXX dJXX in this._response.XNPL_DJXX?.DJXX ?? new DJXX[0])
                                    {
                                        if (idCardNo == dJXX.SFZJHM)
                                            dsCBRY++;
                                    }
                                    //主表
                                    foreach (DJXX dJXX in this._response.XNPL_DJXX?.DJXX ?? new DJXX[0])
                                    {
                                        if (idCardNo == dJXX.SFZJHM)
                                        {
                                            string qwrslb = this._ryxxdt.Rows[j][4].ToString();
                                            DateTime birthtime;
                                            // A CSRQ that doesn't parse flags the row. One that
                                            // parses but is not ten characters long leaves _csrq
                                            // unchanged.
                                            if (!string.IsNullOrEmpty(dJXX.CSRQ))
                                            {
                                                if (DateTime.TryParse(dJXX.CSRQ, out birthtime))
                                                {
                                                    if (!string.IsNullOrEmpty(dJXX.CSRQ) && dJXX.CSRQ.Length == 10)
                                                    {
                                                        this._csrq = DateTime.ParseExact(dJXX.CSRQ, "yyyy-MM-dd", enUS);
                                                    }
                                                }
                                                else
                                                {
                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("身份证件号码有误;"))
                                                            this._ryxxdt.Rows[j][7] += "身份证件号码有误;";
                                                    this.ischeck = false;
                                                }
                                            }
                                            //次表
                                            foreach (CBXX cBXX in dJXX.CXJM_CBXX.CBXX)
                                            {
                                                foreach (CBXZ cBXZ in cBXX.CXJM_CBXZ.CBXZ)
                                                {
                                                    //新生儿验证
                                                    bool xsrcheck = false;
                                                    //成年居民
                                                    bool cjgzyxcheck = false;
                                                    //高中以下学生
                                                    bool gzyxcheck = false;
                                                    //学生 院校
                                                    bool xscheck = false;

                                                    // The four switches below map category codes to the
                                                    // newborn, high-school, college and adult flags. A
                                                    // code in none of them leaves all four false, and
                                                    // then only the general checks apply.
                                                    this._cbrytslb_dm = cBXZ.CBRYTSLB_DM;//特殊人员类别代码
                                                    switch (this._cbrytslb_dm)
                                                    {
                                                        case "102120000370":
                                                            xsrcheck = true;
                                                            break;
                                                        case "102120000371":
                                                            xsrcheck = true;
                                                            break;
                                                        case "102120000372":
                                                            xsrcheck = true;
                                                            break;
                                                        case "102120000373":
                                                            xsrcheck = true;
                                                            break;
                                                        case "102120000374":
                                                            xsrcheck = true;
                                                            break;
                                                        case "102120000375":
                                                            xsrcheck = true;
                                                            break;
                                                    }

                                                    // These codes turn on gzyxcheck, the category whose
                                                    // checks depend on GZYXM18BZ.
                                                    switch (this._cbrytslb_dm)
                                                    {
                                                        case "102120000350":
                                                            gzyxcheck = true;
                                                            break;
                                                        case "102120000351":
                                                            gzyxcheck = true;
                                                            break;
                                                        case "102120000352":
                                                            gzyxcheck = true;
                                                            break;
                                                        case "102120000353":
                                                            gzyxcheck = true;
                                                            break;
                                                        case "102120000354":
                                                            gzyxcheck = true;
                                                            break;
                                                        case "102120000355":
                                                            gzyxcheck = true;
                                                            break;
                                                    }

                                                    // These codes turn on xscheck, the category whose
                                                    // checks inspect the length-of-study column.
                                                    switch (this._cbrytslb_dm)
                                                    {
                                                        case "102120000330":
                                                            xscheck = true;
                                                            break;
                                                        case "102120000331":
                                                            xscheck = true;
                                                            break;
                                                        case "102120000332":
                                                            xscheck = true;
                                                            break;
                                                        case "102120000333":
                                                            xscheck = true;
                                                            break;
                                                        case "102120000334":
                                                            xscheck = true;
                                                            break;
                                                        case "102120000335":
                                                            xscheck = true;
                                                            break;
                                                        case "102120000336":
                                                            xscheck = true;
                                                            break;
                                                    }

                                                    // These codes turn on cjgzyxcheck, the category
                                                    // whose checks compare the payment period with the
                                                    // current date.
                                                    switch (this._cbrytslb_dm)
                                                    {
                                                        case "102120000310":
                                                            cjgzyxcheck = true;
                                                            break;
                                                        case "102120000311":
                                                            cjgzyxcheck = true;
                                                            break;
                                                        case "102120000312":
                                                            cjgzyxcheck = true;
                                                            break;
                                                        case "102120000313":
                                                            cjgzyxcheck = true;
                                                            break;
                                                        case "102120000314":
                                                            cjgzyxcheck = true;
                                                            break;
                                                        case "102120000315":
                                                            cjgzyxcheck = true;
                                                            break;
                                                        case "102120000316":
                                                            cjgzyxcheck = true;
                                                            break;
                                                        case "102120000317":
                                                            cjgzyxcheck = true;
                                                            break;
                                                        case "102120000318":
                                                            cjgzyxcheck = true;
                                                            break;
                                                    }

                                                    // With several registrations, column 4 must pass
                                                    // PDZszmIsRight, and only the entry whose
                                                    // CBRYTSLB_MC contains that text is checked. Every
                                                    // other entry is skipped by the continue, which
                                                    // moves the CBXZ loop on.
                                                    try
                                                    {
                                                        //填写征收子目名称，且本人参保状态存在多条
                                                        if (dsCBRY > 1)
                                                        {
                                                            // When the text fails, the message is added once,
                                                            // and the continue then skips this entry. On later
                                                            // entries the message is already present, so only
                                                            // ischeck is cleared and the entry is still compared
                                                            // by name.
                                                            if (!MelraFen.Common.CommonFun.PDZszmIsRight(qwrslb))
                                                            {
                                                                if (this._ryxxdt.Rows[j][7] != null)
                                                                    if (!this._ryxxdt.Rows[j][7].ToString().Contains("查询到多条参保登记，请核实无误后填写正确的征收子目;"))
                                                                    {
                                                                        this._ryxxdt.Rows[j][7] += "查询到多条参保登记，请核实无误后填写正确的征收子目;";
                                                                        this.ischeck = false;
                                                                        continue;
                                                                    }
                                                                this.ischeck = false;
                                                            }
                                                            if (!cBXZ.CBRYTSLB_MC.Trim().ToString().Contains(qwrslb))
                                                                continue;
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        // An exception in the name test, such as a null
                                                        // CBRYTSLB_MC, is handled like a failed category
                                                        // text. The message is added once and the entry is
                                                        // skipped.
                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("查询到多条参保登记，请核实无误后填写正确的征收子目;"))
                                                            {
                                                                this._ryxxdt.Rows[j][7] += "查询到多条参保登记，请核实无误后填写正确的征收子目;";
                                                                this.ischeck = false;
                                                                continue;
                                                            }
                                                        this.ischeck = false;
                                                    }
                                                    // With several registrations and an empty column 4,
                                                    // the row gets the choose-the-category message. The
                                                    // first time, the continue skips this entry.
                                                    if (dsCBRY > 1)
                                                    {
                                                        if (string.IsNullOrEmpty(qwrslb.Trim()))
                                                        {
                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("查询到多条参保登记，请核实无误后填写正确的征收子目;"))
                                                                {
                                                                    this._ryxxdt.Rows[j][7] += "查询到多条参保登记，请核实无误后填写正确的征收子目;";
                                                                    this.ischeck = false;
                                                                    continue;
                                                                }
                                                            this.ischeck = false;
                                                        }
                                                    }
                                                    // The category text in column 4 overrides the code
                                                    // switches for these two categories. If the text
                                                    // names both, the newborn test runs second and
                                                    // newborn wins.
                                                    if (qwrslb.Contains("高中以下学生儿童"))
                                                    {
                                                        gzyxcheck = true;
                                                        xsrcheck = false;
                                                    }
                                                    if (qwrslb.Contains("新生儿"))
                                                    {
                                                        xsrcheck = true;
                                                        gzyxcheck = false;
                                                    }

                                                    // The same empty-ID message as in the server-error
                                                    // loop is added here for each entry, and the
                                                    // Contains test keeps it from repeating.
                                                    if (string.IsNullOrEmpty(this._ryxxdt.Rows[j][3].ToString()))
                                                    {
                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("身份证不允许为空"))
                                                            {
                                                                this._ryxxdt.Rows[j][7] += "身份证不允许为空;";
                                                            }
                                                        this.ischeck = false;
                                                    }
                                                    if (cBXX.CBRYXZ != null && !string.IsNullOrEmpty(cBXX.CBRYXZ))
                                                    {
                                                        this._cbryxz = cBXX.CBRYXZ;//人员性质
                                                    }
                                                    else
                                                    {
                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("返回特殊人员类别名称不对;"))
                                                            {
                                                                this._ryxxdt.Rows[j][7] += "返回特殊人员类别名称不对;";
                                                            }
                                                        this.ischeck = false;
                                                    }
                                                    if (dJXX.SFZJHM == idCardNo)
                                                    {
                                                        //非院校学生不允许填写学制
                                                        if (!xscheck)
                                                        {
                                                            if (!string.IsNullOrEmpty(this._ryxxdt.Rows[j][6].ToString()))
                                                            {
                                                                if (this._ryxxdt.Rows[j][7] == null)
                                                                    this._ryxxdt.Rows[j][7] += "非院校学生不允许填写学制;";
                                                                if (this._ryxxdt.Rows[j][7] != null)
                                                                    if (!this._ryxxdt.Rows[j][7].ToString().Contains("非院校学生不允许填写学制;"))
                                                                        this._ryxxdt.Rows[j][7] += "非院校学生不允许填写学制;";
                                                                this.ischeck = false;
                                                            }

                                                        }
                                                        // A zero amount is rejected. Only the message text
                                                        // depends on isschool. A non-numeric amount makes
                                                        // Double.Parse throw, and the outer catch of the
                                                        // callback logs it and shows a message. Validation
                                                        // then stops without writing the errors back.
                                                        if (this.isschool)
                                                        {
                                                            if (!string.IsNullOrEmpty(this._ryxxdt.Rows[j][5].ToString().Trim()))
                                                            {
                                                                if (Double.Parse(this._ryxxdt.Rows[j][5].ToString().Trim()) == 0.00)
                                                                {
                                                                    if (this._ryxxdt.Rows[j][7] == null)
                                                                        this._ryxxdt.Rows[j][7] += "单位虚拟户医疗申报（非零申报）只支持非零申报;";
                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("单位虚拟户医疗申报（非零申报）只支持非零申报;"))
                                                                            this._ryxxdt.Rows[j][7] += "单位虚拟户医疗申报（非零申报）只支持非零申报;";
                                                                    this.ischeck = false;
                                                                }
                                                            }

                                                        }
                                                        else
                                                        {
                                                            if (!string.IsNullOrEmpty(this._ryxxdt.Rows[j][5].ToString().Trim()))
                                                            {
                                                                if (Double.Parse(this._ryxxdt.Rows[j][5].ToString().Trim()) == 0.00)
                                                                {
                                                                    if (this._ryxxdt.Rows[j][7] == null)
                                                                        this._ryxxdt.Rows[j][7] += "虚拟户医疗申报（非零申报）只支持非零申报;";
                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("虚拟户医疗申报（非零申报）只支持非零申报;"))
                                                                            this._ryxxdt.Rows[j][7] += "虚拟户医疗申报（非零申报）只支持非零申报;";
                                                                    this.ischeck = false;
                                                                }
                                                            }
                                                        }
                                                        //金额是否为空
                                                        if (string.IsNullOrEmpty(this._ryxxdt.Rows[j][5].ToString().Trim()))
                                                        {
                                                            if (this._ryxxdt.Rows[j][7] == null)
                                                                this._ryxxdt.Rows[j][7] += "缴费金额不允许为空;";
                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费金额不允许为空;"))
                                                                    this._ryxxdt.Rows[j][7] += "缴费金额不允许为空;";
                                                            this.ischeck = false;
                                                        }
                                                        //序号是否为空
                                                        if (string.IsNullOrEmpty(this._ryxxdt.Rows[j][0].ToString().Trim()))
                                                        {
                                                            if (this._ryxxdt.Rows[j][7] == null)
                                                                this._ryxxdt.Rows[j][7] += "序号不允许为空;";
                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("序号不允许为空;"))
                                                                    this._ryxxdt.Rows[j][7] += "序号不允许为空;";
                                                            this.ischeck = false;
                                                        }
                                                        //姓名是否为空
                                                        if (string.IsNullOrEmpty(this._ryxxdt.Rows[j][1].ToString().Trim()))
                                                        {
                                                            if (this._ryxxdt.Rows[j][7] == null)
                                                                this._ryxxdt.Rows[j][7] += "姓名不允许为空;";
                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("姓名不允许为空;"))
                                                                    this._ryxxdt.Rows[j][7] += "姓名不允许为空;";
                                                            this.ischeck = false;
                                                        }
                                                        //证件类型是否为空
                                                        if (string.IsNullOrEmpty(this._ryxxdt.Rows[j][2].ToString()))
                                                        {
                                                            if (this._ryxxdt.Rows[j][7] == null)
                                                                this._ryxxdt.Rows[j][7] += "身份证件类型不允许为空;";
                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("身份证件类型不允许为空;"))
                                                                    this._ryxxdt.Rows[j][7] += "身份证件类型不允许为空;";
                                                            this.ischeck = false;
                                                        }
                                                        if (!string.IsNullOrEmpty(this._cbryxz) && this._cbryxz.ToLower() != "null")
                                                        {
                                                            string strLocation = string.Empty;
                                                            // strLocation only feeds message text. A _cbryxz
                                                            // outside "1" to "10" leaves it empty, and the
                                                            // messages then show no label.
                                                            switch (this._cbryxz)
                                                            {
                                                                case "1":
                                                                    strLocation = "福利机构";
                                                                    break;
                                                                case "2":
                                                                    strLocation = "工作站";
                                                                    break;
                                                                case "3":
                                                                    strLocation = "行政村";
                                                                    break;
                                                                case "4":
                                                                    strLocation = "家庭户";
                                                                    break;
                                                                case "5":
                                                                    strLocation = "接续户";
                                                                    break;
                                                                case "6":
                                                                    strLocation = "六大户";
                                                                    break;
                                                                case "7":
                                                                    strLocation = "院校";
                                                                    break;
                                                                case "8":
                                                                    strLocation = "中小学";
                                                                    break;
                                                                case "9":
                                                                    strLocation = "其他";
                                                                    break;
                                                                case "10":
                                                                    strLocation = "待确认";
                                                                    break;
                                                            }
                                                            //日期时间校验
                                                            bool checkyear = false;
                                                            // checkyear is true only when the server date's year
                                                            // equals the year parsed from the fixed literal.
                                                            // That choice moves cs1, the end of the current-year
                                                            // window used by every category block below.
                                                            if (DateTime.ParseExact("2020-01-01 00:00:00", "yyyy-MM-dd HH:mm:ss", enUS).Year.ToString() == DateTime.ParseExact(this._response.FWQSJ, "yyyyMMdd", enUS).Year.ToString())
                                                            {
                                                                checkyear = true;
                                                            }
                                                            else
                                                            {
                                                                checkyear = false;
                                                            }
                                                            DateTime cs1;

                                                            // With checkyear false, cs1 is January 1 of the next
                                                            // year. The current-year branch then covers every
                                                            // day after January 1, so the next-year branches
                                                            // below are never reached. With checkyear true,
                                                            // September 1 separates the two.
                                                            if (checkyear)
                                                            {
                                                                cs1 = new DateTime(this.servertime.Year, 9, 1);
                                                            }
                                                            else
                                                            {
                                                                cs1 = new DateTime(this.servertime.Year + 1, 1, 1);
                                                            }
                                                            // KSJFYF and TZJFYF must be exactly yyyy-MM. Any
                                                            // other form makes ParseExact throw, which ends the
                                                            // whole completion callback in its outer catch with
                                                            // a log entry and a message: no errors are written
                                                            // back and the grid is not filled. csq is the first
                                                            // day of the start month.
                                                            DateTime csq = DateTime.ParseExact(cBXZ.KSJFYF, "yyyy-MM", enUS);
                                                            DateTime csz = DateTime.ParseExact(cBXZ.TZJFYF, "yyyy-MM", enUS);
                                                            // A stop year of 9999 is kept as the first day of
                                                            // its month. Any other stop month becomes its last
                                                            // day: a TZJFYF of Y-06 becomes the first of June,
                                                            // then the first of July, then the thirtieth of June
                                                            // of Y.
                                                            if (csz.Year == 9999)
                                                            {
                                                                //不变
                                                            }
                                                            else
                                                            {
                                                                csz = new DateTime(csz.Year, csz.Month, 1);
                                                                csz = csz.AddMonths(1);
                                                                csz = csz.AddDays(-1);
                                                            }
                                                            // cs2 is the same day one year on. The next-year
                                                            // branches require it to fall inside the paid period
                                                            // from csq to csz.
                                                            DateTime cs2 = this.servertime.AddYears(1);
                                                            bool child1 = false;
                                                            // Only when checkyear is false and servertime is
                                                            // from July 1 to August 31, a newborn entry must
                                                            // have a payment year equal to the server year.
                                                            // Otherwise a message box appears and the whole
                                                            // callback returns, with no errors written back and
                                                            // the grid left unfilled.
                                                            if (!checkyear)
                                                            {
                                                                if ((new DateTime(this.servertime.Year, 06, 30) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 09, 01)))
                                                                {
                                                                    if (xsrcheck)
                                                                    {
                                                                        if (paymentYearValue != this.servertime.Year)
                                                                        {
                                                                            MessageBox.Show("缴填写缴费年度" + paymentYear + "有误。", MessageBoxStyle.HTOrange);
                                                                            return;
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // _cbryxz values 5 and 4 are always rejected. These
                                                            // two appends have no presence check, so their text
                                                            // repeats once for each entry checked.
                                                            if (this._cbryxz == "5")
                                                            {
                                                                this._ryxxdt.Rows[j][7] += "接续户人员不允许虚拟户申报;";
                                                                this.ischeck = false;
                                                            }

                                                            if (this._cbryxz == "4")
                                                            {
                                                                this._ryxxdt.Rows[j][7] += "家庭户人员不允许虚拟户申报;";
                                                                this.ischeck = false;
                                                            }

                                                            // For _cbryxz 6, January 2 to August 31 requires the
                                                            // current year, and September 1 to December 31
                                                            // accepts the current or the next year. Because
                                                            // servertime is midnight, January 1 matches neither
                                                            // branch and gets the combined message.
                                                            if (this._cbryxz == "6")
                                                            {
                                                                if ((new DateTime(this.servertime.Year, 01, 01, 00, 00, 00) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                {
                                                                    if (this.servertime.Year.ToString() != paymentYear)
                                                                    {
                                                                        this._ryxxdt.Rows[j][7] += "虚拟户申报，1-8月份申报本年;";
                                                                        this.ischeck = false;
                                                                    }
                                                                }
                                                                else if ((this.servertime > new DateTime(this.servertime.Year, 08, 31, 12, 59, 59)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                {
                                                                    if (!((this.servertime.Year + 1).ToString() == paymentYear || this.servertime.Year.ToString() == paymentYear))
                                                                    {
                                                                        this._ryxxdt.Rows[j][7] += "虚拟户申报，9-12月份申报本年和次年;";
                                                                        this.ischeck = false;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    this._ryxxdt.Rows[j][7] += "虚拟户申报，1-8月份申报本年，9-12月份申报本年和次年;";
                                                                    this.ischeck = false;
                                                                }
                                                            }
                                                            //成年居民
                                                            if (cjgzyxcheck)
                                                            {
                                                                if (this._cbryxz != "1" && this._cbryxz != "2" && this._cbryxz != "3" && this._cbryxz != "6")
                                                                {
                                                                    this._ryxxdt.Rows[j][7] += "成年居民社区村组为家庭户，接续户，院校，中小学等不允许申报;";
                                                                    this.ischeck = false;
                                                                }
                                                                else
                                                                {
                                                                    if (!child1)
                                                                    {
                                                                        if ((this.servertime < cs1) && (this.servertime > new DateTime(this.servertime.Year, 1, 1)))
                                                                        {
                                                                            if (paymentYear == this.servertime.Year.ToString())
                                                                            {
                                                                                if ((this.servertime >= csq) && (this.servertime <= csz))
                                                                                {
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                            this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    this.ischeck = false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Within the current-year window this test is always
                                                                                // true, so any other payment year gets the
                                                                                // current-year-only message before September 1.
                                                                                if (paymentYear != this.servertime.Year.ToString())
                                                                                {
                                                                                    if ((new DateTime(this.servertime.Year, 1, 1, 0, 00, 00) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                    {
                                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                                this._ryxxdt.Rows[j][7] += "缴费年度只能填写本年;";
                                                                                        this.ischeck = false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        else if ((this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                        {
                                                                            // The next-year window checks cs2, the date one year
                                                                            // on, against the paid period instead of servertime.
                                                                            if (paymentYear == this.servertime.AddYears(1).Year.ToString())
                                                                            {
                                                                                if ((cs2 >= csq) && (cs2 <= csz))
                                                                                {
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                            this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    this.ischeck = false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (this._cbryxz != "6")
                                                                                {
                                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                            this._ryxxdt.Rows[j][7] += "缴费年度只能填写次年;";
                                                                                    this.ischeck = false;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            //新生儿
                                                            if (xsrcheck)
                                                            {
                                                                if (dJXX.XSRBZ == "Y")
                                                                {
                                                                    if (this._ryxxdt.Rows[j][7] == null)
                                                                        this._ryxxdt.Rows[j][7] += "新生儿满一周岁不允许申报，如需申报请变更特殊人员身份;";
                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("新生儿满一周岁不允许申报，如需申报请变更特殊人员身份;"))
                                                                            this._ryxxdt.Rows[j][7] += "新生儿满一周岁不允许申报，如需申报请变更特殊人员身份;";
                                                                    this.ischeck = false;
                                                                }
                                                                else
                                                                {
                                                                    if (this._cbryxz != "1" && this._cbryxz != "2" && this._cbryxz != "3" && this._cbryxz != "6")
                                                                    {
                                                                        if (this._ryxxdt.Rows[j][7] == null)
                                                                            this._ryxxdt.Rows[j][7] += "新生儿未满一周岁村组为" + strLocation + "的不允许申报;";
                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("新生儿未满一周岁村组为" + strLocation + "的不允许申报;"))
                                                                                this._ryxxdt.Rows[j][7] += "新生儿未满一周岁村组为" + strLocation + "的不允许申报;";
                                                                        this.ischeck = false;
                                                                    }
                                                                }
                                                            }
                                                            //高中以下学生
                                                            if (gzyxcheck)
                                                            {
                                                                //高中以下未满18岁，社区村组为家庭户、接续户、院校等不允许通过虚拟户申报
                                                                if (!string.IsNullOrEmpty(dJXX.GZYXM18BZ))
                                                                {
                                                                    // "N" accepts _cbryxz 1, 2, 3, 6 or 8 and then
                                                                    // applies the same current-year and next-year window
                                                                    // rules as adults. Any other value is rejected with
                                                                    // the strLocation label.
                                                                    if (dJXX.GZYXM18BZ == "N")//未满18岁
                                                                    {
                                                                        if (this._cbryxz != "1" && this._cbryxz != "2" && this._cbryxz != "3" && this._cbryxz != "6" && this._cbryxz != "8")
                                                                        {
                                                                            if (this._ryxxdt.Rows[j][7] == null)
                                                                                this._ryxxdt.Rows[j][7] += "高中以下学生儿童未满18周岁，社区村组为" + strLocation + "不允许通过虚拟户申报;";
                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("高中以下学生儿童未满18周岁，社区村组为" + strLocation + "不允许通过虚拟户申报;"))
                                                                                    this._ryxxdt.Rows[j][7] += "高中以下学生儿童未满18周岁，社区村组为" + strLocation + "不允许通过虚拟户申报;";
                                                                            this.ischeck = false;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (!child1)
                                                                            {
                                                                                if ((this.servertime < cs1) && (this.servertime > new DateTime(this.servertime.Year, 1, 1)))
                                                                                {
                                                                                    if (paymentYear == this.servertime.Year.ToString())
                                                                                    {
                                                                                        if ((this.servertime >= csq) && (this.servertime <= csz))
                                                                                        {
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                    this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                            this.ischeck = false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (paymentYear != this.servertime.Year.ToString())
                                                                                        {
                                                                                            if ((new DateTime(this.servertime.Year, 1, 1, 0, 00, 00) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                            {
                                                                                                if (this._ryxxdt.Rows[j][7] != null)
                                                                                                    if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                                        this._ryxxdt.Rows[j][7] += "缴费年度只能填写本年;";
                                                                                                this.ischeck = false;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else if ((this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                                {
                                                                                    if (paymentYear == this.servertime.AddYears(1).Year.ToString())
                                                                                    {
                                                                                        if ((cs2 >= csq) && (cs2 <= csz))
                                                                                        {
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                    this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                            this.ischeck = false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (this._cbryxz != "6")
                                                                                        {
                                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                                    this._ryxxdt.Rows[j][7] += "缴费年度只能填写次年;";
                                                                                            this.ischeck = false;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                    //满18岁，社区村组如果非学校，不允许通过虚拟户申报
                                                                    if (dJXX.GZYXM18BZ == "Y")//满18岁
                                                                    {
                                                                        if (this._cbryxz != "7" && this._cbryxz != "8")//学校
                                                                        {
                                                                            if (this._ryxxdt.Rows[j][7] == null)
                                                                                this._ryxxdt.Rows[j][7] += "年满18周岁，非学校村组的高中以下学生儿童，请在社保经办机构变更人员身份;";
                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("年满18周岁，非学校村组的高中以下学生儿童，请在社保经办机构变更人员身份;"))
                                                                                    this._ryxxdt.Rows[j][7] += "年满18周岁，非学校村组的高中以下学生儿童，请在社保经办机构变更人员身份;";
                                                                            this.ischeck = false;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (!child1)
                                                                            {
                                                                                if ((this.servertime < cs1) && (this.servertime > new DateTime(this.servertime.Year, 1, 1)))
                                                                                {
                                                                                    if (paymentYear == this.servertime.Year.ToString())
                                                                                    {
                                                                                        if ((this.servertime >= csq) && (this.servertime <= csz))
                                                                                        {
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                    this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                            this.ischeck = false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (paymentYear != this.servertime.Year.ToString())
                                                                                        {
                                                                                            if ((new DateTime(this.servertime.Year, 1, 1, 0, 00, 00) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                            {
                                                                                                if (this._ryxxdt.Rows[j][7] != null)
                                                                                                    if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                                        this._ryxxdt.Rows[j][7] += "缴费年度只能填写本年;";
                                                                                                this.ischeck = false;
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else if ((this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                                {
                                                                                    if (paymentYear == this.servertime.AddYears(1).Year.ToString())
                                                                                    {
                                                                                        if ((cs2 >= csq) && (cs2 <= csz))
                                                                                        {
                                                                                        }
                                                                                        else
                                                                                        {
                                                                                            if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                    this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                            this.ischeck = false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (this._cbryxz != "6")
                                                                                        {
                                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                                    this._ryxxdt.Rows[j][7] += "缴费年度只能填写次年;";
                                                                                            this.ischeck = false;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            //院校
                                                            if (xscheck)
                                                            {
                                                                // A college student may fill column 6 only when
                                                                // _cbryxz is 7, and is accepted only when _cbryxz is
                                                                // 2, 3, 6 or 7. Accepted entries then go through the
                                                                // same window rules as adults.
                                                                if (this._cbryxz != "7" && !string.IsNullOrEmpty(this._ryxxdt.Rows[j][6].ToString()))
                                                                {
                                                                    if (this._ryxxdt.Rows[j][7] == null)
                                                                        this._ryxxdt.Rows[j][7] += "院校学生社区村组为" + strLocation + "，不允许填写学制;";
                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("院校学生社区村组为" + strLocation + "，不允许填写学制;"))
                                                                            this._ryxxdt.Rows[j][7] += "院校学生社区村组为" + strLocation + "，不允许填写学制;";
                                                                    this.ischeck = false;
                                                                }

                                                                if (this._cbryxz != "2" && this._cbryxz != "3" && this._cbryxz != "6" && this._cbryxz != "7")
                                                                {
                                                                    if (this._ryxxdt.Rows[j][7] == null)
                                                                        this._ryxxdt.Rows[j][7] += "院校学生社区村组为" + strLocation + "，不允许虚拟户申报;";
                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("院校学生社区村组为" + strLocation + "，不允许虚拟户申报;"))
                                                                            this._ryxxdt.Rows[j][7] += "院校学生社区村组为" + strLocation + "，不允许虚拟户申报;";
                                                                    this.ischeck = false;
                                                                }
                                                                else
                                                                {
                                                                    if (!child1)
                                                                    {
                                                                        if ((this.servertime < cs1) && (this.servertime > new DateTime(this.servertime.Year, 1, 1)))
                                                                        {
                                                                            if (paymentYear == this.servertime.Year.ToString())
                                                                            {
                                                                                if ((this.servertime >= csq) && (this.servertime <= csz))
                                                                                {
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                            this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    this.ischeck = false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (paymentYear != this.servertime.Year.ToString())
                                                                                {
                                                                                    if ((new DateTime(this.servertime.Year, 1, 1, 0, 00, 00) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                    {
                                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                                this._ryxxdt.Rows[j][7] += "缴费年度只能填写本年;";
                                                                                        this.ischeck = false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                        else if ((this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                        {
                                                                            if (paymentYear == this.servertime.AddYears(1).Year.ToString())
                                                                            {
                                                                                if ((cs2 >= csq) && (cs2 <= csz))
                                                                                {
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                            this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    this.ischeck = false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (this._cbryxz != "6")
                                                                                {
                                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                            this._ryxxdt.Rows[j][7] += "缴费年度只能填写次年;";
                                                                                    this.ischeck = false;
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // For _cbryxz 7, column 6 must hold a whole number
                                                                // from 1 to 99. Text that fails to parse is treated
                                                                // as 0 and rejected. An empty column 6 is rejected
                                                                // by the test below, and a filled one is checked
                                                                // against the same payment windows.
                                                                if (this._cbryxz == "7")
                                                                {
                                                                    if (!string.IsNullOrEmpty(this._ryxxdt.Rows[j][6].ToString()))
                                                                    {
                                                                        int xuezhi = 0;
                                                                        if (!int.TryParse(this._ryxxdt.Rows[j][6].ToString(), out xuezhi))
                                                                        {
                                                                            xuezhi = 0;
                                                                        }
                                                                        if ((xuezhi < 1) || (xuezhi > 99))
                                                                        {
                                                                            if (this._ryxxdt.Rows[j][7] == null)
                                                                                this._ryxxdt.Rows[j][7] += "院校学生学制填写不合法，不允许虚拟户申报;";

                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("院校学生学制填写不合法，不允许虚拟户申报;"))
                                                                                    this._ryxxdt.Rows[j][7] += "院校学生学制填写不合法，不允许虚拟户申报;";
                                                                            this.ischeck = false;
                                                                        }
                                                                    }
                                                                    if (string.IsNullOrEmpty(this._ryxxdt.Rows[j][6].ToString()))
                                                                    {
                                                                        if (this._ryxxdt.Rows[j][7] == null)
                                                                            this._ryxxdt.Rows[j][7] += "院校学生学制为空，不允许虚拟户申报;";
                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("院校学生学制为空，不允许虚拟户申报;"))
                                                                                this._ryxxdt.Rows[j][7] += "院校学生学制为空，不允许虚拟户申报;";
                                                                        this.ischeck = false;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!child1)
                                                                        {
                                                                            if ((this.servertime < cs1) && (this.servertime > new DateTime(this.servertime.Year, 1, 1)))
                                                                            {
                                                                                if (paymentYear == this.servertime.Year.ToString())
                                                                                {
                                                                                    if ((this.servertime >= csq) && (this.servertime <= csz))
                                                                                    {
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                        this.ischeck = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (paymentYear != this.servertime.Year.ToString())
                                                                                    {
                                                                                        if ((new DateTime(this.servertime.Year, 1, 1, 0, 00, 00) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                        {
                                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                                    this._ryxxdt.Rows[j][7] += "缴费年度只能填写本年;";
                                                                                            this.ischeck = false;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                            else if ((this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                            {
                                                                                if (paymentYear == this.servertime.AddYears(1).Year.ToString())
                                                                                {
                                                                                    if ((cs2 >= csq) && (cs2 <= csz))
                                                                                    {
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                        this.ischeck = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (this._cbryxz != "6")
                                                                                    {
                                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                                this._ryxxdt.Rows[j][7] += "缴费年度只能填写次年;";
                                                                                        this.ischeck = false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            //学校9-12月不允许补缴当年医疗保险费
                                                            if ((this._cbryxz == "7" || this._cbryxz == "8") && paymentYear == this.servertime.Year.ToString())
                                                            {
                                                                if ((this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                {
                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("村组性质为学校（包括中小学和院校），9至12月不允许补缴当年医疗保险费;"))
                                                                            this._ryxxdt.Rows[j][7] += "村组性质为学校（包括中小学和院校），9至12月不允许补缴当年医疗保险费;";
                                                                    this.ischeck = false;
                                                                }
                                                            }
                                                            //特殊群体
                                                            if (!string.IsNullOrEmpty(dJXX.GZYXM18BZ))
                                                            {
                                                                if (dJXX.GZYXM18BZ == "Y")//满18岁
                                                                {
                                                                    if (this._cbryxz != "7" && this._cbryxz != "8")//学校
                                                                    {
                                                                        if (this._ryxxdt.Rows[j][7] == null)
                                                                            this._ryxxdt.Rows[j][7] += "特殊人员满18周岁，不在学校不允许申报;";
                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("特殊人员满18周岁，不在学校不允许申报;"))
                                                                                this._ryxxdt.Rows[j][7] += "特殊人员满18周岁，不在学校不允许申报;";
                                                                        this.ischeck = false;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!child1)
                                                                        {
                                                                            if ((this.servertime < cs1) && (this.servertime > new DateTime(this.servertime.Year, 1, 1)))
                                                                            {
                                                                                if (paymentYear == this.servertime.Year.ToString())
                                                                                {
                                                                                    if ((this.servertime >= csq) && (this.servertime <= csz))
                                                                                    {
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                        this.ischeck = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (paymentYear != this.servertime.Year.ToString())
                                                                                    {
                                                                                        if ((new DateTime(this.servertime.Year, 1, 1, 0, 00, 00) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                        {
                                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                                {
                                                                                                    this._ryxxdt.Rows[j][7] += "缴费年度只能填写本年;";
                                                                                                }
                                                                                            this.ischeck = false;
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                            else if ((this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                            {
                                                                                if (paymentYear == this.servertime.AddYears(1).Year.ToString())
                                                                                {
                                                                                    if ((cs2 >= csq) && (cs2 <= csz))
                                                                                    {
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                        this.ischeck = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (this._cbryxz != "6")
                                                                                    {
                                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                            {
                                                                                                this._ryxxdt.Rows[j][7] += "缴费年度只能填写次年;";
                                                                                            }
                                                                                        this.ischeck = false;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            // Applies to every category but newborns, when
                                                            // _cbryxz isn't 5. The outer range holds for any
                                                            // servertime within its own year, so only its first
                                                            // branch runs. From January 2 to August 31 a payment
                                                            // year other than the current one is rejected, and
                                                            // in other months this block adds nothing.
                                                            if (this._cbryxz != "5" && !xsrcheck)
                                                            {
                                                                if ((new DateTime(this.servertime.Year - 1, 12, 31) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year + 1, 1, 1)))
                                                                {
                                                                    if (paymentYear != this.servertime.Year.ToString())
                                                                    {
                                                                        if ((new DateTime(this.servertime.Year, 1, 1, 0, 00, 00) < this.servertime) && (this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                        {
                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                {
                                                                                    this._ryxxdt.Rows[j][7] += "缴费年度只能填写本年;";
                                                                                }
                                                                            this.ischeck = false;
                                                                        }
                                                                    }
                                                                }
                                                                else if ((this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00)) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                {
                                                                    if (paymentYear != this.servertime.AddYears(1).Year.ToString())
                                                                        if (this._cbryxz != "6")
                                                                        {
                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                {
                                                                                    this._ryxxdt.Rows[j][7] += "缴费年度只能填写次年;";
                                                                                }
                                                                            this.ischeck = false;
                                                                        }
                                                                }
                                                            }

                                                            //新生儿非本年出生
                                                            if (xsrcheck)
                                                            {
                                                                if (!(this._csrq.Year == this.servertime.Year))
                                                                {
                                                                    if (paymentYear == this.servertime.Year.ToString())
                                                                    {
                                                                        DateTime zuihou1;
                                                                        DateTime zuihou2 = new DateTime(this.servertime.Year, 12, 31);
                                                                        DateTime zuihou3 = this._csrq.AddYears(1);
                                                                        DateTime zuihou4 = csz;
                                                                        zuihou1 = zuihou2;
                                                                        if (zuihou3 < zuihou1) zuihou1 = zuihou3;
                                                                        if (zuihou4 < zuihou1) zuihou1 = zuihou4;
                                                                        if (this.servertime > zuihou1)
                                                                        {
                                                                            if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                    this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                            this.ischeck = false;
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            //新生儿出生月份
                                                            if (xsrcheck)
                                                            {

                                                                // For births from January 2 to August 31 of the
                                                                // current year: paying the current year uses the
                                                                // same earliest-deadline test, and paying the next
                                                                // year is rejected with text that has no trailing
                                                                // semicolon. Births on January 1 or September 1
                                                                // match neither branch.
                                                                if (this._csrq < new DateTime(this.servertime.Year, 9, 1) && this._csrq > new DateTime(this.servertime.Year, 1, 1))
                                                                {
                                                                    if (paymentYear == this.servertime.Year.ToString())
                                                                    {
                                                                        DateTime zuihou1;
                                                                        DateTime zuihou2 = new DateTime(this.servertime.Year, 12, 31);
                                                                        DateTime zuihou3 = this._csrq.AddYears(1);
                                                                        DateTime zuihou4 = csz;
                                                                        zuihou1 = zuihou2;
                                                                        if (zuihou3 < zuihou1) zuihou1 = zuihou3;
                                                                        if (zuihou4 < zuihou1) zuihou1 = zuihou4;
                                                                        if (this.servertime > zuihou1)
                                                                        {
                                                                            if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                    this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                            this.ischeck = false;
                                                                        }
                                                                    }
                                                                    else
                                                                    {

                                                                        if(this.servertime.AddYears(1).Year.ToString() == paymentYear)
                                                                        {
                                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("只能缴本年"))
                                                                                {
                                                                                    this._ryxxdt.Rows[j][7] += "只能缴本年";
                                                                                }
                                                                            this.ischeck = false;
                                                                        }
                                                                    }
                                                                }
                                                                else if (this._csrq > new DateTime(this.servertime.Year, 9, 1, 0, 00, 00) && (this._csrq < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                                                                {
                                                                    if (paymentYear == this.servertime.Year.ToString())
                                                                    {
                                                                        if (this._ryxxdt.Rows[j][7] == null)
                                                                            this._ryxxdt.Rows[j][7] += "只能缴次年;";
                                                                        if (this._ryxxdt.Rows[j][7] != null)
                                                                            if (!this._ryxxdt.Rows[j][7].ToString().Contains("只能缴次年;"))
                                                                                this._ryxxdt.Rows[j][7] += "只能缴次年;";
                                                                        this.ischeck = false;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (this.servertime.AddYears(1).Year.ToString() == paymentYear)
                                                                        {
                                                                            {
                                                                                DateTime zuihou1;
                                                                                DateTime zuihou2 = new DateTime(this.servertime.AddYears(1).Year, 12, 31);
                                                                                DateTime zuihou3 = this._csrq.AddYears(1);
                                                                                DateTime zuihou4 = csz;
                                                                                zuihou1 = zuihou2;
                                                                                if (zuihou3 < zuihou1) zuihou1 = zuihou3;
                                                                                if (zuihou4 < zuihou1) zuihou1 = zuihou4;
                                                                                if (zuihou1 < csq || zuihou1 > csz)
                                                                                {
                                                                                    if (this._ryxxdt.Rows[j][7] == null) this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    if (this._ryxxdt.Rows[j][7] != null)
                                                                                        if (!this._ryxxdt.Rows[j][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                            this._ryxxdt.Rows[j][7] += "不在缴费时间内不允许缴费;";
                                                                                    this.ischeck = false;
                                                                                }
                                                                            }
                                                                        }
                                                                    }

                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (this._ryxxdt.Rows[j][7] == null)
                                                                this._ryxxdt.Rows[j][7] += "参保人员性质为空;";
                                                            if (this._ryxxdt.Rows[j][7] != null)
                                                                if (!this._ryxxdt.Rows[j][7].ToString().Contains("参保人员性质为空;"))
                                                                    this._ryxxdt.Rows[j][7] += "参保人员性质为空;";
                                                            this.ischeck = false;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // Paying the current year from September 1 onward needs confirmation.
                            // Cancel returns with nothing written back and the grid not filled,
                            // even when rows failed their checks.
                            if (paymentYear == this.servertime.Year.ToString() && this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 00, 00) && (this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59)))
                            {
                                if (MessageBox.Show(this.MainWindow, "您选择的是本年度城乡居民医疗保险。", "提示", "", MessageBoxButton.OKCancel, MessageBoxStyle.HTBlue, MessageBoxIco.ICON_WARNING) == MessageBoxResult.Cancel)
                                {
                                    return;
                                }
                            }
                            //校验完成
                            if (!this.ischeck)
                            {
                                ExcelHelper.TableToExcel(this._ryxxdt, dialog.FileName, false);
                                MessageBox.Show("填写数据有误，错误信息已写入到您导入的Excel中，请修改后重新导入。", MessageBoxStyle.HTOrange);
                                this.ischeck = true;
                                return;
                            }

                            //填充数据
                            for (int j = 0; j < this._ryxxdt.Rows.Count; j++)
                            {
                                if (j == 0)
                                {
                                    for (int c = 0; c < 8; c++)
                                    {
                                        Sheet[j, c] = _ryxxdt.Rows[j][c];
                                    }
                                }
                                else
                                {
                                    if (this._ryxxdt.Rows[j][0] == null) continue;
                                    if (this._ryxxdt.Rows[j][0].ToString().Trim().Length == 0) continue;
                                    for (int c = 0; c < this._ryxxdt.Columns.Count; c++)
                                    {
                                        //填充循环
                                        if (j >= Sheet.Rows)
                                        {
                                            //增加行
                                            this._geoPage.AddRow(j - 4);
                                        }
                                        if (c >= Sheet.ColumnCount)
                                        {
                                            break;
                                        }
                                        Sheet[j, c] = this._ryxxdt.Rows[j][c];
                                        // Each copied row's column-0 cell gets the full server
                                        // response as its Tag.
                                        if (c == 0)
                                        {
                                            unvell.ReoGrid.Cell cell = Sheet.GetCell(new CellPosition(j, 0));
                                            if (cell != null)
                                            {
                                                if (this._response != null)
                                                {
                                                    cell.Tag = this._response;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Reports a failed request after the data branch. A successful import gets
                        // here only when every check passed, and it then shows Save, hides the
                        // import and locks the detail sheet.
                        if (upload != null && !upload.Result)
                        {
                            MessageBox.Show("导入失败 " + upload.Error, MessageBoxStyle.HTOrange);
                            return;
                        }
                        btnSave.Visibility = Visibility.Visible;
                        btnInput_ryxx.Visibility = Visibility.Collapsed;

                        //汇总表
                        this.rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
                    }
                    catch (Exception ex)
                    {
                        // Any exception in the checks or the fill, such as a non-numeric amount or
                        // a malformed month from the server, is logged. isInput and ischeck are
                        // reset and a format message is shown, and nothing is written back.
                        MelraFen.Common.CommonFun.Log("CommonPage页面获取基础数据赋值控件部分", ex.ToString());
                        this.isInput = false;
                        this.ischeck = true;
                        MessageBox.Show("导入数据格式有误，请检查缴费金额等填写内容后重新导入。", MessageBoxStyle.HTOrange);
                    }
                }, true
                );
                progress.Start();
            }
            catch (Exception ex)
            {
                // Errors before the request, such as a failed workbook read, are only logged here.
                MelraFen.Common.CommonFun.Log("VirtualSBCXPage页面导入Excel查询", ex.ToString());
            }
        }

        /// <summary>
        /// 返回按钮
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Returns to the registration sheet, shows the import button again and clears the page
            // state. School users keep their fixed ID through Reload1, and other users lose it
            // through Reload.
            unvell.ReoGrid.Worksheet sheet = this.rgCell.GetWorksheetByName("登记信息");
            this.rgCell.CurrentWorksheet = sheet;
            btnReturn.Visibility = Visibility.Collapsed;
            btnSave.Visibility = Visibility.Collapsed;
            btnInput_ryxx.Visibility = Visibility.Visible;
            // The helper's sheet state is reset before this page's own fields are cleared.
            _geoPage.Reload();
            if (isschool)
            {
                Reload1();
            }
            else
            {
                Reload();
            }
        }
        /// <summary>
        /// 重置
        /// </summary>
        public void Reload()
        {
            isschool = false;
            _role = "";
            _cbrytslb_dm = string.Empty;
            _nsrsbh = string.Empty;
            _djxh = string.Empty;
            _zgswskfj_dm = string.Empty;
            _sqcz_dm = string.Empty;
            ischeck = true;
            _cbryxz = string.Empty;
            _gzyxm18bz = string.Empty;
            isInput = false;
            _ryxxdt = null;
            _response = null;
            file = string.Empty;
            btnSearch.Visibility = Visibility.Visible;
            txtXNDJXH.Visibility = Visibility.Visible;
        }
        /// <summary>
        /// Matches Reload except that it keeps isschool and _nsrsbh. A school user's locked ID then
        /// stays valid for the next search.
        /// </summary>
        public void Reload1()
        {
            _role = "";
            _cbrytslb_dm = string.Empty;
            _djxh = string.Empty;
            _zgswskfj_dm = string.Empty;
            _sqcz_dm = string.Empty;
            ischeck = true;
            _cbryxz = string.Empty;
            _gzyxm18bz = string.Empty;
            isInput = false;
            _ryxxdt = null;
            _response = null;
            file = string.Empty;
            btnSearch.Visibility = Visibility.Visible;
            txtXNDJXH.Visibility = Visibility.Visible;
        }
    }
}
