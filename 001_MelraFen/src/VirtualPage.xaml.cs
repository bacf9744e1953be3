/*
 * Drives a WPF page that prepares a virtual household's social insurance fee declaration. A search
 * loads the household's registration data, and Excel imports fill ReoGrid worksheets and check
 * each person row. Exports fill Excel templates, and btnSave sends the sheet contents through a
 * report, encryption, XML and upload chain. Loading, sheet filling and uploading go through
 * _geoPage, and long calls run inside MyProgress or WaitWindowBar with a work delegate and a
 * result delegate. The search stores _nsrsbh, _djxh, _zgswskfj_dm, _fwqsj and the category flags,
 * the person queries store _response, and the imports build _sfzhms and set isInput. The search
 * has to run first: the export, query and save handlers stop with a message while _djxh or
 * _zgswskfj_dm is empty, and the Excel check reads _response and _fwqsj.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Db4objects.Db4o;
using Microsoft.Win32;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.VirtualModel;
using unvell.ReoGrid;

namespace MelraFen
{
    /// <summary>
    /// 虚拟户缴费申报界面。
    /// </summary>
    public partial class VirtualPage : HTBasePage
    {
        /// <summary>
        /// Category code of the first fee entry in the search result. The search's three switch
        /// statements compare it with fixed code lists to set XSE_DM, GZYXET or YXXSBZ.
        /// </summary>
        private string _cbrytslb_dm;
        /// <summary>
        /// Used in the Excel check for persons whose XSRBZ is Y. A server date after this value
        /// adds a past-deadline message to the row.
        /// </summary>
        private DateTime _ylxjrq; //标准最后缴费日期
        /// <summary>
        /// Birth date used by the newborn checks in btnInput_Click, which look only at its year and
        /// at whether it falls in January to August.
        /// </summary>
        private DateTime _csrq;
        /// <summary>
        /// Server date for the row being checked. btnInput_Click parses it from _fwqsj before each
        /// row, and its year and month decide which declaration rules apply.
        /// </summary>
        private DateTime servertime3;
        /// <summary>
        /// Helper that fetches data, fills and reads worksheets, adds and deletes rows, prints and
        /// runs the upload steps. It is created in the constructor and bound to rgCell in Initial.
        /// </summary>
        private HTGeoPage _geoPage = null;
        /// <summary>
        /// Role text of the logged-in user. The constructor uses it to decide whether the taxpayer
        /// number box is locked to the user's own ID.
        /// </summary>
        private string _role = "";
        private bool xnh_school = false;    //虚拟户是否属于院校
        /// <summary>
        /// Parsed with the pattern yyyyMMdd in btnInput_Click. While it is empty, the import stops
        /// at the first data row with a server-time message.
        /// </summary>
        private string _fwqsj = string.Empty;    //获取服务器返回的当前时间
        /// <summary>
        /// The search handler only ever sets these three flags to true. After a later search with a
        /// different category code, a flag set by the earlier search stays set.
        /// </summary>
        private bool XSE_DM=false;       //是否新生儿
        private bool GZYXET=false;      //判断是否高中以下学生儿童
        private bool YXXSBZ=false;      //判断是否院校学生
        private MelraFen.Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 response = null;
        /// <summary>
        /// Taxpayer number taken from txtXNDJXH when a search starts. btnSave refuses to run while
        /// it is empty.
        /// </summary>
        private string _nsrsbh = string.Empty;
        /// <summary>
        /// Registration sequence number copied from the search query once loading ends. Every
        /// query, export and save handler checks it before sending anything.
        /// </summary>
        private string _djxh = string.Empty;
        /// <summary>
        /// Taken from DJ_SBF of the search result when that part is present. It is sent as
        /// ZGSWSKFJ_DM in the person queries and is required by the export handlers.
        /// </summary>
        private string _zgswskfj_dm = string.Empty;
        /// <summary>
        /// Person registration reply (the VirtualModel type with a ROOT element): each person's
        /// DJXX entry, the CBXX records under it and the CBXZ fee entries under those. The person
        /// queries fill it; the check, the exports, SetCWMX and the SetReportValue methods read it.
        /// </summary>
        private QUERY_XNPLCXJM_DJXX_Respnose_V1_0 _response = null;
        /// <summary>
        /// Person ID numbers collected from imports, each followed by a pipe, so importing A and
        /// then B gives "A|B|". The string keeps growing across imports and is sent as
        /// CBCXJM_SFZJHM.
        /// </summary>
        private string _sfzhms = "";
        /// <summary>
        /// Compared with "7" to pick the college template and sheet, and with "5" to mark a row as
        /// a continuation household that may not be declared here.
        /// </summary>
        private string _cbryxz = string.Empty;
        /// <summary>
        /// Compared with "Y" in the next-year rules of btnInput_Click.
        /// </summary>
        private string _gzyxm18bz = string.Empty;
        /// <summary>
        /// Set by each import. btnSave shows a message and stops while it is false.
        /// </summary>
        private bool isInput = false;
        /// <summary>
        /// Table from the last person-info import. Its rows are cleared when the next import
        /// starts, before the new table replaces it.
        /// </summary>
        private DataTable _ryxxdt = null;

        /// <summary>
        /// Builds the page and hides the import, export and person-info buttons until a search
        /// shows some of them. Users outside the SA, A and U roles get the taxpayer number box
        /// locked to their own ID. Any exception while reading user info is only logged.
        /// </summary>
        public VirtualPage()
        {
            InitializeComponent();
            // The concrete helper is HTMultPersonalPage. It receives the grid and the main window
            // only later, in Initial.
            _geoPage = new HTMultPersonalPage();
            btnInput.Visibility = Visibility.Collapsed;
            btnInput2.Visibility = Visibility.Collapsed;
            btnOutputExcel.Visibility = Visibility.Collapsed;
            btnInput_ryxx.Visibility = Visibility.Collapsed;
            try
            {
                _role = CommonParam.UserInfo.USER_ROLE;
                //如果是社保专管员则可以批量申报
                bool IsPSDC = false;
                if (!string.IsNullOrEmpty(_role))
                {
                    // ToUpper makes the check case-insensitive, so a role of "sa" or "u" keeps the
                    // box editable. Any other non-empty role locks it.
                    if (_role.ToUpper() != "SA" && _role.ToUpper() != "A" && _role.ToUpper() != "U")
                    {
                        IsPSDC = true;
                    }
                    else
                    {
                        IsPSDC = false;
                    }
                }
                else
                {
                    // An empty role is treated like an unlisted role and also locks the box.
                    IsPSDC = true;
                }

                if (IsPSDC)
                {
                    txtXNDJXH.IsEnabled = false;
                    // The ID is written before it is checked, so an empty ID leaves the box both
                    // disabled and blank after the message.
                    txtXNDJXH.Text = CommonParam.UserInfo.ID;

                    if (string.IsNullOrEmpty(CommonParam.UserInfo.ID))
                    {
                        MessageBox.Show("读取角色失败，数据为空。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("登录页面初始化Ukey信息失败", ex.ToString());
            }
        }

        /// <summary>
        /// Hands rgCell and the main window to _geoPage before calling its Init, after switching
        /// the current worksheet to single-cell selection.
        /// </summary>
        public override void Initial()
        {
            rgCell.CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Cell;
            _geoPage.RgControl = rgCell;
            _geoPage.MainWindow = this.MainWindow;
            _geoPage.Init();
        }

        // 切换当前Worksheet之后
        private void rgCell_CurrentWorksheetChanged(object sender, EventArgs e)
        {

            // Every branch hides btnInput, btnInput2, txtXNDJXH and btnSearch, and the
            // registration sheet also hides btnOutput_ryxx. The other sheets return early when
            // read-only, which is the state the search leaves its sheet in, so switching to such a
            // sheet changes no visibility.
            if (rgCell.CurrentWorksheet.Name == "登记信息")
            {
                btnInput.Visibility = Visibility.Collapsed;
                btnInput2.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutput_ryxx.Visibility = Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "汇总查询")
            {
                if (rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;

                btnInput.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnInput2.Visibility = Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "导入查询")
            {
                if (rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;
                btnInput.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnInput2.Visibility = Visibility.Collapsed;
            }
            else
            {
                if (rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;
                btnInput.Visibility = Visibility.Collapsed;
                btnInput2.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Row deletion is done entirely by _geoPage. A failure is written to the log without a
        /// message to the user.
        /// </summary>
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _geoPage.DeleteRow();
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面删除行", ex.ToString());
            }
        }

        /// <summary>
        /// Loads a household's registration data for the number typed in txtXNDJXH. The work
        /// delegate tries the local database first and asks the web service only when nothing is
        /// found. The result delegate then fills the sheet, stores the codes later queries need and
        /// sets the category flags.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Trim makes a box holding only spaces count as empty.
                if (string.IsNullOrEmpty(txtXNDJXH.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }

                #region 获取后台数据

                QueryModel query = new QueryModel();
                query.Nsrsbh = txtXNDJXH.Text.Trim();
                _nsrsbh = txtXNDJXH.Text.Trim();
                // The search sheet is added on the calling side, before the background load
                // starts.
                _geoPage.AddSearchSheet();

                object data = null;
                UpLoadFiles upload = null;
                MyProgress mp = new MyProgress("正在读取数据,请等待...",
                (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");

                        // A result from the database wins. The web request runs only when
                        // GetDataFromDB returns null, and ReadData turns the reply text into a
                        // model only when upload.Result is true.
                        data = _geoPage.GetDataFromDB(query);
                        if (data == null)
                        {
                            upload = _geoPage.GetDataFromWeb(query);
                            if (upload.Result)
                            {
                                data = _geoPage.ReadData(query, upload.ResponseStr);
                            }
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "完成读取数据...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("CommonPage页面登记信息数据请求", ex.ToString());
                    }
                },
                (obj) =>
                {
                    try
                    {
                        // When data is null, nothing is written to the sheet, but _djxh is still
                        // copied from the query and the sheet is still made read-only.
                        if (data != null)
                        {
                            _geoPage.SetDataToSheet(data);
                            // The as-cast yields null for any other response type, which skips the
                            // codes and flags below.
                            MelraFen.Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 data1 = data as MelraFen.Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0;

                            //校验是否是院校类型
                            if (data1 != null && null != data1.XNH_RDXX && null != data1.XNH_RDXX.CBXX)
                            {
                                // ZGSWSKFJ_DM is taken only when DJ_SBF exists; otherwise
                                // _zgswskfj_dm keeps its earlier value.
                                if (data1.DJ_SBF != null)
                                    _zgswskfj_dm = data1.DJ_SBF.ZGSWSKFJ_DM;
                                // Only the first CBXX record and its first CBXZ entry are read. An
                                // empty or missing CBXZ array throws here and the catch below logs
                                // it. The lines that set _djxh and the read-only flag are then
                                // skipped for this search.
                                _fwqsj = data1.XNH_RDXX.CBXX[0].CBXZ[0].FWQSJ;
                                _cbrytslb_dm = data1.XNH_RDXX.CBXX[0].CBXZ[0].CBRYTSLB_DM;

                                // The three switches test the same code against three code lists
                                // that share no code, so one search sets at most one of XSE_DM,
                                // GZYXET and YXXSBZ. A code in none of the lists sets no flag.
                                switch(_cbrytslb_dm)
                                { 
                                    case "102120000370":
                                        XSE_DM = true;
                                        break;
                                    case "102120000371":
                                        XSE_DM = true;
                                        break;
                                    case "102120000372":
                                        XSE_DM = true;
                                        break;
                                    case "102120000373":
                                        XSE_DM = true;
                                        break;
                                    case "102120000374":
                                        XSE_DM = true;
                                        break;
                                    case "102120000375":
                                        XSE_DM = true;
                                        break;
                                }
                                switch(_cbrytslb_dm)
                                {
                                    case "102120000350":
                                        GZYXET = true;
                                        break;
                                    case "102120000351":
                                        GZYXET = true;
                                        break;
                                    case "102120000352":
                                        GZYXET = true;
                                        break;
                                    case "102120000353":
                                        GZYXET = true;
                                        break;
                                    case "102120000354":
                                        GZYXET = true;
                                        break;
                                    case "102120000355":
                                        GZYXET = true;
                                        break;
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000330":
                                        YXXSBZ = true;
                                        break;
                                    case "102120000331":
                                        YXXSBZ = true;
                                        break;
                                    case "102120000332":
                                        YXXSBZ = true;
                                        break;
                                    case "102120000333":
                                        YXXSBZ = true;
                                        break;
                                    case "102120000334":
                                        YXXSBZ = true;
                                        break;
                                    case "102120000335":
                                        YXXSBZ = true;
                                        break;
                                    case "102120000336":
                                        YXXSBZ = true;
                                        break;
                                }
                            }
                        }

                        // query.Djxh is read after loading, so _djxh holds whatever the load calls
                        // left in the query object.
                        _djxh = query.Djxh;
                        // The read-only setting makes rgCell_CurrentWorksheetChanged return early
                        // for this sheet.
                        rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualPage页面登记信息数据赋值", ex.ToString());
                    }

                }, true);
                mp.Start();

                #endregion
                // These buttons are shown right after Start is called, whether or not data comes
                // back.
                this.btnInput_ryxx.Visibility = Visibility.Visible;
                this.btnOutput_ryxx.Visibility = Visibility.Visible;
                this.btnOutputExcel.Visibility = Visibility.Visible;

            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面登记信息", ex.ToString());
            }
        }

        /// <summary>
        /// Imports ID numbers from the first sheet of a chosen Excel file into the first column of
        /// the 导入查询 worksheet. Each number is also appended to _sfzhms for later person queries.
        /// </summary>
        private void btnInput2_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Multiselect = false;
                fileDialog.DefaultExt = ".xls|.xlsx";
                fileDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                if (fileDialog.ShowDialog() == true)
                {
                    // Reload on _geoPage runs as soon as a file is chosen, before the file is
                    // checked.
                    _geoPage.Reload();

                    #region 数据准备

                    string filePath = fileDialog.FileName;
                    string error = string.Empty;
                    // A null list is taken to mean the file is held open by Excel, and the user is
                    // asked to close it.
                    ArrayList sheetlist = ExcelHelper.ExcelToDataSetSheetName(filePath, out error);
                    //如果获取sheetlist是空，说明Excel被打开了，需要关闭
                    if (sheetlist == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    // The import sheet becomes current before its cells are written.
                    Worksheet data = rgCell.GetWorksheetByName("导入查询");
                    rgCell.CurrentWorksheet = data;
                    // Only the first sheet of the workbook is read.
                    DataTable dt = ExcelHelper.ExcelToDataTableSheet(filePath, sheetlist[0].ToString(), out error);
                    string str= string.Empty;
                    ExcelHelper.ExcelToCell(filePath, 10, 1, ref str, ref dt);

                    //使用input检索人员信息
                    for (int row = 0; row < dt.Rows.Count; row++)
                    {
                        // Row 0 is skipped, and so is any row whose first column is null, empty or
                        // whitespace.
                        if (row == 0) continue;
                        if (dt.Rows[row][0] == null) continue;
                        if (dt.Rows[row][0].ToString().Trim().Length == 0) continue;

                        string SFZJHM = string.Empty;
                        // When the table row index reaches the grid's row count, AddRow is called
                        // with the index minus two. For example, table row 25 on a 25-row grid
                        // calls AddRow(23) before writing.
                        if (row >= data.Rows)
                        {
                            _geoPage.AddRow(row - 2);
                        }
                        SFZJHM = dt.Rows[row][0].ToString();
                        if (!string.IsNullOrEmpty(SFZJHM))
                        {
                            // The untrimmed cell text is appended, followed by a pipe.
                            _sfzhms += SFZJHM + "|";
                            // The null check leaves a position without a cell object unwritten,
                            // while the number still goes into _sfzhms.
                            Cell cc = data.GetCell(new CellPosition(row, 0));
                            if (null != cc)
                            {
                                cc.Data = SFZJHM;
                            }
                        }
                    }
                    // isInput is set even when every row was skipped.
                    isInput = true;
                    #endregion
                }

                if (string.IsNullOrEmpty(_sfzhms))
                {
                    _sfzhms.Substring(0, _sfzhms.Length - 1);
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
            }
        }

        /// <summary>
        /// 获取虚拟户下所关联参保人员相关信息
        /// </summary>
        private void btnMesssage_CX()
        {
            // Queries the web service for the persons in _sfzhms under the current household,
            // stores the parsed reply in _response and then starts btnSave. Unlike the search, it
            // does not look in the database first.
            try
            {
                #region 根据证件号码批量查询个人参保登记及参保缴费信息

                QueryModel query = new QueryModel();
                query.Djxh = _djxh;
                query.ZGSWSKFJ_DM = _zgswskfj_dm;
                // The pipe-joined string is sent unchanged, trailing pipe included.
                query.CBCXJM_SFZJHM = _sfzhms;

                object data = null;
                UpLoadFiles upload = null;
                MyProgress mp = new MyProgress("正在请求数据,请等待...",
                (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在分析数据，请等待...");

                        upload = _geoPage.GetDataFromWeb(query);
                        if (upload.Result)
                        {
                            (obj as BackgroundWorker).ReportProgress(60, "正在解析数据，请等待...");
                            // ReadData converts the reply only when the request succeeded.
                            // Otherwise data stays null and the result delegate shows
                            // upload.Error.
                            data = _geoPage.ReadData(query, upload.ResponseStr);
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "数据请求完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualPage页面获取批量城乡居民参保登记信息", ex.ToString());
                    }
                },
                (obj) =>
                {
                    try
                    {
                        if (data != null)
                        {
                            //获取基础信息
                            _geoPage.SetDataToSheet(data);
                            // If ReadData returns another type, _response becomes null, but
                            // btnSave is still called.
                            _response = data as QUERY_XNPLCXJM_DJXX_Respnose_V1_0;
                            IFormatProvider ifp = new CultureInfo("zh-CN", true);

                            // btnSave repeats its own checks on _nsrsbh, _djxh and isInput, so a
                            // query made without a prior import ends with the import message.
                            btnSave();

                        }
                        // When upload is null, because the work delegate failed before the web
                        // call returned, no message appears and the failure is only in the log.
                        if (upload != null && !upload.Result)
                        {
                            MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("CommonPage页面获取基础数据赋值控件部分", ex.ToString());
                    }
                }, true);
                mp.Start();

                #endregion
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面获取批量城乡居民参保登记信息", ex.ToString());
            }
        }

        /// <summary>
        /// Fills a declaration template with one row per CBXZ fee entry in _response and lets the
        /// user save it as a new Excel file. The registration number, the tax office code and
        /// _response must all be present first.
        /// </summary>
        private void btnOutput_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(_djxh))
                {
                    MessageBox.Show("请先确认登记信息", MessageBoxStyle.HTOrange);
                    return;
                }

                if (string.IsNullOrEmpty(_zgswskfj_dm))
                {
                    MessageBox.Show("登记信息中单位编码为空", MessageBoxStyle.HTOrange);
                    return;
                }

                if (_response == null)
                {
                    MessageBox.Show("请先虚拟户缴费登记信息查询", MessageBoxStyle.HTOrange);
                    return;
                }

                #region 数据准备

                string error = string.Empty;
                // A _cbryxz of "7" picks the college template; every other value, empty included,
                // picks the general one. Both are read from the temp folder under the application
                // base directory.
                string filePath = string.Empty;

                //获取当前参保类型
                if (_cbryxz == "7")
                {
                    //获取参保类型（院校）
                    filePath = AppDomain.CurrentDomain.BaseDirectory + "temp\\城乡居民虚拟户(院校)社会保险费申报导入模板.xls";
                }
                else
                {
                    //获取参保类型（非院校）
                    filePath = AppDomain.CurrentDomain.BaseDirectory + "temp\\城乡居民虚拟户社会保险费申报导入模板.xls";
                }

                // Without the template file, the export stops before anything is read.
                if (!File.Exists(filePath))
                {
                    MessageBox.Show("缺少excel模板文件", MessageBoxStyle.HTOrange);
                    return;
                }

                ArrayList sheetlist = ExcelHelper.ExcelToDataSetSheetName(filePath, out error);
                //如果获取sheetlist是空，说明Excel被打开了，需要关闭
                if (sheetlist == null)
                {
                    if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                    {
                        return;
                    }
                }
                // The template's first sheet becomes the table that is filled and saved.
                DataTable dt = ExcelHelper.ExcelToDataTableSheet(filePath, sheetlist[0].ToString(), out error);

                #endregion

                MyProgress mp = new MyProgress("正在组织数据,请等待...",
                (obj) =>
                {
                    // j counts fee entries over all persons and records. Entry j goes to table row
                    // j + 4 with j + 1 in column A, so the first entry lands in row 4 numbered 1
                    // and the third in row 6 numbered 3.
                    int j = 0;
                    // A missing XNPL_DJXX or DJXX gives an empty loop. The nested loops assume
                    // every person has CXJM_CBXX and CBXX data and every record has CXJM_CBXZ and
                    // CBXZ data.
                    foreach (var item in _response.XNPL_DJXX?.DJXX ?? new DJXX[0])
                    {
                        foreach (var item1 in item.CXJM_CBXX.CBXX)
                        {
                            foreach (var item2 in item1.CXJM_CBXZ.CBXZ)
                            {
                                //获取征收项目、征收品目名称
                                ZSPMDMBCode code = new ZSPMDMBCode();
                                code.ZSXM_DM = item2.ZSXM_DM;
                                code.ZSPM_DM = item2.ZSPM_DM;
                                code.ZSZM_DM = item2.ZSZM_DM;
                                // A database container is opened for each fee entry and closed
                                // after the lookup. QueryByExample matches on the three code
                                // fields set on the prototype.
                                IObjectContainer db = DBHelper.GetDBS();
                                IObjectSet set = db.QueryByExample(code);
                                // The item and category names are written only when a code row is
                                // found. Row 1 columns B and D are overwritten for each entry, so
                                // the names of the last matching entry remain.
                                if (set.HasNext())
                                {
                                    code = set.Next() as ZSPMDMBCode;
                                    dt.Rows[1]["B"] = item2.ZSXM_DM + "|" + code.ZSXMMC;
                                    dt.Rows[1]["D"] = item2.ZSPM_DM + "|" + code.ZSPMMC;
                                    dt.Rows[j + 4]["G"] = item2.CBRYTSLB_MC;
                                }
                                db.Close();

                                // Each pass writes into row j + 4 and appends one empty row, so a
                                // template with at least five rows always has row j + 4 available.
                                // With five rows, entry 0 writes row 4 and the table grows to six;
                                // entry 1 writes row 5 and it grows to seven.
                                DataRow dr = dt.NewRow();
                                dt.Rows[j + 4]["A"] = j + 1;
                                dt.Rows[j + 4]["B"] = item1.RYBH;
                                dt.Rows[j + 4]["C"] = item.XM;
                                // item.SFZJLX passes through CommonParam.GetSFZJLX before it is
                                // written.
                                dt.Rows[j + 4]["D"] = CommonParam.GetSFZJLX(item.SFZJLX);
                                dt.Rows[j + 4]["E"] = item.SFZJHM;
                                dt.Rows[j + 4]["G"] = item2.CBRYTSLB_MC;
                                dt.Rows.Add(dr);
                                j = j + 1;
                                Console.WriteLine(j);
                            }
                        }
                    }
                    // Row 2 receives the total number of entries in column B and a fixed category
                    // label in column F.
                    dt.Rows[2]["B"] = j;
                    dt.Rows[2]["F"] = "城乡居民";
                },
                (obj) =>
                {
                    try
                    {
                        SaveFileDialog dialog = new SaveFileDialog();
                        dialog.DefaultExt = ".xls|.xlsx";
                        dialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                        // Cancelling the dialog writes no file, and the filled table is discarded.
                        if (dialog.ShowDialog() == true)
                        {
                            ExcelHelper.TableToExcel(dt, dialog.FileName, false);
                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                        }
                        else
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("CommonPage页面获取基础数据赋值控件部分", ex.ToString());
                    }
                }, true);
                mp.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
            }
        }

        /// <summary>
        /// Imports a filled declaration workbook into the 明细申报 sheet, or 明细申报院校 when _cbryxz is
        /// "7", and checks each person row. Messages for a row are gathered in column 8. If an
        /// amount, category or person check fails, the table with its messages is written back over
        /// the chosen file and the import stops.
        /// </summary>
        private void btnInput_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Multiselect = false;
                fileDialog.DefaultExt = ".xls|.xlsx";
                fileDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                if (fileDialog.ShowDialog() == true)
                {
                    _geoPage.Reload();

                    #region 数据准备

                    string filePath = fileDialog.FileName;
                    string error = string.Empty;
                    ArrayList sheetlist = ExcelHelper.ExcelToDataSetSheetName(filePath, out error);
                    //如果获取sheetlist是空，说明Excel被打开了，需要关闭
                    if (sheetlist == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    Worksheet sheet = null;
                    if (_cbryxz == "7")
                    {
                        sheet = rgCell.GetWorksheetByName("明细申报院校");
                    }
                    else
                    {
                        sheet = rgCell.GetWorksheetByName("明细申报");
                    }
                    rgCell.CurrentWorksheet = sheet;
                    DataTable dt = ExcelHelper.ExcelToDataTableSheet(filePath, sheetlist[0].ToString(), out error);
                    // Adds a column for the messages. With an eight-column sheet this is index 8,
                    // the column every row message goes into.
                    dt.Columns.Add("C8");
                    string str = string.Empty;
                    ExcelHelper.ExcelToCell(filePath, 10, 1, ref str, ref dt);

                    #endregion

                    #region 金额校验

                    bool result = true;
                    // Maps the text of column 6, a status name and a special category joined by a
                    // comma, to the amounts allowed for that pair. A key not listed here fails the
                    // category check.
                    Dictionary<string, List<double>> dic = new Dictionary<string, List<double>>();
                    dic.Add("院校学生,重度残疾人员", new List<double>() { 0 });
                    dic.Add("院校学生,一般人员", new List<double>() { 200 });
                    dic.Add("院校学生,享受低保人员", new List<double>() { 0 });
                    dic.Add("院校学生,民政低收入人员", new List<double>() { 0 });
                    dic.Add("院校学生,助学学生", new List<double>() { 0 });
                    dic.Add("院校学生,民政优抚对象", new List<double>() { 0 });
                    dic.Add("院校学生,民政特殊困难人员", new List<double>() { 0 });
                    dic.Add("高中以下学生儿童,一般人员", new List<double>() { 200 });
                    dic.Add("高中以下学生儿童,重度残疾人员", new List<double>() { 0 });
                    dic.Add("高中以下学生儿童,享受低保人员", new List<double>() { 0 });
                    dic.Add("高中以下学生儿童,民政低收入人员", new List<double>() { 0 });
                    dic.Add("高中以下学生儿童,民政优抚对象", new List<double>() { 0 });
                    dic.Add("高中以下学生儿童,民政特殊困难人员", new List<double>() { 0 });
                    dic.Add("新生儿,一般人员", new List<double>() { 200 });
                    dic.Add("新生儿,重度残疾人员", new List<double>() { 0 });
                    dic.Add("新生儿,享受低保人员", new List<double>() { 0 });
                    dic.Add("新生儿,民政低收入人员", new List<double>() { 0 });
                    dic.Add("新生儿,民政优抚对象", new List<double>() { 0 });
                    dic.Add("新生儿,民政特殊困难人员", new List<double>() { 0 });
                    // This key accepts thirteen amounts, and the two keys without a comma below
                    // accept four each. Every remaining key accepts a single amount, 0 or 200.
                    dic.Add("成年居民,一般人员", new List<double>() { 600, 900, 1200, 1500, 1800, 2100, 2400, 2700, 3000, 3300, 220, 500, 850 });
                    dic.Add("成年居民,重度残疾人员", new List<double>() { 0 });
                    dic.Add("成年居民,享受低保人员", new List<double>() { 0 });
                    dic.Add("成年居民,民政低收入人员", new List<double>() { 0 });
                    dic.Add("成年居民,离休干部配偶", new List<double>() { 0 });
                    dic.Add("成年居民,民政优抚对象", new List<double>() { 0 });
                    dic.Add("成年居民,民政特殊困难人员", new List<double>() { 0 });
                    dic.Add("放弃补贴选高档", new List<double>() { 100, 220, 500, 850 });
                    dic.Add("放弃补贴选中高档", new List<double>() { 100, 220, 500, 850 });

                    //获取缴费年度
                    string sbndNew = string.Empty;
                    // The declaration year comes from table row 2, column 3. A DBNull cell gives
                    // an empty string, so an empty cell stops the import here, before any row
                    // reaches the sheet.
                    sbndNew = dt.Rows[2][3].ToString();
                    if (string.IsNullOrEmpty(sbndNew))
                    {
                        MessageBox.Show("请填写缴费年度。", MessageBoxStyle.HTOrange);
                        return;
                    }
                    int sbndNewInt = 0;

                    // Row 1 has its first eight columns copied unchanged and skips every check.
                    // Rows 2 and 3 are copied but not checked, since all checks require row 4 or
                    // later. Any row with an empty column 1 is skipped entirely.
                    for (int row = 1; row < dt.Rows.Count; row++)
                    {
                        if (row == 1)
                        {
                            for (int col = 0; col < 8; col++)
                            {
                                sheet[row, col] = dt.Rows[row][col];
                            }
                            continue;
                        }
                        if (dt.Rows[row][1] == null) continue;
                        if (dt.Rows[row][1].ToString().Trim().Length == 0) continue;

                        string brjhm = string.Empty;
                        string JEbm = string.Empty;
                        string SFZJHM = string.Empty;
                        IFormatProvider ifp = new CultureInfo("zh-CN", true);

                        //判断当前服务器时间
                        if (!string.IsNullOrEmpty(_fwqsj))
                        {
                            // _fwqsj is parsed again for each row with the pattern yyyyMMdd,
                            // giving a date at midnight. A value in another format throws, and the
                            // outer catch ends the import.
                            DateTime time = DateTime.ParseExact(_fwqsj, "yyyyMMdd", ifp);
                            servertime3 = time;
                        }
                        else
                        {
                            MessageBox.Show("服务器时间返回错误。", MessageBoxStyle.HTOrange);
                            return;
                        }

                        // Column 8 is reset before the row is checked, so every message added for
                        // this row stays in the row that is written back to the file.
                        if (row >= 4)
                        {
                            dt.Rows[row][8] = "";
                        }
                        for (int col = 0; col < dt.Columns.Count; col++)
                        {
                            // The grid grows when the table row index reaches its row count,
                            // checked for each column, by calling AddRow with the index minus
                            // five.
                            if (row >= sheet.Rows)
                            {
                                _geoPage.AddRow(row - 5);
                            }
                            // Columns past the sheet's width are not copied. Because the loop
                            // breaks there, checks tied to higher column numbers also do not run
                            // for that row.
                            if (col >= sheet.ColumnCount)
                            {
                                break;
                            }
                            sheet[row, col] = dt.Rows[row][col];

                            if (col == 0)
                            {
                                Cell cc = sheet.GetCell(new CellPosition(row, 0));
                                if (null != cc)
                                {
                                    // The first cell of each copied row carries the whole
                                    // _response object in its Tag.
                                    cc.Tag = _response;
                                }
                            }

                            if (row >= 4)
                            {
                                // Column 5 holds the amount and column 6 the category key. Column
                                // 1 holds the person number, which is matched against RYBH.
                                if (col == 5)
                                {
                                    brjhm = dt.Rows[row][col].ToString();
                                }
                                if (col == 6)
                                {
                                    JEbm = dt.Rows[row][col].ToString();
                                }
                                if (col == 1)
                                {
                                    SFZJHM = dt.Rows[row][col].ToString();

                                    // The date rules below run once for each CBXX record whose
                                    // RYBH equals the row's person number. _response must already
                                    // hold data, or this line throws and the outer catch ends the
                                    // import.
                                    foreach (var qt in _response.XNPL_DJXX.DJXX)
                                    {
                                        foreach (var pf in qt.CXJM_CBXX.CBXX)
                                        {
                                            if (pf.RYBH == SFZJHM)
                                            {
                                                //判断申报年度
                                                if (!string.IsNullOrEmpty(sbndNew))
                                                {
                                                    // A year that does not parse as an integer skips all
                                                    // date rules for the record.
                                                    if (int.TryParse(sbndNew.ToString(), out sbndNewInt))
                                                    {
                                                        // Only the server year and the next year are
                                                        // accepted. Any other year stops the whole import
                                                        // with a message, and nothing is written back to the
                                                        // file.
                                                        if (sbndNewInt != servertime3.Year && sbndNewInt != servertime3.Year + 1)
                                                        {
                                                            MessageBox.Show("申报日期填写错误。", MessageBoxStyle.HTOrange);
                                                            return;
                                                        }

                                                        //申报本年度
                                                        if (sbndNewInt == servertime3.Year)
                                                        {
                                                            //1月-6月
                                                            if (new DateTime(servertime3.Year - 1, 12, 31) < servertime3 && servertime3 < new DateTime(servertime3.Year, 7, 1))
                                                            {
                                                                // The windows compare midnight dates with strict
                                                                // bounds, so "after 31 December of the last year and
                                                                // before 1 July" covers January to June. A server
                                                                // date in month 6 falls here; one in month 7 falls
                                                                // in the next window.
                                                                if (XSE_DM)
                                                                {
                                                                    // This loop visits every DJXX in the response, not
                                                                    // just the person on this row. A response listing
                                                                    // three people can therefore add up to three
                                                                    // messages to one row.
                                                                    foreach (var vitem in _response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(vitem.XSRBZ) && vitem.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            //出生日期在1月至8月
                                                                            if (new DateTime(_csrq.Year - 1, 12, 31) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                // With _csrq in January to August, a birth year
                                                                                // earlier than the server year adds the next-year
                                                                                // message.
                                                                                if (_csrq.Year < servertime3.Year)
                                                                                {
                                                                                    dt.Rows[row][8] += "出生日期为1月到8月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            // Any DJXX whose XSRBZ is empty or not N adds the
                                                                            // one-year message instead.
                                                                            dt.Rows[row][8] += "新生儿满一周岁，请变更人员身份后申报;";
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            //7月-8月
                                                            if (new DateTime(servertime3.Year, 6, 30) < servertime3 && servertime3 < new DateTime(servertime3.Year, 9, 1))
                                                            {
                                                                // For rows without the newborn flag, each DJXX with
                                                                // XSRBZ of N adds the July-August message, and any
                                                                // other DJXX adds the one-year message.
                                                                if (!XSE_DM)
                                                                {
                                                                    foreach (var vitem in _response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(vitem.XSRBZ) && vitem.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            dt.Rows[row][8] += "除新生儿外,7.8月不允许申报;";
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[row][8] += "新生儿满一周岁，请变更人员身份后申报;";
                                                                        }
                                                                    }
                                                                }

                                                                if (XSE_DM)
                                                                {
                                                                    foreach (var vitem in _response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(vitem.XSRBZ) && vitem.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            //出生日期在1月至8月
                                                                            if (new DateTime(_csrq.Year - 1, 12, 31) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year < servertime3.Year)
                                                                                {
                                                                                    dt.Rows[row][8] += "出生日期为1月到8月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            //9月-12月
                                                            if (new DateTime(servertime3.Year, 8, 31) < servertime3 && servertime3 < new DateTime(servertime3.Year + 1, 1, 1))
                                                            {
                                                                // In September to December, a row without the
                                                                // newborn flag collects one current-year message per
                                                                // DJXX whose XSRBZ is N. Other DJXX entries add
                                                                // nothing here.
                                                                if (!XSE_DM)
                                                                {
                                                                    foreach (var vitem in _response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(vitem.XSRBZ) && vitem.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            dt.Rows[row][8] += "除新生儿外，9月到12月不允许申报本年;";
                                                                        }
                                                                    }
                                                                }

                                                                if (XSE_DM)
                                                                {
                                                                    foreach (var vitem in _response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(vitem.XSRBZ) && vitem.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            //出生日期在1月至8月
                                                                            if (new DateTime(_csrq.Year - 1, 12, 31) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year < servertime3.Year)
                                                                                {
                                                                                    dt.Rows[row][8] += "出生日期为1月到8月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[row][8] += "新生儿满一周岁，请变更人员身份后申报;";
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        //申报次年度
                                                        if (sbndNewInt == servertime3.Year + 1)
                                                        {
                                                            //1月-8月可以申报次年(剔除新生儿，新生儿次年必须在今年申报)
                                                            if (new DateTime(servertime3.Year - 1, 12, 31) < servertime3 && servertime3 < new DateTime(servertime3.Year, 9, 1))
                                                            {
                                                                // For next year in January to August, newborn rows
                                                                // get the same birth-date checks, but here a birth
                                                                // year equal to the server year adds the message.
                                                                // Rows without the flag get the January-August
                                                                // message once.
                                                                if (XSE_DM)
                                                                {
                                                                    foreach (var vitem in _response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(vitem.XSRBZ) && vitem.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            //出生日期在1月至8月
                                                                            if (new DateTime(_csrq.Year - 1, 12, 31) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year == servertime3.Year)
                                                                                {
                                                                                    dt.Rows[row][8] += "出生日期为1月到8月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[row][8] += "新生儿满一周岁，请变更人员身份后申报;";
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    dt.Rows[row][8] += "1月到8月除新生儿外，不允许申报次年;";
                                                                }
                                                            }
                                                            //9月-12月
                                                            if (new DateTime(servertime3.Year, 8, 31) < servertime3 && servertime3 < new DateTime(servertime3.Year + 1, 1, 1))
                                                            {
                                                                if (!GZYXET || !YXXSBZ)
                                                                {
                                                                    if (_gzyxm18bz == "Y")
                                                                    {
                                                                        if (_cbryxz != "7" || _cbryxz != "8")
                                                                        {
                                                                            dt.Rows[row][8] += "满18周岁人员如不在院校，不允许申报次年;";
                                                                        }
                                                                    }
                                                                }

                                                                if (XSE_DM)
                                                                {
                                                                    foreach (var vitem in _response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(vitem.XSRBZ) && vitem.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            //出生日期在1月至8月
                                                                            if (new DateTime(_csrq.Year, 1, 1) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year == servertime3.Year)
                                                                                {
                                                                                    dt.Rows[row][8] += "新生儿出生日期为1月到9月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[row][8] += "新生儿满一周岁，请变更人员身份后申报;";
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // The continuation-household message is added for
                                                // every matching record, whatever the year checks
                                                // did. Like the date messages, it does not set
                                                // result to false.
                                                if (_cbryxz == "5")
                                                {
                                                    //接续户
                                                    dt.Rows[row][8] += "接续户不允许虚拟户申报;";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Only the amount, category and person-found checks set result to false.
                        // Date and continuation messages go into column 8, but on their own they
                        // never cause the file to be written back.
                        if (row >= 4)
                        {
                            //检验金额填写错误
                            if (dic.ContainsKey(JEbm))
                            {
                                // brjhm comes from column 5. A blank or non-numeric cell is
                                // reported as a wrong amount.
                                double je;
                                if (!double.TryParse(brjhm, out je) || !dic[JEbm].Contains(je))
                                {
                                    // For example, with column 6 set to 成年居民,一般人员, an amount of
                                    // 900 passes and 950 adds this message. With 新生儿,一般人员, only
                                    // 200 passes.
                                    dt.Rows[row][8] += "金额填写错误;";
                                    result = false;
                                }
                            }
                            else
                            {
                                // An empty or unlisted column 6 value lands here.
                                dt.Rows[row][8] += "特殊人员类别名称不对;";
                                result = false;
                            }

                            // Set once a CBXX record with this person number is found.
                            bool flag = false;
                            //检验缴费时间
                            foreach (var item in _response.XNPL_DJXX.DJXX)
                            {
                                // The CSRQ of every DJXX is parsed with yyyy-MM-dd before its
                                // records are searched. A value in any other form throws and ends
                                // the import through the outer catch.
                                DateTime time = DateTime.ParseExact(item.CSRQ, "yyyy-MM-dd", ifp);
                                foreach (var item1 in item.CXJM_CBXX.CBXX)
                                {
                                    // Both sides are trimmed, so spaces around the number do not
                                    // stop a match.
                                    if (SFZJHM.Trim() == item1.RYBH.Trim())
                                    {
                                        //验证开始缴费月份和停止缴费月份
                                        foreach (var citem in item1.CXJM_CBXZ.CBXZ)
                                        {
                                            // Start and stop months are parsed as yyyy-MM, which
                                            // gives the first day of each month.
                                            DateTime serverjf = DateTime.ParseExact(citem.KSJFYF, "yyyy-MM", ifp);
                                            DateTime serverzz = DateTime.ParseExact(citem.TZJFYF, "yyyy-MM", ifp);

                                            DateTime serverzz1 = new DateTime(serverzz.Year, serverzz.Month, 1);
                                            DateTime serverjf1 = new DateTime(serverjf.Year, serverjf.Month, 1);

                                            // The server date is compared with the first day of
                                            // each month. A stop month of June therefore makes any
                                            // server date after 1 June report the deadline as
                                            // passed.
                                            if (servertime3 < serverjf1)
                                            {
                                                dt.Rows[row][8] += "未到开始缴费时间;";
                                            }
                                            if (servertime3 > serverzz1)
                                            {
                                                dt.Rows[row][8] += "已过最后缴费时间;";
                                            }

                                            if (!string.IsNullOrEmpty(item.XSRBZ))
                                            {
                                                // For a DJXX with XSRBZ of Y, the deadline checked
                                                // is _ylxjrq. The CBXZ loop then ends after this
                                                // first entry.
                                                if (item.XSRBZ.ToUpper() == "Y")
                                                {
                                                    if (servertime3 > _ylxjrq)
                                                    {
                                                        dt.Rows[row][8] += "已过最后缴费时间;";
                                                    }
                                                    else
                                                    {
                                                        if (servertime3 < serverjf)
                                                        {
                                                            dt.Rows[row][8] += "未到开始缴费时间;";
                                                        }
                                                    }
                                                    flag = true;
                                                    break;
                                                }
                                            }
                                        }
                                        // After the first matching record the CBXX loop ends, but
                                        // the outer loop still runs through the remaining DJXX
                                        // entries.
                                        flag = true;
                                        break;
                                    }
                                }
                            }
                            // No CBXX record with this number exists in any DJXX of the response.
                            if (!flag)
                            {
                                dt.Rows[row][8] += "该人员信息未找到请核对人员编号;";
                                result = false;
                            }
                        }
                    }
                    // isInput becomes true once all rows are processed, whether or not any check
                    // failed.
                    isInput = true;

                    //如果里面有申报失败的记录就全部进行Excel显示
                    if (!result)
                    {
                        // The table, messages included, overwrites the file the user chose, so the
                        // marked rows can be corrected and the file imported again. When every
                        // check passes, the method ends with the rows left in the sheet for
                        // btnSave.
                        ExcelHelper.TableToExcel(dt, fileDialog.FileName, false);
                        MessageBox.Show("填写数据有误，请修改后导入。", MessageBoxStyle.HTOrange);
                        return;
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
            }
        }

        /// <summary>
        /// Sends the rows in the sheet as a declaration. Each step of report, encryption, XML and
        /// upload on _geoPage runs only while the previous step left upload.Result true. A
        /// successful reply with text opens DeclareInfoWindow once its Checkdata accepts the reply
        /// and the sheet data.
        /// </summary>
        private void btnSave()
        {
            try
            {
                #region 申报

                // The search must have set both the taxpayer number and the registration number.
                if (string.IsNullOrEmpty(_nsrsbh) || string.IsNullOrEmpty(_djxh))
                {
                    MessageBox.Show("请先获取基础信息", MessageBoxStyle.HTOrange);
                    return;
                }

                if (!isInput)
                {
                    MessageBox.Show("请先导入数据", MessageBoxStyle.HTOrange);
                    return;
                }

                // The upload object is created and set up before the work delegate runs. Each step
                // there replaces it with the object that step returns.
                UpLoadFiles upload = new UpLoadFiles();
                upload.Nsrsbh = _nsrsbh;
                upload.Djxh = _djxh;
                UpLoadFactory.SetSBF_SCJYModel(upload);

                MyProgress mp = new MyProgress("正在提交数据,请等待...",
                (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在保存数据，请等待...");
                        // An exception part way through leaves upload as returned by the last
                        // completed step, and that object is what the result delegate inspects.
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
                        (obj as BackgroundWorker).ReportProgress(100, "完成读取数据...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualPage页面申报保存请求", ex.ToString());
                    }
                },
                (obj) =>
                {
                    // A success with an empty reply text is treated as a failure.
                    if (upload.Result && !string.IsNullOrEmpty(upload.ResponseStr))
                    {
                        object data = _geoPage.GetSBDataFromSheet();  //前端存储的数据获取
                        DeclareInfoWindow win = new DeclareInfoWindow();
                        win.Owner = this.MainWindow;
                        if (win.Checkdata(upload, data))
                        {
                            if (win.ShowDialog() == true)
                            {

                            }
                        }
                    }
                    else
                    {
                        // When the steps supplied no error text, a generic failure message is
                        // shown.
                        if (string.IsNullOrEmpty(upload.Error))
                        {
                            upload.Error = "申报失败";
                        }
                        MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                    }
                }, true);
                mp.Start();

                #endregion
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面申报保存", ex.ToString());
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _geoPage.Print(this.MainWindow);
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面打印", ex.ToString());
            }
        }
        /// <summary>
        /// Reaches into rgCell's visual tree, takes the first child of the first child panel and
        /// hides it as a Grid. If the tree has a different shape, the cast throws and the error is
        /// only logged.
        /// </summary>
        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //隐藏行列号以及公式输入框
                Grid grid = (Grid)((Panel)((Panel)this.rgCell).Children[0]).Children[0];
                grid.Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面加载", ex.ToString());
            }
        }

        /// <summary>
        /// Copies the template to the chosen path, overwriting any file already there. The source
        /// path is relative to the current working directory, while the other handlers build
        /// template paths from the application base directory.
        /// </summary>
        private void btnOutputExcel_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Title = "请选择要保存的文件路径";
            saveFileDialog.DefaultExt = ".xls|.xlsx";
            saveFileDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
            saveFileDialog.FileName = "虚拟户通用申报模板.xls";

            if (saveFileDialog.ShowDialog() == true)
            {
                string path = ".\\temp\\虚拟户通用申报模板.xls";
                FileInfo file = new FileInfo(path);
                // When the template is missing, nothing is copied and a failure message appears.
                if (file.Exists)
                {
                    file.CopyTo(saveFileDialog.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
                else
                {
                    MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                }
            }
        }

        //继续写到文件
        private void btnGoOn_Click(object sender, RoutedEventArgs e)
        {
                // The ROOT node carries fixed NSRSBH and LS_XLH values, while the upload object
                // from CreateSBF_SBBCModel takes _nsrsbh. The wait window has an empty result
                // delegate, so the outcome is never shown.
                XmlTreeNode node = new XmlTreeNode("ROOT");
                node.ChildrenNode.Add(new XmlTreeNode("NSRSBH", "000000200001010001"));
                node.ChildrenNode.Add(new XmlTreeNode("LS_XLH", "288538"));

                UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
                upload.Nsrsbh = this._nsrsbh;

                WaitWindowBar wait = new WaitWindowBar("正在发送数据,请等待...",
                (obj) =>
                {
                    (obj as BackgroundWorker).ReportProgress(0, "正在发送数据，请等待...");

                    // SetReport attaches the node to the upload before HttpHelper sends it. The
                    // using block disposes the helper after GetFromServer.
                    HttpCommon.SetReport(upload, node);
                    (obj as BackgroundWorker).ReportProgress(50, string.Format("正在发送数据，请等待..."));
                    using (HttpHelper http = new HttpHelper("申报存库", upload))
                    {
                        http.GetFromServer();
                    }

                    (obj as BackgroundWorker).ReportProgress(100, "发送数据完成...");
                },
                (obj) =>
                {
                }
                );
                wait.ShowDialog();
        }
        #region 导出查询

        /// <summary>
        /// Queries the persons linked to the household and fills the sheet with the reply. It then
        /// exports one row per fee entry from the query template to a chosen Excel file.
        /// </summary>
        private void btnOutput_ryxx_Click(object sender, RoutedEventArgs e)
        {

                #region 根据证件号码批量查询个人参保登记及参保缴费信息

                QueryModel query = new QueryModel();
                // The registration number and the tax office code must come from an earlier
                // search.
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

                query.Djxh = _djxh;
                query.ZGSWSKFJ_DM = _zgswskfj_dm;
                // _sfzhms is sent unchanged, trailing pipe included.
                query.CBCXJM_SFZJHM = this._sfzhms;

                object data = null;
                UpLoadFiles upload = null;
                MyProgress mp = new MyProgress("正在请求数据,请等待...",
                (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在分析数据，请等待...");

                        upload = UpLoadFactory.CreateQUERY_XNPLCXJM_DJXXModel();

                        XmlTreeNode node = new XmlTreeNode("ROOT");
                        node.ChildrenNode.Add(new XmlTreeNode("DJXH", query.Djxh));
                        node.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", query.ZGSWSKFJ_DM));
                        node.ChildrenNode.Add(new XmlTreeNode("CBCXJM_SFZJHM", query.CBCXJM_SFZJHM));

                        HttpCommon.SetReport(upload, node);
                        using (HttpHelper http = new HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", upload))
                        {
                            http.GetFromServer();
                        }

                        if (upload.Result)
                        {
                            // query.LDHBZ picks the model. When it is set, the reply is parsed as
                            // the LDH model and _response keeps its earlier value.
                            if (query.LDHBZ)
                            {
                                //个体流动户
                                QUERY_LDH_XNPLCXJM_DJXX_Respnose_V1_0 model = CommonFun.GetModelFromXML<QUERY_LDH_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                                data = model;
                            }
                            else
                            {
                                _response = CommonFun.GetModelFromXML<QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                                data = _response;
                            }
                        }
                        (obj as BackgroundWorker).ReportProgress(100, "数据请求完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualPage页面获取批量城乡居民参保登记信息", ex.ToString());
                    }
                },
                (obj) =>
                {
                    try
                    {
                        if (data != null)
                        {
                            //获取基础信息
                            _geoPage.SetDataToSheet(data);
                            IFormatProvider ifp = new CultureInfo("zh-CN", true);

                            //导出EXCEL。
                            #region 导出
                            try
                            {
                                //EXCEL数据获取
                                string error = string.Empty;
                                string filePath = string.Empty;

                                filePath = AppDomain.CurrentDomain.BaseDirectory + "temp\\人社参保导出查询信息模板.xls";
                                if (!File.Exists(filePath))
                                {
                                    MessageBox.Show("缺少excel模板文件", MessageBoxStyle.HTOrange);
                                    return;
                                }

                                ArrayList sheetlist = ExcelHelper.ExcelToDataSetSheetName(filePath, out error);
                                //如果获取sheetlist是空，说明Excel被打开了，需要关闭
                                if (sheetlist == null)
                                {
                                    if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                                    {
                                        return;
                                    }
                                }
                                DataTable dt = ExcelHelper.ExcelToDataTableSheet(filePath, sheetlist[0].ToString(), out error);

                                int j = 0;
                                // The export reads _response, not data, so it reflects this call's
                                // reply only on the path where _response was replaced.
                                foreach (var item in _response.XNPL_DJXX?.DJXX ?? new DJXX[0])
                                {
                                    foreach (var item1 in item.CXJM_CBXX.CBXX)
                                    {
                                        foreach (var item2 in item1.CXJM_CBXZ.CBXZ)
                                        {
                                            string sex = "";

                                            DataRow dr = dt.NewRow();
                                            // Rows are written from table row 1 on, one per fee
                                            // entry, numbered j + 1. Appending one empty row per
                                            // entry keeps row j + 1 present once the template has
                                            // at least two rows.
                                            dt.Rows[j + 1]["A"] = j + 1;
                                            dt.Rows[j + 1]["B"] = CommonParam.GetSFZJLX(item.SFZJLX);
                                            dt.Rows[j + 1]["C"] = item.SFZJHM;
                                            dt.Rows[j + 1]["D"] = item.XM;
                                            dt.Rows[j + 1]["E"] = item2.CBRYTSLB_MC;
                                            dt.Rows[j + 1]["F"] = item1.SSXZQH_MC;

                                            // A SEX of "1" gives 男, any other non-empty value
                                            // gives 女, and an empty value leaves the cell blank.
                                            if (!string.IsNullOrEmpty(item.SEX))
                                            {
                                                if (item.SEX == "1")
                                                {
                                                    sex = "男";
                                                }
                                                else
                                                {
                                                    sex = "女";
                                                }
                                            }
                                            dt.Rows[j + 1]["G"] = sex;
                
                                            // A ten-character CSRQ is parsed as yyyy-MM-dd and
                                            // rewritten as yyyy年MM月dd日; any other length becomes
                                            // empty. The new value is stored back into the DJXX
                                            // inside _response, so code reading CSRQ later sees
                                            // the changed form.
                                            if (!string.IsNullOrEmpty(item.CSRQ))
                                            {
                                                if (item.CSRQ.ToString().Length == 10)
                                                {
                                                    item.CSRQ = DateTime.ParseExact(item.CSRQ.ToString(), "yyyy-MM-dd", ifp).ToString("yyyy年MM月dd日");
                                                }
                                                else
                                                {
                                                    item.CSRQ = "";
                                                }

                                            }
                                            dt.Rows[j + 1]["H"] = item.CSRQ;

                                            dt.Rows.Add(dr);
                                            j = j + 1;
                                            Console.WriteLine(j);
                                        }
                                    }
                                }
                                try
                                {
                                    SaveFileDialog dialog = new SaveFileDialog();
                                    dialog.DefaultExt = ".xls|.xlsx";
                                    dialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                                    if (dialog.ShowDialog() == true)
                                    {
                                        ExcelHelper.TableToExcel(dt, dialog.FileName, false);
                                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                                    }
                                    else
                                    {
                                        return;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    CommonFun.Log("CommonPage页面获取基础数据赋值控件部分", ex.ToString());
                                }
                            }
                            catch (Exception ex)
                            {
                                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
                            }
                            #endregion

                        }
                        // A failed request shows upload.Error after any export attempt.
                        if (upload != null && !upload.Result)
                        {
                            MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("CommonPage页面获取基础数据赋值控件部分", ex.ToString());
                    }
                }, true);
                mp.Start();

                #endregion
            
        }

        /// <summary>
        /// Reads ID numbers from an Excel file and appends them to _sfzhms, then queries the
        /// household's persons with them. The reply is shown in DeclareInfoWindow once its
        /// Checkdata accepts it.
        /// </summary>
        private void btnInput_ryxx_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The previous table's rows are cleared before the file dialog opens, so even a
                // cancelled import empties the last loaded table.
                if (_ryxxdt != null)
                {
                    _ryxxdt.Rows.Clear();
                }

                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.Multiselect = false;
                fileDialog.DefaultExt = ".xls|.xlsx";
                fileDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                if (fileDialog.ShowDialog() == true)
                {
                    string filePath = fileDialog.FileName;
                    string error = string.Empty;
                    ArrayList sheetlist = ExcelHelper.ExcelToDataSetSheetName(filePath, out error);
                    //如果获取sheetlist是空，说明Excel被打开了，需要关闭
                    if (sheetlist == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    _ryxxdt = ExcelHelper.ExcelToDataTableSheet(filePath, sheetlist[0].ToString(), out error);

                    //读取证件号码
                    for (int row = 2; row < _ryxxdt.Rows.Count; row++)
                    {
                        // IDs are read from column index 4, from table row 2 on. A DBNull cell
                        // gives an empty string and is skipped.
                        string SFZJHM = _ryxxdt.Rows[row][4].ToString();
                        if (!string.IsNullOrEmpty(SFZJHM))
                        {
                            _sfzhms += SFZJHM + "|";
                        }
                    }
                    isInput = true;
                }

                if (string.IsNullOrEmpty(_sfzhms))
                {
                    _sfzhms.Substring(0, _sfzhms.Length - 1);
                }

                QueryModel query = new QueryModel();
                // These checks run after the file is read, so _sfzhms and isInput are already
                // updated when they stop the method.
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

                query.Djxh = _djxh;
                query.ZGSWSKFJ_DM = _zgswskfj_dm;

                UpLoadFiles upload = null;
                MyProgress mp = new MyProgress("正在请求数据,请等待...",
                (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在分析数据，请等待...");

                        upload = UpLoadFactory.CreateQUERY_XNPLCXJM_DJXXModel();

                        XmlTreeNode node = new XmlTreeNode("ROOT");
                        node.ChildrenNode.Add(new XmlTreeNode("DJXH", query.Djxh));
                        node.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", query.ZGSWSKFJ_DM));
                        // _sfzhms is read inside the work delegate and sent with its trailing
                        // pipe.
                        node.ChildrenNode.Add(new XmlTreeNode("CBCXJM_SFZJHM", _sfzhms));

                        HttpCommon.SetReport(upload, node);
                        using (HttpHelper http = new HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", upload))
                        {
                            http.GetFromServer();
                        }

                        if (upload.Result)
                        {
                            if (query.LDHBZ)
                            {
                                //个体流动户
                                CommonFun.GetModelFromXML<QUERY_LDH_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                            }
                            else
                            {
                                // When query.LDHBZ is not set, the parsed reply replaces
                                // _response.
                                _response = CommonFun.GetModelFromXML<QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                            }
                        }
                        (obj as BackgroundWorker).ReportProgress(30, "正在分析数据，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualPage页面获取批量城乡居民参保登记信息", ex.ToString());
                    }
                },
                (obj) =>
                {
                    // Checkdata receives only the reply here, with no sheet data.
                    if (upload.Result)
                    {
                        DeclareInfoWindow win = new DeclareInfoWindow();
                        win.Owner = this.MainWindow;
                        if (win.Checkdata(upload, null))
                        {
                            if (win.ShowDialog() == true)
                            {
                                object data = _geoPage.GetSBDataFromSheet();
                                DeclareInfoWindow win2 = new DeclareInfoWindow();
                                win.Owner = this.MainWindow;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                    }
                }, true);
                mp.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
            }
        }

        /// <summary>
        /// 判断人员是否存在于错误明细中
        /// </summary>
        /// <param name="upload">上传文件</param>
        /// <param name="sfzjhm">身份证件号码</param>
        private bool SetCWMX(UpLoadFiles upload, string sfzjhm)
        {
            // Looks for sfzjhm among the error rows of _response. On the first match it sets
            // upload.Result to false, sets upload.Error to the number and the reason joined by a
            // space, and returns true; a row with SFZJHM "X" and CWYY "R" gives "X R". A missing
            // CWMX or ROW returns false without touching upload.
            bool result = false;
            // _response itself must already be set, since only its parts are null-checked.
            if (_response.CWMX != null && _response.CWMX.ROW != null)
            {
                foreach (var item in _response.CWMX.ROW)
                {
                    if (item.SFZJHM == sfzjhm)
                    {
                        upload.Result = false;
                        upload.Error = string.Format("{0} {1}", sfzjhm, item.CWYY);
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 批量申报转换，社会保险费转换
        /// </summary>
        private bool SetReportValue(sbfJfsbbmxDTO item,string zjlx, string zjhm)
        {
            // Copies fee codes into item from each CBXZ entry of each CBXX record of every DJXX
            // whose SFZJHM equals zjhm. With several entries the last one visited wins. Returns
            // true when at least one entry matched.
            bool result = false;

            //人员信息
            if (_response.XNPL_DJXX != null && _response.XNPL_DJXX.DJXX != null)
            {
                int num = 0;
                for (int i = 0; i < _response.XNPL_DJXX.DJXX.Length; i++)
                {
                    var qt = _response.XNPL_DJXX.DJXX[i];

                    if (qt.CXJM_CBXX != null && qt.CXJM_CBXX.CBXX != null)
                    {
                        for (int j = 0; j < qt.CXJM_CBXX.CBXX.Length; j++)
                        {
                            var pf = qt.CXJM_CBXX.CBXX[j];
                            if (pf.CXJM_CBXZ != null && pf.CXJM_CBXZ.CBXZ != null)
                            {
                                for (int k = 0; k < pf.CXJM_CBXZ.CBXZ.Length; k++)
                                {
                                    var bf = pf.CXJM_CBXZ.CBXZ[k];
                                    if (zjhm == qt.SFZJHM)
                                    {
                                        item.zsxmDm = bf.ZSXM_DM;
                                        item.zspmDm = bf.ZSPM_DM;
                                        item.zszmDm = bf.ZSZM_DM;
                                        item.xzjdDm = bf.JDXZ_DM;
                                        item.sqczDm = bf.SQCZ_DM;
                                        item.sbjbjgDm = pf.SBJBJG_DM;
                                        // sqczDm is assigned twice, and the value from the CBXX
                                        // record replaces the one from the CBXZ entry because it
                                        // comes second.
                                        item.sqczDm = pf.SQCZ_DM;
                                        result = true;
                                    }
                                    num++;
                                }
                            }
                        }
                    }
                }

            }

            return result;
        }


        /// <summary>
        /// 批量申报转换，社会保险费转换（临时版）
        /// </summary>
        private bool SetReportValueLSB(MelraFen.Model.VirtualModel_LSB.sbfJfsbbmxDTO item1)
        {
            // Fills the temporary-version DTO from the DJXX whose SFZJHM equals item1.SFZJHM,
            // taking person fields from DJXX, record fields from CBXX and fee codes from CBXZ.
            // Every entry of that person rewrites all fields, so the last CBXZ of the last CBXX
            // decides. Returns false when no DJXX matches, leaving item1 untouched.
            bool result = false;

            if (_response.XNPL_DJXX != null && _response.XNPL_DJXX.DJXX != null)
            {
                int num = 0;
                for (int i = 0; i < _response.XNPL_DJXX.DJXX.Length; i++)
                {
                    var qt = _response.XNPL_DJXX.DJXX[i];

                    if (qt.CXJM_CBXX != null && qt.CXJM_CBXX.CBXX != null)
                    {
                        for (int j = 0; j < qt.CXJM_CBXX.CBXX.Length; j++)
                        {
                            var pf = qt.CXJM_CBXX.CBXX[j];
                            if (pf.CXJM_CBXZ != null && pf.CXJM_CBXZ.CBXZ != null)
                            {
                                for (int k = 0; k < pf.CXJM_CBXZ.CBXZ.Length; k++)
                                {
                                    var bf = pf.CXJM_CBXZ.CBXZ[k];
                                    // The comparison uses item1.SFZJHM, and the assignments below
                                    // write the same number back, so later entries of that person
                                    // still match.
                                    if (item1.SFZJHM == qt.SFZJHM)
                                    {
                                        item1.SFZJLX_DM = qt.SFZJLX;
                                        item1.CBRYTSLB_DM = bf.CBRYTSLB_DM;
                                        item1.DJXH = qt.DJXH;
                                        item1.JFRSBH = qt.JFRSBH;
                                        item1.JFRMC = qt.XM;
                                        item1.SFZJLX_DM = qt.SFZJLX;
                                        item1.SFZJHM = qt.SFZJHM;
                                        item1.SBBH = pf.RYBH;
                                        item1.SBJBJG_DM = pf.SBJBJG_DM;
                                        item1.XZQH_DM = pf.SSXZQH_DM;
                                        item1.SBHM = pf.SBHM;
                                        item1.ZSXM_DM = bf.ZSXM_DM;
                                        item1.ZSPM_DM = bf.ZSPM_DM;
                                        item1.ZSZM_DM = bf.ZSZM_DM;
                                        item1.JDXZ_DM = bf.JDXZ_DM;
                                        item1.SQCZ_DM = bf.SQCZ_DM;
                                        item1.TCQ_BM = bf.TCQ_BM;
                                        result = true;
                                    }
                                    num++;
                                }
                            }
                        }
                    }
                }

            }


            return result;
        }

        #endregion
    }
}
