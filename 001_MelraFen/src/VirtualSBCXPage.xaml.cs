/*
 * Looks up a record by taxpayer number and shows it in a spreadsheet control through a helper page
 * object. Once that search has run, the user can import an Excel list of ID numbers to query the
 * linked people, export that result through a template, or export every linked person page by
 * page. The search stores the registration number and two codes in fields that the import and both
 * exports check before they send any request. Each network step runs in the first callback of a
 * MyProgress object, and the second callback updates the controls. btnReturn puts the layout back
 * to the registration sheet so a new search can start.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel.XNH.Respnose;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using unvell.ReoGrid;
using VirtualModel = MelraFen.Model.VirtualModel;
using VirtualModel_DataFile = MelraFen.Model.VirtualModel_DataFile;

namespace MelraFen
{
    /// <summary>
    /// VirtualSBCXPage.xaml 的交互逻辑
    /// </summary>
    public partial class VirtualSBCXPage : HTBasePage
    {

        #region 变量
        private DateTime _ylxjrq;
        private DateTime _csrq;
        private DateTime servertime3;
        /// <summary>
        /// Helper that does the sheet work: lookup, filling cells, printing and reloading. The
        /// constructor replaces the null with an HTMultPersonalPage, and Initial wires it to
        /// rgCell.
        /// </summary>
        HTGeoPage _geoPage = null;
        string _role = "";
        bool xnh_school = false;
        /// <summary>
        /// True when the user's role is empty or is not SA, A or U. These users get a fixed,
        /// disabled taxpayer box, and btnReturn keeps their text instead of clearing it.
        /// </summary>
        bool isschol = false;

        #endregion
        QUERY_XNH_Respnose_V1_0 response = null;
        string _nsrsbh = string.Empty;
        /// <summary>
        /// Read back from the search query. The import and both exports refuse to run while it is
        /// empty.
        /// </summary>
        string _djxh = string.Empty;
        /// <summary>
        /// Set from the search result. It is sent with the import and full-export requests, and
        /// each handler checks it for emptiness first.
        /// </summary>
        string _zgswskfj_dm = string.Empty;
        /// <summary>
        /// Taken from the first CBXZ of the first CBXX in a search result. btnOutput_Click rejects
        /// an empty value, but the import and the full export send it as it is.
        /// </summary>
        string _sqcz_dm = string.Empty;

        #region 关联的相关变量
        /// <summary>
        /// Result of the last successful import query. It is filled on the worker side, and
        /// btnOutput_Click reads it and refuses to run while it is null.
        /// </summary>
        VirtualModel.QUERY_XNPLCXJM_DJXX_Respnose_V1_0 _response = null;
        /// <summary>
        /// Identity numbers from the imported sheet, joined with '|'. The same string is used for
        /// the duplicate test and as the request value.
        /// </summary>
        string _sfzhms = "";
        /// <summary>
        /// Rows read from the imported workbook. The table is kept between imports and cleared at
        /// the start of each one.
        /// </summary>
        DataTable _ryxxdt = null;
        bool isInput = false;

        //关联人员工作信息缓存
        string _cbryxz = string.Empty;
        string _gzyxm18bz = string.Empty;
        #endregion


        #region 构造函数
        /// <summary>
        /// Hides the three export and import buttons until a search has run. It then uses the
        /// user's role to decide whether the taxpayer box is locked to the user's own number.
        /// </summary>
        public VirtualSBCXPage()
        {
            InitializeComponent();
            _geoPage = new HTMultPersonalPage();

            btnOutput.Visibility = Visibility.Collapsed;
            btnOutputExcel.Visibility = Visibility.Collapsed;
            btnInput_ryxx.Visibility = Visibility.Collapsed;


            try
            {
                _role = CommonParam.UserInfo.USER_ROLE;
                bool isxnh_scholl = false;
                if (!string.IsNullOrEmpty(_role))
                {
                    // The role test ignores case through ToUpper, so 'sa', 'Sa' and 'SA' all count
                    // as unrestricted. Any other value, like an empty one, locks the box.
                    if (_role.ToUpper() != "SA" && _role.ToUpper() != "A" && _role.ToUpper() != "U")
                    {
                        isxnh_scholl = true;
                    }
                    else
                    {
                        isxnh_scholl = false;
                    }
                }
                else
                {
                    isxnh_scholl = true;
                }
                isschol = isxnh_scholl;
                if (isxnh_scholl)
                {
                    txtXNDJXH.IsEnabled = false;
                    // A restricted user can only search the number stored in the login info.
                    txtXNDJXH.Text = CommonParam.UserInfo.NSRSBH;
                    // The return only ends the constructor early after the message. By then the
                    // box has already been locked and filled.
                    if (string.IsNullOrEmpty(CommonParam.UserInfo.ID))
                    {
                        MessageBox.Show("读取角色失败，数据为空。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure here, such as missing user info, is only logged, and the page still
                // opens.
                CommonFun.Log("登录页面初始化Ukey信息失败", ex.ToString());
            }


        }
        #endregion

        #region 页面初始化
        /// <summary>
        /// 页面初始化
        /// 
        /// </summary>
        public override void Initial()
        {
            // rgCell and MainWindow are handed to the helper before Init, so both are already set
            // when Init runs.
            rgCell.CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Cell;
            _geoPage.RgControl = rgCell;
            _geoPage.MainWindow = this.MainWindow;
            _geoPage.Init();//通过GeoPage中的方法实现进入页面初始化需要进行的操作
        }

        /// <summary>
        /// Every branch collapses the same six controls. The two lower branches skip this when the
        /// new sheet is read-only, which is the state a search or import leaves its sheet in, so
        /// the buttons those steps showed stay visible.
        /// </summary>
        private void rgCell_CurrentWorksheetChanged(object sender, EventArgs e)
        {
            if (rgCell.CurrentWorksheet.Name == "登记信息")
            {
                btnOutput.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnOutput_ryxx.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
            }
            else if (rgCell.CurrentWorksheet.Name == "汇总查询")
            {
                bool isshow = rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly);
                if (isshow) return;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutput.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;

                btnOutput_ryxx.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
            }
            else
            {
                bool isshow = rgCell.CurrentWorksheet.HasSettings(WorksheetSettings.Edit_Readonly);
                if (isshow) return;
                btnOutput.Visibility = Visibility.Collapsed;
                txtXNDJXH.Visibility = Visibility.Collapsed;
                btnSearch.Visibility = Visibility.Collapsed;
                btnOutputExcel.Visibility = Visibility.Collapsed;
                btnOutput_ryxx.Visibility = Visibility.Collapsed;
                btnInput_ryxx.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        #region 按钮事件
        /// <summary>
        /// 查询按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the trimmed text counts, so a box holding only spaces is treated as empty.
                if (string.IsNullOrEmpty(txtXNDJXH.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }
                QueryModel query = new QueryModel()
                {
                    Nsrsbh = txtXNDJXH.Text.Trim(),
                };
                _nsrsbh = txtXNDJXH.Text.Trim();
                // The sheet is added before the lookup starts, so the completion step has a place
                // to write the result.
                _geoPage.AddSearchSheet();
                object data = null;
                UpLoadFiles upload = null;
                MyProgress mp = new MyProgress("正在读取数据,请等待...", (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");
                        // The local store is tried first, and the web request runs only when it
                        // returns null. A failed request leaves data null and puts the error text
                        // in query.Message for the completion step to show.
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
                        (obj as BackgroundWorker).ReportProgress(100, "完成读取数据...");
                    }
                    catch (Exception ex)
                    {
                        // Any exception on the worker side is only logged. data then stays at
                        // whatever it held, and the completion step still runs.
                        CommonFun.Log("CommonPage页面登记信息数据请求", ex.ToString());
                    }
                }, (obj) =>
                {
                    try
                    {
                        #region 给控件对应的值赋值
                        if (data != null)
                        {
                            _geoPage.SetDataToSheet(data);
                            QUERY_XNH_Respnose_V1_0 respond = data as QUERY_XNH_Respnose_V1_0;
                            // A result without CBXX is treated as not found. The message shows,
                            // and the return skips storing the registration number, so the import
                            // and export buttons stay blocked.
                            if (respond != null && respond.XNH_RDXX != null && respond.XNH_RDXX.CBXX != null)
                            {
                                // The tax office code comes from DJ_SBF, which the response
                                // inherits from ZRR. The import and export requests below need
                                // this code.
                                if (respond.DJ_SBF != null)
                                    _zgswskfj_dm = respond.DJ_SBF.ZGSWSKFJ_DM;
                                if (respond.XNH_RDXX.CBXX != null && respond.XNH_RDXX.CBXX[0].CBXZ != null)
                                {
                                    // Only the first entry of each list is used. With several CBXX
                                    // or CBXZ entries, the rest are ignored.
                                    _sqcz_dm = respond.XNH_RDXX.CBXX[0].CBXZ[0].SQCZ_DM;
                                }
                            }
                            else
                            {
                                MessageBox.Show("未找到该虚拟户参保信息。", MessageBoxStyle.HTOrange);
                                return;
                            }
                        }
                        // query.Djxh is not set in this method, so its value is whatever the
                        // lookup calls that received query left in it. When both lookups fail,
                        // control still reaches this line with data null.
                        _djxh = query.Djxh;
                        // Marking the sheet read-only also makes rgCell_CurrentWorksheetChanged
                        // leave the buttons below alone when the user switches back to this sheet.
                        rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
                        btnOutputExcel.Visibility = Visibility.Visible;
                        btnOutput_ryxx.Visibility = Visibility.Visible;
                        btnInput_ryxx.Visibility = Visibility.Visible;
                        // The error is shown after the buttons are made visible, so they appear
                        // even when the lookup failed.
                        if (!string.IsNullOrEmpty(query.Message))
                        {
                            MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                            return;
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualPage页面登记信息数据赋值", ex.ToString());
                    }
                }, true);
                mp.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面登记信息", ex.ToString());
            }
        }

        /// <summary>
        /// 打印按钮事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The helper gets the main window so it can show its print UI over it. Errors are
                // logged, not shown.
                _geoPage.Print(this.MainWindow);
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面打印", ex.ToString());
            }
        }
        #endregion
        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                ((Grid)((Grid)rgCell.Children[0]).Children[0]).Visibility = Visibility.Collapsed;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualPage页面加载", ex.ToString());
            }
        }

        /// <summary>
        /// 导出Excel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOutputExcel_Click(object sender, RoutedEventArgs e)
        {
            string filePath = "";
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "请选择要保存的文件路径";
            sfd.DefaultExt = ".xls|.xlsx";
            sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
            sfd.FileName = "城乡居民虚拟户医疗社会保险费申报模板.xls";
            if (sfd.ShowDialog() == true)
            {
                // This template path is relative, so it resolves against the process's current
                // directory. btnOutput_Click and GetXNPL_DJXX build theirs from the AppDomain base
                // directory instead.
                filePath = @".\cellfiles\城乡居民虚拟户医疗社会保险费申报模板.xls";
                var fileInfo = new FileInfo(filePath);
                if (fileInfo.Exists)
                {
                    // With overwrite set to true, a file of the same name at the chosen path is
                    // replaced.
                    fileInfo.CopyTo(sfd.FileName, true);
                    MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                }
                else
                    MessageBox.Show("导出失败，模板文件丢失", MessageBoxStyle.HTOrange);
            }
        }

        /// <summary>
        /// Reads an Excel list of ID numbers, rejects sheets that are too long or contain
        /// duplicates, then sends the joined numbers with the stored search codes. The reply fills
        /// the sheet, a summary list and _response, which btnOutput_Click later needs.
        /// </summary>
        private void btnInput_ryxx_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Reset first, so a cancelled dialog leaves it empty and the check after the
                // dialog block returns.
                _sfzhms = string.Empty;
                string sfzjhm = string.Empty;
                if (_ryxxdt != null)
                {
                    _ryxxdt.Rows.Clear();
                }

                OpenFileDialog ofDialog = new OpenFileDialog();
                ofDialog.Multiselect = false;
                ofDialog.DefaultExt = ".xls|.xlsx";
                ofDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                if (ofDialog.ShowDialog() == true)
                {
                    string filePath = ofDialog.FileName;
                    string errMsg = string.Empty;

                    #region 读取excel
                    ArrayList sheetList = ExcelHelper.ExcelToDataSetSheetName(filePath, out errMsg);

                    if (sheetList == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                            return;
                    }
                    _ryxxdt = ExcelHelper.ExcelToDataTableSheet(filePath, sheetList[0].ToString(), out errMsg);
                    string msg = string.Empty;
                    bool error = true;
                    // The loop below skips rows 0 to 2 as header rows, so 4003 rows means at most
                    // 4000 data rows, the limit the message names. A sheet with 4004 rows is
                    // rejected.
                    if (_ryxxdt.Rows.Count > 4003)
                    {
                        MessageBox.Show("单次申报最多四千条。(提示校验)", MessageBoxStyle.HTOrange);
                        return;
                    }
                    bool flag = false;
                    // ID numbers are read from column 3. With the values A1, B2, A1 in rows 3 to
                    // 5, _sfzhms becomes 'A1|B2|' after row 4, and row 5 is found in that string
                    // and marked as a duplicate.
                    for (int i = 3; i < _ryxxdt.Rows.Count; i++)
                    {
                        sfzjhm = _ryxxdt.Rows[i][3].ToString().Trim();
                        if (string.IsNullOrEmpty(sfzjhm))
                        {
                            continue;
                        }
                        else if (string.IsNullOrEmpty(_sfzhms) || !_sfzhms.ToString().Contains(_ryxxdt.Rows[i][3].ToString()))
                        {
                            _sfzhms += sfzjhm + "|";
                            continue;
                        }
                        else
                        {
                            // Column 7 collects row errors. The marker is added only when it is
                            // not already there, so it appears once per row.
                            if (_ryxxdt.Rows[i][7] != null && !_ryxxdt.Rows[i][7].ToString().Contains("身份证件号码重复;"))
                            {
                                DataRow dr = _ryxxdt.Rows[i];
                                dr[7] = dr[7] + "身份证件号码重复;";
                            }
                            flag = true;
                        }
                    }
                    // A sheet whose ID column is blank in every data row stops here.
                    if (string.IsNullOrEmpty(_sfzhms.Trim()))
                    {
                        MessageBox.Show("身份证件号码为空", MessageBoxStyle.HTOrange);
                        return;
                    }

                    // On any duplicate, the marked table is written back over the chosen file and
                    // no request is sent. Clearing _sfzhms keeps the rejected numbers out of any
                    // later use.
                    if (flag)
                    {
                        _sfzhms = string.Empty;
                        ExcelHelper.TableToExcel(_ryxxdt, ofDialog.FileName, false);
                        MessageBox.Show("填写数据有误，错误信息已写入到您导入的Excel中，请修改后重新导入。", MessageBoxStyle.HTOrange);
                        return;
                    }
                    isInput = true;

                    #endregion
                    if (!error)
                    {
                        ExcelHelper.TableToExcel(_ryxxdt, ofDialog.FileName, false);
                        MessageBox.Show("身份证件填写有误，请修改后导入。", MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                if (string.IsNullOrEmpty(_sfzhms))
                {
                    return;
                }
                // Drops the trailing '|', so 'A1|B2|' becomes 'A1|B2'.
                _sfzhms = _sfzhms.Substring(0, _sfzhms.Length - 1);

                QueryModel query = new QueryModel();
                // Both codes come from an earlier search. The file is read before this check, so
                // the user picks and validates a file even when no search has run.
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

                MyProgress mp = new MyProgress("正在请求数据,请等待...", (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress(0, "正在分析数据，请等待...");
                        // The request carries the registration number, both codes and the
                        // '|'-joined ID list as child nodes of ROOT.
                        upload = UpLoadFactory.CreateQUERY_XNPLCXJM_DJXXModel();
                        XmlTreeNode root = new XmlTreeNode("ROOT");
                        root.ChildrenNode.Add(new XmlTreeNode("DJXH", _djxh));
                        root.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", _zgswskfj_dm));
                        root.ChildrenNode.Add(new XmlTreeNode("SQCZ_DM", _sqcz_dm));
                        root.ChildrenNode.Add(new XmlTreeNode("CBCXJM_SFZJHM", _sfzhms));
                        (obj as BackgroundWorker).ReportProgress(100, "数据请求完成，请等待...");
                        HttpCommon.SetReport(upload, root);
                        using (HttpHelper http = new HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", upload))
                        {
                            http.GetFromServer();
                        }
                        // _response is replaced only on success. A failed request leaves data
                        // null, so the completion step skips the sheet update and shows the error.
                        if (upload.Result)
                        {
                            _response = CommonFun.GetModelFromXML<VirtualModel.QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                            data = _response;
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualSBCXPage页面获取批量城乡居民参保登记信息", ex.ToString());
                    }
                }, (obj) =>
                {
                    try
                    {
                        if (data != null)
                        {
                            _geoPage.SetDataToSheet(data);
                            _response = CommonFun.GetModelFromXML<VirtualModel.QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(upload.ResponseStr);
                            data = _response;
                            if (!string.IsNullOrEmpty(_response.JCSJ_SBF_MESS))
                            {
                                // The reply reports an empty result with the literal text 'null'
                                // in this field, not with a missing value.
                                if (_response.JCSJ_SBF_MESS == "null")
                                {
                                    MessageBox.Show("查询虚拟户关联人员为空，无法导出", MessageBoxStyle.HTOrange);
                                    return;
                                }
                            }
                            // The summary counts error rows and found people separately. For
                            // example, 2 CWMX rows and 3 DJXX entries give 5 imported, 2 failed
                            // and 3 found, and the summary is inserted above the error lines.
                            int error_num = 0;
                            if (_response != null && _response.CWMX != null && _response.CWMX.ROW != null)
                            {
                                foreach (VirtualModel.ROW item in _response.CWMX.ROW)
                                {
                                    string temp = "身份证件号码:" + item.SFZJHM + "," + item.CWYY + ";\n";

                                    lbInfo.Items.Add(temp);
                                    error_num++;
                                }
                            }
                            int num = 0;
                            if (_response != null && _response.XNPL_DJXX != null && _response.XNPL_DJXX.DJXX != null)
                            {
                                foreach (VirtualModel.DJXX item in _response.XNPL_DJXX.DJXX)
                                {
                                    num++;
                                }

                            }
                            lbInfo.Items.Insert(0, "共导入:" + (num + error_num) + "条，  查询失败：" + error_num + "条,查询成功：" + num + "条");
                            // The grid row grows to 100 to make room for lbInfo in place of the
                            // search panel. btnReturn sets it back to 73.
                            dr1.Height = new GridLength(100);
                            lbInfo.Visibility = Visibility.Visible;
                            spTop.Visibility = Visibility.Collapsed;
                            rgCell.CurrentWorksheet.SetSettings(WorksheetSettings.Edit_Readonly, true);

                        }
                        // A failed request is reported here with the service's error text.
                        if (upload != null)
                        {
                            if (!upload.Result)
                            {
                                MessageBox.Show("查询失败 " + upload.Error, MessageBoxStyle.HTOrange);
                                return;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("CommonPage页面获取基础数据赋值控件部分", ex.ToString());
                    }
                }, true);
                mp.Start();

                // This runs in this method once mp.Start() returns, not from the completion
                // callback. It switches to the summary sheet and shows the export button.
                Worksheet hzsheet = rgCell.GetWorksheetByName("汇总查询");
                rgCell.CurrentWorksheet = hzsheet;
                btnOutput.Visibility = Visibility.Visible;
            }
            catch (Exception ex)
            {
                CommonFun.Log("VirtualSBCXPage页面导入Excel查询", ex.ToString());
            }
        }

        /// <summary>
        /// Writes the last import result into a copy of the template table and saves it where the
        /// user chooses. It needs a prior search for the codes and a prior import for _response.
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
                if (string.IsNullOrEmpty(_sqcz_dm))
                {
                    MessageBox.Show("登记信息中单位编码为空", MessageBoxStyle.HTOrange);
                    return;
                }
                if (_response == null)
                {
                    MessageBox.Show("请先虚拟户缴费登记信息查询", MessageBoxStyle.HTOrange);
                    return;
                }

                string errMsg = string.Empty;
                string filePath = string.Empty;

                // The template is looked up under the application base directory, not the current
                // directory.
                filePath = AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\城乡居民虚拟户医疗社会保险费申报模板.xls";
                if (!File.Exists(filePath))
                {
                    MessageBox.Show("缺少excel模板文件", MessageBoxStyle.HTOrange);
                    return;
                }
                ArrayList sheetList = ExcelHelper.ExcelToDataSetSheetName(filePath, out errMsg);

                if (sheetList == null)
                {
                    if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                        return;
                }

                // New rows are added after whatever rows the template sheet already holds. The
                // template file itself is never written.
                DataTable dt = ExcelHelper.ExcelToDataTableSheet(filePath, sheetList[0].ToString(), out errMsg);
                MyProgress mp = new MyProgress("正在组织数据,请等待...", (obj) =>
                {
                    int num = 0;
                    // One output row is written per CBXZ inside each CBXX of each person. For
                    // example, a person with two CBXX that each hold one CBXZ yields two rows,
                    // numbered 1 and 2.
                    foreach (VirtualModel.DJXX item in _response.XNPL_DJXX?.DJXX ?? new VirtualModel.DJXX[0])
                    {
                        foreach (VirtualModel.CBXX d in item.CXJM_CBXX.CBXX)
                        {
                            foreach (VirtualModel.CBXZ d1 in d.CXJM_CBXZ.CBXZ)
                            {
                                DataRow dr = dt.NewRow();
                                dr["A"] = num + 1;
                                dr["B"] = item.XM;
                                dr["C"] = CommonParam.GetSFZJLX(item.SFZJLX);
                                dr["D"] = item.SFZJHM;
                                dr["E"] = d1.ZSZM_MC;
                                dt.Rows.Add(dr);
                                num++;
                                Console.WriteLine(num);
                            }
                        }
                    }
                    // Failed IDs follow, with their reason in column H, and the numbering
                    // continues, so after rows 1 and 2 an error row gets 3. The whole error list
                    // is skipped when its first entry has no ID.
                    if (_response.CWMX != null)
                    {
                        if (_response.CWMX.ROW != null && _response.CWMX.ROW.Length > 0)
                        {
                            if (_response.CWMX.ROW != null && _response.CWMX.ROW[0].SFZJHM != null)
                            {
                                foreach (VirtualModel.ROW item in _response.CWMX.ROW)
                                {
                                    DataRow dr = dt.NewRow();
                                    dr["A"] = num + 1;
                                    dr["D"] = item.SFZJHM;
                                    dr["H"] = item.CWYY;
                                    dt.Rows.Add(dr);
                                    num++;
                                    Console.WriteLine(num);
                                }
                            }
                        }
                    }
                }, (obj) =>
                {
                    try
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.FileName = "关联人员信息";
                        sfd.DefaultExt = ".xls|.xlsx";
                        sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                        if (sfd.ShowDialog() == true)
                        {
                            // The save dialog opens in the completion step, after the table has
                            // been built in the background. The return button appears only after a
                            // save.
                            ExcelHelper.TableToExcel(dt, sfd.FileName, false);
                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                            btnReturn.Visibility = Visibility.Visible;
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
        /// 导出虚拟户关联人员信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOutput_ryxx_Click(object sender, RoutedEventArgs e)
        {
            // Starts the export of every person linked to the searched registration. A first
            // request returns a cache handle and a page count, and GetXNPL_DJXX then fetches and
            // writes the pages.
            MyProgress mp;
            QueryModel query = new QueryModel();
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
            query.SQCZ_DM = _sqcz_dm;
            UpLoadFiles upload = null;
            mp = new MyProgress("正在请求数据,请等待...", (obj) =>
            {
                try
                {
                    (obj as BackgroundWorker).ReportProgress(0, "正在请求数据|请等待...");
                    upload = UpLoadFactory.CreateQUERY_LDH_XNPLCXJM_DJXXModel();
                    XmlTreeNode root = new XmlTreeNode("ROOT");
                    root.ChildrenNode.Add(new XmlTreeNode("DJXH", query.Djxh));
                    root.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", query.ZGSWSKFJ_DM));
                    root.ChildrenNode.Add(new XmlTreeNode("SQCZ_DM", _sqcz_dm));
                    // An empty ID list asks for every linked person rather than a chosen set. The
                    // reply is a handle and a page count, not the rows themselves.
                    root.ChildrenNode.Add(new XmlTreeNode("CBCXJM_SFZJHM", ""));
                    HttpCommon.SetReport(upload, root);
                    using (HttpHelper http = new HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", upload))
                    {
                        http.GetFromServer();
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("VirtualSBCXPage导出全部", ex.ToString());
                }
            }, (obj) =>
            {
                try
                {
                    if (upload.Result)
                    {
                        XmlDocument xd = new XmlDocument();
                        xd.LoadXml(upload.ResponseStr);
                        // WJXH names the cached result and NUM is the number of pages. A missing
                        // element makes the node list indexer return null, and the resulting
                        // exception is caught and logged.
                        string wjxh = xd.GetElementsByTagName("WJXH")[0].InnerText;
                        string num = xd.GetElementsByTagName("NUM")[0].InnerText;
                        int count = 0;
                        if (int.TryParse(num, out count))
                        {
                            if (count == 0)
                            {
                                MessageBox.Show("查询关联人员结果为0，无需导出", MessageBoxStyle.HTOrange);
                                return;
                            }
                            List<VirtualModel_DataFile.XNPL_DJXX> list = new List<VirtualModel_DataFile.XNPL_DJXX>();
                            // Starts the page chain at index 1, with one retry available for each
                            // page.
                            GetXNPL_DJXX(list, wjxh, count, 1, 1);
                        }
                        else
                        {
                            MessageBox.Show("查询关联人员结果为空，无需导出", MessageBoxStyle.HTOrange);
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show("导出失败" + upload.Error, MessageBoxStyle.HTOrange);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    CommonFun.Log("VirtualSBCXPage导出全部", ex.ToString());
                }
            }, false);
            mp.Start();
        }
        /// <summary>
        /// Static, so the copy of the last full export outlives this page instance and is shared by
        /// all instances.
        /// </summary>
        public static DataTable daochudtceshi = null;

        /// <summary>
        /// Fetches cached page number index of wjxh, adds it to list and calls itself for the next
        /// page. Once index passes count, it turns the gathered pages into a table and saves it. A
        /// failed page is retried once before the chain stops with a message.
        /// </summary>
        private void GetXNPL_DJXX(List<VirtualModel_DataFile.XNPL_DJXX> list, string wjxh, int count, int index, int error)
        {
            UpLoadFiles upload = null;
            MyProgress mp;
            if (index <= count)
            {
                Console.WriteLine(index);
                mp = new MyProgress("正在请求数据,请等待...", (obj) =>
                {
                    try
                    {
                        (obj as BackgroundWorker).ReportProgress((index * 100) / count, "正在请求数据|请等待...");
                        upload = UpLoadFactory.CreateQUERY_LDH_XNPLCXJM_DJXX_WJModel();
                        XmlTreeNode root = new XmlTreeNode("ROOT");
                        root.ChildrenNode.Add(new XmlTreeNode("DJXH", _djxh));
                        root.ChildrenNode.Add(new XmlTreeNode("WJXH", wjxh));
                        root.ChildrenNode.Add(new XmlTreeNode("XH", index.ToString()));
                        HttpCommon.SetReport(upload, root);
                        using (HttpHelper http = new HttpHelper("获取虚拟户下所关联城乡居民信息及参保信息的数据文件缓存内容", upload))
                        {
                            http.GetFromServer();
                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualSBCXPage请求导出明细", ex.ToString());
                    }
                }, (obj) =>
                {
                    try
                    {
                        if (upload.Result)
                        {
                            XmlDocument xd = new XmlDocument();
                            xd.LoadXml(upload.ResponseStr);
                            string datastr = xd.GetElementsByTagName("DATA")[0].InnerText;
                            VirtualModel_DataFile.QUERY_LDH_XNPLCXJM_DJXX_Respnose_DataFile_V1_0 response = CommonFun.GetModelFromXML<VirtualModel_DataFile.QUERY_LDH_XNPLCXJM_DJXX_Respnose_DataFile_V1_0>(datastr);
                            if (response != null)
                            {
                                list.Add(response.XNPL_DJXX);
                                index++;
                                // The next page is requested from this completion callback, so
                                // pages are fetched one at a time, never in parallel, and the
                                // retry allowance resets to 1.
                                GetXNPL_DJXX(list, wjxh, count, index, 1);
                            }
                        }
                        else
                        {
                            // error counts attempts for the current page. The first failure
                            // retries the same index with 2, and a second failure shows the
                            // message and ends the chain without exporting.
                            if (error == 1)
                            {
                                GetXNPL_DJXX(list, wjxh, count, index, 2);
                            }
                            else
                            {
                                MessageBox.Show("导出失败" + upload.Error, MessageBoxStyle.HTOrange);
                            }

                        }
                    }
                    catch (Exception ex)
                    {
                        CommonFun.Log("VirtualSBCXPage请求导出明细，第" + index + "个文件", ex.ToString());
                    }
                }, false);
                mp.Start();
            }
            else
            {
                // Reached once index passes count. An empty list writes nothing.
                if (list.Count > 0)
                {
                    #region 导出
                    string errMsg = string.Empty;
                    string filePath = string.Empty;

                    filePath = AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\城乡居民虚拟户医疗社会保险费申报模板.xls";
                    if (!File.Exists(filePath))
                    {
                        MessageBox.Show("缺少excel模板文件", MessageBoxStyle.HTOrange);
                        return;
                    }
                    ArrayList sheetList = ExcelHelper.ExcelToDataSetSheetName(filePath, out errMsg);

                    if (sheetList == null)
                    {
                        if (MessageBox.Show("请关闭Excel后重试", MessageBoxStyle.HTOrange) == MessageBoxResult.OK)
                            return;
                    }

                    DataTable dt = ExcelHelper.ExcelToDataTableSheet(filePath, sheetList[0].ToString(), out errMsg);

                    int num = 0;
                    // Each page holds a flat CBXZ list that carries the person fields itself,
                    // unlike btnOutput_Click, which walks person, CBXX and CBXZ.
                    foreach (VirtualModel_DataFile.XNPL_DJXX item in list)
                    {
                        foreach (VirtualModel_DataFile.CBXZ d1 in item.CBXZ)
                        {
                            DataRow dr = dt.NewRow();
                            dr["A"] = num + 1;
                            dr["B"] = d1.XM;
                            dr["C"] = CommonParam.GetSFZJLX(d1.SFZJLX);
                            dr["D"] = d1.SFZJHM;
                            dr["E"] = d1.ZSZM_MC;
                            dt.Rows.Add(dr);
                            num++;
                        }
                    }
                    daochudtceshi = dt.Copy();

                    // An .xls sheet holds at most 65,536 rows, so larger tables, template rows
                    // included, are saved as CSV instead.
                    if (dt.Rows.Count > 65535)
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.FileName = "全部关联人员信息";
                        sfd.DefaultExt = ".csv";
                        sfd.Filter = "CSV文件|*.csv";
                        if (sfd.ShowDialog() == true)
                        {
                            ExcelHelper.OutputCSV(dt, sfd.FileName, false);
                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                        }
                    }
                    else
                    {
                        SaveFileDialog sfd = new SaveFileDialog();
                        sfd.FileName = "全部关联人员信息";
                        sfd.DefaultExt = ".xls|.xlsx";
                        sfd.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                        if (sfd.ShowDialog() == true)
                        {
                            ExcelHelper.TableToExcel(dt, sfd.FileName, false);
                            MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                        }
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Puts the page back to its search layout: restores the row height, moves to the
        /// registration sheet, clears the summary list and shows the search panel again.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            dr1.Height = new GridLength(73);
            Worksheet djxxsheet = rgCell.GetWorksheetByName("登记信息");
            rgCell.CurrentWorksheet = djxxsheet;
            btnOutput.Visibility = Visibility.Collapsed;//导出按钮
            txtXNDJXH.Visibility = Visibility.Collapsed;//虚拟户登记序号输入框
            btnSearch.Visibility = Visibility.Collapsed;//单条查询按钮
            btnOutputExcel.Visibility = Visibility.Collapsed;//导出Excel按钮
            btnOutput_ryxx.Visibility = Visibility.Collapsed;//导出关联数据
            btnInput_ryxx.Visibility = Visibility.Collapsed;//导入按钮

            btnReturn.Visibility = Visibility.Collapsed;
            if (lbInfo.Items.Count > 0)
            {
                lbInfo.Items.Clear();
            }
            lbInfo.Visibility = Visibility.Collapsed;
            spTop.Visibility = Visibility.Visible;
            btnSearch.Visibility = Visibility.Visible;
            txtXNDJXH.Visibility = Visibility.Visible;
            // Restricted users keep their fixed number in the box, while other users get it
            // cleared for a new search.
            if (isschol)
            {
            }
            else
            {
                txtXNDJXH.Clear();
            }
            // The helper reloads last, after the controls have been reset.
            _geoPage.Reload();

        }
    }
}
