/*
 * Drives a WPF page for declaring resident social insurance for a virtual household account. The
 * user looks up a registration by the number in txtXNDJXH, imports identity numbers, queries the
 * linked residents, exports a filled declaration template, re-imports the completed template with
 * row-by-row checks, and finally submits it. Grid and data work goes to an HTGeoPage built as
 * HTMultPersonalPage and bound to rgCell in Initial. Handlers pass state through fields: the
 * search sets _nsrsbh, _djxh, _zgswskfj_dm, _fwqsj and three category flags, imports fill _sfzhms
 * and set isInput, and the batch query sets _response. Slow work runs in MyProgress or
 * WaitWindowBar delegates, and most handlers log exceptions through CommonFun.Log rather than
 * rethrowing them.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel.XNH.Respnose;
using MelraFen.Model.VirtualModel;
using CBXX = MelraFen.Model.VirtualModel.CBXX;
using CBXZ = MelraFen.Model.VirtualModel.CBXZ;
using Microsoft.Win32;

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Windows.Controls;
using unvell.ReoGrid;

namespace MelraFen
{
    /// <summary>
    /// VirtualSBysbPage.xaml 的交互逻辑
    /// </summary>
    public partial class VirtualSBysbPage : HTBasePage
    {
        private static dojob pt;
        /// <summary>
        /// Helper that does the grid and data work for this page: the search sheet, database and
        /// web reads, row insertion, report building, upload and printing. It is created in the
        /// constructor, and rgCell and MainWindow are handed to it in Initial.
        /// </summary>
        HTGeoPage _geoPage = null;
        /// <summary>
        /// Role text read from CommonParam.UserInfo.USER_ROLE once in the constructor. It is used
        /// only there, to decide whether txtXNDJXH is locked.
        /// </summary>
        string _role = "";
        bool xnh_school = false;
        /// <summary>
        /// Server date as yyyyMMdd text, copied from FWQSJ of the first CBXZ of the first CBXX in
        /// the search result. btnInput_Click parses it into servertime3 and stops the import with a
        /// message while it is empty.
        /// </summary>
        string _fwqsj = string.Empty;
        /// <summary>
        /// True when the search result's CBRYTSLB_DM is one of the six codes in the first switch of
        /// btnSearch_Click. It gates the _ylxjrq calculation in btnMesssage_Click and selects the
        /// birth-date branches in btnInput_Click. Once set, it stays true for the life of the page,
        /// because btnReset_Click does not clear it.
        /// </summary>
        bool XSE_DM = false;
        /// <summary>
        /// True when CBRYTSLB_DM is one of the six codes in the second switch of btnSearch_Click.
        /// It is read only in the next-year, September-to-December check of btnInput_Click. Like
        /// XSE_DM, nothing on this page sets it back to false.
        /// </summary>
        bool GZYXET = false;
        /// <summary>
        /// True when CBRYTSLB_DM is one of the seven codes in the third switch of btnSearch_Click.
        /// It is read together with GZYXET in the same next-year check.
        /// </summary>
        bool YXXSBZ = false;
        QUERY_XNH_Respnose_V1_0 response = null;
        /// <summary>
        /// Trimmed taxpayer number from txtXNDJXH at search time. btnSave_Click refuses to run
        /// while it is empty, and both btnSave_Click and btnGoOn_Click send it as upload.Nsrsbh.
        /// </summary>
        string _nsrsbh = string.Empty;
        /// <summary>
        /// Registration number copied from query.Djxh when the search completes, so it holds
        /// whatever the query object carries at that point. btnMesssage_Click, btnOutput_Click,
        /// btnOutput_ryxx_Click and btnSave_Click show a message and stop while it is empty.
        /// </summary>
        string _djxh = string.Empty;
        /// <summary>
        /// Tax office code taken from DJ_SBF of the search result. The batch queries send it as
        /// ZGSWSKFJ_DM and refuse to start while it is empty. btnReset_Click clears it.
        /// </summary>
        string _zgswskfj_dm = string.Empty;
        /// <summary>
        /// Batch registration response, holding each linked resident (DJXX) with their insurance
        /// records (CBXX) and items (CBXZ). btnMesssage_Click and btnOutput_ryxx_Click assign it.
        /// btnOutput_Click builds the template rows from it, and btnInput_Click matches every
        /// imported row against it.
        /// </summary>
        QUERY_XNPLCXJM_DJXX_Respnose_V1_0 _response = null;
        /// <summary>
        /// Identity numbers gathered by the import handlers, each followed by "|": importing X and
        /// then Y gives "X|Y|". Imports append rather than replace, and btnReset_Click leaves it
        /// alone, so the query sends every number gathered since the page was created.
        /// </summary>
        string _sfzhms = "";
        /// <summary>
        /// CBRYXZ of the first record of the first resident, set in btnMesssage_Click. The value
        /// "7" selects the 院校 template and the 明细申报院校 sheet. The value "5" adds a message to every
        /// matched row in btnInput_Click.
        /// </summary>
        string _cbryxz = string.Empty;
        /// <summary>
        /// GZYXM18BZ of the first resident in the batch response. btnInput_Click compares it with
        /// "Y" when checking a next-year declaration made from September on.
        /// </summary>
        string _gzyxm18bz = string.Empty;
        /// <summary>
        /// Set true by each import handler once its row loop has run, whether or not errors are
        /// reported afterwards. btnSave_Click shows a message and stops while it is false.
        /// </summary>
        bool isInput = false;
        /// <summary>
        /// Last payment date for newborns, worked out in btnMesssage_Click. btnInput_Click compares
        /// servertime3 with it for residents whose XSRBZ is "Y". If it is never computed, it stays
        /// at DateTime.MinValue. Every such row is then past it and gets the past-deadline message.
        /// </summary>
        DateTime _ylxjrq;
        /// <summary>
        /// Special-category code of the first item of the first record in the search result. Only
        /// the three switches in btnSearch_Click read it.
        /// </summary>
        private string _cbrytslb_dm;
        /// <summary>
        /// Birth date of the last resident whose CSRQ was parsed in btnMesssage_Click.
        /// btnInput_Click uses this one value in the newborn checks of every row, whichever
        /// resident the row belongs to.
        /// </summary>
        private DateTime _csrq;
        /// <summary>
        /// Server date parsed from _fwqsj; every date window in btnInput_Click compares against it.
        /// Because it is parsed from a date-only string, its time is midnight. So a test such as 30
        /// June &lt; date &lt; 1 September means 1 July to 31 August.
        /// </summary>
        private DateTime servertime3;
        /// <summary>
        /// Hides the export, import, save and query buttons until a later step reveals them. Then
        /// decides whether the user may type any taxpayer number or is tied to their own account
        /// ID.
        /// </summary>
        public VirtualSBysbPage()
        {
            InitializeComponent();
            // rgCell and MainWindow are handed to this helper only later, in Initial.
            _geoPage = new HTMultPersonalPage();
            this.btnOutput.Visibility = System.Windows.Visibility.Hidden;
            this.btnInput.Visibility = System.Windows.Visibility.Hidden;
            this.btnSave.Visibility = System.Windows.Visibility.Hidden;
            this.btnMesssage.Visibility = System.Windows.Visibility.Hidden;
            this.btnInput2.Visibility = System.Windows.Visibility.Hidden;
            this.btnOutputExcel.Visibility = System.Windows.Visibility.Hidden;
            this.btnOutputExcel_SB.Visibility = System.Windows.Visibility.Hidden;
            this.btnInput_ryxx.Visibility = System.Windows.Visibility.Hidden;
            try
            {
                _role = CommonParam.UserInfo.USER_ROLE;
                // floage true means the number box is locked to the account ID.
                bool floage = false;
                if (!string.IsNullOrEmpty(_role))
                {
                    // Roles are compared in upper case, so "sa", "a" and "u" also keep the box
                    // editable. Any other role, for example "B", locks it.
                    if (_role.ToUpper() != "SA" && _role.ToUpper() != "A" && this._role.ToUpper() != "U")
                    {
                        floage = true;
                    }
                    else
                    {
                        floage = false;
                    }
                }
                else
                {
                    // A missing or empty role locks the box as well.
                    floage = true;
                }
                if (floage)
                {
                    this.txtXNDJXH.IsEnabled = false;
                    this.txtXNDJXH.Text = CommonParam.UserInfo.ID;
                    // The ID is written into the box before it is checked. When it is empty, the
                    // user is told the role could not be read, and the box stays empty and
                    // disabled.
                    if (string.IsNullOrEmpty(CommonParam.UserInfo.ID))
                    {
                        MessageBox.Show("读取角色失败，数据为空。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception while reading the user information is logged, and the page is still
                // created with its buttons hidden.
                CommonFun.Log("登录页面初始化Ukey信息失败", ex.ToString());
            }
        }

        /// <summary>
        /// Assigns this page's grid and main window to the helper and only then calls Init, so both
        /// are already set when Init runs. Also switches the current worksheet to cell-level
        /// selection.
        /// </summary>
        public override void Initial()
        {
            this.rgCell.CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Cell;
            _geoPage.RgControl = this.rgCell;
            _geoPage.MainWindow = this.MainWindow;
            _geoPage.Init();
        }

        /// <summary>
        /// Clears the registration keys and the number box and reloads the helper's sheets.
        /// _response, _sfzhms, _cbryxz and the three category flags keep their values, so a later
        /// query or import still sees them.
        /// </summary>
        private void btnReset_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                _djxh = "";
                _nsrsbh = "";
                _zgswskfj_dm = "";
                this.txtXNDJXH.Text = "";
                _geoPage.Reload();
                this.btnOutput.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面重置", ex.ToString());
            }
        }

        /// <summary>
        /// Sets button visibility from the name of the sheet now shown. "登记信息" hides every listed
        /// control, "汇总查询" shows only btnOutputExcel_SB, and the other two branches hide all of
        /// them.
        /// </summary>
        private void rgCell_CurrentWorksheetChanged(object sender, EventArgs e)
        {
            if (this.rgCell.CurrentWorksheet.Name == "登记信息")
            {
                this.btnDelete.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutput.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput.Visibility = System.Windows.Visibility.Hidden;
                this.btnSave.Visibility = System.Windows.Visibility.Hidden;
                this.btnMesssage.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput2.Visibility = System.Windows.Visibility.Hidden;
                this.txtXNDJXH.Visibility = System.Windows.Visibility.Hidden;
                this.btnSearch.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutputExcel.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutputExcel_SB.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutput_ryxx.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput_ryxx.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (this.rgCell.CurrentWorksheet.Name == "汇总查询")
            {
                // A read-only sheet, such as the one btnSearch_Click locks, returns here and keeps
                // the buttons as they were last set. Only the "登记信息" branch ignores the read-only
                // setting.
                if (this.rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;
                this.btnDelete.Visibility = System.Windows.Visibility.Hidden;
                this.btnSave.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput.Visibility = System.Windows.Visibility.Hidden;
                this.txtXNDJXH.Visibility = System.Windows.Visibility.Hidden;
                this.btnSearch.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutput.Visibility = System.Windows.Visibility.Hidden;
                this.btnMesssage.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput2.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutputExcel.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutputExcel_SB.Visibility = System.Windows.Visibility.Visible;
                this.btnOutput_ryxx.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput_ryxx.Visibility = System.Windows.Visibility.Hidden;
            }
            else if (this.rgCell.CurrentWorksheet.Name == "导入查询")
            {
                if (this.rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;
                this.btnDelete.Visibility = System.Windows.Visibility.Hidden;
                this.btnSave.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput.Visibility = System.Windows.Visibility.Hidden;
                this.txtXNDJXH.Visibility = System.Windows.Visibility.Hidden;
                this.btnSearch.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutput.Visibility = System.Windows.Visibility.Hidden;
                this.btnMesssage.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput2.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutputExcel.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutputExcel_SB.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutput_ryxx.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput_ryxx.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                // Reached for sheets such as 明细申报 and 明细申报院校, which the export and import handlers
                // switch to. The export handlers then show btnInput and btnOutput themselves after
                // the switch.
                if (this.rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;
                this.btnDelete.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutput.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput.Visibility = System.Windows.Visibility.Hidden;
                this.btnMesssage.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput2.Visibility = System.Windows.Visibility.Hidden;
                this.txtXNDJXH.Visibility = System.Windows.Visibility.Hidden;
                this.btnSearch.Visibility = System.Windows.Visibility.Hidden;
                this.btnSave.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutputExcel.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutputExcel_SB.Visibility = System.Windows.Visibility.Hidden;
                this.btnOutput_ryxx.Visibility = System.Windows.Visibility.Hidden;
                this.btnInput_ryxx.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        private void btnDelete_Click(object sender, System.Windows.RoutedEventArgs e)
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

        #region 虚拟户缴费登记查询
        /// <summary>
        /// 查询登记信息
        /// </summary>
        private void btnSearch_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Only an empty or whitespace-only number stops the search; the number's format is
                // not checked.
                if (string.IsNullOrEmpty(this.txtXNDJXH.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }
                QueryModel query = new QueryModel();
                query.Nsrsbh = this.txtXNDJXH.Text.Trim();
                // _nsrsbh is stored before the request runs, so it holds the new number even if
                // nothing is found.
                _nsrsbh = this.txtXNDJXH.Text.Trim();
                // The helper adds its search sheet before any data is read.
                _geoPage.AddSearchSheet();

                object data = null;
                UpLoadFiles upload = null;
                // Work delegate. The local database is tried first, and the web service only when
                // that returns null. The response text is parsed only when the upload reports
                // success. Results go back to the completion delegate through the captured data
                // and upload variables.
                MyProgress progress = new MyProgress("正在读取数据,请等待...", (obj) =>
                {
                    try
                    {
                        ((BackgroundWorker)obj).ReportProgress(0, "正在读取数据，请等待...");
                        data = _geoPage.GetDataFromDB(query);
                        if (data == null)
                        {

                            upload = _geoPage.GetDataFromWeb(query);
                            if (upload.Result)
                            {
                                data = _geoPage.ReadData(query, upload.ResponseStr);
                            }
                        }
                        ((BackgroundWorker)obj).ReportProgress(100, "完成读取数据...");
                    }
                    catch (Exception ex)
                    {
                        // An exception here is logged and leaves data null. The completion
                        // delegate then skips the fill but still stores _djxh and locks the sheet.
                        CommonFun.Log("CommonPage页面登记信息数据请求", ex.ToString());
                    }
                }
                , (obj) =>
                {
                    try
                    {
                        // Completion delegate. The sheet is filled with any data. The codes below
                        // are read only when the data is a QUERY_XNH_Respnose_V1_0 that has a CBXX
                        // array.
                        if (data != null)
                        {
                            _geoPage.SetDataToSheet(data);
                            QUERY_XNH_Respnose_V1_0 model = data as QUERY_XNH_Respnose_V1_0;
                            if (model != null && model.XNH_RDXX != null && model.XNH_RDXX.CBXX != null)
                            {
                                // When DJ_SBF is missing, _zgswskfj_dm keeps its previous value,
                                // which is empty after a reset.
                                if (model.DJ_SBF != null)
                                    _zgswskfj_dm = model.DJ_SBF.ZGSWSKFJ_DM;
                                // Index 0 needs at least one CBXX and one CBXZ. An empty array
                                // throws into the catch below, which skips the rest of this
                                // delegate, including storing _djxh and locking the sheet.
                                this._fwqsj = model.XNH_RDXX.CBXX[0].CBXZ[0].FWQSJ;
                                _cbrytslb_dm = model.XNH_RDXX.CBXX[0].CBXZ[0].CBRYTSLB_DM;
                                // The three switches test the same code against separate lists
                                // ending 370–375, 350–355 and 330–336. No code is in two lists, so
                                // one search sets at most one flag, though flags set by earlier
                                // searches stay set.
                                switch (_cbrytslb_dm)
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
                                    default:
                                        break;
                                }
                                switch (_cbrytslb_dm)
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
                                    default:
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
                                    default:
                                        break;
                                }
                            }
                        }
                        // Runs even when data is null, so _djxh then holds whatever query.Djxh
                        // carries. If that is empty, the later steps refuse to start.
                        _djxh = query.Djxh;
                        // Locking the current sheet makes rgCell_CurrentWorksheetChanged leave the
                        // buttons alone when this sheet is shown again.
                        this.rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
                        // These three buttons open the next steps: importing identity numbers,
                        // exporting the blank identity template, and exporting the resident list.
                        this.btnInput2.Visibility = System.Windows.Visibility.Visible;
                        this.btnOutputExcel.Visibility = System.Windows.Visibility.Visible;
                        this.btnOutput_ryxx.Visibility = System.Windows.Visibility.Visible;
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualPage页面登记信息数据赋值", ex.ToString());
                    }
                }, true);
                progress.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面登记信息", ex.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Reads identity numbers from column 0 of the first sheet of a chosen workbook. Writes
        /// them into column 0 of the "导入查询" sheet and appends them to _sfzhms for the batch query.
        /// </summary>
        private void btnInput2_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = false;
                ofd.DefaultExt = ".xls|.xlsx";
                ofd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                if (ofd.ShowDialog() == true)
                {
                    // Reload runs before the file is read. It belongs to the helper, so _sfzhms
                    // keeps the numbers from earlier imports.
                    this._geoPage.Reload();
                    string file = ofd.FileName;

                    string dsName = string.Empty;
                    // A null sheet list leads to a message asking the user to close the workbook
                    // and retry.
                    ArrayList al = ExcelHelper.ExcelToDataSetSheetName(file, out dsName);
                    if (al == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == System.Windows.MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    Worksheet sheet = this.rgCell.GetWorksheetByName("导入查询");
                    this.rgCell.CurrentWorksheet = sheet;
                    DataTable dt = ExcelHelper.ExcelToDataTableSheet(file, al[0].ToString(), out dsName);
                    DataTable datadt = new DataTable();
                    string reDim = string.Empty;
                    ExcelHelper.ExcelToCell(file, 10, 1, ref reDim, ref dt);
                    bool bl = true;

                    // Row 0 is treated as the header and skipped. Rows with an empty first cell
                    // are skipped too but keep their index, so a blank row 3 in the file leaves
                    // grid row 3 untouched.
                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            continue;
                        }
                        if (dt.Rows[i][0] == null || dt.Rows[i][0].ToString().Trim().Length == 0)
                        {
                            continue;
                        }
                        string sfzh = string.Empty;
                        // When the file has more rows than the sheet, the helper adds a row before
                        // the cell is written.
                        if (i >= sheet.Rows)
                        {
                            this._geoPage.AddRow(i - 2);
                        }
                        sfzh = dt.Rows[i][0].ToString();
                        if (!string.IsNullOrEmpty(sfzh))
                        {
                            // Every non-empty number is appended with a trailing "|", duplicates
                            // included.
                            _sfzhms = _sfzhms + sfzh + "|";
                            Cell cell = sheet.GetCell(new CellPosition(i, 0));
                            if (cell != null)
                            {
                                cell.Data = sfzh;
                            }
                        }
                    }
                    isInput = true;
                    if (!bl)
                    {
                        ExcelHelper.TableToExcel(dt, ofd.FileName, false);
                        MessageBox.Show("身份证件填写有误，请修改后导入。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                if (string.IsNullOrEmpty(_sfzhms))
                {
                    _sfzhms.Substring(0, _sfzhms.Length - 1);
                }
                // These run even when the file dialog was cancelled. Only the batch query button
                // is then offered, and btnInput2 is hidden.
                this.btnInput2.Visibility = System.Windows.Visibility.Hidden;
                this.btnMesssage.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
            }
        }
        #region 批量查询城乡居民参保登记信息
        /// <summary>
        /// 通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息
        /// </summary>
        private void btnMesssage_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // The checks run in order: registration number, tax office code, then the
                // collected identity numbers. The first missing one is reported and nothing is
                // sent.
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
                if (string.IsNullOrEmpty(_sfzhms))
                {
                    MessageBox.Show("请输入身份证件号码", MessageBoxStyle.HTOrange);
                    return;
                }
                // The query carries the registration number, the tax office and the whole
                // "|"-joined number list.
                QueryModel query = new QueryModel();
                query.Djxh = _djxh;
                query.ZGSWSKFJ_DM = _zgswskfj_dm;
                query.CBCXJM_SFZJHM = _sfzhms;
                object data = null;
                UpLoadFiles upload = null;

                // Unlike the search, this always asks the web service and never the local
                // database. The response is parsed only when the request reports success.
                MyProgress progress = new MyProgress("正在请求数据,请等待...", (obj) =>
                {
                    try
                    {
                        ((BackgroundWorker)obj).ReportProgress(0, "正在分析数据，请等待...");
                        upload = _geoPage.GetDataFromWeb(query);
                        if (upload.Result)
                        {
                            ((BackgroundWorker)obj).ReportProgress(60, "正在解析数据，请等待...");
                            data = _geoPage.ReadData(query, upload.ResponseStr);
                        }
                        ((BackgroundWorker)obj).ReportProgress(100, "数据请求完成，请等待...");
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualPage页面获取批量城乡居民参保登记信息", ex.ToString());
                    }
                }, (obj) =>
                {
                    try
                    {
                        if (data != null)
                        {
                            this._geoPage.SetDataToSheet(data);
                            // The as-cast leaves _response null for any other response type,
                            // replacing an earlier result. btnOutput_Click then asks for a query
                            // first.
                            _response = data as QUERY_XNPLCXJM_DJXX_Respnose_V1_0;
                            IFormatProvider format = new CultureInfo("zh-CN", true);
                            if (_response != null && _response.XNPL_DJXX != null && _response.XNPL_DJXX.DJXX != null && _response.XNPL_DJXX.DJXX.Length > 0)
                            {
                                // Every resident is visited, but the dates are worked out only
                                // when XSE_DM is set and CSRQ is present. Each pass overwrites
                                // _csrq and _ylxjrq, so the last such resident decides both.
                                foreach (DJXX info in _response.XNPL_DJXX.DJXX)
                                {
                                    if (XSE_DM)
                                    {
                                        if (!string.IsNullOrEmpty(info.CSRQ))
                                        {
                                            // This local shadows the _fwqsj field. It is the
                                            // response's FWQSJ as a date and is used only for the
                                            // year-end limit.
                                            DateTime _fwqsj = DateTime.ParseExact(_response.FWQSJ, "yyyyMMdd", format);
                                            DateTime _csrq = DateTime.ParseExact(info.CSRQ, "yyyyMMdd", format);
                                            // First birthday: a birth on 2023-03-15 gives
                                            // 2024-03-15. A 29 February birth has no such day in
                                            // the following year, so the constructor throws. The
                                            // catch below logs it and the rest of this delegate
                                            // does not run.
                                            DateTime _sbrq = new DateTime(_csrq.Year + 1, _csrq.Month, _csrq.Day);
                                            // The stop month always comes from the first
                                            // resident's first record, whichever resident is being
                                            // processed.
                                            DateTime _tzjfsj = DateTime.ParseExact(_response.XNPL_DJXX.DJXX[0].CXJM_CBXX.CBXX[0].CXJM_CBXZ.CBXZ[0].TZJFYF, "yyyy-MM", format);
                                            DateTime _sbtzny = new DateTime(_tzjfsj.Year, _tzjfsj.Month, 1);
                                            DateTime _sbxn = new DateTime(_fwqsj.Year, 12, 31);
                                            this._csrq = _csrq;
                                            // _ylxjrq becomes the earliest of the three dates.
                                            // Example: first birthday 2024-03-15, stop month
                                            // 2024-06 (2024-06-01), FWQSJ 20231120 (year end
                                            // 2023-12-31). The first test picks 2024-03-15, and
                                            // the second replaces it with 2023-12-31.
                                            if (_sbrq < _sbtzny)
                                            {
                                                _ylxjrq = _sbrq;
                                            }
                                            else
                                            {
                                                _ylxjrq = _sbtzny;
                                            }
                                            if (_sbxn < _ylxjrq)
                                            {
                                                _ylxjrq = _sbxn;
                                            }
                                        }
                                    }
                                }
                                // _cbryxz and _gzyxm18bz are taken from the first resident only
                                // and then apply to the whole batch in the export and import
                                // handlers.
                                if (_response.XNPL_DJXX.DJXX[0].CXJM_CBXX != null && _response.XNPL_DJXX.DJXX[0].CXJM_CBXX.CBXX != null && _response.XNPL_DJXX.DJXX[0].CXJM_CBXX.CBXX.Length > 0)
                                {
                                    _cbryxz = _response.XNPL_DJXX.DJXX[0].CXJM_CBXX.CBXX[0].CBRYXZ;
                                    _gzyxm18bz = _response.XNPL_DJXX.DJXX[0].GZYXM18BZ;
                                }
                            }
                            // Each error row from the service becomes one list line: number X with
                            // reason R gives "身份证件号码:X,R;" plus a newline. Lines are added, never
                            // cleared, so repeated queries keep the older ones.
                            if (_response != null && _response.CWMX != null && _response.CWMX.ROW != null)
                            {
                                foreach (ROW row in _response.CWMX.ROW)
                                {
                                    string text = "身份证件号码:" + row.SFZJHM + "," + row.CWYY + ";\n";
                                    this.lbInfo.Items.Add(text);
                                }
                            }
                            // The message list replaces the top panel whenever data came back,
                            // with or without error rows.
                            this.lbInfo.Visibility = System.Windows.Visibility.Visible;
                            this.spTop.Visibility = System.Windows.Visibility.Hidden;
                        }
                        // A failed request shows the service's error text. In that case data is
                        // null and nothing above ran.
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
                progress.Start();
                // These lines run once progress.Start returns, whatever the outcome of the
                // request. They select the summary sheet and show the two template buttons.
                Worksheet sheet = this.rgCell.GetWorksheetByName("汇总查询");
                this.rgCell.CurrentWorksheet = sheet;
                this.btnOutput.Visibility = System.Windows.Visibility.Visible;
                this.btnOutputExcel_SB.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面获取批量城乡居民参保登记信息", ex.ToString());
            }
        }
        #endregion

        #region 生成虚拟户缴纳社会保险费申报导入模板
        /// <summary>
        /// 生成虚拟户缴纳社会保险费申报导入模板
        /// </summary>
        private void btnOutput_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Needs the registration number and tax office code from the search, and _response
                // from the batch query. Each missing one is reported in turn and stops the export.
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

                //读取本地模板
                if (_response == null)
                {
                    MessageBox.Show("请先虚拟户缴费登记信息查询", MessageBoxStyle.HTOrange);
                    return;
                }
                string path = string.Empty;
                // "7" selects the 院校 template. Any other value, including empty, uses the general
                // one. Both templates are looked up under temp in the application's base
                // directory.
                if (_cbryxz == "7")
                {
                    path = AppDomain.CurrentDomain.BaseDirectory + "temp\\城乡居民虚拟户(院校)社会保险费申报导入模板.xls";
                }
                else
                {
                    path = AppDomain.CurrentDomain.BaseDirectory + "temp\\城乡居民虚拟户社会保险费申报导入模板.xls";
                }
                if (!File.Exists(path))
                {
                    MessageBox.Show("缺少excel模板文件", MessageBoxStyle.HTOrange);
                    return;
                }
                string dsName = string.Empty;
                ArrayList al = ExcelHelper.ExcelToDataSetSheetName(path, out dsName);
                if (al == null)
                {
                    if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == System.Windows.MessageBoxResult.OK)
                    {
                        return;
                    }
                }
                // Only the first sheet of the template is read into dt. The filled table is saved
                // to a new file of the user's choice; the template itself is not changed.
                DataTable dt = ExcelHelper.ExcelToDataTableSheet(path, al[0].ToString(), out dsName);

                this.spTop.Visibility = System.Windows.Visibility.Hidden;
                this.lbInfo.Visibility = System.Windows.Visibility.Visible;
                // Work delegate. Fills one template row per CBXZ item, walking residents, then
                // their records, then the items. Item i, counted from 0, goes to row i + 4, so
                // rows 0 to 3 hold the header block. A null XNPL_DJXX gives an empty array and a
                // count of 0.
                MyProgress progress = new MyProgress("正在组织数据,请等待...", (obj) =>
                {
                    int i = 0;
                    foreach (DJXX dJXX in _response.XNPL_DJXX?.DJXX ?? new DJXX[0])
                    {
                        foreach (CBXX cBXX in dJXX.CXJM_CBXX.CBXX)
                        {
                            foreach (CBXZ cBXZ in cBXX.CXJM_CBXZ.CBXZ)
                            {
                                // The item's three codes are used as a query-by-example on the
                                // local database to fetch the display names of the tax item and
                                // the product.
                                ZSPMDMBCode zSPMDMBCode = new ZSPMDMBCode();
                                zSPMDMBCode.ZSXM_DM = cBXZ.ZSXM_DM;
                                zSPMDMBCode.ZSPM_DM = cBXZ.ZSPM_DM;
                                zSPMDMBCode.ZSZM_DM = cBXZ.ZSZM_DM;
                                var bdb = DBHelper.GetDBS();
                                var res = bdb.QueryByExample(zSPMDMBCode);
                                if (res.HasNext())
                                {
                                    zSPMDMBCode = res.Next() as ZSPMDMBCode;
                                    // Cells B and D of row 1 receive "code|name" pairs. Each
                                    // matched item overwrites them, so the last match stands.
                                    dt.Rows[1]["B"] = cBXZ.ZSXM_DM + "|" + zSPMDMBCode.ZSXMMC;
                                    dt.Rows[1]["D"] = cBXZ.ZSPM_DM + "|" + zSPMDMBCode.ZSPMMC;
                                    dt.Rows[i + 4]["G"] = cBXZ.CBRYTSLB_MC;
                                }
                                // The database handle is closed for each item, matched or not, and
                                // opened again for the next one.
                                bdb.Close();
                                // Row i + 4 is written before this blank row is appended, so the
                                // template must already have at least five rows; each append keeps
                                // one row spare. Example: with five template rows, item 0 writes
                                // row 4 and the table grows to six. Item 1 writes row 5 and it
                                // grows to seven.
                                DataRow dr = dt.NewRow();
                                // Columns written: A serial number from 1, B person number, C
                                // name, D identity type text from CommonParam.GetSFZJLX, E
                                // identity number, G special-category name.
                                dt.Rows[i + 4]["A"] = (i + 1);
                                dt.Rows[i + 4]["B"] = cBXX.RYBH;
                                dt.Rows[i + 4]["C"] = dJXX.XM;
                                dt.Rows[i + 4]["D"] = CommonParam.GetSFZJLX(dJXX.SFZJLX);
                                dt.Rows[i + 4]["E"] = dJXX.SFZJHM;
                                dt.Rows[i + 4]["G"] = cBXZ.CBRYTSLB_MC;
                                dt.Rows.Add(dr);
                                i++;
                                Console.WriteLine(i);
                            }
                        }
                    }
                    // Row 2 gets the number of items written in B and the fixed resident type text
                    // in F.
                    dt.Rows[2]["B"] = i;
                    dt.Rows[2]["F"] = "城乡居民";
                }
                , (obj) =>
                {
                    try
                    {
                        // Completion delegate. The filled table is saved where the user chooses.
                        // After a save, the detail sheet is selected and the import and template
                        // buttons are shown. Cancelling just returns.
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.DefaultExt = ".xls|.xlsx";
                        sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                        if (sfd.ShowDialog() == true)
                        {
                            ExcelHelper.TableToExcel(dt, sfd.FileName, false);
                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                            Worksheet sheet = this.rgCell.GetWorksheetByName("明细申报");
                            this.rgCell.CurrentWorksheet = sheet;
                            this.btnInput.Visibility = System.Windows.Visibility.Visible;
                            this.btnOutput.Visibility = System.Windows.Visibility.Visible;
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
                progress.Start();
                // btnInput is shown as soon as progress.Start returns, whether or not a file was
                // saved.
                this.btnInput.Visibility = System.Windows.Visibility.Visible;
            }

            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
            }
        }
        #endregion
        #region 获取excel数据
        /// <summary>
        /// Loads a completed declaration workbook onto the detail sheet and checks each data row
        /// from index 4, collecting messages in column 8 of the table. If a blocking check failed,
        /// the table with its messages is written to the chosen file; otherwise btnSave is shown.
        /// Depends on _response, _fwqsj and the flags from the earlier steps.
        /// </summary>
        private void btnInput_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = false;
                ofd.DefaultExt = ".xls|.xlsx";
                ofd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                if (ofd.ShowDialog() == true)
                {
                    this._geoPage.Reload();
                    string file = ofd.FileName;

                    string dsName = string.Empty;
                    ArrayList al = ExcelHelper.ExcelToDataSetSheetName(file, out dsName);
                    if (al == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == System.Windows.MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    Worksheet sheet = null;
                    // "7" selects the 院校 detail sheet, matching the template btnOutput_Click chose
                    // for the same value.
                    if (_cbryxz == "7")
                    {
                        sheet = this.rgCell.GetWorksheetByName("明细申报院校");
                    }
                    else
                    {
                        sheet = this.rgCell.GetWorksheetByName("明细申报");
                    }
                    this.rgCell.CurrentWorksheet = sheet;
                    DataTable dt = ExcelHelper.ExcelToDataTableSheet(file, al[0].ToString(), out dsName);
                    // When the sheet read has columns 0 to 7, the added "C8" column gets index 8.
                    // That is the column every message below is appended to.
                    dt.Columns.Add("C8");
                    string reDim = string.Empty;
                    ExcelHelper.ExcelToCell(file, 10, 1, ref reDim, ref dt);
                    bool bl = true;
                    // Allowed amounts, keyed by the column 6 text in the form "身份类别,人员类别". For
                    // example, "新生儿,一般人员" allows only 200. The two 放弃补贴 keys have no comma part
                    // and allow 100, 220, 500 or 850.
                    Dictionary<string, List<double>> dirBz = new Dictionary<string, List<double>>();
                    dirBz.Add("院校学生,重度残疾人员", new List<double>() { 0 });
                    dirBz.Add("院校学生,一般人员", new List<double>() { 200 });
                    dirBz.Add("院校学生,享受低保人员", new List<double>() { 0 });
                    dirBz.Add("院校学生,民政低收入人员", new List<double>() { 0 });
                    dirBz.Add("院校学生,助学学生", new List<double>() { 0 });
                    dirBz.Add("院校学生,民政优抚对象", new List<double>() { 0 });
                    dirBz.Add("院校学生,民政特殊困难人员", new List<double>() { 0 });

                    dirBz.Add("高中以下学生儿童,一般人员", new List<double>() { 200 });
                    dirBz.Add("高中以下学生儿童,重度残疾人员", new List<double>() { 0 });
                    dirBz.Add("高中以下学生儿童,享受低保人员", new List<double>() { 0 });
                    dirBz.Add("高中以下学生儿童,民政低收入人员", new List<double>() { 0 });
                    dirBz.Add("高中以下学生儿童,民政优抚对象", new List<double>() { 0 });
                    dirBz.Add("高中以下学生儿童,民政特殊困难人员", new List<double>() { 0 });

                    dirBz.Add("新生儿,一般人员", new List<double>() { 200 });
                    dirBz.Add("新生儿,重度残疾人员", new List<double>() { 0 });
                    dirBz.Add("新生儿,享受低保人员", new List<double>() { 0 });
                    dirBz.Add("新生儿,民政低收入人员", new List<double>() { 0 });
                    dirBz.Add("新生儿,民政优抚对象", new List<double>() { 0 });
                    dirBz.Add("新生儿,民政特殊困难人员", new List<double>() { 0 });

                    dirBz.Add("成年居民,一般人员", new List<double>() { 220, 500, 850 });
                    dirBz.Add("成年居民,重度残疾人员", new List<double>() { 0 });
                    dirBz.Add("成年居民,享受低保人员", new List<double>() { 0 });
                    dirBz.Add("成年居民,民政低收入人员", new List<double>() { 0 });
                    dirBz.Add("成年居民,离休干部配偶", new List<double>() { 0 });
                    dirBz.Add("成年居民,民政优抚对象", new List<double>() { 0 });
                    dirBz.Add("成年居民,民政特殊困难人员", new List<double>() { 0 });

                    dirBz.Add("放弃补贴选高档", new List<double>() { 100, 220, 500, 850 });
                    dirBz.Add("放弃补贴选中高档", new List<double>() { 100, 220, 500, 850 });

                    string year = string.Empty;
                    // The year being declared is read from row 2, column 3. A blank cell is
                    // DBNull, whose text is empty, so it stops the import here before any row is
                    // copied.
                    year = dt.Rows[2][3].ToString();
                    if (string.IsNullOrEmpty(year))
                    {
                        MessageBox.Show("请填写缴费年度。", MessageBoxStyle.HTOrange);
                        return;
                    }
                    int xs = 0;
                    // Row 0 is never copied. Row 1 is copied as its first eight cells only. Later
                    // rows are copied in full, and only rows from 4 on are checked.
                    for (int i = 1; i < dt.Rows.Count; i++)
                    {
                        if (i == 1)
                        {
                            for (int j = 0; j < 8; j++)
                            {
                                sheet[i, j] = dt.Rows[i][j];
                            }
                            continue;
                        }
                        // Rows whose person number in column 1 is blank are skipped entirely,
                        // neither copied nor checked.
                        if (dt.Rows[i][1] == null || dt.Rows[i][1].ToString().Trim().Length == 0)
                        {
                            continue;
                        }
                        string sbje = string.Empty;
                        string dm = string.Empty;
                        string xh = string.Empty;
                        string rybh = string.Empty;
                        IFormatProvider format = new CultureInfo("zh-CN", true);
                        // The server date is required for every row that gets this far, rows 2 and
                        // 3 included. An empty _fwqsj therefore stops the import at the first such
                        // row.
                        if (!string.IsNullOrEmpty(this._fwqsj))
                        {
                            DateTime fwqsj = DateTime.ParseExact(this._fwqsj, "yyyyMMdd", format);
                            this.servertime3 = fwqsj;
                        }
                        else
                        {
                            MessageBox.Show("服务器时间返回错误。", MessageBoxStyle.HTOrange);
                            return;
                        }
                        // Column 8 is reset before the row is checked, so every message added for
                        // this row stays in the row that is written back to the file.
                        if (i >= 4)
                        {
                            dt.Rows[i][8] = "";
                        }
                        // Cells are copied until the sheet runs out of columns. The helper adds a
                        // grid row when the file is longer than the sheet.
                        for (int j = 0; j < dt.Columns.Count; j++)
                        {
                            if (i >= sheet.Rows)
                            {
                                this._geoPage.AddRow(i - 5);
                            }
                            if (j >= sheet.ColumnCount)
                            {
                                break;
                            }
                            sheet[i, j] = dt.Rows[i][j];

                            if (j == 0)
                            {
                                // Column 0 of each copied row carries the whole _response object
                                // as its cell tag.
                                Cell cell = sheet.GetCell(new CellPosition(i, 0));
                                if (cell != null)
                                {
                                    cell.Tag = this._response;
                                }
                            }
                            if (i >= 4)
                            {
                                // Column 5 holds the amount and column 6 the category key. Both
                                // are kept for the amount check after the column loop.
                                if (j == 5)
                                {
                                    sbje = dt.Rows[i][j].ToString();
                                }
                                if (j == 6)
                                {
                                    dm = dt.Rows[i][j].ToString();
                                }
                                // When column 1 is reached, the person number is looked up in
                                // every resident's records. Each matching record runs the year and
                                // date-window checks.
                                if (j == 1)
                                {
                                    rybh = dt.Rows[i][j].ToString();
                                    foreach (DJXX dJXX in this._response.XNPL_DJXX.DJXX)
                                    {
                                        foreach (CBXX cBXX in dJXX.CXJM_CBXX.CBXX)
                                        {
                                            if (cBXX.RYBH == rybh)
                                            {
                                                if (!string.IsNullOrEmpty(year))
                                                {
                                                    // A year that does not parse as a number skips these
                                                    // checks silently. A year that parses but is neither
                                                    // the server year nor the next one, for example 2026
                                                    // with a server date in 2024, stops the whole import
                                                    // with a message. Nothing is written back and
                                                    // isInput stays unchanged.
                                                    if (int.TryParse(year.ToString(), out xs))
                                                    {
                                                        if (xs != servertime3.Year && xs != (servertime3.Year + 1))
                                                        {
                                                            MessageBox.Show("申报日期填写错误。", MessageBoxStyle.HTOrange);
                                                            return;
                                                        }
                                                        // Declaring the server year uses three windows by
                                                        // server date: January to June, July to August, and
                                                        // September to December. Each window has its own
                                                        // newborn rules.
                                                        if (xs == servertime3.Year)
                                                        {
                                                            // 31 December of the previous year < date < 1 July
                                                            // covers 1 January to 30 June.
                                                            if (new DateTime(servertime3.Year - 1, 12, 31) < servertime3 && servertime3 < new DateTime(servertime3.Year, 7, 1))
                                                            {
                                                                if (XSE_DM)
                                                                {
                                                                    foreach (DJXX dJXX1 in this._response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        // XSRBZ "N" runs the birth-date check. Any other
                                                                        // value, empty included, adds the message that a
                                                                        // newborn over one year old must change category
                                                                        // first.
                                                                        if (!string.IsNullOrEmpty(dJXX1.XSRBZ) && dJXX1.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            // With XSE_DM set, a birth between 1 January and 31
                                                                            // August in a year before the server year adds the
                                                                            // no-next-year message. Example: born 2023-05-10
                                                                            // with server date 2024-03-01.
                                                                            if (new DateTime(_csrq.Year - 1, 12, 31) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year < servertime3.Year)
                                                                                {
                                                                                    dt.Rows[i][8] += "出生日期为1月到8月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[i][8] += "新生儿满一周岁，请变更人员身份后申报;";

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // 1 July to 31 August. Without XSE_DM, a message is
                                                            // added whatever XSRBZ holds. With XSE_DM, only the
                                                            // XSRBZ "N" birth-date check runs.
                                                            if (new DateTime(servertime3.Year, 6, 30) < servertime3 && servertime3 < new DateTime(servertime3.Year, 9, 1))
                                                            {
                                                                if (!XSE_DM)
                                                                {
                                                                    foreach (DJXX dJXX1 in this._response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(dJXX1.XSRBZ) && dJXX1.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            dt.Rows[i][8] += "除新生儿外,7.8月不允许申报;";
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[i][8] += "新生儿满一周岁，请变更人员身份后申报;";

                                                                        }
                                                                    }
                                                                }
                                                                if (XSE_DM)
                                                                {
                                                                    foreach (DJXX dJXX1 in this._response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(dJXX1.XSRBZ) && dJXX1.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            if (new DateTime(_csrq.Year - 1, 12, 31) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year < servertime3.Year)
                                                                                {
                                                                                    dt.Rows[i][8] += "出生日期为1月到8月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // 1 September to 31 December. Without XSE_DM, only
                                                            // XSRBZ "N" adds a message. With XSE_DM, the rules
                                                            // are the same as in the January-to-June window.
                                                            if (new DateTime(servertime3.Year, 8, 31) < servertime3 && servertime3 < new DateTime(servertime3.Year + 1, 1, 1))
                                                            {
                                                                if (!XSE_DM)
                                                                {
                                                                    foreach (DJXX dJXX1 in this._response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(dJXX1.XSRBZ) && dJXX1.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            dt.Rows[i][8] += "除新生儿外，9月到12月不允许申报本年;";
                                                                        }

                                                                    }
                                                                }
                                                                if (XSE_DM)
                                                                {
                                                                    foreach (DJXX dJXX1 in this._response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(dJXX1.XSRBZ) && dJXX1.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            if (new DateTime(_csrq.Year - 1, 12, 31) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year < servertime3.Year)
                                                                                {
                                                                                    dt.Rows[i][8] += "出生日期为1月到8月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[i][8] += "新生儿满一周岁，请变更人员身份后申报;";

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // Declaring the year after the server year: January
                                                        // to August and September to December are handled
                                                        // separately.
                                                        if (xs == servertime3.Year + 1)
                                                        {
                                                            // January to August. Without XSE_DM, any request for
                                                            // the next year gets a message. With it, a birth
                                                            // from 1 January to 31 August in the server year is
                                                            // flagged.
                                                            if (new DateTime(servertime3.Year - 1, 12, 31) < servertime3 && servertime3 < new DateTime(servertime3.Year, 9, 1))
                                                            {
                                                                if (XSE_DM)
                                                                {
                                                                    foreach (DJXX dJXX1 in this._response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(dJXX1.XSRBZ) && dJXX1.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            if (new DateTime(_csrq.Year - 1, 12, 31) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year == servertime3.Year)
                                                                                {
                                                                                    dt.Rows[i][8] += "出生日期为1月到8月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[i][8] += "新生儿满一周岁，请变更人员身份后申报;";

                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    dt.Rows[i][8] += "1月到8月除新生儿外，不允许申报次年;";
                                                                }
                                                            }
                                                            if (new DateTime(servertime3.Year, 8, 31) < servertime3 && servertime3 < new DateTime(servertime3.Year + 1, 1, 1))
                                                            {
                                                                if (!GZYXET || !YXXSBZ)
                                                                {
                                                                    if (_gzyxm18bz == "Y")
                                                                    {
                                                                        if (_cbryxz != "7" || _cbryxz != "8")
                                                                        {
                                                                            dt.Rows[i][8] += "满18周岁人员如不在院校，不允许申报次年;";
                                                                        }
                                                                    }
                                                                }
                                                                // Here the lower bound excludes 1 January itself, so
                                                                // a birth on 1 January does not match. Births from 2
                                                                // January to 31 August in the server year are
                                                                // flagged.
                                                                if (XSE_DM)
                                                                {
                                                                    foreach (DJXX dJXX1 in this._response.XNPL_DJXX.DJXX)
                                                                    {
                                                                        if (!string.IsNullOrEmpty(dJXX1.XSRBZ) && dJXX1.XSRBZ.ToUpper() == "N")
                                                                        {
                                                                            if (new DateTime(_csrq.Year, 1, 1) < _csrq && _csrq < new DateTime(_csrq.Year, 9, 1))
                                                                            {
                                                                                if (_csrq.Year == servertime3.Year)
                                                                                {
                                                                                    dt.Rows[i][8] += "新生儿出生日期为1月到9月，不允许申报次年;";
                                                                                }
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            dt.Rows[i][8] += "新生儿满一周岁，请变更人员身份后申报;";

                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                // Checked for every matched record, whatever the
                                                // year: a _cbryxz of "5" always adds a message.
                                                if (this._cbryxz == "5")
                                                {
                                                    dt.Rows[i][8] += "接续户不允许虚拟户申报;";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The checks below use sbje, dm and rybh captured in the column loop.
                        // Unlike the date-window messages above, which only add text, these set bl
                        // to false and so decide whether the file is rejected.
                        if (i >= 4)
                        {
                            #region 校验参保档次金额
                            // dm is compared exactly as read, without trimming. A category with an
                            // extra space is therefore reported as a wrong category name.
                            if (dirBz.ContainsKey(dm))
                            {
                                // The amount in column 5 must equal one of the listed values. For
                                // example, "成年居民,一般人员" accepts 220, 500 or 850, and every key
                                // whose list is only { 0 } accepts only 0. Blank or non-numeric
                                // text is reported as a wrong amount.
                                double je;
                                if (!double.TryParse(sbje, out je) || !dirBz[dm].Contains(je))
                                {
                                    dt.Rows[i][8] += "金额填写错误;";
                                    bl = false;
                                }
                            }
                            else
                            {
                                dt.Rows[i][8] += "特殊人员类别名称不对;";
                                bl = false;
                            }
                            #endregion
                            #region 校验取日期段
                            // flage records whether the row's person number was found in
                            // _response.
                            bool flage = false;
                            foreach (DJXX dJXX in this._response.XNPL_DJXX.DJXX)
                            {
                                // CSRQ is accepted here as yyyy-MM-dd or as yyyyMMdd, the form
                                // btnMesssage_Click parses. ParseExact throws if the text matches
                                // neither pattern, and the outer catch only logs the error.
                                DateTime csrq = DateTime.ParseExact(dJXX.CSRQ, new string[] { "yyyy-MM-dd", "yyyyMMdd" }, format, DateTimeStyles.None);
                                foreach (CBXX cBXX in dJXX.CXJM_CBXX.CBXX)
                                {
                                    // Person numbers are compared trimmed here, while the year
                                    // checks above compare them as read.
                                    if (rybh.Trim() == cBXX.RYBH.Trim())
                                    {
                                        foreach (CBXZ cBXZ in cBXX.CXJM_CBXZ.CBXZ)
                                        {
                                            // Both months are parsed as yyyy-MM and moved to their
                                            // first day. With KSJFYF 2024-01 and TZJFYF 2024-06,
                                            // server dates from 2024-01-01 to 2024-06-01 pass, and
                                            // 2024-06-02 gets the past-deadline message.
                                            DateTime _kssj = DateTime.ParseExact(cBXZ.KSJFYF, "yyyy-MM", format);
                                            DateTime _jssj = DateTime.ParseExact(cBXZ.TZJFYF, "yyyy-MM", format);
                                            DateTime _sbtzny = new DateTime(_jssj.Year, _jssj.Month, 1);
                                            DateTime _ksny = new DateTime(_kssj.Year, _kssj.Month, 1);
                                            if (this.servertime3 < _ksny)
                                            {
                                                dt.Rows[i][8] += "未到开始缴费时间;";
                                            }
                                            if (this.servertime3 > _sbtzny)
                                            {
                                                dt.Rows[i][8] += "已过最后缴费时间;";
                                            }
                                            // For newborns (XSRBZ "Y") the deadline is _ylxjrq.
                                            // Only the first item of the matched record is
                                            // examined before the item loop ends.
                                            if (!string.IsNullOrEmpty(dJXX.XSRBZ))
                                            {
                                                if (dJXX.XSRBZ.ToUpper() == "Y")
                                                {
                                                    if (this.servertime3 > _ylxjrq)
                                                    {
                                                        dt.Rows[i][8] += "已过最后缴费时间;";
                                                    }
                                                    else
                                                    {
                                                        if (this.servertime3 < _kssj)
                                                        {
                                                            dt.Rows[i][8] += "未到开始缴费时间;";
                                                        }
                                                    }
                                                    flage = true;
                                                    break;
                                                }
                                            }
                                        }
                                        // Only the record loop ends here. The resident loop goes
                                        // on, so every resident's CSRQ is parsed for each checked
                                        // row.
                                        flage = true;
                                        break;
                                    }
                                }
                            }
                            if (flage)
                            {

                            }
                            else
                            {
                                // A person number missing from the batch response blocks the
                                // import.
                                dt.Rows[i][8] += "该人员信息未找到请核对人员编号;";
                                bl = false;
                            }
                            #endregion
                        }
                    }
                    isInput = true;
                    // On any blocking error, the table with the column 8 messages is written to
                    // the file the user picked, so each message sits next to its row. The save
                    // button is not shown.
                    if (!bl)
                    {
                        ExcelHelper.TableToExcel(dt, ofd.FileName, false);
                        MessageBox.Show("填写数据有误，请修改后导入。", MessageBoxStyle.HTOrange);
                        return;
                    }
                    // Only an import without blocking errors shows the save button.
                    this.btnSave.Visibility = System.Windows.Visibility.Visible;
                    this.btnInput.Visibility = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
            }
        }
        #endregion
        #region 城乡居民参保申报存库
        /// <summary>
        /// 申报存库
        /// </summary>
        private void btnSave_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                // Needs the taxpayer and registration numbers from the search and a completed
                // import.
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
                // The upload object carries the two numbers and is passed to
                // UpLoadFactory.SetSBF_SCJYModel before the helper steps run on it.
                UpLoadFiles upload = new UpLoadFiles();
                upload.Nsrsbh = _nsrsbh;
                upload.Djxh = _djxh;
                UpLoadFactory.SetSBF_SCJYModel(upload);
                MyProgress progress = new MyProgress("正在提交数据,请等待...", (obj) =>
                {
                    try
                    {
                        ((BackgroundWorker)obj).ReportProgress(0, "正在保存数据，请等待...");

                        // Four helper steps run in order: report data, encryption, XML file,
                        // upload. Each one replaces upload and runs only when the previous step
                        // set Result, so the first failure skips the rest.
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
                        // An exception is logged and leaves upload as last assigned. The
                        // completion then shows its error text or the default text.
                        CommonFun.Log("VirtualPage页面申报保存请求", ex.ToString());
                    }
                }
                , (obj) =>
                {
                    // Success needs both Result and a non-empty response text. The data read back
                    // from the sheet and the response then go to DeclareInfoWindow, which is shown
                    // only when Checkdata accepts them.
                    if (upload.Result && !string.IsNullOrEmpty(upload.ResponseStr))
                    {
                        object sbModel = this._geoPage.GetSBDataFromSheet();
                        DeclareInfoWindow window = new DeclareInfoWindow();
                        window.Owner = this.MainWindow;
                        if (window.Checkdata(upload, sbModel))
                        {
                            if (window.ShowDialog() == true)
                            {
                            }
                            else
                            {

                            }
                        }
                    }
                    else
                    {
                        // A failure with no error text is reported as "申报失败".
                        if (string.IsNullOrEmpty(upload.Error))
                        {
                            upload.Error = "申报失败";
                        }
                        MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                    }
                }, true);
                progress.Start();
                this.btnSave.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面申报保存", ex.ToString());
            }
        }
        #endregion

        private void btnPrint_Click(object sender, System.Windows.RoutedEventArgs e)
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

        private void HTBasePage_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Hides the first grid nested inside rgCell's first child. If the control tree has a
            // different shape, the cast throws and the exception is logged.
            try
            {
                ((Grid)((Grid)this.rgCell.Children[0]).Children[0]).Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面加载", ex.ToString());
            }
        }

        #region 导出Excel
        /// <summary>
        /// 导出Excel获取身份证件号
        /// </summary>
        private void btnOutputExcel_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Copies the blank identity-number template to a path the user picks, overwriting any
            // file already there.
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "请选择要保存的文件路径";
            sfd.DefaultExt = ".xls|.xlsx";
            sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
            sfd.FileName = "城乡居民身份证件导入模板.xls";
            if (sfd.ShowDialog() == true)
            {
                // This relative path resolves against the current working directory, while
                // btnOutput_Click builds its template path from the application's base directory.
                string path = @".\temp\城乡居民身份证件导入模板.xls";
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                if (fi.Exists)
                {
                    fi.CopyTo(sfd.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
                else
                {
                    MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                }
            }
        }
        #endregion

        #region 发送申报存库
        /// <summary>
        /// 发送申报存库请求
        /// </summary>
        private void btnGoOn_Click(object sender, System.Windows.RoutedEventArgs e)
        {

            bool flage = false;
            WaitWindowBar wwb;

            // The request body is a ROOT node with fixed NSRSBH and LS_XLH values. Only
            // upload.Nsrsbh comes from the page.
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", "000000000000000000"));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("LS_XLH", "288538"));
            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            upload.Nsrsbh = this._nsrsbh;
            wwb = new WaitWindowBar("正在发送数据,请等待...", (obj) =>
            {
                ((BackgroundWorker)obj).ReportProgress(0, "正在发送数据，请等待...");

                // SetReport puts the XML into the upload and HttpHelper sends it. The using block
                // disposes the helper once GetFromServer returns.
                HttpCommon.SetReport(upload, xmlTreeNode);
                ((BackgroundWorker)obj).ReportProgress(50, string.Format("正在发送数据，请等待..."));
                using (HttpHelper http = new HttpHelper("申报存库", upload))
                {
                    http.GetFromServer();
                }
                ((BackgroundWorker)obj).ReportProgress(100, "发送数据完成...");
            }
             , (obj) =>
             {
                 try
                 {

                 }
                 catch (Exception ex)
                 {
                     CommonFun.Log("PrintRecordPage页面数据赋值发生异常", ex.ToString());
                     MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                 }
             }
            );
            // Showing the wait window is the last step. Nothing on this page reads the response of
            // this request.
            wwb.ShowDialog();
        }
        #endregion

        #region 导出excel模板
        /// <summary>
        /// Copies the declaration template to a user-chosen path. A _cbryxz of "7" picks the 院校
        /// variant for both the suggested file name and the source, so the two always match.
        /// </summary>
        private void btnOutputExcel_SB_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "请选择要保存的文件路径";
            sfd.DefaultExt = ".xls|.xlsx";
            sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
            if (_cbryxz == "7")
            {
                sfd.FileName = "城乡居民虚拟户(院校)社会保险费申报导入模板.xls";

            }
            else
            {
                sfd.FileName = "城乡居民虚拟户社会保险费申报导入模板.xls";
            }
            if (sfd.ShowDialog() == true)
            {
                string path = string.Empty;
                if (_cbryxz == "7")
                {
                    path = @".\temp\城乡居民虚拟户(院校)社会保险费申报导入模板.xls";
                }
                else
                {
                    path = @".\temp\城乡居民虚拟户社会保险费申报导入模板.xls";
                }
                System.IO.FileInfo fi = new System.IO.FileInfo(path);
                if (fi.Exists)
                {
                    fi.CopyTo(sfd.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
                else
                {
                    MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                }
            }
        }
        #endregion
        //导出人员信息表
        private void btnOutput_ryxx_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Requests the batch resident data directly and fills the declaration template with it
            // in one go, writing the same rows btnOutput_Click writes. Unlike btnMesssage_Click,
            // it does not require _sfzhms; an empty list is sent as it is.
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
            QueryModel query = new QueryModel();
            query.Djxh = _djxh;
            query.ZGSWSKFJ_DM = _zgswskfj_dm;
            query.CBCXJM_SFZJHM = _sfzhms;
            object data = null;
            UpLoadFiles upload = null;
            MyProgress progress = new MyProgress("正在请求数据,请等待...", (obj) =>
            {
                try
                {
                    ((BackgroundWorker)obj).ReportProgress(0, "正在分析数据，请等待...");
                    // The request is built here rather than through the helper: a ROOT node with
                    // DJXH, ZGSWSKFJ_DM and CBCXJM_SFZJHM, sent by HttpHelper.
                    upload = UpLoadFactory.CreateQUERY_XNPLCXJM_DJXXModel();
                    //登记序号
                    XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("DJXH", query.Djxh));
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", query.ZGSWSKFJ_DM));
                    xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("CBCXJM_SFZJHM", query.CBCXJM_SFZJHM));
                    HttpCommon.SetReport(upload, xmlTreeNode);
                    using (HttpHelper http = new HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", upload))
                    {
                        http.GetFromServer();
                    }
                    if (upload.Result)
                    {
                        // Only the branch without LDHBZ replaces _response. The LDH model is still
                        // shown in the sheet, but the template below is always built from
                        // _response.
                        if (query.LDHBZ)
                        {
                            QUERY_LDH_XNPLCXJM_DJXX_Respnose_V1_0 model = CommonFun.GetModelFromXML<QUERY_LDH_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                            data = model;
                        }
                        else
                        {
                            _response = CommonFun.GetModelFromXML<QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                            data = _response;
                        }
                    }
                    ((BackgroundWorker)obj).ReportProgress(100, "数据请求完成，请等待...");
                }
                catch (Exception ex)
                {
                    CommonFun.Log("VirtualPage页面获取批量城乡居民参保登记信息", ex.ToString());
                }
            }, (obj) =>
            {
                try
                {
                    if (data != null)
                    {
                        this._geoPage.SetDataToSheet(data);
                        IFormatProvider format = new CultureInfo("zh-CN", true);
                        try
                        {
                            string path = string.Empty;
                            // This request does not update _cbryxz. The template therefore follows
                            // the value from the last btnMesssage_Click, or is the general one if
                            // there was none.
                            if (_cbryxz == "7")
                            {
                                path = System.AppDomain.CurrentDomain.BaseDirectory + "temp\\城乡居民虚拟户(院校)社会保险费申报导入模板.xls";
                            }
                            else
                            {
                                path = System.AppDomain.CurrentDomain.BaseDirectory + "temp\\城乡居民虚拟户社会保险费申报导入模板.xls";
                            }
                            if (!File.Exists(path))
                            {
                                MessageBox.Show("缺少excel模板文件", MessageBoxStyle.HTOrange);
                                return;
                            }
                            string dsName = string.Empty;
                            ArrayList al = ExcelHelper.ExcelToDataSetSheetName(path, out dsName);
                            if (al == null)
                            {
                                if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == System.Windows.MessageBoxResult.OK)
                                {
                                    return;
                                }
                            }
                            DataTable dt = ExcelHelper.ExcelToDataTableSheet(path, al[0].ToString(), out dsName);

                            this.spTop.Visibility = System.Windows.Visibility.Hidden;
                            this.lbInfo.Visibility = System.Windows.Visibility.Visible;

                            int i = 0;
                            // Same layout as btnOutput_Click. Item i goes to row i + 4, so the
                            // template needs at least five rows. Row 1 gets the item and product
                            // names, and row 2 the count and resident type.
                            foreach (DJXX dJXX in _response.XNPL_DJXX?.DJXX ?? new DJXX[0])
                            {
                                foreach (CBXX cBXX in dJXX.CXJM_CBXX.CBXX)
                                {
                                    foreach (CBXZ cBXZ in cBXX.CXJM_CBXZ.CBXZ)
                                    {
                                        #region 加载品目名称
                                        ZSPMDMBCode zSPMDMBCode = new ZSPMDMBCode();
                                        zSPMDMBCode.ZSXM_DM = cBXZ.ZSXM_DM;
                                        zSPMDMBCode.ZSPM_DM = cBXZ.ZSPM_DM;
                                        zSPMDMBCode.ZSZM_DM = cBXZ.ZSZM_DM;
                                        var bdb = DBHelper.GetDBS();
                                        var res = bdb.QueryByExample(zSPMDMBCode);
                                        if (res.HasNext())
                                        {
                                            zSPMDMBCode = res.Next() as ZSPMDMBCode;
                                            dt.Rows[1]["B"] = cBXZ.ZSXM_DM + "|" + zSPMDMBCode.ZSXMMC;
                                            dt.Rows[1]["D"] = cBXZ.ZSPM_DM + "|" + zSPMDMBCode.ZSPMMC;
                                            dt.Rows[i + 4]["G"] = cBXZ.CBRYTSLB_MC;
                                        }
                                        bdb.Close();
                                        #endregion
                                        DataRow dr = dt.NewRow();
                                        dt.Rows[i + 4]["A"] = (i + 1);
                                        dt.Rows[i + 4]["B"] = cBXX.RYBH;
                                        dt.Rows[i + 4]["C"] = dJXX.XM;
                                        dt.Rows[i + 4]["D"] = CommonParam.GetSFZJLX(dJXX.SFZJLX);
                                        dt.Rows[i + 4]["E"] = dJXX.SFZJHM;
                                        dt.Rows[i + 4]["G"] = cBXZ.CBRYTSLB_MC;
                                        dt.Rows.Add(dr);
                                        i++;
                                        Console.WriteLine(i);
                                    }
                                }
                            }
                            dt.Rows[2]["B"] = i;
                            dt.Rows[2]["F"] = "城乡居民";
                            try
                            {
                                SaveFileDialog sfd = new SaveFileDialog();
                                sfd.DefaultExt = ".xls|.xlsx";
                                sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                                // Cancelling the save returns at once, so the btnInput line after
                                // this block is not reached.
                                if (sfd.ShowDialog() == true)
                                {
                                    ExcelHelper.TableToExcel(dt, sfd.FileName, false);
                                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                                    Worksheet sheet = this.rgCell.GetWorksheetByName("明细申报");
                                    this.rgCell.CurrentWorksheet = sheet;
                                    this.btnInput.Visibility = System.Windows.Visibility.Visible;
                                    this.btnOutput.Visibility = System.Windows.Visibility.Visible;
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

                            // Reached after a successful save, and also when the save attempt
                            // throws and is logged.
                            this.btnInput.Visibility = System.Windows.Visibility.Visible;
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
                        }
                    }
                    // A failed request shows the service's error text. When data is null, nothing
                    // else happens.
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
            progress.Start();
        }
        //导入人员信息表
        private void btnInput_ryxx_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Works like btnInput2_Click, with two differences. The identity number is read from
            // column 4 of each row, and both import buttons stay visible afterwards.
            try
            {
                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = false;
                ofd.DefaultExt = ".xls|.xlsx";
                ofd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                if (ofd.ShowDialog() == true)
                {
                    this._geoPage.Reload();
                    string file = ofd.FileName;

                    string dsName = string.Empty;
                    ArrayList al = ExcelHelper.ExcelToDataSetSheetName(file, out dsName);
                    if (al == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == System.Windows.MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    Worksheet sheet = this.rgCell.GetWorksheetByName("导入查询");
                    this.rgCell.CurrentWorksheet = sheet;
                    DataTable dt = ExcelHelper.ExcelToDataTableSheet(file, al[0].ToString(), out dsName);
                    DataTable datadt = new DataTable();
                    string reDim = string.Empty;
                    ExcelHelper.ExcelToCell(file, 10, 1, ref reDim, ref dt);
                    bool bl = true;

                    for (int i = 0; i < dt.Rows.Count; i++)
                    {
                        if (i == 0)
                        {
                            continue;
                        }
                        if (dt.Rows[i][0] == null || dt.Rows[i][0].ToString().Trim().Length == 0)
                        {
                            continue;
                        }
                        string sfzh = string.Empty;
                        if (i >= sheet.Rows)
                        {
                            this._geoPage.AddRow(i - 2);
                        }
                        // Column 4 is column E, where btnOutput_ryxx_Click writes each resident's
                        // identity number.
                        sfzh = dt.Rows[i][4].ToString();
                        if (!string.IsNullOrEmpty(sfzh))
                        {
                            _sfzhms = _sfzhms + sfzh + "|";
                            Cell cell = sheet.GetCell(new CellPosition(i, 0));
                            if (cell != null)
                            {
                                cell.Data = sfzh;
                            }
                        }
                    }
                    isInput = true;
                    if (!bl)
                    {
                        ExcelHelper.TableToExcel(dt, ofd.FileName, false);
                        MessageBox.Show("身份证件填写有误，请修改后导入。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                if (string.IsNullOrEmpty(_sfzhms))
                {
                    _sfzhms.Substring(0, _sfzhms.Length - 1);
                }
                // Both import buttons stay available, so more numbers can be appended to _sfzhms
                // before the batch query.
                this.btnInput2.Visibility = System.Windows.Visibility.Visible;
                this.btnMesssage.Visibility = System.Windows.Visibility.Visible;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面导入Excel", ex.ToString());
            }
        }
    }
}
