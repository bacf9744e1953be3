/*
 * Code-behind for a page that looks up one virtual household account by taxpayer ID, imports an
 * Excel list of people, checks it, and submits a request carrying those people's names and ID
 * documents. It also has a separate pre-processing request for a chosen payment year. A shared
 * HTGeoPage helper owns the ReoGrid sheets: the page hands it the grid in Initial, then calls it
 * to fetch data (local database first, then web), fill and reload sheets and add rows. Search
 * stores the account's codes in fields, and import fills _ryxxdt and sets isInput; save and
 * pre-processing read those fields and refuse to run until a search has set _nsrsbh and _djxh.
 * Network work runs in MyProgress or WaitWindowBar jobs, whose second delegate updates the UI with
 * what the first produced, and Return with Reload/Reload1 clears the state for the next account.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.VirtualModel;
using MelraFen.Model.PeopleModel.XNH.Respnose;
using MelraFen.Model.PeopleModel.LHJY.Respnose;
using Microsoft.Win32;
using System.Collections;
using unvell.ReoGrid;
using MelraFen.Model.CancelModel; 
using ROW = MelraFen.Model.CancelModel.ROW;

namespace MelraFen
{
    /// <summary>
    /// LdhLSBPageReturn.xaml 的交互逻辑
    /// </summary>
    public partial class LdhLSBPageReturn : HTBasePage
    {
        /// <summary>
        /// Owns the worksheets; it is created in the constructor as HTMultPersonalPage but is only
        /// usable after Initial has given it the grid and main window.
        /// </summary>
        private HTGeoPage _geoPage = null;
        /// <summary>
        /// Only ever cleared, by Reload and Reload1, within this page.
        /// </summary>
        string _cbrytslb_dm; 
        /// <summary>
        /// Role read in the constructor and blanked by both reload methods.
        /// </summary>
        private string _role = "";
        /// <summary>
        /// True for any user whose role is not SA, A or U, or who has no role at all; such users
        /// search only their own ID and get Reload1 instead of Reload on Return.
        /// </summary>
        private bool isschool = false;

        /// <summary>
        /// Hides the action buttons until a search or import shows them, then decides from the user
        /// role whether the ID box is locked to the logged-in user's ID.
        /// </summary>
        public LdhLSBPageReturn()
        {
            InitializeComponent();
            // The helper exists from construction on, so handlers never see it null, but it has no
            // grid until Initial runs.
            _geoPage = new HTMultPersonalPage();
            btnReturn.Visibility = Visibility.Hidden;
            btnSave.Visibility = Visibility.Hidden;
            btnOutputExcel.Visibility = Visibility.Hidden;

            try
            {
                _role = MelraFen.Common.CommonParam.UserInfo.USER_ROLE;
                if (!string.IsNullOrEmpty(_role))
                {
                    // ToUpper makes the test case-insensitive: a role of "a" counts as "A" and
                    // leaves isschool false, while "B" or an empty role sets it true.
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
                    isschool = true;
                }

                if (isschool)
                {
                    // Locked users cannot type another ID; the box is filled from UserInfo.ID, and
                    // an empty ID only shows a message and leaves the constructor early with the
                    // box empty and disabled.
                    txtXNDJXH.IsEnabled = false;
                    txtXNDJXH.Text = MelraFen.Common.CommonParam.UserInfo.ID;
                    if (string.IsNullOrEmpty(MelraFen.Common.CommonParam.UserInfo.ID))
                    {
                        MessageBox.Show("读取角色失败，数据为空。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
            }
            catch(Exception ex)
            {
                // A failure reading the user info is only logged; the page still builds, with
                // isschool holding whatever was set before the exception.
                MelraFen.Common.CommonFun.Log("登录页面初始化Ukey信息失败", ex.ToString());
            }
      
        }

        public override void Initial()
        {
            rgCell.CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Column;
            // The helper needs RgControl and MainWindow set before Init, and every other handler
            // calls into it, so this must run before any search.
            _geoPage.RgControl = rgCell;
            _geoPage.MainWindow = this.MainWindow;
            _geoPage.Init();
        }

        /// <summary>
        /// Every branch hides the same six controls, so after a sheet switch the user must search
        /// or import again to get buttons back; the three branches other than 登记信息 skip this when
        /// the new sheet is read-only, leaving buttons from an earlier search or import visible.
        /// </summary>
        private void rgCell_CurrentWorksheetChanged(object sender, EventArgs e)
        {
            if (rgCell.CurrentWorksheet.Name == "登记信息")
            {
                btnSave.Visibility = Visibility.Hidden;
                txtXNDJXH.Visibility = Visibility.Hidden;
                btnSearch.Visibility = Visibility.Hidden;
                btnOutputExcel.Visibility = Visibility.Hidden;
                btnInput_ryxx.Visibility = Visibility.Hidden;
                btnReturn.Visibility = Visibility.Hidden;

            }
            else if (rgCell.CurrentWorksheet.Name == "汇总查询")
            {
                if (rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;

                btnSave.Visibility = Visibility.Hidden;
                txtXNDJXH.Visibility = Visibility.Hidden;
                btnSearch.Visibility = Visibility.Hidden;
                btnOutputExcel.Visibility = Visibility.Hidden;
                btnInput_ryxx.Visibility = Visibility.Hidden;
                btnReturn.Visibility = Visibility.Hidden;
            }
            else if (rgCell.CurrentWorksheet.Name == "导入查询")
            {
                if (rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;
                btnSave.Visibility = Visibility.Hidden;
                txtXNDJXH.Visibility = Visibility.Hidden;
                btnSearch.Visibility = Visibility.Hidden;
                btnOutputExcel.Visibility = Visibility.Hidden;
                btnInput_ryxx.Visibility = Visibility.Hidden;
                btnReturn.Visibility = Visibility.Hidden;
            }
            else
            {
                if (rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly)) return;

                txtXNDJXH.Visibility = Visibility.Hidden;
                btnSearch.Visibility = Visibility.Hidden;
                btnSave.Visibility = Visibility.Hidden;
                btnOutputExcel.Visibility = Visibility.Hidden;
                btnInput_ryxx.Visibility = Visibility.Hidden;
                btnReturn.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Search used when isLSB is set: checks the ID, adds the search sheet, loads the account
        /// on a background worker and, on the UI side, accepts it only when its first insured entry
        /// has CBRYXZ "6"; any other value clears the form.
        /// </summary>
        private void btnSearch_Click1(object sender, RoutedEventArgs e)
        {
            try
            {
                // Clearing the date and LDHBZ first means a failed or rejected search never leaves
                // the previous account's year or flag behind.
                dpStart.SelectedDate = null;
                LDHBZ = false;
                if (string.IsNullOrEmpty(txtXNDJXH.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }
                QueryModel query = new QueryModel();
                query.Nsrsbh = txtXNDJXH.Text.Trim();
                // _nsrsbh is stored before the lookup succeeds, so it holds the typed ID even when
                // nothing is found; save and pre-processing also require _djxh.
                _nsrsbh = txtXNDJXH.Text.Trim();

                _geoPage.AddSearchSheet();

                // The background delegate writes these and the completion delegate reads them, so
                // the completion step relies on running after the background work.
                object data = null;
                UpLoadFiles upload = null;

                // MyProgress takes the title, a background delegate that receives its
                // BackgroundWorker and reports 0 and 100 percent, a completion delegate and the
                // flag true.
                MyProgress my = new MyProgress("正在读取数据,请等待...",
                     new dojob((obj) =>
                     {
                         try
                         {
                             ((BackgroundWorker)obj).ReportProgress(0, "正在读取数据，请等待...");
                             //本地数据库处理
                             data = _geoPage.GetDataFromDB(query);
                             // The local database is tried first; only a null result calls the web
                             // service, and a failed call leaves data null and puts the error text
                             // in query.Message for the completion step to show.
                             if (data == null)
                             {
                                 upload = _geoPage.GetDataFromWeb(query);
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
                             // Exceptions here are only logged; data then stays null and the
                             // completion step shows query.Message if one was set.
                             MelraFen.Common.CommonFun.Log("CommonPage页面登记信息数据请求", ex.ToString());
                         }

                     }),
                     new dojob((obj) =>
                     {
                         try
                         {
                             if (data != null)
                             {
                                 // The sheet is filled before the type check, so a response of
                                 // another type is still shown, though it then falls into the
                                 // not-found message.
                                 _geoPage.SetDataToSheet(data);
                                 QUERY_XNH_Respnose_V1_0 result = data as QUERY_XNH_Respnose_V1_0;
                                 if (result != null && result.XNH_RDXX != null && result.XNH_RDXX.CBXX != null)
                                 {
                                     // Only the first CBXX entry and its first CBXZ entry are
                                     // read; an empty array throws here and the catch below logs
                                     // it without showing anything.
                                     string _sqczdm = result.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                     string cbryxz = result.XNH_RDXX.CBXX[0].CBXZ[0].CBRYXZ;
                                     // LDHBZ becomes true only for the six SQCZ_DM values named in
                                     // the comment below; any other code leaves it false.
                                     switch (_sqczdm)
                                     {
                                         case "120101002022":
                                         case "120103001016":
                                         case "120104005057":
                                         case "120104005058":
                                         case "120104005059":
                                         case "120104005063":
                                             LDHBZ = true;
                                             break;
                                     }
                                     // An accepted account copies its codes into the fields that
                                     // pre-processing sends; every other CBRYXZ value shows a
                                     // message, hides the year picker, reloads the sheets and
                                     // clears the ID box.
                                     if (cbryxz == "6")
                                     {
                                         //“120101002022”,--城镇企业 
                                         //“120103001016”, --机关事业单位
                                         //“120104005057”, --自由职业者
                                         //“120104005058”, --城镇个体工商户
                                         //“120104005059”, --灵活就业人员
                                         //“120104005063”，--农民工

                                         xnhdjxh = result.XNH_RDXX.DJXH;
                                         zgswjg_dm = result.XNH_RDXX.ZGSWJG_DM;
                                         zsxm_dm = result.XNH_RDXX.CBXX[0].CBXZ[0].ZSXM_DM;
                                         sqcz_dm = result.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                         tcq_bm = result.XNH_RDXX.CBXX[0].CBXZ[0].TCQ_BM;
                                         // DJ_SBF may be absent, in which case _zgswskfj_dm keeps
                                         // its previous value.
                                         if (result.DJ_SBF != null)
                                             _zgswskfj_dm = result.DJ_SBF.ZGSWSKFJ_DM;

                                         if (result.XNH_RDXX.CBXX != null && result.XNH_RDXX.CBXX[0].CBXZ != null)
                                         {
                                             _sqcz_dm = result.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                         }


                                     }
                                     else
                                     {
                                         MessageBox.Show("非六大户不能使用该功能", MessageBoxStyle.HTOrange);
                                         jfndTextBlock.Visibility = Visibility.Hidden;
                                         dpStart.Visibility = Visibility.Hidden;
                                         _geoPage.Reload();
                                         txtXNDJXH.Text = string.Empty;
                                         return;
                                     }
                                 }
                                 else
                                 {
                                     MessageBox.Show("未找到该虚拟户参保信息。", MessageBoxStyle.HTOrange);
                                     return;
                                 }

                             }
                             // Also reached when data is null, so _djxh takes whatever the helper
                             // left in query.Djxh; the sheet is then made read-only, which stops
                             // the sheet-change handler from hiding buttons for it.
                             _djxh = query.Djxh;
                             rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
                             // The net result of these four lines is import and export visible and
                             // Return hidden.
                             btnInput_ryxx.Visibility = Visibility.Hidden;
                             btnReturn.Visibility = Visibility.Hidden;
                             btnInput_ryxx.Visibility = Visibility.Visible;
                             btnOutputExcel.Visibility = Visibility.Visible;

                             // A web error recorded by the background step is shown, then the
                             // import button and year picker are hidden again.
                             if (!string.IsNullOrEmpty(query.Message))
                             {
                                 MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                                 btnInput_ryxx.Visibility = Visibility.Hidden;
                                 jfndTextBlock.Visibility = Visibility.Hidden;
                                 dpStart.Visibility = Visibility.Hidden;
                             }
                         }
                         catch (Exception ex)
                         {
                             MelraFen.Common.CommonFun.Log("VirtualPage页面登记信息数据赋值", ex.ToString());
                         }

                     }),
                      true
                 );
                my.Start();
                return;
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面登记信息", ex.ToString());
            }
        }
        /// <summary>
        /// Non-LSB search: the same load path as btnSearch_Click1 without the CBRYXZ filter or the
        /// LDHBZ code check, so any account with CBXX data is accepted and its codes stored.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // isLSB hands the click to the stricter variant and stops here so the search runs only
            // once.
            if (isLSB)
            {
                btnSearch_Click1(sender, e);
                return;
            }
            try
            {
                dpStart.SelectedDate = null;
                LDHBZ = false;
                if (string.IsNullOrEmpty(txtXNDJXH.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }
                QueryModel query = new QueryModel();
                query.Nsrsbh = txtXNDJXH.Text.Trim();
                _nsrsbh = txtXNDJXH.Text.Trim();

                _geoPage.AddSearchSheet();

                object data = null;
                UpLoadFiles upload = null;

                // Same background and completion split as in btnSearch_Click1: the database is
                // tried first, then the web service, with errors carried in query.Message.
                MyProgress my = new MyProgress("正在读取数据,请等待...",
                     new dojob((obj) =>
                     {
                         try
                         {
                             ((BackgroundWorker)obj).ReportProgress(0, "正在读取数据，请等待...");
                             //本地数据库处理
                             data = _geoPage.GetDataFromDB(query);
                             if (data == null)
                             {
                                 upload = _geoPage.GetDataFromWeb(query);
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
                             MelraFen.Common.CommonFun.Log("CommonPage页面登记信息数据请求", ex.ToString());
                         }

                     }),
                     new dojob((obj) =>
                     {
                         try
                         {
                             if (data != null)
                             {
                                 _geoPage.SetDataToSheet(data);
                                 QUERY_XNH_Respnose_V1_0 result = data as QUERY_XNH_Respnose_V1_0;
                                 if (result != null && result.XNH_RDXX != null && result.XNH_RDXX.CBXX != null)
                                 {
                                     string _sqczdm = result.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                     string cbryxz = result.XNH_RDXX.CBXX[0].CBXZ[0].CBRYXZ;

                                     // Unlike the LSB variant, these fields are filled for every
                                     // account that has CBXX data.
                                     xnhdjxh = result.XNH_RDXX.DJXH;
                                     zgswjg_dm = result.XNH_RDXX.ZGSWJG_DM;
                                     zsxm_dm = result.XNH_RDXX.CBXX[0].CBXZ[0].ZSXM_DM;
                                     sqcz_dm = result.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                     tcq_bm = result.XNH_RDXX.CBXX[0].CBXZ[0].TCQ_BM;
                                     if (result.DJ_SBF != null)
                                         _zgswskfj_dm = result.DJ_SBF.ZGSWSKFJ_DM;

                                     if (result.XNH_RDXX.CBXX != null && result.XNH_RDXX.CBXX[0].CBXZ != null)
                                     {
                                         _sqcz_dm = result.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                     }
                                 }
                                 else
                                 {
                                     // A response of another type, or one without CBXX, stops here
                                     // before _djxh is set or the sheet made read-only.
                                     MessageBox.Show("未找到该虚拟户参保信息。", MessageBoxStyle.HTOrange);
                                     return;
                                 }

                             }
                             _djxh = query.Djxh;
                             rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
                             btnInput_ryxx.Visibility = Visibility.Hidden;
                             btnReturn.Visibility = Visibility.Hidden;
                             btnInput_ryxx.Visibility = Visibility.Visible;
                             btnOutputExcel.Visibility = Visibility.Visible;

                             if (!string.IsNullOrEmpty(query.Message))
                             {
                                 MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                                 btnInput_ryxx.Visibility = Visibility.Hidden;
                                 jfndTextBlock.Visibility = Visibility.Hidden;
                                 dpStart.Visibility = Visibility.Hidden;
                             }
                         }
                         catch (Exception ex)
                         {
                             MelraFen.Common.CommonFun.Log("VirtualPage页面登记信息数据赋值", ex.ToString());
                         }

                     }),
                      true
                 );
                my.Start();
                return;
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面登记信息", ex.ToString());
            }
        }

        /// <summary>
        /// Sends the imported people as one request: needs a completed search and a successful
        /// import, turns document-type names into codes, writes the request as an XML file and
        /// posts it in the background; success opens DeclareInfoWindow with the table and the
        /// source file path.
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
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
                // Makes sure temp\LDH exists under the application folder before any file is
                // written.
                string dir = AppDomain.CurrentDomain.BaseDirectory + "temp\\LDH"; if (!System.IO.Directory.Exists(dir)) System.IO.Directory.CreateDirectory(dir);


                // People start at row 3; a cell that already holds a code, say from an earlier
                // save, finds no name match, gets an empty result and is left unchanged.
                for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                {
                    string code = fromNameToId(_ryxxdt.Rows[i][2].ToString());
                    if (!string.IsNullOrEmpty(code))
                    {
                        _ryxxdt.Rows[i][2] = code;
                    }
                }
                // The upload object supplies the folder and file name for the request XML and
                // later carries Result, Error and ResponseStr.
                UpLoadFiles upload = UpLoadFactory.CreateSBF_LDH_RETURN();
                upload.Nsrsbh = _nsrsbh;
                QUERY_LDH_LSB_RETURN_Request returnrequest = new QUERY_LDH_LSB_RETURN_Request();
                // JFND is the year read from the imported sheet (jfnd1), not the date-picker year
                // used by pre-processing.
                returnrequest.XNHDJXH = xnhdjxh.ToString();
                returnrequest.JFND = jfnd1;
                returnrequest.ZSXM_DM = zsxm_dm.ToString();
                List<ROW> list = new List<ROW>(); 
                // One ROW per data row with name, type code and ID number from columns 1 to 3;
                // 1000 imported people give a DELRYXX array of 1000 entries.
                for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                {

                    ROW ro = new ROW();
                    ro.RYMC = _ryxxdt.Rows[i][1].ToString().Trim();
                    ro.SFZJLX_DM = _ryxxdt.Rows[i][2].ToString().Trim();
                    ro.SFZJHM = _ryxxdt.Rows[i][3].ToString().Trim();
                    list.Add(ro); 
                }
                returnrequest.DELRYXX = list.ToArray(); 

                // The request is serialized to the upload's file path and SetXmlFile then works on
                // that same path, both before the background send.
                CommonFun.CreateXMLFile(returnrequest, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                CommonFun.SetXmlFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                MyProgress my = new MyProgress("正在提交数据,请等待...",
                     new dojob((obj) =>
                     {
                         try
                         {   //删除人员信息请求类型
                             // SetReport prepares the upload before HttpHelper sends it; the
                             // helper is disposed after GetFromServer, leaving the outcome in
                             // upload.Result and upload.Error for the completion step.
                             HttpCommon.SetReport(upload);
                             ((BackgroundWorker)obj).ReportProgress(100, "完成读取数据...");
                             using (MelraFen.Common.HttpHelper helper = new MelraFen.Common.HttpHelper("查询社保费用户", upload))
                             {
                                 helper.GetFromServer();
                             }
                         }
                         catch (Exception ex)
                         {
                             MelraFen.Common.CommonFun.Log("VirtualPage页面申报保存请求", ex.ToString());
                         }

                     }),
                     new dojob((obj) =>
                     {
                         // On success, DeclareInfoWindow decides through Checkdata whether to show
                         // itself; the dialog opens only when that returns true.
                         if (upload.Result)
                         {
                             object geoData = _geoPage.GetSBDataFromSheet();

                             DeclareInfoWindow declareInfoWindow = new DeclareInfoWindow(_ryxxdt,file);
                             declareInfoWindow.Owner = MainWindow;
                             if (declareInfoWindow.Checkdata(upload))
                             {
                                 declareInfoWindow.ShowDialog();
                             }
                             return;
                         }

                         // A failure with no error text is reported with a default message.
                         if (string.IsNullOrEmpty(upload.Error))
                         {
                             upload.Error = "申报失败";
                         }
                         MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                     }),
                      true
                 );
                my.Start();
                // Save stays visible after submitting, so it can be pressed again.
                btnSave.Visibility = Visibility.Visible;
                return;
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面申报保存", ex.ToString());
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Printing is left entirely to the helper; any failure is only logged.
                _geoPage.Print(MainWindow);
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面打印", ex.ToString());
            }
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ((Grid)((Panel)((Panel)rgCell).Children[0]).Children[0]).Visibility = Visibility.Hidden;
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面加载", ex.ToString());
            }
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOutputExcel_Click(object sender, RoutedEventArgs e)
        {

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "请选择要保存的文件路径";
            sfd.DefaultExt = ".xls|.xlsx";
            sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
            sfd.FileName = "城乡居民虚拟户医疗社会保险费申报模板.xls";

            if (sfd.ShowDialog() == true)
            {
                // The template path is relative, so it resolves against the process's current
                // directory; an existing target is overwritten, and a missing template only shows
                // the failure message.
                string TemplateFile = ".\\temp\\城乡居民虚拟户医疗社会保险费申报模板.xls";
                System.IO.FileInfo file = new System.IO.FileInfo(TemplateFile);

                if (file.Exists)
                {
                    file.CopyTo(sfd.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
                else
                {
                    MessageBox.Show("导出失败", MessageBoxStyle.HTOrange);
                }
            }
  
        }


        /// <summary>
        /// Sends a ROOT node with fixed NSRSBH and LS_XLH values through the SBBC upload, with the
        /// searched ID set only on the upload object; the completion delegate is empty, so no
        /// outcome is shown.
        /// </summary>
        private void btnGoOn_Click(object sender, RoutedEventArgs e)
        {
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", "110000000000000000"));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("LS_XLH", "288538"));

            UpLoadFiles upload = UpLoadFactory.CreateSBF_SBBCModel();
            upload.Nsrsbh = _nsrsbh;
            WaitWindowBar waitWindowBar = new WaitWindowBar("正在发送数据,请等待...",
                     new dojob((obj) =>
                     {
                         (obj as BackgroundWorker).ReportProgress(00, "正在发送数据，请等待...");
                         HttpCommon.SetReport(upload, xmlTreeNode);
                         (obj as BackgroundWorker).ReportProgress(50, string.Format("正在发送数据，请等待..."));
                         using (MelraFen.Common.HttpHelper helper = new MelraFen.Common.HttpHelper("申报存库", upload))
                         {
                             helper.GetFromServer();
                         }
                         (obj as BackgroundWorker).ReportProgress(100, "发送数据完成...");
                     }),
                     new dojob((obj) =>
                     {
                     })
                 );
            // ShowDialog blocks the page until the wait window closes.
            waitWindowBar.ShowDialog();
        }

        /// <summary>
        /// Imported sheet as a ten-column table c0 to c9: rows 0 to 2 are headers, row 1 column 1
        /// holds the payment year, people start at row 3, and column 7 collects error text.
        /// </summary>
        private DataTable _ryxxdt = null;
        /// <summary>
        /// 人员信息Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnInput_ryxx_Click(object sender, RoutedEventArgs e)
        {
            // Imports and checks the people workbook; errors are written back into the chosen file
            // and stop the import, otherwise the rows go into the 明细申报 sheet and Save and Return
            // appear.
            try
            {
                // A leftover table is emptied and replaced, and its columns are rebuilt below, so
                // every import starts with exactly ten fresh columns.
                if (_ryxxdt != null)
                {
                    _ryxxdt.Rows.Clear();
                    _ryxxdt = new DataTable();
                }

                OpenFileDialog ofd = new OpenFileDialog();
                ofd.Multiselect = false;
                ofd.DefaultExt = ".xls|.xlsx";
                ofd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                // Collects ID numbers already seen, each followed by "|", for the duplicate check
                // below.
                string ldhstrr = "";

                if (ofd.ShowDialog() == true)
                {
                    // Kept for btnSave_Click, which passes it to DeclareInfoWindow.
                    file = ofd.FileName;


                    //excel转换为datatable
                    string sheetName = string.Empty;
                    ArrayList sheetlist = ExcelHelper.ExcelToDataSetSheetName(file, out sheetName);

                    // A null sheet list means the workbook could not be read; the import stops
                    // when the message box returns OK.
                    if (sheetlist == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    string msgerror = string.Empty;

                    if (_ryxxdt == null)
                    {
                        _ryxxdt = new DataTable();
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
                    ExcelHelper.ExcelToCell(file, 10, 0, ref msgerror, ref _ryxxdt);

                    // ExcelToCell may leave the table null and fill msgerror; both messages are
                    // then shown in turn.
                    if (_ryxxdt == null)
                    {
                        MessageBox.Show("导入申报信息有错", MessageBoxStyle.HTOrange);
                        MessageBox.Show(msgerror, MessageBoxStyle.HTOrange);
                        return;
                    }
                    //读取excel为空
                    if (_ryxxdt.Rows.Count <= 3)
                    {
                        // Three rows or fewer means only the header rows, with no people.
                        MessageBox.Show("导入空模板", MessageBoxStyle.HTOrange);
                        return;
                    }
                    // The payment year must be in row 1, column 1; it is trimmed into jfnd1 for
                    // the save request.
                    if (string.IsNullOrEmpty(_ryxxdt.Rows[1][1].ToString()))
                    {
                        MessageBox.Show("缴费年度为空", MessageBoxStyle.HTOrange);
                        return;
                    }
                    jfnd1 = _ryxxdt.Rows[1][1].ToString().Trim();
                    // Committing here marks every row Unchanged, so Delete in the next loop only
                    // flags rows and keeps indexes stable; a row still in the Added state would be
                    // removed at once and shift the rows after it.
                    _ryxxdt.AcceptChanges();

                    //删除空行
                    for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                    {
                        // A row counts as empty when columns 0 to 7 all trim to nothing.
                        if (string.IsNullOrEmpty((_ryxxdt.Rows[i][0].ToString().Trim()
                            + _ryxxdt.Rows[i][1].ToString().Trim()
                            + _ryxxdt.Rows[i][2].ToString().Trim()
                            + _ryxxdt.Rows[i][3].ToString().Trim()
                            + _ryxxdt.Rows[i][4].ToString().Trim()
                            + _ryxxdt.Rows[i][5].ToString().Trim()
                            + _ryxxdt.Rows[i][6].ToString().Trim()
                            + _ryxxdt.Rows[i][7].ToString().Trim())))
                        {
                            _ryxxdt.Rows[i].Delete();
                        }
                    }

                    // The second commit removes the flagged rows, so counts and indexes below see
                    // only real rows.
                    _ryxxdt.AcceptChanges();
                    // Three header rows plus at most 1000 people: 1003 rows pass and 1004 are
                    // refused.
                    if (_ryxxdt.Rows.Count > 1003)
                    {
                        MessageBox.Show("单次申报撤销最多一千条。", MessageBoxStyle.HTOrange);
                        return;
                    }

                    // Each check appends its message to column 7 only if that text is not there
                    // yet, so a file re-imported with old messages does not repeat them, and any
                    // failure clears ischeck.
                    for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                    {
                        // An unknown type name gives an empty code, and so does an empty cell,
                        // which can therefore get both the illegal-type message here and the
                        // empty-type message later.
                        string rc = fromNameToId(_ryxxdt.Rows[i][2].ToString());
                        if (string.IsNullOrEmpty(rc))
                        {
                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件类型不合法;"))
                            {
                                DataRow row = _ryxxdt.Rows[i];
                                row[7] = row[7] + "身份证件类型不合法;";
                            }
                            ischeck = false;
                        }
                    }
                    string sfzjhm = string.Empty;
                    for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                    {
                        sfzjhm = _ryxxdt.Rows[i][3].ToString();
                        // An empty ID number is reported here and skips the name and type
                        // emptiness checks for that row.
                        if (string.IsNullOrEmpty(sfzjhm))
                        {
                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件号码不允许为空;"))
                            {
                                DataRow row = _ryxxdt.Rows[i];
                                row[7] = row[7] + "身份证件号码不允许为空;";
                            }
                            ischeck = false;
                        }
                        else
                        {
                            // The duplicate check is a substring search in the pipe-joined list of
                            // earlier numbers; a number not found is appended, and one found marks
                            // the row as a duplicate.
                            if (ldhstrr != null && !ldhstrr.ToString().Contains(_ryxxdt.Rows[i][3].ToString()))
                            {
                                ldhstrr = ldhstrr.Replace("\r", "").Replace("\n", "").Replace("\t", "").Trim();
                                ldhstrr += sfzjhm + "|";
                            }
                            else
                            {
                                if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件号码重复;"))
                                {
                                    DataRow row = _ryxxdt.Rows[i];
                                    row[7] = row[7] + "身份证件号码重复;";
                                }
                                ischeck = false;
                            }
                            if (string.IsNullOrEmpty(_ryxxdt.Rows[i][1].ToString().Trim()))
                            {
                                if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("姓名不允许为空;"))
                                {
                                    DataRow row = _ryxxdt.Rows[i];
                                    row[7] = row[7] + "姓名不允许为空;";
                                }
                                ischeck = false;
                            }

                            if (string.IsNullOrEmpty(_ryxxdt.Rows[i][2].ToString().Trim()))
                            {
                                if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件类型不允许为空;"))
                                {
                                    DataRow row = _ryxxdt.Rows[i];
                                    row[7] = row[7] + "身份证件类型不允许为空;";
                                }
                                ischeck = false;
                            }
                            // Reached only for a non-empty number, so this catches a number made
                            // only of spaces.
                            if (string.IsNullOrEmpty(_ryxxdt.Rows[i][3].ToString().Trim()))
                            {
                                if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件号码不允许为空;"))
                                {
                                    DataRow row = _ryxxdt.Rows[i];
                                    row[7] = row[7] + "身份证件号码不允许为空;";
                                }
                                ischeck = false;
                            }
                        }
                    }

                    // On any error the annotated table is written back over the chosen workbook,
                    // ischeck is reset for the next try and nothing is copied to the grid.
                    if (!ischeck)
                    {
                        ExcelHelper.TableToExcel(_ryxxdt, ofd.FileName, false);
                        MessageBox.Show("填写数据有误，错误信息已写入到您导入的Excel中，请修改后重新导入。", MessageBoxStyle.HTOrange);
                        ischeck = true;
                        return;
                    }
                    // btnSave_Click checks this flag; it is set only once every row has passed.
                    isInput = true;
                    Worksheet worksheet = rgCell.GetWorksheetByName("明细申报");

                    rgCell.CurrentWorksheet = worksheet;
                    // Switching to 明细申报 and reloading the helper clears the sheet before the rows
                    // are written.
                    _geoPage.Reload();

                    for (int i = 0; i < _ryxxdt.Rows.Count; i++)
                    {
                        // Row 0 copies columns 0 to 7 only; later rows copy every column the sheet
                        // has room for and are skipped when column 0 is empty.
                        if (i == 0)
                        {
                            for (int y = 0; y < 8; y++)
                            {
                                worksheet[i, y] = _ryxxdt.Rows[i][y];
                            }
                        }
                        else
                        {
                            if (_ryxxdt.Rows[i][0] == null) continue;
                            if (_ryxxdt.Rows[i][0].ToString().Trim().Length == 0) continue;
                            for (int y = 0; y < _ryxxdt.Columns.Count; y++)
                            {
                                // Rows past the sheet's end are added through the helper at index
                                // i - 4; for i = 10 on a 10-row sheet, it is asked to add at 6.
                                if (i >= worksheet.Rows)
                                {
                                    _geoPage.AddRow(i - 4);
                                }
                                if (y >= worksheet.ColumnCount)
                                {
                                    break;
                                }
                                worksheet[i, y] = _ryxxdt.Rows[i][y];

                                if (y == 0)
                                {
                                    Cell cell0 = worksheet.GetCell(new CellPosition(i, 0));
                                    // Column 0 cells carry _response as their tag whenever it is
                                    // set.
                                    if (cell0 != null && _response != null)
                                    {
                                        cell0.Tag = _response;
                                    }
                                }
                            }

                        }
                    }
                    // Return and Save appear only after a complete import.
                    btnReturn.Visibility = Visibility.Visible;
                    btnSave.Visibility = Visibility.Visible;

                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualSBCXPage页面导入Excel查询", ex.ToString());
            }
        }

        /// <summary>
        /// Clears imported rows from 明细申报, goes back to 登记信息 and resets state; locked users keep
        /// their own ID through Reload1, others get an empty form through Reload.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            Worksheet worksheet = rgCell.GetWorksheetByName("明细申报");
            // Keeps the three header rows: with MaxContentRow 10, DeleteRows(3, 7) removes rows 3
            // to 9.
            worksheet.DeleteRows(3, worksheet.MaxContentRow - 3);

            Worksheet worksheet1 = rgCell.GetWorksheetByName("登记信息");
            rgCell.CurrentWorksheet = worksheet1;
            btnReturn.Visibility = Visibility.Hidden;
            btnSave.Visibility = Visibility.Hidden;
            btnInput_ryxx.Visibility = Visibility.Visible;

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
        /// Full reset for an unlocked user: clears the ID box and every search and import field,
        /// and sets isschool false, so later Returns also use this method.
        /// </summary>
        public void Reload()
        {
            txtXNDJXH.Text = string.Empty;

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
            btnInput_ryxx.Visibility = Visibility.Hidden;

        }

        /// <summary>
        /// Reset for a locked user: refills the ID box from UserInfo.ID and keeps _nsrsbh and
        /// isschool while clearing the other search and import fields.
        /// </summary>
        public void Reload1()
        {
            txtXNDJXH.Text = MelraFen.Common.CommonParam.UserInfo.ID;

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
            btnInput_ryxx.Visibility = Visibility.Hidden;

        }

        //查询纳税人信息基础参数
        private string _nsrsbh = string.Empty;
        /// <summary>
        /// Registration number from the search; save and pre-processing both require it together
        /// with _nsrsbh.
        /// </summary>
        private string _djxh = string.Empty;
        private string _zgswskfj_dm = string.Empty;
        private string _sqcz_dm = string.Empty;
        /// <summary>
        /// False after any import check fails; the import sets it back to true once the errors are
        /// written to the file.
        /// </summary>
        private bool ischeck = true;
        /// <summary>
        /// Set true by btnSearch_Click1 only for the six SQCZ_DM codes it lists, and cleared at the
        /// start of each search.
        /// </summary>
        private bool LDHBZ = false;
        private string _cbryxz = string.Empty;
        private string _gzyxm18bz = string.Empty;
        /// <summary>
        /// Set by a successful import and required by btnSave_Click.
        /// </summary>
        private bool isInput = false;
        /// <summary>
        /// Attached as tag to the column 0 cells of imported rows when not null.
        /// </summary>
        QUERY_XNPLCXJM_DJXX_Respnose_V1_0 _response = null;
        /// <summary>
        /// Account number from the search response, sent by both pre-processing and save.
        /// </summary>
        private string xnhdjxh;
        private string zgswjg_dm;
        /// <summary>
        /// Year taken from dpStart by pre-processing, unlike jfnd1, which comes from the imported
        /// sheet.
        /// </summary>
        private string jfnd;
        private string zsxm_dm;
        /// <summary>
        /// Path of the last imported workbook.
        /// </summary>
        string file = string.Empty;
        string jfnd1 = string.Empty;
        private string sqcz_dm;
        private string tcq_bm;



        /// <summary>
        /// Maps a document-type name to its code by exact match over a fixed list rebuilt on each
        /// call; "居民身份证" gives "201", while an unknown name, a code or an empty string gives an
        /// empty string.
        /// </summary>
        private string fromNameToId(string idName)
        {
            string code = string.Empty;
            List<SFZJLX> sfzjlxlist = new List<SFZJLX>() { 
            new SFZJLX {Code="201",  Name="居民身份证"},
            new SFZJLX {Code="202",  Name="军官证"},
            new SFZJLX {Code="203",  Name="武警警官证"},
            new SFZJLX {Code="204",  Name="士兵证"},
            new SFZJLX {Code="208",  Name="外国护照"},
            new SFZJLX {Code="210",  Name="港澳居民来往内地通行证"},
            new SFZJLX {Code="213",  Name="台湾居民来往大陆通行证"},
            new SFZJLX {Code="216",  Name="外交官证"},
            new SFZJLX {Code="219",  Name="香港永久性居民身份证"},
            new SFZJLX {Code="220",  Name="台湾身份证"},
            new SFZJLX {Code="221",  Name="澳门特别行政区永久性居民身份证"},
            new SFZJLX {Code="227" , Name= "中国护照"},
            new SFZJLX {Code="233" , Name= "外国人永久居留身份证（外国人永久居留证）"},
            new SFZJLX {Code="237" , Name= "中华人民共和国港澳居民居住证"},
            new SFZJLX {Code="238" , Name= "中华人民共和国台湾居民居住证"},
            new SFZJLX {Code="239" , Name= "中华人民共和国外国人工作许可证（A类）"},
            new SFZJLX {Code="240" , Name= "中华人民共和国外国人工作许可证（B类）"},
            new SFZJLX {Code="241" , Name= "中华人民共和国外国人工作许可证（C类）"},
            new SFZJLX {Code="291" , Name= "医学出生证明"},
            new SFZJLX {Code="299" , Name= "其他个人证件"},
            };
            // There is no break, so every entry is compared; with unique names at most one
            // matches.
            foreach (SFZJLX p in sfzjlxlist) { if (p.Name == idName) { code = p.Code; } }
            return code;
        }












        /// <summary>
        /// Asks the server to pre-process a return for the searched account and the year chosen in
        /// dpStart, then shows the result in LDHLSBYCLInfoWindow.
        /// </summary>
        private void btnYuChuLi_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(_nsrsbh) || string.IsNullOrEmpty(_djxh))
                {
                    MessageBox.Show("请先获取基础信息", MessageBoxStyle.HTOrange);
                    return;
                }
                // The picker is cleared by every search, so a year must be chosen after searching.
                if (!dpStart.SelectedDate.HasValue)
                {
                    MessageBox.Show("必须选择缴费年度", MessageBoxStyle.HTOrange);
                    return;
                }

                // Only the year of the chosen date is used: any date in year N sends N as text.
                jfnd = dpStart.SelectedDate.Value.Year.ToString();


                UpLoadFiles upload = UpLoadFactory.CreateSBF_LDH_SB_YCL();
                // Account fields come from the last accepted search; the literal values are sent
                // as they stand.
                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");

                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XNHDJXH", xnhdjxh));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", zgswjg_dm));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JFRLX_DM", "5"));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("YZPZZL_DM", "BDA0611049"));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SBYWXTBM", "1200000101"));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JFND", jfnd));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", zsxm_dm));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XZLX_DM", "390"));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("SQCZ_DM", sqcz_dm));
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("TCQ_BM", tcq_bm));

                MyProgress my = new MyProgress("正在提交数据,请等待...",
                     new dojob((obj) =>
                     {
                         try
                         {
                             (obj as BackgroundWorker).ReportProgress(0, "正在保存数据，请等待...");
                             HttpCommon.SetReport(upload, xmlTreeNode);
                             using (MelraFen.Common.HttpHelper helper = new MelraFen.Common.HttpHelper("六大户零申报预处理结果", upload))
                             {
                                 helper.GetFromServer();
                             }
                             ((BackgroundWorker)obj).ReportProgress(100, "完成读取数据...");
                         }
                         catch (Exception ex)
                         {
                             MelraFen.Common.CommonFun.Log("VirtualPage页面申报保存请求", ex.ToString());
                         }

                     }),
                     new dojob((obj) =>
                     {
                         // Success needs both a true result and a non-empty response; otherwise
                         // the error, or a default text, is shown.
                         if (upload.Result && !string.IsNullOrEmpty(upload.ResponseStr))
                         {
                             XmlDocument xmldoc = new XmlDocument();
                             // With no resolver, the parser fetches no external DTDs or entities
                             // while loading the response.
                             xmldoc.XmlResolver = null;
                             xmldoc.LoadXml(upload.ResponseStr);
                             // The ROOT level becomes the base table; the ROW table is built only
                             // when the response has a CFRYXX element, otherwise null is passed
                             // on.
                             DataTable baseDt = CommonFun.GetDTFromXml(upload.ResponseStr, "ROOT");
                             DataTable dt = new DataTable();
                             XmlNodeList cfryxxnode = xmldoc.GetElementsByTagName("CFRYXX");
                             if (cfryxxnode.Count > 0)
                             {
                                 dt = CommonFun.GetDTFromXml(upload.ResponseStr, "ROW");
                             }
                             else
                             {
                                 dt = null;
                             }
                             LDHLSBYCLInfoWindow PrecheckInfoWindow = new LDHLSBYCLInfoWindow(baseDt, dt, jfnd, xnhdjxh, _nsrsbh);
                             PrecheckInfoWindow.Owner = MainWindow;
                             // The window loads the result itself and opens only if LoadYCLResult
                             // returns true.
                             if (PrecheckInfoWindow.LoadYCLResult())
                             {
                                 PrecheckInfoWindow.ShowDialog();
                             }
                             return;
                         }

                         // A failure with no error text is reported with a default message.
                         if (string.IsNullOrEmpty(upload.Error))
                         {
                             upload.Error = "申报预处理失败";
                         }
                         MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                     }),
                      true
                 );
                my.Start();
                return;
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("VirtualPage页面申报保存", ex.ToString());
            }
        }
    }
}
