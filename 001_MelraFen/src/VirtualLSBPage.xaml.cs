/*
 * Drives a page that declares zero-amount medical insurance contributions for the people linked to
 * a virtual account, on a ReoGrid workbook whose sheet work is handed to the HTMultPersonalPage
 * held in _geoPage. The flow is search, then import, then save. btnSearch_Click loads registration
 * data and records _djxh and two codes. btnInput_ryxx_Click reads an Excel file, asks the server
 * about every ID number in it and checks each row against the returned registrations, the server
 * date and the payment year, and btnSave_Click submits only after an import has returned data. Row
 * errors collect in column 7 of _ryxxdt and clear ischeck. They are then written back into the
 * user's own workbook instead of filling the sheet, and btnReturn_Click with Reload or Reload1
 * clears the page state for the next round.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel.XNH.Respnose;
using MelraFen.Model.VirtualModel;
using Microsoft.Win32;
using System.Globalization;
using unvell.ReoGrid;

namespace MelraFen
{
    /// <summary>
    /// VirtualLSBPage.xaml 的交互逻辑
    /// </summary>
    public partial class VirtualLSBPage : HTBasePage
    {
        /// <summary>
        /// Holds the CBRYTSLB_DM of the CBXZ entry being classified in the import loop; it is
        /// overwritten for each entry and read only by the switches that set the three category
        /// flags for that entry.
        /// </summary>
        private string _cbrytslb_dm;
        private DateTime _ylxjrq;
        /// <summary>
        /// Set from a matched registration's CSRQ when it parses and is exactly ten characters
        /// long. Being a field, it keeps its value between rows and between imports, so a row whose
        /// CSRQ is empty or of another length is checked against the date set for an earlier row.
        /// </summary>
        private DateTime _csrq;
        /// <summary>
        /// The server date parsed from FWQSJ in yyyyMMdd form, so its time of day is always
        /// midnight. Every year window in the row checks compares against it rather than the local
        /// clock; for example FWQSJ 20240901 gives 1 September 2024 at 00:00.
        /// </summary>
        private DateTime servertime;

        /// <summary>
        /// Created in the constructor but usable only after Initial hands it the grid and the main
        /// window. Search, import, save, print and return all route their sheet reading, sheet
        /// writing and uploading through this object.
        /// </summary>
        private HTGeoPage _geoPage = null;
        /// <summary>
        /// Upper-cased in the constructor and compared with SA, A and U; any other value, or an
        /// empty one, makes the user a school user.
        /// </summary>
        private string _role = "";
        /// <summary>
        /// True for school users. It locks the taxpayer box to the user's own number, picks the
        /// school wording of the zero-amount note, and makes btnReturn_Click call Reload1, which
        /// keeps _nsrsbh. Only the constructor sets it to true; Reload sets it back to false.
        /// </summary>
        private bool isschool = false;
        /// <summary>
        /// Trimmed taxpayer number copied from the box when a search starts; save refuses to run
        /// while it is empty. Reload clears it, Reload1 keeps it.
        /// </summary>
        private string _nsrsbh = string.Empty;
        /// <summary>
        /// Copied from query.Djxh when a search completes. Import and save both stop with a message
        /// while it is empty, so a search must come first, and both reload methods clear it again.
        /// </summary>
        private string _djxh = string.Empty;
        /// <summary>
        /// Taken from DJ_SBF in the search response and sent as ZGSWSKFJ_DM in the import request;
        /// the import stops before calling the server while it is empty.
        /// </summary>
        private string _zgswskfj_dm = string.Empty;
        /// <summary>
        /// Taken from the first CBXZ of the first CBXX in the search response and sent as SQCZ_DM
        /// in the import request.
        /// </summary>
        private string _sqcz_dm = string.Empty;
        /// <summary>
        /// Any failed row check clears it. It is reset at the start of each import, after errors
        /// are written back and by Reload and Reload1.
        /// </summary>
        private bool ischeck = true;
        /// <summary>
        /// The CBRYXZ of the most recently checked CBXX. It is shared across rows and imports: when
        /// a CBXX has no CBRYXZ the earlier value stays, and the row limit at the start of the next
        /// import reads the value left by the previous one unless a reload cleared it.
        /// </summary>
        private string _cbryxz = string.Empty;
        private string _gzyxm18bz = string.Empty;

        /// <summary>
        /// Set true as soon as the import request returns data, before any row is checked;
        /// btnSave_Click refuses to run while it is false. The catch block of the import completion
        /// and both reload methods set it back to false.
        /// </summary>
        private bool isInput = false;
        /// <summary>
        /// The imported sheet, prepared as ten string columns c0 to c9. Rows 0 to 2 are header
        /// rows, with the payment year in row 1 column 1, and data starts at row 3. Going by the
        /// notes written, column 0 is the sequence number, 1 the name, 2 the ID type, 3 the ID
        /// number, 4 the sub-item text, 5 the amount, 6 the length of study, and 7 collects the
        /// error notes.
        /// </summary>
        private DataTable _ryxxdt = null;
        /// <summary>
        /// Parsed on the background thread and read by the completion callback; the first cell of
        /// each detail row copied to the sheet carries it as its Tag.
        /// </summary>
        private QUERY_XNPLCXJM_DJXX_Respnose_V1_0 _response = null;//申报返回
        /// <summary>
        /// Path of the imported workbook, passed to DeclareInfoWindow on save. When checks fail,
        /// the table with its error column is written back over the file chosen in the dialog.
        /// </summary>
        private string file = string.Empty;

        /// <summary>
        /// Hides the four action buttons until a search succeeds and works out from the signed-in
        /// role whether the user is a school user. School users get the taxpayer box filled with
        /// their own number and locked. Failures while reading the user info are only logged,
        /// leaving the page in its hidden-button state.
        /// </summary>
        public VirtualLSBPage()
        {
            InitializeComponent();
            _geoPage = new HTMultPersonalPage();
            btnReturn.Visibility = System.Windows.Visibility.Collapsed;
            btnSave.Visibility = System.Windows.Visibility.Collapsed;
            btnOutputExcel.Visibility = System.Windows.Visibility.Collapsed;
            btnInput_ryxx.Visibility = System.Windows.Visibility.Collapsed;
            try
            {
                //读取角色
                _role = CommonParam.UserInfo.USER_ROLE;
                if (!string.IsNullOrEmpty(_role))
                {
                    // Upper-casing makes the test case-insensitive: a role of "sa" counts as SA
                    // and leaves isschool false, while "teacher" would make it true.
                    if (_role.ToUpper() != "SA" && _role.ToUpper() != "A" && _role.ToUpper() != "U")
                    {
                        isschool = true;
                    }
                    else
                    {
                        isschool = false;
                    }
                }
                else
                {
                    // A missing role is treated like an unknown one, so the page falls back to the
                    // locked school view.
                    isschool = true;
                }
                if (isschool)
                {
                    //查询锁定
                    VirtualRegistrationNumberBox.IsEnabled = false;
                    VirtualRegistrationNumberBox.Text = CommonParam.UserInfo.NSRSBH;
                    // Nothing follows in the constructor, so the return only adds the message; the
                    // box is already locked and filled by this point.
                    if (string.IsNullOrEmpty(CommonParam.UserInfo.ID))
                    {
                        MessageBox.Show("读取角色失败，数据为空。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
            }
            catch (Exception exp)
            {
                CommonFun.Log("登录页面初始化Ukey信息失败", exp.ToString());
            }
        }

        /// <summary>
        /// Has to run before any button handler uses _geoPage, because it has no grid or main
        /// window until RgControl and MainWindow are set here and Init is called. Cell selection
        /// mode lets the user pick single cells on the current sheet.
        /// </summary>
        public override void Initial()
        {
            rgCell.CurrentWorksheet.SelectionMode = unvell.ReoGrid.WorksheetSelectionMode.Cell;
            _geoPage.RgControl = rgCell;
            _geoPage.MainWindow = this.MainWindow;
            _geoPage.Init();
        }

        /// <summary>
        /// Each branch hides the same six controls. For every sheet other than "登记信息" the hiding is
        /// skipped when that sheet is read-only, which is the state search and import leave the
        /// current sheet in when they finish, so the buttons they showed stay visible when the user
        /// comes back to such a sheet.
        /// </summary>
        private void rgCell_CurrentWorksheetChanged(object sender, EventArgs e)
        {
            if (rgCell.CurrentWorksheet.Name == "登记信息")
            {
                btnSave.Visibility = Visibility.Collapsed;
                VirtualRegistrationNumberBox.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
                btnReturn.Visibility = Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "汇总查询")
            {
                if (rgCell.CurrentWorksheet.HasSettings(unvell.ReoGrid.WorksheetSettings.Edit_Readonly))
                    return;
                btnSave.Visibility = Visibility.Collapsed;
                VirtualRegistrationNumberBox.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
                btnReturn.Visibility = Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "导入查询")
            {
                if (rgCell.CurrentWorksheet.HasSettings(unvell.ReoGrid.WorksheetSettings.Edit_Readonly))
                    return;
                btnSave.Visibility = Visibility.Collapsed;
                VirtualRegistrationNumberBox.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
                btnReturn.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (rgCell.CurrentWorksheet.HasSettings(unvell.ReoGrid.WorksheetSettings.Edit_Readonly))
                    return;
                VirtualRegistrationNumberBox.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnSave.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
                btnReturn.Visibility = Visibility.Collapsed;
            }
        }

        #region 获取基础数据
        /// <summary>
        /// Looks up registration data for the typed taxpayer number: the database is tried first
        /// and the web service only when the database gives nothing. The completion callback fills
        /// the sheet, keeps the two codes the import request needs, records _djxh and shows the
        /// import and export buttons. A message in query.Message, set when the web call fails, is
        /// shown and hides the import button again.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                QueryModel query = new QueryModel();
                if (string.IsNullOrEmpty(VirtualRegistrationNumberBox.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }
                query.Nsrsbh = VirtualRegistrationNumberBox.Text.Trim();
                _nsrsbh = VirtualRegistrationNumberBox.Text.Trim();

                _geoPage.AddSearchSheet();

                object data = null;
                UpLoadFiles upload = null;
                // The first callback runs on a BackgroundWorker, reporting progress through the
                // worker it receives; the second runs after it and is where controls are updated.
                // The captured variables data, upload and query are how results pass from one
                // callback to the other.
                MyProgress waitWindow = new MyProgress("正在读取数据,请等待...", (obj) =>
                {
                    try
                    {
                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");
                        // A null result from the database is the only thing that triggers the web
                        // request; any non-null result skips the web entirely.
                        data = _geoPage.GetDataFromDB(query);
                        if (data == null)
                        {
                            upload = _geoPage.GetDataFromWeb(query);
                            // On failure the error text travels back through query.Message, which
                            // the completion callback checks after the buttons have been shown.
                            if (upload.Result)//请求成功
                            {
                                data = _geoPage.ReadData(query, upload.ResponseStr);
                            }
                            else
                            {
                                query.Message = upload.Error;
                            }
                        }
                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(100, "完成读取数据...");
                    }
                    catch (Exception exp)
                    {
                        // Exceptions are logged only. data then stays null, so the completion
                        // callback leaves the sheet unfilled but still records _djxh and enables
                        // the buttons unless query.Message was set.
                        CommonFun.Log("CommonPage页面登记信息数据请求", exp.ToString());
                    }
                }, (obj) =>
                {
                    try
                    {
                        // When data is null the sheet is not filled and both codes keep their
                        // previous values, but the steps after this block still run.
                        if (data != null)
                        {
                            _geoPage.SetDataToSheet(data);
                            //获取执法税务科所
                            if (data is QUERY_XNH_Respnose_V1_0)
                            {
                                QUERY_XNH_Respnose_V1_0 query_xnh_respnose_v1_0 = data as QUERY_XNH_Respnose_V1_0;
                                if (query_xnh_respnose_v1_0 != null && query_xnh_respnose_v1_0.XNH_RDXX != null && query_xnh_respnose_v1_0.XNH_RDXX.CBXX != null)
                                {
                                    if (query_xnh_respnose_v1_0.DJ_SBF != null)
                                        _zgswskfj_dm = query_xnh_respnose_v1_0.DJ_SBF.ZGSWSKFJ_DM;
                                    // Index 0 is used on both arrays, so only the first CBXX and
                                    // its first CBXZ supply SQCZ_DM.
                                    if (query_xnh_respnose_v1_0.XNH_RDXX.CBXX != null && query_xnh_respnose_v1_0.XNH_RDXX.CBXX[0].CBXZ != null)
                                    {
                                        _sqcz_dm = query_xnh_respnose_v1_0.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                    }
                                    else
                                    {
                                        // Returning here skips everything below: _djxh is not
                                        // updated and the import and export buttons stay as they
                                        // were, so a virtual account without CBXZ cannot go on to
                                        // an import.
                                        MessageBox.Show("未找到该虚拟户参保信息。", MessageBoxStyle.HTOrange);
                                        return;
                                    }
                                }
                            }
                        }

                        // _djxh is read from the query after the lookup, whichever path filled it;
                        // an empty value leaves import and save blocked by their own checks.
                        _djxh = query.Djxh;
                        // Making the sheet read-only also makes rgCell_CurrentWorksheetChanged
                        // leave the buttons shown here alone when the user returns to this sheet.
                        rgCell.CurrentWorksheet.SetSettings(unvell.ReoGrid.WorksheetSettings.Edit_Readonly, true);
                        btnInput_ryxx.Visibility = Visibility.Visible;
                        btnOutputExcel.Visibility = Visibility.Visible;
                        btnReturn.Visibility = System.Windows.Visibility.Collapsed;

                        // A message set during the lookup, such as the web error, is shown and
                        // hides import again while export stays visible, so the template can still
                        // be saved.
                        if (!string.IsNullOrEmpty(query.Message))
                        {
                            MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                            btnInput_ryxx.Visibility = Visibility.Collapsed;
                        }
                    }
                    catch (Exception exp)
                    {
                        CommonFun.Log("VirtualPage页面登记信息数据赋值", exp.ToString());
                    }
                }, true);
                waitWindow.Start();
            }
            catch (Exception exp)
            {
                CommonFun.Log("VirtualPage页面登记信息", exp.ToString());
            }
        }
        #endregion

        #region 获取申报信息
        /// <summary>
        /// Submits the imported detail after a search and an import. The background callback runs
        /// four _geoPage steps in order, and each runs only when the previous one left
        /// upload.Result true, so the first failure stops the chain with its text kept in
        /// upload.Error. On success with a non-empty response the imported table and the sheet data
        /// go to DeclareInfoWindow; otherwise the error, or a default text when it is empty, is
        /// shown.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Both values come from a completed search, and either reload clears _djxh, so
                // after returning from the detail view a new search is needed before saving.
                if (string.IsNullOrEmpty(_nsrsbh) || string.IsNullOrEmpty(_djxh))
                {
                    MessageBox.Show("请先获取基础信息", MessageBoxStyle.HTOrange);
                    return;
                }
                // Save is refused until an import request has reached the server and returned
                // data.
                if (!isInput)
                {
                    MessageBox.Show("请先导入数据", MessageBoxStyle.HTOrange);
                    return;
                }
                UpLoadFiles upload = new UpLoadFiles();
                upload.Nsrsbh = _nsrsbh;
                upload.Djxh = _djxh;
                // The factory call prepares upload for this submission before the chain below
                // passes it from step to step.
                UpLoadFactory.SetSBF_SCJYModel(upload);
                MyProgress waitWindow = new MyProgress("正在提交数据,请等待...", (obj) =>
                {
                    try
                    {
                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在保存数据，请等待...");
                        // Each step returns the object handed to the next one, so upload always
                        // holds the latest step's Result, Error and ResponseStr when the
                        // completion callback reads it.
                        upload = _geoPage.GetReportData(upload);
                        if (upload.Result)
                        {
                            upload = _geoPage.GetFileEncryption(upload);
                        }
                        if (upload.Result)//xml文件生成
                        {
                            upload = _geoPage.GetXMLFile(upload);
                        }
                        if (upload.Result)//上传库表
                        {
                            upload = _geoPage.UpLoad(upload);
                        }
                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(100, "完成读取数据...");
                    }
                    catch (Exception exp)
                    {
                        CommonFun.Log("VirtualPage页面申报保存请求", exp.ToString());
                    }
                }, (obj) =>
                {
                    // Success needs both a true Result and a non-empty response; a true Result
                    // with an empty response falls to the error branch and shows the default text.
                    if (upload.Result && !string.IsNullOrEmpty(upload.ResponseStr))
                    {
                        // The detail sheet is read back as a DataTable and checked together with
                        // the upload before the declaration window may open.
                        DataTable data = (DataTable)_geoPage.GetSBDataFromSheet();
                        DeclareInfoWindow window = new DeclareInfoWindow(_ryxxdt, file);
                        window.isLSB = true;
                        window.Owner = this.MainWindow;
                        // The window only opens when Checkdata accepts the upload against the
                        // sheet data; otherwise this branch shows nothing more.
                        if (window.Checkdata(upload, data))
                        {
                            if (window.ShowDialog() == true)
                            {

                            }
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(upload.Error))
                        {
                            upload.Error = "申报失败";
                        }
                        MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                    }
                }, true);
                waitWindow.Start();
                // The save button is made visible as soon as the progress window has been started.
                btnSave.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception exp)
            {
                CommonFun.Log("VirtualPage页面申报保存", exp.ToString());
            }
        }
        #endregion

        #region 打印验证
        /// <summary>
        /// Delegates printing to _geoPage with the main window as owner; any exception is logged
        /// and not shown to the user.
        /// </summary>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _geoPage.Print(this.MainWindow);
            }
            catch (Exception exp)
            {
                CommonFun.Log("VirtualPage页面打印", exp.ToString());
            }
        }
        /// <summary>
        /// Hides the first Grid inside the first Panel child of the ReoGrid control. The casts
        /// assume that visual tree shape; if it differs, a cast yields null, the following access
        /// throws, the exception is logged and the element stays visible.
        /// </summary>
        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ((rgCell.Children[0] as System.Windows.Controls.Panel).Children[0] as System.Windows.Controls.Grid)
                    .Visibility = Visibility.Collapsed;
            }
            catch (Exception exp)
            {
                CommonFun.Log("VirtualPage页面加载", exp.ToString());
            }
        }
        #endregion

        #region 导出模板
        //导出Excel
        private void btnOutputExcel_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.Title = "请选择要保存的文件路径";
            fileDialog.DefaultExt = ".xls|.xlsx";
            fileDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
            fileDialog.FileName = "城乡居民虚拟户医疗社会保险费申报模板.xls";

            if (fileDialog.ShowDialog() == true)
            {
                // The path is relative, so FileInfo resolves it against the process's current
                // working directory rather than any fixed install folder.
                string sourceFile = "." + "\\temp\\城乡居民虚拟户医疗社会保险费申报模板.xls";
                System.IO.FileInfo temFile = new System.IO.FileInfo(sourceFile);
                if (temFile.Exists)
                {
                    temFile.CopyTo(fileDialog.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
                else
                {
                    MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                }
            }
        }
        #endregion

        #region 零申报
        /// <summary>
        /// Sends a request built on the SBF_SBBC model with a fixed ROOT tree, tagged with _nsrsbh.
        /// The work runs inside a WaitWindowBar shown modally through ShowDialog, so the handler
        /// returns only after that window closes. The completion callback has nothing in its try
        /// block, so the response in upload is not read by this handler.
        /// </summary>
        private void btnGoOn_Click(object sender, RoutedEventArgs e)
        {
            // NSRSBH and LS_XLH in this tree are literal values, not taken from the page; only
            // upload.Nsrsbh carries the searched taxpayer number.
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", "000000000000000000"));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("LS_XLH", "288538"));

            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            upload.Nsrsbh = _nsrsbh;

            WaitWindowBar waitWindow = new WaitWindowBar("正在发送数据,请等待...", (obj) =>
            {
                (obj as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在发送数据，请等待...");
                // SetReport attaches the tree to upload before HttpHelper sends it, and the using
                // block disposes the helper once GetFromServer returns.
                HttpCommon.SetReport(upload, xmlTreeNode);
                (obj as System.ComponentModel.BackgroundWorker).ReportProgress(50, string.Format("正在发送数据，请等待..."));
                using (HttpHelper request = new HttpHelper("申报存库", upload))
                {
                    request.GetFromServer();
                }
                (obj as System.ComponentModel.BackgroundWorker).ReportProgress(100, "发送数据完成...");
            }, (obj) =>
            {
                try
                {
                }
                catch (Exception exp)
                {
                    CommonFun.Log("PrintRecordPage页面数据赋值发生异常", exp.ToString());
                    MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                }
            });
            waitWindow.ShowDialog();

        }
        #endregion

        #region 导入数据
        //导入Excel
        private void btnInput_ryxx_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ischeck = true;
                // The old table is emptied and replaced so that no rows from an earlier import
                // survive; the columns are rebuilt below in either case.
                if (_ryxxdt != null)
                {
                    _ryxxdt.Rows.Clear();
                    _ryxxdt = new DataTable();
                }
                string jfnd = string.Empty;
                string sfzhm = string.Empty;
                // jfndss stays 0 when the payment year cell is empty, because the integer parse is
                // only tried for a non-empty value.
                int jfndss = 0;
                OpenFileDialog dialog = new OpenFileDialog();
                dialog.Multiselect = false;
                dialog.DefaultExt = ".xls|.xlsx";
                dialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                // Collects the ID numbers as one string, each followed by a pipe; two rows with
                // IDs A and B give "A|B|". The same string is sent to the server as CBCXJM_SFZJHM.
                string _sfzhms = "";
                if (dialog.ShowDialog() == true)
                {
                    file = dialog.FileName;
                    string sheetNames = string.Empty;
                    // A null list means the workbook could not be opened, and the message asks the
                    // user to close Excel and try again.
                    ArrayList list = ExcelHelper.ExcelToDataSetSheetName(file, out sheetNames);
                    if (list == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    string content = string.Empty;
                    if (_ryxxdt == null)
                    {
                        _ryxxdt = new DataTable();
                        // Ten columns named c0 to c9 are prepared for ExcelToCell, which is told
                        // to read ten columns; indexes 0 to 7 below rely on this layout.
                        for (int i = 0; i < 10; i++)
                        {
                            _ryxxdt.Columns.Add("c" + i);
                        }
                    }
                    else
                    {
                        _ryxxdt.Columns.Clear();
                        for (int i = 0; i < 10; i++)
                        {
                            _ryxxdt.Columns.Add("c" + i);
                        }
                    }
                    ExcelHelper.ExcelToCell(file, 10, 0, ref content, ref _ryxxdt);
                    // ExcelToCell can set the table to null through its ref parameter; content
                    // then carries the reason, shown in a second message.
                    if (_ryxxdt == null)
                    {
                        MessageBox.Show("导入申报信息有错", MessageBoxStyle.HTOrange);
                        MessageBox.Show(content, MessageBoxStyle.HTOrange);
                        return;
                    }
                    // Three rows or fewer means only the header rows are present, since data
                    // begins at row index 3.
                    if (_ryxxdt.Rows.Count <= 3)
                    {
                        MessageBox.Show("导入空模板", MessageBoxStyle.HTOrange);
                        return;
                    }
                    // AcceptChanges first puts every loaded row into the Unchanged state. Delete
                    // on an Unchanged row only marks it as deleted, so row indexes stay stable
                    // during the loop below; on a freshly added row Delete would remove it at once
                    // and the loop would skip the row that moved into its place.
                    _ryxxdt.AcceptChanges();
                    //去除空白行
                    for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                    {
                        // A row counts as blank when columns 0 to 7 are all empty after trimming;
                        // columns 8 and 9 are not looked at.
                        if (string.IsNullOrEmpty(_ryxxdt.Rows[i][0].ToString().Trim()
                            + _ryxxdt.Rows[i][1].ToString().Trim()
                            + _ryxxdt.Rows[i][2].ToString().Trim()
                            + _ryxxdt.Rows[i][3].ToString().Trim()
                            + _ryxxdt.Rows[i][4].ToString().Trim()
                            + _ryxxdt.Rows[i][5].ToString().Trim()
                            + _ryxxdt.Rows[i][6].ToString().Trim()
                            + _ryxxdt.Rows[i][7].ToString().Trim()))
                        {
                            _ryxxdt.Rows[i].Delete();//删除该行
                            continue;
                        }
                    }
                    //去除空白行
                    _ryxxdt.AcceptChanges();
                    //去除逗号
                    for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                    {
                        // By now the second AcceptChanges has removed the rows marked as deleted,
                        // so indexes run over non-blank rows only. Full-width commas in column 4
                        // become ASCII commas, so "a，b" turns into "a,b" before the sub-item text
                        // is compared later.
                        if (!string.IsNullOrEmpty(_ryxxdt.Rows[i][4].ToString().Trim()))
                        {
                            if (_ryxxdt.Rows[i][4].ToString().Contains("，"))
                                _ryxxdt.Rows[i][4] = _ryxxdt.Rows[i][4].ToString().Replace("，", ",");
                        }
                    }
                    //校验
                    if (_cbryxz != "7")
                    {
                        // 4003 is the three header rows plus 4000 data rows. The limit is skipped
                        // when _cbryxz is "7", and at this point _cbryxz still holds what the
                        // previous import left, because it is only assigned during the row checks
                        // further down.
                        if (_ryxxdt.Rows.Count > 4003)
                        {
                            MessageBox.Show("单次申报最多四千条。(提示校验)", MessageBoxStyle.HTOrange);
                            return;
                        }
                    }

                    string sfzh = string.Empty;
                    for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                    {
                        // Rows without an ID number are left out of the collected list and out of
                        // the duplicate test.
                        sfzh = _ryxxdt.Rows[i][3].ToString().Trim();
                        //导入身份证件号码重复的Excel文件，返回校验结果
                        if (string.IsNullOrEmpty(sfzh))
                            continue;
                        // The duplicate test is a substring search over everything collected so
                        // far. A row whose ID is already in _sfzhms gets the duplicate note once
                        // in column 7, clears ischeck and is not added to the list again.
                        if (_sfzhms != null && !_sfzhms.ToString().Contains(_ryxxdt.Rows[i][3].ToString()))
                        {
                            //去除换行
                            _sfzhms = _sfzhms.Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim();
                            _sfzhms = _sfzhms + sfzh + "|";
                        }
                        else
                        {
                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件号码重复;"))
                            {
                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "身份证件号码重复;";
                            }
                            ischeck = false;
                        }
                    }
                    // If no row had an ID number the list stays empty and the import stops before
                    // any request is made.
                    if (string.IsNullOrEmpty(_sfzhms.Trim()))
                    {
                        MessageBox.Show("身份证件号码为空", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                else
                {
                    return;
                }
                QueryModel query = new QueryModel();
                // _djxh and _zgswskfj_dm both come from btnSearch_Click; without a completed
                // search the import stops here, after the file has already been read and checked
                // for duplicates.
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
                object data = null;
                UpLoadFiles upload = null;
                // The background callback only builds and sends the request and parses the reply;
                // every row check and every control update happens in the completion callback.
                MyProgress waitWindow = new MyProgress("正在请求数据,请等待...", (obj) =>
                {
                    try
                    {
                        (obj as System.ComponentModel.BackgroundWorker).ReportProgress(0, "正在分析数据，请等待...");
                        // The request carries _djxh, the two codes kept by the search and the
                        // pipe-separated ID list built from the file.
                        upload = UpLoadFactory.CreateQUERY_XNPLCXJM_DJXXModel();
                        XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DJXH", this._djxh));
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", this._zgswskfj_dm));
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SQCZ_DM", _sqcz_dm));
                        xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("CBCXJM_SFZJHM", _sfzhms));
                        HttpCommon.SetReport(upload, xmlTreeNode);
                        using (HttpHelper request = new HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", upload))
                        {
                            request.GetFromServer();
                        }
                        // Only a successful request sets _response and data; on failure data stays
                        // null and the completion callback skips the checks and reports
                        // upload.Error.
                        if (upload.Result)//请求成功
                        {
                            // data holds the same object as _response, so the completion callback
                            // tests data for null and reads every field through _response.
                            _response = CommonFun.GetModelFromXML<QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                            data = _response;
                        }

                    }
                    catch (Exception exp)
                    {
                        // An exception here leaves data null; whether a failure message follows
                        // depends on upload, if it was already created, having Result false.
                        CommonFun.Log("VirtualSBCXPage页面获取批量城乡居民参保登记信息", exp.ToString());
                    }
                }, (obj) =>
                {
                    try
                    {
                        // All ParseExact calls below use zh-CN formatting with fixed patterns, so
                        // a KSJFYF or TZJFYF in any other form throws and ends in the catch at the
                        // bottom.
                        IFormatProvider ifp = new CultureInfo("zh-CN", true);
                        if (data != null)
                        {
                            // Switching to the detail sheet and reloading it happens before the
                            // checks, so the sheet is reset even when the checks fail or the
                            // import ends early.
                            unvell.ReoGrid.Worksheet ws = this.rgCell.GetWorksheetByName("明细申报");
                            rgCell.CurrentWorksheet = ws;
                            _geoPage.Reload();
                            btnReturn.Visibility = Visibility.Visible;
                            isInput = true;
                            _geoPage.SetDataToSheet(data);
                            // The service marks an empty result with the literal text "null" in
                            // JCSJ_SBF_MESS; any other text, or none, lets the checks continue.
                            if (!string.IsNullOrEmpty(_response.JCSJ_SBF_MESS))
                            {
                                if (_response.JCSJ_SBF_MESS == "null")
                                {
                                    MessageBox.Show("查询虚拟户关联人员为空，无法申报", MessageBoxStyle.HTOrange);
                                    return;
                                }
                            }

                            //获取服务器时间
                            if (!string.IsNullOrEmpty(_response.FWQSJ) && _response.FWQSJ.Length == 8)
                            {
                                servertime = DateTime.ParseExact(_response.FWQSJ, "yyyyMMdd", ifp);
                            }
                            else
                            {
                                MessageBox.Show("服务器时间返回错误。", MessageBoxStyle.HTOrange);
                                return;
                            }
                            //获取缴费年度
                            jfnd = _ryxxdt.Rows[1][1].ToString().Trim();
                            if (!string.IsNullOrEmpty(jfnd))
                            {
                                // Example: "2025" gives jfndss 2025, while "2025年" fails the parse
                                // and ends the import with a message.
                                if (!int.TryParse(jfnd.ToString(), out jfndss))
                                {
                                    MessageBox.Show("缴费年度填写错误，请正常填写数字类型。", MessageBoxStyle.HTOrange);
                                    return;
                                }
                            }

                            // Starting at 1 and skipping indexes below 3 means the loop works on
                            // data rows only, from row 3 on.
                            for (int i = 1; i < _ryxxdt.Rows.Count; i++)
                            {
                                if (i < 3)
                                    continue;
                                //判断是否  校验
                                if (string.IsNullOrEmpty(_ryxxdt.Rows[i][0].ToString().Trim()
                                + _ryxxdt.Rows[i][1].ToString().Trim()
                                + _ryxxdt.Rows[i][2].ToString().Trim()
                                + _ryxxdt.Rows[i][3].ToString().Trim()
                                + _ryxxdt.Rows[i][4].ToString().Trim()
                                + _ryxxdt.Rows[i][5].ToString().Trim()
                                + _ryxxdt.Rows[i][6].ToString().Trim()
                                + _ryxxdt.Rows[i][7].ToString().Trim()))
                                {
                                    // A data row blank in columns 0 to 7 gets a note asking the
                                    // user to delete it and fails the import.
                                    _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "请删除空白行;";
                                    ischeck = false;
                                }
                                else
                                {
                                    // sfzhm is the untrimmed ID text; it must equal the server's
                                    // SFZJHM exactly for any of the matches below.
                                    sfzhm = _ryxxdt.Rows[i][3].ToString();

                                    #region  登记信息身份证信息异常校验
                                    // CWMX.ROW entries pair an SFZJHM with a CWYY text. Each
                                    // non-empty CWYY for this row's ID is appended once with a
                                    // trailing semicolon and clears ischeck. The empty-ID test
                                    // inside runs once per CWMX entry, but its Contains guard
                                    // keeps the note single.
                                    if (_response.CWMX != null && _response.CWMX.ROW != null)
                                    {
                                        foreach (MelraFen.Model.VirtualModel.ROW row in _response.CWMX.ROW)
                                        {
                                            if (string.IsNullOrEmpty(_ryxxdt.Rows[i][3].ToString()))
                                            {
                                                if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证不允许为空"))
                                                {
                                                    _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "身份证不允许为空;";
                                                }
                                                ischeck = false;
                                            }
                                            if (sfzhm == row.SFZJHM)
                                            {
                                                if (row.CWYY != null && !string.IsNullOrEmpty(row.CWYY))
                                                {
                                                    if (_ryxxdt.Rows[i][7] == null)
                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + row.CWYY + ";";
                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains(row.CWYY + ";"))
                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + row.CWYY + ";";
                                                    ischeck = false;
                                                }
                                            }
                                        }
                                    }
                                    #endregion
                                    //是否查询到多条参保信息
                                    int duoyuCangbao = 0;
                                    // duoyuCangbao counts the DJXX entries that share this row's
                                    // ID. A count above 1 means the row must name its sub-item in
                                    // column 4 so that only the matching CBXZ entries run the
                                    // checks.
                                    foreach (MelraFen.Model.VirtualModel.DJXX row in _response.XNPL_DJXX?.DJXX ?? new MelraFen.Model.VirtualModel.DJXX[0])
                                    {
                                        if (sfzhm == row.SFZJHM)
                                            duoyuCangbao++;
                                    }
                                    //遍历匹配
                                    foreach (MelraFen.Model.VirtualModel.DJXX row in _response.XNPL_DJXX?.DJXX ?? new MelraFen.Model.VirtualModel.DJXX[0])
                                    {
                                        // Every DJXX entry with this ID is checked in turn; with
                                        // several matches, the sub-item filter further in decides
                                        // which CBXZ entries go on to the checks.
                                        if (sfzhm == row.SFZJHM)
                                        {
                                            // IsConsist is the sub-item text from column 4, with
                                            // commas already normalised; it drives both the
                                            // several-registration filter and the category
                                            // overrides below.
                                            string IsConsist = _ryxxdt.Rows[i][4].ToString();
                                            // A CSRQ that DateTime.TryParse rejects marks the row
                                            // with the wrong-ID note. One that parses but is not
                                            // ten characters long leaves _csrq unchanged. Example:
                                            // "2015-03-08" parses and sets _csrq to 8 March 2015.
                                            if (!string.IsNullOrEmpty(row.CSRQ))
                                            {
                                                DateTime dateTime = DateTime.MinValue;
                                                if (DateTime.TryParse(row.CSRQ, out dateTime))
                                                {
                                                    if (!string.IsNullOrEmpty(row.CSRQ) && row.CSRQ.Length == 10)
                                                    {
                                                        _csrq = DateTime.ParseExact(row.CSRQ, "yyyy-MM-dd", ifp);
                                                    }
                                                }
                                                else
                                                {
                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件号码有误;"))
                                                    {
                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "身份证件号码有误;";
                                                    }
                                                    ischeck = false;
                                                }

                                            }
                                            // Every CBXZ of every CBXX in the matched entry is
                                            // checked on its own, so one row can collect notes
                                            // from several entries; texts appended behind a
                                            // Contains guard still appear only once.
                                            foreach (MelraFen.Model.VirtualModel.CBXX row1 in row.CXJM_CBXX.CBXX)
                                            {
                                                //是否院校学生
                                                //高中以下学生儿童：102120000320、102120000321、102120000322、102120000323、102120000324、102120000325
                                                //成年高中以下学生儿童：102120000350、102120000351、102120000352、102120000353、102120000354、102120000355
                                                //大学生：102120000330、102120000331、102120000332、102120000333、102120000334、102120000335、102120000336
                                                //研究生：102120000310、102120000311、102120000312、102120000313、102120000314、102120000315、102120000316、102120000317、102120000318
                                                foreach (MelraFen.Model.VirtualModel.CBXZ row1byte in row1.CXJM_CBXZ.CBXZ)
                                                {
                                                    //是否是 小于18岁规定
                                                    bool isXueshengetc = false;
                                                    //是否成年高中以下学生儿童
                                                    bool isCNGZYXxksert = false;
                                                    //是否是院校
                                                    bool isyuanxiao = false;
                                                    // The three flags start false for each CBXZ and are
                                                    // set from its CBRYTSLB_DM by the switches below,
                                                    // following the code groups in the comment above:
                                                    // the first switch sets isXueshengetc, the second
                                                    // isCNGZYXxksert, and the last two both set
                                                    // isyuanxiao. A code in none of the groups leaves
                                                    // all three false, so only the general checks apply
                                                    // to that entry.
                                                    _cbrytslb_dm = row1byte.CBRYTSLB_DM;
                                                    switch (_cbrytslb_dm)
                                                    {
                                                        case "102120000320":
                                                            isXueshengetc = true;
                                                            break;
                                                        case "102120000321":
                                                            isXueshengetc = true;
                                                            break;
                                                        case "102120000322":
                                                            isXueshengetc = true;
                                                            break;
                                                        case "102120000323":
                                                            isXueshengetc = true;
                                                            break;
                                                        case "102120000324":
                                                            isXueshengetc = true;
                                                            break;
                                                        case "102120000325":
                                                            isXueshengetc = true;
                                                            break;
                                                    }
                                                    switch (_cbrytslb_dm)
                                                    {
                                                        case "102120000350":
                                                            isCNGZYXxksert = true;
                                                            break;
                                                        case "102120000351":
                                                            isCNGZYXxksert = true;
                                                            break;
                                                        case "102120000352":
                                                            isCNGZYXxksert = true;
                                                            break;
                                                        case "102120000353":
                                                            isCNGZYXxksert = true;
                                                            break;
                                                        case "102120000354":
                                                            isCNGZYXxksert = true;
                                                            break;
                                                        case "102120000355":
                                                            isCNGZYXxksert = true;
                                                            break;
                                                    }

                                                    switch (_cbrytslb_dm)
                                                    {
                                                        case "102120000330":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000331":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000332":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000333":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000334":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000335":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000336":
                                                            isyuanxiao = true;
                                                            break;
                                                    }

                                                    // This second switch feeds the same isyuanxiao flag
                                                    // as the one above, so both code groups get
                                                    // identical checks.
                                                    switch (_cbrytslb_dm)
                                                    {
                                                        case "102120000310":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000311":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000312":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000313":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000314":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000315":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000316":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000317":
                                                            isyuanxiao = true;
                                                            break;
                                                        case "102120000318":
                                                            isyuanxiao = true;
                                                            break;
                                                    }

                                                    // With several registrations for one ID, a sub-item
                                                    // that PDZszmIsRight accepts selects the CBXZ whose
                                                    // CBRYTSLB_MC contains it and skips the rest with
                                                    // continue. An unaccepted sub-item adds the
                                                    // several-registrations note and skips this CBXZ the
                                                    // first time; once the note is present the CBXZ
                                                    // falls through to the checks. With a single
                                                    // registration this block does nothing.
                                                    try
                                                    {
                                                        if (duoyuCangbao > 1)
                                                        {
                                                            if (CommonFun.PDZszmIsRight(IsConsist))
                                                            {
                                                                if (!row1byte.CBRYTSLB_MC.Trim().ToString().Contains(IsConsist))
                                                                {
                                                                    continue;
                                                                }

                                                            }
                                                            else
                                                            {
                                                                if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("查询到多条参保登记，请核实无误后填写正确的征收子目;"))
                                                                {
                                                                    _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "查询到多条参保登记，请核实无误后填写正确的征收子目;";
                                                                    ischeck = false;
                                                                    continue;
                                                                }
                                                                ischeck = false;
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("查询到多条参保登记，请核实无误后填写正确的征收子目;"))
                                                        {
                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "查询到多条参保登记，请核实无误后填写正确的征收子目;";
                                                            ischeck = false;
                                                            continue;
                                                        }
                                                        ischeck = false;
                                                    }

                                                    //查询到多条参保登记
                                                    if (duoyuCangbao > 1 && string.IsNullOrEmpty(IsConsist.Trim()))
                                                    {
                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("查询到多条参保登记，请核实无误后填写正确的征收子目;"))
                                                        {
                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "查询到多条参保登记，请核实无误后填写正确的征收子目;";
                                                            ischeck = false;
                                                            continue;
                                                        }
                                                        ischeck = false;

                                                    }
                                                    // The sub-item text overrides the code-based
                                                    // category: text containing "高中以下学生儿童" or "新生儿"
                                                    // moves the CBXZ from isXueshengetc to
                                                    // isCNGZYXxksert, so it gets the GZYXM18BZ checks
                                                    // instead of the isXueshengetc ones. isyuanxiao is
                                                    // not touched.
                                                    if (IsConsist.Contains("高中以下学生儿童"))
                                                    {
                                                        isCNGZYXxksert = true;
                                                        isXueshengetc = false;
                                                    }
                                                    if (IsConsist.Contains("新生儿"))
                                                    {
                                                        isXueshengetc = false;
                                                        isCNGZYXxksert = true;
                                                    }
                                                    //增加身份证验证
                                                    //是否必填校验的行
                                                    if (string.IsNullOrEmpty(_ryxxdt.Rows[i][3].ToString()))
                                                    {
                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证不允许为空"))
                                                        {
                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "身份证不允许为空;";
                                                        }
                                                        ischeck = false;
                                                    }
                                                    //判断参保人员性质
                                                    if (row1.CBRYXZ != null && !string.IsNullOrEmpty(row1.CBRYXZ))
                                                    {
                                                        this._cbryxz = row1.CBRYXZ;
                                                    }
                                                    else
                                                    {
                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("返回特殊人员类别名称不对;"))
                                                        {
                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "返回特殊人员类别名称不对;";
                                                        }
                                                        ischeck = false;
                                                    }

                                                    // Required-field and amount checks run here once per
                                                    // CBXZ; each of them checks for its note with
                                                    // Contains before appending it.
                                                    if (row.SFZJHM == sfzhm)
                                                    {
                                                        //非院校学生不允许填写学制
                                                        if (!isyuanxiao && !string.IsNullOrEmpty(_ryxxdt.Rows[i][6].ToString()))
                                                        {
                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "非院校学生不允许填写学制;";
                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("非院校学生不允许填写学制;"))
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "非院校学生不允许填写学制;";
                                                            ischeck = false;
                                                        }

                                                        //增加零申报判断 0为零申报
                                                        if (isschool)
                                                        {
                                                            //校验
                                                            if (!string.IsNullOrEmpty(_ryxxdt.Rows[i][5].ToString().Trim()))
                                                            {
                                                                if (Double.Parse(_ryxxdt.Rows[i][5].ToString().Trim()) != 0)
                                                                {
                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "单位虚拟户医疗申报（零申报）只支持零申报;";
                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("单位虚拟户医疗申报（零申报）只支持零申报;"))
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "单位虚拟户医疗申报（零申报）只支持零申报;";
                                                                    ischeck = false;
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            //校验
                                                            if (!string.IsNullOrEmpty(_ryxxdt.Rows[i][5].ToString().Trim()))
                                                            {
                                                                if (Double.Parse(_ryxxdt.Rows[i][5].ToString().Trim()) != 0)
                                                                {
                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "虚拟户医疗申报（零申报）只支持零申报;";
                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("虚拟户医疗申报（零申报）只支持零申报;"))
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "虚拟户医疗申报（零申报）只支持零申报;";
                                                                    ischeck = false;
                                                                }
                                                            }
                                                        }
                                                        //不能为空
                                                        if (string.IsNullOrEmpty(_ryxxdt.Rows[i][5].ToString().Trim()))
                                                        {
                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费金额不允许为空;";
                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费金额不允许为空;"))
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费金额不允许为空;";
                                                            ischeck = false;
                                                        }
                                                        // Columns 0, 1 and 2 are required; column 0 also
                                                        // decides later which rows are copied to the sheet.
                                                        if (string.IsNullOrEmpty(_ryxxdt.Rows[i][0].ToString().Trim()))
                                                        {
                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "序号不允许为空;";
                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("序号不允许为空;"))
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "序号不允许为空;";
                                                            ischeck = false;
                                                        }
                                                        if (string.IsNullOrEmpty(_ryxxdt.Rows[i][1].ToString().Trim()))
                                                        {
                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "姓名不允许为空;";
                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("姓名不允许为空;"))
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "姓名不允许为空;";
                                                            ischeck = false;
                                                        }
                                                        if (string.IsNullOrEmpty(_ryxxdt.Rows[i][2].ToString()))
                                                        {
                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "身份证件类型不允许为空;";
                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件类型不允许为空;"))
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "身份证件类型不允许为空;";
                                                            ischeck = false;
                                                        }
                                                        //社区为空不进行判断
                                                        //判断社区
                                                        if (!string.IsNullOrEmpty(_cbryxz) && _cbryxz.ToLower() != "null")
                                                        {
                                                            string shequ = string.Empty;
                                                            switch (_cbryxz)
                                                            {
                                                                case "1"://福利机构

                                                                    shequ = "福利机构";
                                                                    break;
                                                                case "2"://工作站

                                                                    shequ = "工作站";
                                                                    break;
                                                                case "3"://行政村
                                                                    shequ = "行政村";
                                                                    break;
                                                                case "4"://家庭户
                                                                    shequ = "家庭户";
                                                                    break;
                                                                case "5"://接续户
                                                                    shequ = "接续户";
                                                                    break;
                                                                case "6"://六大户
                                                                    shequ = "六大户";
                                                                    break;
                                                                case "7"://院校
                                                                    shequ = "院校";
                                                                    break;
                                                                case "8"://中小学
                                                                    shequ = "中小学";
                                                                    break;
                                                                case "9"://其他
                                                                    shequ = "其他";
                                                                    break;
                                                                default:
                                                                    shequ = "待确认";
                                                                    break;
                                                            }
                                                            //判断本年度
                                                            bool isbendandu = false;
                                                            // The year is compared as text, so isbendandu is
                                                            // true only when the server year is 2020. ksjfyf is
                                                            // then September 1 of the server year; in any other
                                                            // year it is January 1 of the next year. Example: a
                                                            // server date of 2024-05-10 gives isbendandu false
                                                            // and ksjfyf 2025-01-01.
                                                            if (this.servertime.Year.ToString() == new DateTime(2020, 1, 1).Year.ToString())
                                                            {
                                                                isbendandu = true;
                                                            }
                                                            else
                                                            {
                                                                isbendandu = false;
                                                            }
                                                            DateTime ksjfyf = DateTime.MinValue;
                                                            if (isbendandu)
                                                            {
                                                                ksjfyf = new DateTime(this.servertime.Year, 9, 1);
                                                            }
                                                            else
                                                            {
                                                                ksjfyf = new DateTime(this.servertime.Year + 1, 1, 1);
                                                            }
                                                            // KSJFYF and TZJFYF must be in yyyy-MM form and
                                                            // parse to the first day of their month; any other
                                                            // form throws and ends in the catch at the bottom.
                                                            DateTime ksjfyValue = DateTime.ParseExact(row1byte.KSJFYF, "yyyy-MM", ifp);
                                                            DateTime tzjfyValue = DateTime.ParseExact(row1byte.TZJFYF, "yyyy-MM", ifp);
                                                            // tzjfyValue is moved to the last day of its month
                                                            // so the whole month counts, e.g. "2024-06" becomes
                                                            // 2024-06-30. Year 9999 is left at the first of its
                                                            // month, since adding a month to December 9999 would
                                                            // throw ArgumentOutOfRangeException.
                                                            if (tzjfyValue.Year == 9999)
                                                            {

                                                            }
                                                            else
                                                            {
                                                                tzjfyValue = new DateTime(tzjfyValue.Year, tzjfyValue.Month, 1).AddMonths(1).AddDays(-1);
                                                            }
                                                            //次年 开年份
                                                            DateTime
                                                                cinianji = this.servertime.AddYears(1);
                                                            if (isbendandu)
                                                            {
                                                                //缴费年度填本年  
                                                                if (isXueshengetc)
                                                                {
                                                                    if (this.servertime <= _csrq.AddYears(1))
                                                                    {
                                                                        if (jfnd != this.servertime.Year.ToString())
                                                                        {
                                                                        }

                                                                    }
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // After June 30 and before September 1 of a year
                                                                // other than 2020, an isXueshengetc entry whose
                                                                // jfndss differs from the server year stops the
                                                                // whole import with a message; an empty payment year
                                                                // counts as 0 and stops it too. No notes are written
                                                                // back to the file and nothing reaches the sheet.
                                                                // Example: server date 2024-07-15 with payment year
                                                                // 2025.
                                                                if (new DateTime(this.servertime.Year, 6, 30) < this.servertime && this.servertime < new DateTime(this.servertime.Year, 9, 1))
                                                                {
                                                                    if (isXueshengetc)
                                                                    {
                                                                        if (!(jfndss == this.servertime.Year))
                                                                        {
                                                                            MessageBox.Show("缴填写缴费年度" + jfnd + "有误。", MessageBoxStyle.HTOrange);
                                                                            return;
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // Groups 5 and 4 always fail. These notes have no
                                                            // Contains guard, so each is appended once for every
                                                            // CBXZ checked.
                                                            if (_cbryxz == "5")
                                                            {
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "接续户人员不允许虚拟户申报;";
                                                                ischeck = false;
                                                            }

                                                            if (_cbryxz == "4")
                                                            {
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "家庭户人员不允许虚拟户申报;";
                                                                ischeck = false;
                                                            }
                                                            // Group 6 ties the payment year to the server date:
                                                            // after January 1 and before September 1 it must be
                                                            // the server year; after August 31 12:59:59 and
                                                            // before December 31 12:59:59 it may be the server
                                                            // year or the next. Since servertime is midnight,
                                                            // only January 1 reaches the last branch, which
                                                            // always adds the combined note. Example: 2024-10-02
                                                            // accepts 2024 or 2025.
                                                            if (_cbryxz == "6")
                                                            {
                                                                if (new DateTime(this.servertime.Year, 1, 1, 0, 0, 0) < this.servertime && this.servertime < new DateTime(this.servertime.Year, 9, 1))
                                                                {
                                                                    if (jfnd != this.servertime.Year.ToString())
                                                                    {
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "虚拟户申报，1-8月份申报本年;";
                                                                        ischeck = false;
                                                                    }
                                                                }
                                                                else if (this.servertime > new DateTime(this.servertime.Year, 8, 31, 12, 59, 59) && this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                                                                {
                                                                    if (!(jfnd == (this.servertime.Year + 1).ToString() || jfnd == this.servertime.Year.ToString()))
                                                                    {
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "虚拟户申报，9-12月份申报本年和次年;";
                                                                        ischeck = false;
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "虚拟户申报，1-8月份申报本年，9-12月份申报本年和次年;";
                                                                    ischeck = false;
                                                                }
                                                            }
                                                            // isXueshengetc entries are only allowed in groups
                                                            // 7, 3, 4 and 8. For those, outside 2020, the date
                                                            // window applies: ksjfyf is the next January 1, so
                                                            // the first test holds on every server date except
                                                            // January 1 itself. A payment year equal to the
                                                            // server year then needs the server date between
                                                            // ksjfyValue and tzjfyValue; any other year fails
                                                            // only before September 1.
                                                            if (isXueshengetc)
                                                            {
                                                                if (_cbryxz != "7"
                                                                    && _cbryxz != "3"
                                                                    && _cbryxz != "4"
                                                                    && _cbryxz != "8")
                                                                {
                                                                    _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "成年居民社区村组为家庭户，接续户，院校，中小学等不允许申报;";
                                                                    ischeck = false;
                                                                }
                                                                else
                                                                {
                                                                    if (!isbendandu)
                                                                    {
                                                                        if (this.servertime < ksjfyf && this.servertime > new DateTime(this.servertime.Year, 1, 1))
                                                                        {
                                                                            if (jfnd == this.servertime.Year.ToString())
                                                                            {
                                                                                // Example: KSJFYF "2024-03" and TZJFYF "2024-08"
                                                                                // give 1 March to 31 August 2024, so a server date
                                                                                // of 2024-09-10 with payment year 2024 fails here.
                                                                                if (!(this.servertime >= ksjfyValue && this.servertime <= tzjfyValue))
                                                                                {
                                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                    ischeck = false;

                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Outside the server year, the note is added only
                                                                                // while the server date is after January 1 and
                                                                                // before September 1; later in the year a different
                                                                                // payment year passes this branch.
                                                                                if (jfnd != this.servertime.Year.ToString() && (new DateTime(this.servertime.Year, 1, 1, 0, 0, 0) < this.servertime && this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                {

                                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写本年;";
                                                                                    ischeck = false;
                                                                                }
                                                                            }
                                                                        }
                                                                        else if (this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 0, 0) && this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                                                                        {
                                                                            if (jfnd == cinianji.Year.ToString())
                                                                            {
                                                                                if (!(cinianji >= ksjfyValue && cinianji <= tzjfyValue))
                                                                                {
                                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                    ischeck = false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                // Group 6 is exempt from this note; its payment year
                                                                                // is governed by the group 6 rule above.
                                                                                if (_cbryxz != "6")
                                                                                {
                                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写次年;";
                                                                                    ischeck = false;
                                                                                }
                                                                            }
                                                                        }

                                                                    }
                                                                }
                                                            }

                                                            //城乡居民新生儿村组判断
                                                            if (isXueshengetc)
                                                            {
                                                                // For isXueshengetc, XSRBZ "Y" always fails with the
                                                                // over-one-year note. Otherwise the group must be 7,
                                                                // 3, 4 or 8, and the note for any other group names
                                                                // it through shequ.
                                                                if (row.XSRBZ == "Y")
                                                                {
                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "新生儿满一周岁不允许申报，如需申报请变更特殊人员身份;";
                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("新生儿满一周岁不允许申报，如需申报请变更特殊人员身份;"))
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "新生儿满一周岁不允许申报，如需申报请变更特殊人员身份;";
                                                                    ischeck = false;
                                                                }
                                                                else
                                                                {
                                                                    if (_cbryxz != "7"
                                                                        && _cbryxz != "3"
                                                                        && _cbryxz != "4"
                                                                        && _cbryxz != "8")
                                                                    {
                                                                        if (_ryxxdt.Rows[i][7] == null)
                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "新生儿未满一周岁村组为" + shequ + "的不允许申报;";
                                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("新生儿未满一周岁村组为" + shequ + "的不允许申报;"))
                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "新生儿未满一周岁村组为" + shequ + "的不允许申报;";
                                                                        ischeck = false;
                                                                    }

                                                                }
                                                            }

                                                            //城乡居民高中以下学生儿童判断
                                                            if (isCNGZYXxksert)
                                                            {
                                                                // isCNGZYXxksert entries branch on GZYXM18BZ: "N"
                                                                // and "Y" both require group 7, 3, 4, 5 or 6 and
                                                                // then run the same date window as the isXueshengetc
                                                                // check, differing only in the failure note. An
                                                                // empty or other value skips both branches.
                                                                if (!string.IsNullOrEmpty(row.GZYXM18BZ))
                                                                {
                                                                    if (row.GZYXM18BZ == "N")
                                                                    {
                                                                        if (_cbryxz != "7"
                                                                        && _cbryxz != "3"
                                                                        && _cbryxz != "4"
                                                                        && _cbryxz != "5"
                                                                         && _cbryxz != "6")
                                                                        {
                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "高中以下学生儿童未满18周岁，社区村组为" + shequ + "不允许通过虚拟户申报;";
                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("高中以下学生儿童未满18周岁，社区村组为" + shequ + "不允许通过虚拟户申报;"))
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "高中以下学生儿童未满18周岁，社区村组为" + shequ + "不允许通过虚拟户申报;";
                                                                            ischeck = false;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (!isbendandu)
                                                                            {
                                                                                if (this.servertime < ksjfyf && this.servertime > new DateTime(this.servertime.Year, 1, 1))
                                                                                {
                                                                                    if (jfnd == this.servertime.Year.ToString())
                                                                                    {
                                                                                        if (!(this.servertime >= ksjfyValue && this.servertime <= tzjfyValue))
                                                                                        {
                                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                            ischeck = false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (jfnd != this.servertime.Year.ToString() && (new DateTime(this.servertime.Year, 1, 1, 0, 0, 0) < this.servertime && this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                        {

                                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写本年;";
                                                                                            ischeck = false;
                                                                                        }

                                                                                    }

                                                                                }
                                                                                else if (this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 0, 0) && this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                                                                                {
                                                                                    if (jfnd == cinianji.Year.ToString())
                                                                                    {
                                                                                        if (!(cinianji >= ksjfyValue && cinianji <= tzjfyValue))
                                                                                        {
                                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                            ischeck = false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (_cbryxz != "6")
                                                                                        {
                                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写次年;";
                                                                                            ischeck = false;
                                                                                        }
                                                                                    }
                                                                                }

                                                                            }
                                                                        }
                                                                    }
                                                                    //年满18岁
                                                                    if (row.GZYXM18BZ == "Y")
                                                                    {
                                                                        // The "Y" branch uses the same group list as the "N"
                                                                        // branch; entries outside it get the note asking for
                                                                        // a change of personal status.
                                                                        if (_cbryxz != "7"
                                                                        && _cbryxz != "3"
                                                                        && _cbryxz != "4"
                                                                        && _cbryxz != "5"
                                                                         && _cbryxz != "6")
                                                                        {
                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "年满18周岁，非学校村组的高中以下学生儿童，请在社保经办机构变更人员身份;";
                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("年满18周岁，非学校村组的高中以下学生儿童，请在社保经办机构变更人员身份;"))
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "年满18周岁，非学校村组的高中以下学生儿童，请在社保经办机构变更人员身份;";
                                                                            ischeck = false;
                                                                        }
                                                                        else
                                                                        {
                                                                            if (!isbendandu)
                                                                            {
                                                                                if (this.servertime < ksjfyf && this.servertime > new DateTime(this.servertime.Year, 1, 1))
                                                                                {
                                                                                    if (jfnd == this.servertime.Year.ToString())
                                                                                    {
                                                                                        if (!(this.servertime >= ksjfyValue && this.servertime <= tzjfyValue))
                                                                                        {
                                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                            ischeck = false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (jfnd != this.servertime.Year.ToString() && (new DateTime(this.servertime.Year, 1, 1, 0, 0, 0) < this.servertime && this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                        {

                                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写本年;";
                                                                                            ischeck = false;
                                                                                        }
                                                                                    }
                                                                                }
                                                                                else if (this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 0, 0) && this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                                                                                {
                                                                                    if (jfnd == cinianji.Year.ToString())
                                                                                    {
                                                                                        if (!(cinianji >= ksjfyValue && cinianji <= tzjfyValue))
                                                                                        {
                                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                            ischeck = false;
                                                                                        }
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        if (_cbryxz != "6")
                                                                                        {
                                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写次年;";
                                                                                            ischeck = false;
                                                                                        }
                                                                                    }
                                                                                }

                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }

                                                            //院校学生判断
                                                            if (isyuanxiao)
                                                            {
                                                                // isyuanxiao entries may fill column 6 only in group
                                                                // 8 and must be in group 3, 4, 5, 6 or 8; entries in
                                                                // those groups then run the same date window as
                                                                // above.
                                                                if (_cbryxz != "8" && !string.IsNullOrEmpty(_ryxxdt.Rows[i][6].ToString()))
                                                                {
                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "院校学生社区村组为" + shequ + "，不允许填写学制;";
                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("院校学生社区村组为" + shequ + "，不允许填写学制;"))
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "院校学生社区村组为" + shequ + "，不允许填写学制;";
                                                                    ischeck = false;
                                                                }
                                                                if (_cbryxz != "3"
                                                                        && _cbryxz != "4"
                                                                        && _cbryxz != "5"
                                                                        && _cbryxz != "6"
                                                                        && _cbryxz != "8")
                                                                {
                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "院校学生社区村组为" + shequ + "，不允许虚拟户申报;";
                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("院校学生社区村组为" + shequ + "，不允许虚拟户申报;"))
                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "院校学生社区村组为" + shequ + "，不允许虚拟户申报;";
                                                                    ischeck = false;
                                                                }
                                                                else
                                                                {
                                                                    if (!isbendandu)
                                                                    {
                                                                        if (this.servertime < ksjfyf && this.servertime > new DateTime(this.servertime.Year, 1, 1))
                                                                        {
                                                                            if (jfnd == this.servertime.Year.ToString())
                                                                            {
                                                                                if (!(this.servertime >= ksjfyValue && this.servertime <= tzjfyValue))
                                                                                {
                                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                    ischeck = false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (jfnd != this.servertime.Year.ToString() && (new DateTime(this.servertime.Year, 1, 1, 0, 0, 0) < this.servertime && this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                {

                                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写本年;";
                                                                                    ischeck = false;
                                                                                }
                                                                            }

                                                                        }
                                                                        else if (this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 0, 0) && this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                                                                        {
                                                                            if (jfnd == cinianji.Year.ToString())
                                                                            {
                                                                                if (!(cinianji >= ksjfyValue && cinianji <= tzjfyValue))
                                                                                {
                                                                                    if (_ryxxdt.Rows[i][7] == null)
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                    ischeck = false;
                                                                                }
                                                                            }
                                                                            else
                                                                            {
                                                                                if (_cbryxz != "6")
                                                                                {
                                                                                    if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                        _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写次年;";
                                                                                    ischeck = false;
                                                                                }
                                                                            }
                                                                        }

                                                                    }
                                                                }
                                                                // Group 7 requires column 6 to be a whole number
                                                                // from 1 to 99; text that is not a number counts as
                                                                // 0 and fails. Example: "4" passes this range test,
                                                                // "0" and "four" fail, and an empty cell gets the
                                                                // empty note instead. A filled value also runs the
                                                                // date window.
                                                                if (_cbryxz == "7")
                                                                {
                                                                    if (!string.IsNullOrEmpty(_ryxxdt.Rows[i][6].ToString()))
                                                                    {
                                                                        int intValue = 0;
                                                                        if (!int.TryParse(_ryxxdt.Rows[i][6].ToString(), out intValue))
                                                                            intValue = 0;
                                                                        if (intValue < 1 || intValue > 99)
                                                                        {
                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "院校学生学制填写不合法，不允许虚拟户申报;";
                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("院校学生学制填写不合法，不允许虚拟户申报;"))
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "院校学生学制填写不合法，不允许虚拟户申报;";
                                                                            ischeck = false;
                                                                        }
                                                                    }
                                                                    if (string.IsNullOrEmpty(_ryxxdt.Rows[i][6].ToString()))
                                                                    {
                                                                        if (_ryxxdt.Rows[i][7] == null)
                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "院校学生学制为空，不允许虚拟户申报;";
                                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("院校学生学制为空，不允许虚拟户申报;"))
                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "院校学生学制为空，不允许虚拟户申报;";
                                                                        ischeck = false;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (!isbendandu)
                                                                        {
                                                                            if (this.servertime < ksjfyf && this.servertime > new DateTime(this.servertime.Year, 1, 1))
                                                                            {
                                                                                if (jfnd == this.servertime.Year.ToString())
                                                                                {
                                                                                    if (!(this.servertime >= ksjfyValue && this.servertime <= tzjfyValue))
                                                                                    {
                                                                                        if (_ryxxdt.Rows[i][7] == null)
                                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                        ischeck = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (jfnd != this.servertime.Year.ToString() && (new DateTime(this.servertime.Year, 1, 1, 0, 0, 0) < this.servertime && this.servertime < new DateTime(this.servertime.Year, 9, 1)))
                                                                                    {

                                                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写本年;";
                                                                                        ischeck = false;
                                                                                    }
                                                                                }

                                                                            }
                                                                            else if (this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 0, 0) && this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                                                                            {
                                                                                if (jfnd == cinianji.Year.ToString())
                                                                                {
                                                                                    if (!(cinianji >= ksjfyValue && cinianji <= tzjfyValue))
                                                                                    {
                                                                                        if (_ryxxdt.Rows[i][7] == null)
                                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                        ischeck = false;
                                                                                    }
                                                                                }
                                                                                else
                                                                                {
                                                                                    if (_cbryxz != "6")
                                                                                    {
                                                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写次年;"))
                                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写次年;";
                                                                                        ischeck = false;
                                                                                    }
                                                                                }
                                                                            }

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // For groups other than 5 and entries not flagged
                                                            // isXueshengetc, a payment year other than the
                                                            // server year fails after January 1 and before
                                                            // September 1. The outer range spans the whole
                                                            // server year, so it holds for every server date.
                                                            if (_cbryxz != "5" && !isXueshengetc)
                                                            {
                                                                if (
                                                                    new DateTime(this.servertime.Year - 1, 12, 31) < this.servertime &&
                                                                    this.servertime < new DateTime(this.servertime.Year + 1, 1, 1))
                                                                {
                                                                    if (jfnd != this.servertime.Year.ToString())
                                                                    {
                                                                        if (new DateTime(this.servertime.Year, 1, 1, 0, 0, 0) < this.servertime && this.servertime < new DateTime(this.servertime.Year, 9, 1))
                                                                        {
                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("缴费年度只能填写本年;"))
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "缴费年度只能填写本年;";
                                                                            ischeck = false;
                                                                        }
                                                                    }
                                                                }
                                                                else if (this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 0, 0) && this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                                                                {
                                                                }
                                                            }


                                                            //高中以下儿童重新缴费判断
                                                            if (isXueshengetc)
                                                            {
                                                                // When _csrq falls in another year than the server
                                                                // date and the payment year is the server year, the
                                                                // last allowed day is the earliest of December 31,
                                                                // _csrq plus one year and tzjfyValue. Example: _csrq
                                                                // 2023-03-10, server date 2024-05-01 and tzjfyValue
                                                                // 2024-12-31 give 2024-03-10, which the server date
                                                                // is past, so the row fails.
                                                                if (_csrq.Year != this.servertime.Year)
                                                                {
                                                                    if (jfnd == this.servertime.Year.ToString())
                                                                    {
                                                                        DateTime nowValue = DateTime.MinValue;
                                                                        DateTime nowceshi = new DateTime(this.servertime.Year, 12, 31);
                                                                        DateTime Cceshi = _csrq.AddYears(1);
                                                                        DateTime Jineshi = tzjfyValue;
                                                                        nowValue = nowceshi;
                                                                        if (Cceshi < nowValue)
                                                                            nowValue = Cceshi;
                                                                        if (Jineshi < nowValue)
                                                                            nowValue = Jineshi;
                                                                        if (this.servertime > nowValue)
                                                                        {
                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                            ischeck = false;
                                                                        }
                                                                    }

                                                                }

                                                            }
                                                            if (isXueshengetc)
                                                            {
                                                                //今年生日 本年缴费
                                                                if (_csrq < new DateTime(this.servertime.Year, 9, 1) && _csrq > new DateTime(this.servertime.Year, 1, 1))
                                                                {
                                                                    if (jfnd == this.servertime.Year.ToString())
                                                                    {
                                                                        DateTime nowValue = DateTime.MinValue;
                                                                        DateTime nowceshi = new DateTime(this.servertime.Year, 12, 31);
                                                                        DateTime Cceshi = _csrq.AddYears(1);
                                                                        DateTime Jineshi = tzjfyValue;
                                                                        nowValue = nowceshi;
                                                                        if (Cceshi < nowValue)
                                                                            nowValue = Cceshi;
                                                                        if (Jineshi < nowValue)
                                                                            nowValue = Jineshi;
                                                                        if (this.servertime > nowValue)
                                                                        {
                                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                            ischeck = false;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        if (jfnd == (this.servertime.Year + 1).ToString())
                                                                        {
                                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("只能缴本年"))
                                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "只能缴本年";
                                                                            ischeck = false;
                                                                        }
                                                                    }
                                                                }
                                                                else if (_csrq > new DateTime(this.servertime.Year, 9, 1, 0, 0, 0) && _csrq < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                                                                {
                                                                    if (jfnd == this.servertime.Year.ToString())
                                                                    {

                                                                        if (_ryxxdt.Rows[i][7] == null)
                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "只能缴次年;";
                                                                        if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("只能缴次年;"))
                                                                            _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "只能缴次年;";
                                                                        ischeck = false;
                                                                    }
                                                                    else
                                                                    {
                                                                        if (jfnd == (this.servertime.AddYears(1)).Year.ToString())
                                                                        {
                                                                            DateTime nowValue = DateTime.MinValue;
                                                                            DateTime nowceshi = new DateTime((this.servertime.AddYears(1)).Year, 12, 31);
                                                                            DateTime Cceshi = _csrq.AddYears(1);
                                                                            DateTime Jineshi = tzjfyValue;
                                                                            nowValue = nowceshi;
                                                                            if (Cceshi < nowValue)
                                                                                nowValue = Cceshi;
                                                                            if (Jineshi < nowValue)
                                                                                nowValue = Jineshi;
                                                                            if (nowValue <= ksjfyValue)
                                                                            {

                                                                                if (_ryxxdt.Rows[i][7] == null)
                                                                                    _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("不在缴费时间内不允许缴费;"))
                                                                                    _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "不在缴费时间内不允许缴费;";
                                                                                ischeck = false;
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (_ryxxdt.Rows[i][7] == null)
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "参保人员性质为空;";
                                                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("参保人员性质为空;"))
                                                                _ryxxdt.Rows[i][7] = _ryxxdt.Rows[i][7] + "参保人员性质为空;";
                                                            ischeck = false;
                                                        }
                                                        if (
                                                                new DateTime(this.servertime.Year, 8, 31) < this.servertime &&
                                                                this.servertime < new DateTime(this.servertime.Year + 1, 1, 1))
                                                        {
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            //缴费年度和缴费时间匹配判断
                            if (jfnd == this.servertime.Year.ToString() && this.servertime >= new DateTime(this.servertime.Year, 9, 1, 0, 0, 0) && this.servertime < new DateTime(this.servertime.Year, 12, 31, 12, 59, 59))
                            {
                                // After all rows, a payment year equal to the server year between
                                // September 1 and December 31 12:59:59 asks for confirmation;
                                // Cancel ends the import with nothing written back and the detail
                                // rows not filled.
                                if (MessageBox.Show(this.MainWindow, "您选择的是本年度城乡居民医疗保险。", "提示", "", MessageBoxButton.OKCancel, MessageBoxStyle.HTBlue, MessageBoxIco.ICON_WARNING) == MessageBoxResult.Cancel)
                                {
                                    return;
                                }
                            }
                            // Any failed check writes the whole table, error column included, back
                            // over the workbook chosen in the dialog, so the user fixes that same
                            // file and imports it again.
                            if (!ischeck)
                            {
                                ExcelHelper.TableToExcel(_ryxxdt, dialog.FileName, false);
                                MessageBox.Show("填写数据有误，错误信息已写入到您导入的Excel中，请修改后重新导入。", MessageBoxStyle.HTOrange);
                                ischeck = true;
                                return;
                            }
                            //明细单元格
                            for (int i = 0; i < _ryxxdt.Rows.Count; i++)
                            {
                                // Row 0 supplies the header cells; from row 1 on, only rows with a
                                // value in column 0 are copied, each at the same row index as in
                                // the table.
                                if (i == 0)
                                {
                                    // Only columns 0 to 7 of row 0 are copied, so the header row
                                    // never shows columns 8 and 9.
                                    for (int j = 0; j < 8; j++)
                                        ws[i, j] = _ryxxdt.Rows[i][j];
                                }
                                else
                                {

                                    if (_ryxxdt.Rows[i][0] == null || _ryxxdt.Rows[i][0].ToString().Trim().Length == 0)
                                        continue;
                                    for (int j = 0; j < _ryxxdt.Columns.Count; j++)
                                    {
                                        // When the table index reaches the sheet's row count,
                                        // _geoPage.AddRow is called with i - 4, e.g. table row 50
                                        // on a 50-row sheet calls AddRow(46). Columns beyond the
                                        // sheet's column count are dropped.
                                        if (i >= ws.Rows)
                                        {
                                            _geoPage.AddRow(i - 4);
                                        }
                                        if (j >= ws.ColumnCount)
                                        {
                                            break;
                                        }
                                        ws[i, j] = _ryxxdt.Rows[i][j];
                                        if (j == 0)
                                        {
                                            unvell.ReoGrid.Cell cell = ws.GetCell(new unvell.ReoGrid.CellPosition(i, 0));
                                            // The same response object is attached to the first
                                            // cell of each copied row as its Tag, only when the
                                            // cell exists and _response is not null.
                                            if (cell != null && _response != null)
                                            {
                                                cell.Tag = _response;
                                            }
                                        }

                                    }

                                }
                            }
                        }
                        // This also runs when data was null, so a failed request ends here with
                        // its error. A clean import shows save, hides import and locks the detail
                        // sheet, which keeps rgCell_CurrentWorksheetChanged from hiding those
                        // buttons again.
                        if (upload != null && !upload.Result)
                        {
                            MessageBox.Show("导入失败 " + upload.Error, MessageBoxStyle.HTOrange);
                            return;
                        }
                        btnSave.Visibility = Visibility.Visible;
                        btnInput_ryxx.Visibility = Visibility.Collapsed;
                        this.rgCell.CurrentWorksheet.SetSettings(unvell.ReoGrid.WorksheetSettings.Edit_Readonly, true);
                    }
                    catch (Exception exp)
                    {
                        // Any exception during validation or filling ends here. It is logged, a
                        // message is shown and save stays blocked. The sheet keeps whatever was
                        // filled so far.
                        CommonFun.Log("CommonPage页面获取基础数据赋值控件部分", exp.ToString());
                        isInput = false;
                        ischeck = true;
                        MessageBox.Show("导入数据格式有误，请检查缴费金额等填写内容后重新导入。", MessageBoxStyle.HTOrange);
                    }

                }, true);
                waitWindow.Start();
            }
            catch (Exception exp)
            {
                // Failures before the progress window starts, such as while reading or scanning
                // the file, are only logged and show no message.
                CommonFun.Log("VirtualSBCXPage页面导入Excel查询", exp.ToString());
            }
        }
        #endregion

        #region 明细重传用
        /// <summary>
        /// Goes back from the detail view to the registration sheet so another file can be
        /// imported. _geoPage.Reload runs first, then the page state is cleared: school users keep
        /// their taxpayer number through Reload1, others lose it through Reload. Both clear _djxh
        /// and the codes, so the import button shown here stops at its registration check until a
        /// new search has run.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            unvell.ReoGrid.Worksheet ws = this.rgCell.GetWorksheetByName("登记信息");
            rgCell.CurrentWorksheet = ws;
            btnReturn.Visibility = System.Windows.Visibility.Collapsed;
            btnSave.Visibility = System.Windows.Visibility.Collapsed;
            btnInput_ryxx.Visibility = Visibility.Visible;
            _geoPage.Reload();
            //是学校户类型的登录
            if (isschool)
            {
                Reload1();
            }
            else
            {
                Reload();
            }
        }
        #endregion

        #region  登出重新加载
        /// <summary>
        /// Clears the values gathered by search and import and shows the search controls again. It
        /// also sets isschool to false and clears _role, so the school branches no longer apply
        /// until the page is constructed again. servertime is left as it was; each import sets it
        /// again before any check reads it.
        /// </summary>
        public void Reload()
        {
            isschool = false;
            _role = "";
            this._cbrytslb_dm = string.Empty;
            _nsrsbh = string.Empty;
            _djxh = string.Empty;
            _zgswskfj_dm = string.Empty;
            _sqcz_dm = string.Empty;
            ischeck = true;
            _cbryxz = string.Empty;
            _gzyxm18bz = string.Empty;
            isInput = false;
            _ryxxdt = null;
            _response = null;//申报返回
            file = string.Empty;
            btnSearch.Visibility = System.Windows.Visibility.Visible;
            VirtualRegistrationNumberBox.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion
        #region  学校重新加载
        /// <summary>
        /// Same clearing as Reload except that isschool and _nsrsbh are kept, so a school user
        /// stays in the locked view with the taxpayer number still in place.
        /// </summary>
        public void Reload1()
        {
            _role = "";
            this._cbrytslb_dm = string.Empty;
            _djxh = string.Empty;
            _zgswskfj_dm = string.Empty;
            _sqcz_dm = string.Empty;
            ischeck = true;
            _cbryxz = string.Empty;
            _gzyxm18bz = string.Empty;
            isInput = false;
            _ryxxdt = null;
            _response = null;//申报返回
            file = string.Empty;
            btnSearch.Visibility = System.Windows.Visibility.Visible;
            VirtualRegistrationNumberBox.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion
    }
}
