/*
 * Fills and submits a ReoGrid worksheet for a resident's medical-insurance payment. ReadData
 * parses the registration reply, works out a cut-off date, stores the reply in db4o and keeps the
 * query. SetDataToSheet then writes one row per insured item, picks this-year or next-year
 * payment, collects numbered notes and prefetches tier parameters for two years through GetDCXX.
 * Clicks on a row's year or tier column open picker dialogs fed by that cache. GetReportData
 * rebuilds one row's request from the cached reply and the cell tags and writes its XML file.
 * UpLoad sends that file, and UploadResponse reads back the print time and voucher number.
 */
using Db4objects.Db4o;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel;
using MelraFen.Model.PeopleModel.CXJM.Response;
using MelraFen.Model.PersonalModel;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Xml;
using unvell.ReoGrid;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.Events;

namespace MelraFen
{
    /// <summary>
    /// 个人医疗工作表
    /// </summary>
    public class HTPersonalYiLMultSheet : HTMultSheet
    {

        /// <summary>
        /// Category flags for the insured item being handled. ReadData and SetDataToSheet clear all
        /// four and then set at most one of them from the item's CBRYTSLB_DM, since the four code
        /// lists in the switches do not overlap. SetDataToSheet's checks branch on these flags.
        /// They are instance fields, so a value left by one method is seen by the next until it is
        /// reset.
        /// </summary>
        private bool XSE_DM = false;
        private bool GZYXET = false;
        private bool YXXS = false;
        private bool CNJM = false;
        /// <summary>
        /// Running number put in front of each note added to boxmsg, giving "1、", then "2、", and so
        /// on. ReadData resets it to 1 but SetDataToSheet does not, so numbering in SetDataToSheet
        /// continues from where ReadData stopped.
        /// </summary>
        private int index = 1;
        
        private Window _mainWindow;

        private string _sqcz_dm;
        /// <summary>
        /// Special-category code of the item currently being classified. ReadData and
        /// SetDataToSheet overwrite it for every item before the four switches read it.
        /// </summary>
        private string _cbrytslb_dm;
        private string _cbryxz;//从业人员性质
        /// <summary>
        /// The query handed to ReadData. It is kept here because SetDataToSheet has no query
        /// parameter and writes YLXJRQ, SBJBJG_DM and ZGSWJG_DM on this object. It stays null until
        /// ReadData reaches its final assignment. The early returns for missing CBXX data leave the
        /// previous value in place.
        /// </summary>
        private QueryModel query = null;
        /// <summary>
        /// 缴费年度1
        /// </summary>
        public string jfnd1="";

        /// <summary>
        /// Path of the ReoGrid template under the program's base directory. BaseDirectory is joined
        /// directly to the relative folder, so the path relies on that directory string ending in a
        /// separator.
        /// </summary>
        public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\社会保险费缴费申报表（适用城乡居民个人）医疗.rgf";
        }

        /// <summary>
        /// Wires the sheet before the base class loads it. Added rows begin at row 5, which the
        /// click handler, the row writer and the report builder all read as _startAddRow. Cell
        /// clicks are routed to sheet_CellMouseUp.
        /// </summary>
        public override void Load(Worksheet sheet)
        {
            SetControl(sheet);
            SetStartAddRow(5);
            sheet.CellMouseUp += sheet_CellMouseUp;
            base.Load(sheet);
        }

        /// <summary>
        /// Left empty. SetDataToSheet still calls it first, so any date-cell setup placed here
        /// would run before the sheet is filled.
        /// </summary>
        public override void SetDateCells()
        {
            
        }
        /// <summary>
        /// Owner for the tier dialog opened from sheet_CellMouseUp. When it is not set, that dialog
        /// is shown without an owner; the year dialog never gets one.
        /// </summary>
        public Window MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        /// <summary>
        /// Handles clicks inside the added rows, from _startAddRow up to but not including
        /// _endAddRow, which SetEndAddRow refreshes on every click. Column 8 opens the tier picker
        /// and column 7 the payment-year picker; other columns do nothing. Any exception is caught,
        /// logged and shown as a single message box, including a tier amount that double.Parse
        /// rejects or a missing cached reply.
        /// </summary>
        private void sheet_CellMouseUp(object sender, CellMouseEventArgs e)
        {
            try
            {
                Worksheet sheet = sender as Worksheet;
                SetEndAddRow(sheet);

                if (e.Cell != null && e.Cell.Row >= _startAddRow && e.Cell.Row < _endAddRow && e.Cell.Column == 8)//档次
                {
                    Cell p_cell = sheet.GetCell(new CellPosition(e.Cell.Row, 7));
                    // Year to look up tiers for. The column-7 Tag holds the FWQSJ year written by
                    // SetDataToSheet, and one is added when the cell shows 次年. For a Tag of Y, 本年
                    // looks up Y and 次年 looks up Y+1, which are the two years GetDCXX prefetched.
                    // Without a Tag the year stays empty and no cached entry matches.
                    string jfnd = string.Empty;
                    if (p_cell != null && p_cell.Tag != null)
                    {
                        if (p_cell.Data != null && p_cell.Data.ToString() == "次年")
                        {
                            jfnd = (int.Parse(p_cell.Tag.ToString()) + 1).ToString();
                        }
                        else
                        {
                            jfnd = p_cell.Tag.ToString();
                        }
                    }

                    Cell cell = sheet.GetCell(new CellPosition(e.Cell.Row, 2));
                    //清空所有计算结果
                    for (int i = _startAddRow; i < _endAddRow; i++)
                    {
                        // Clears the tier text and amount of the added rows before a new choice.
                        // The comparison is against the clicked row's column-2 cell, which is
                        // never a column-8 or column-9 cell, so every row is cleared, including
                        // the clicked one. Only Data is cleared: the clicked tier cell's Tag
                        // survives and is passed on below as the current choice.
                        Cell dcCell = sheet.GetCell(new CellPosition(i, 8));
                        Cell jebzCell = sheet.GetCell(new CellPosition(i, 9));

                        if (dcCell != null && dcCell != cell)
                        {
                            dcCell.Data = null;
                        }
                        if (jebzCell != null && jebzCell != cell)
                        {
                            jebzCell.Data = null;
                        }
                    }


                    // Gathers tier rows from every cached parameter reply for that year, whatever
                    // agency codes the reply was fetched for. The agency is filtered next, using
                    // the cell tags. If GetDCXX has not cached that year, the list stays empty and
                    // no dialog opens.
                    List<QUERY_SBF_XTCS_Request> param_list = xtcsList.Where(r => r.ND == jfnd).ToList<QUERY_SBF_XTCS_Request>();

                    List<CXJM_DCXX_Row> test_dcxx_list = new List<CXJM_DCXX_Row>();
                    foreach (QUERY_SBF_XTCS_Request pa in param_list)
                    {
                        test_dcxx_list.AddRange(pa.Response.CXJM_DCXX.DCXX.ToList<CXJM_DCXX_Row>());
                    }

                    string sbjbjmdg = string.Empty;
                    string zsxm = string.Empty;
                    string zspm = string.Empty;
                    string zszm = string.Empty;
                    cell = sheet.GetCell(new CellPosition(e.Cell.Row, 2));
                    // The row's Tags hold codes, not display text. Column 2 holds the agency code
                    // stored for SBJBJG_MC, and columns 4 to 6 hold the ZSXM, ZSPM and ZSZM codes
                    // set by SetDataToSheet.
                    if (cell != null && cell.Tag != null) sbjbjmdg = cell.Tag.ToString();
                    cell = sheet.GetCell(new CellPosition(e.Cell.Row, 4));
                    if (cell != null && cell.Tag != null) zsxm = cell.Tag.ToString();
                    cell = sheet.GetCell(new CellPosition(e.Cell.Row, 5));
                    if (cell != null && cell.Tag != null) zspm = cell.Tag.ToString();
                    cell = sheet.GetCell(new CellPosition(e.Cell.Row, 6));
                    if (cell != null && cell.Tag != null) zszm = cell.Tag.ToString();

                    // Keeps only the tiers for the row's agency and item codes, sorted by amount
                    // in ascending order. A DCJE that is not a number makes double.Parse throw
                    // into the catch below.
                    test_dcxx_list = test_dcxx_list.Where(l => l.SBJBJG_DM == sbjbjmdg && l.ZSXM_DM == zsxm && l.ZSPM_DM == zspm && l.ZSZM_DM == zszm).OrderBy(l => double.Parse(l.DCJE)).ToList<CXJM_DCXX_Row>();


                    // Drops rows that DistinctItemComparer treats as equal. Distinct keeps the
                    // first of each group, so the amount order is preserved.
                    test_dcxx_list = test_dcxx_list.Distinct<CXJM_DCXX_Row>(new DistinctItemComparer()).ToList<CXJM_DCXX_Row>();
                    // Counts tiers whose amount text is "230.0", but only when their ZSZM_DM
                    // equals the literal code. The list is already filtered to the row's ZSZM_DM,
                    // so the count is zero for every other code.
                    int dcxx_count = 0;
                    foreach (CXJM_DCXX_Row dcxx in test_dcxx_list)
                    {
                        if (dcxx.ZSZM_DM== "1021200012120008")
                        {
                            if (dcxx.DCJE=="230.0")
                            {
                                dcxx_count++;
                            }
                        }
                    }
                    if (dcxx_count>1)
                    {
                        // With exactly two such tiers, the first one met is removed and the loop
                        // stops, leaving one. For example, amounts ["100.0", "230.0", "230.0"]
                        // become ["100.0", "230.0"].
                        for (int i=0;i< test_dcxx_list.Count;i++)
                        {
                            int ci = dcxx_count;
                            if ( test_dcxx_list[i].DCJE== "230.0")
                            {
                                test_dcxx_list.Remove(test_dcxx_list[i]);
                                ci--;
                            }
                            if (ci==1)
                            {
                                break;
                            }
                        }
                    }
                    if (test_dcxx_list.Count > 0)
                    {
                        CXJM_DCXX_Row cxjmbz_dcxx = null;
                        if (e.Cell != null && e.Cell.Tag != null)
                        {
                            // A tier chosen earlier is kept as a CXJM_DCXX_Row in the tier cell's
                            // Tag and is offered to the dialog as the current selection, together
                            // with the row's ZSZM code.
                            cxjmbz_dcxx = e.Cell.Tag as CXJM_DCXX_Row;
                        }
                        CXJMJFDCWindow cxjmdc_window = new CXJMJFDCWindow(test_dcxx_list, cxjmbz_dcxx, zszm);
                        cxjmdc_window.Owner = _mainWindow;
                        bool? result = cxjmdc_window.ShowDialog();
                        // Only a confirmed dialog with a selection changes the row. The tier cell
                        // then shows YJFEDC and keeps the chosen row as its Tag, and column 9
                        // receives DCJE, which Calc adds to the total.
                        if (result == true)
                        {
                            if (cxjmdc_window.SelectCXJMDXCC != null)
                            {
                                e.Cell.Data = cxjmdc_window.SelectCXJMDXCC.YJFEDC;
                                e.Cell.Tag = cxjmdc_window.SelectCXJMDXCC;
                                Cell yjfeCell = sheet.GetCell(new CellPosition(e.Cell.Row, 9));
                                if (yjfeCell != null) yjfeCell.Data = cxjmdc_window.SelectCXJMDXCC.DCJE;
                            }
                        }
                    }
                }
                else if (e.Cell != null && e.Cell.Row >= _startAddRow && e.Cell.Row < _endAddRow && e.Cell.Column == 7)//缴费年度
                {
                    Cell cell = sheet.GetCell(new CellPosition(e.Cell.Row, 7));
                    // The year picker opens only when column 7 already has a value and that value
                    // is not the literal "院校学生,一般人员". An empty year cell opens nothing.
                    if (cell.Data != null && cell.Data.ToString() != "院校学生,一般人员")
                    {
                        // The current text of the year cell is passed to the dialog as the
                        // preselected year.
                        string jfnd = e.Cell.Data != null ? e.Cell.Data.ToString() : "";
                        CXJMYLJFNDWindow cxjmbzwindow = new CXJMYLJFNDWindow(jfnd);
                        bool? result = cxjmbzwindow.ShowDialog();
                        if (result == true)
                        {
                            if (!string.IsNullOrEmpty(cxjmbzwindow.SelectedValue))
                            {
                                // After a new year is picked, this row's tier text and amount
                                // become empty strings, so the total no longer counts the old
                                // amount. The tier cell's Tag is left as it was.
                                e.Cell.Data = cxjmbzwindow.SelectedValue;
                                cell = sheet.GetCell(new CellPosition(e.Cell.Row, 8));
                                cell.Data = "";//选缴费年度的时候清空档次的数据

                                cell = sheet.GetCell(new CellPosition(e.Cell.Row, 9));
                                cell.Data = "";//选缴费年度的时候清空档次的数据
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("查询档次信息失败，重新登录系统", MessageBoxStyle.HTOrange);
                CommonFun.Log("HTPersonalMultSheet点击档次发生异常", ex.ToString());
            }
           
        }

        /// <summary>
        /// Key of the pending parameter request. GetDCXX sets these fields before sending, and
        /// AnalysisParamMessage reads them to label the reply it caches. GetDataFromDB clears the
        /// first two.
        /// </summary>
        private string _sbjbjgdm = string.Empty;
        private string _zgswjgdm = string.Empty;
        private string _nd = string.Empty;

        /// <summary>
        /// Cache of tier-parameter replies, one entry per agency code, tax-office code and year.
        /// The click handler reads it by year only, and GetDataFromDB empties it.
        /// </summary>
        private List<QUERY_SBF_XTCS_Request> xtcsList = new List<QUERY_SBF_XTCS_Request>();

        /// <summary>
        /// This is the insurance cut-off date. It is recomputed by ReadData for newborn codes and
        /// overwritten again in SetDataToSheet for family-continuation residents. Each ReadData call
        /// resets it to the current time before anything sets it.
        /// </summary>
        DateTime _ylxjrq = DateTime.Now;

        /// <summary>
        /// 获取缴费档次
        /// </summary>
        public void GetDCXX(string sbjbjgdm, string zgswjgdm, string nd)
        {
            // Requests the tier parameters for one agency, tax office and year, and lets
            // AnalysisParamMessage cache the reply. The key is stored in fields first because the
            // callback receives only the upload. SetDataToSheet calls this for FWQSJ's year and
            // the following one, so a FWQSJ in year Y caches Y and Y+1. Failures are logged and
            // leave the cache unchanged.
            try
            {
                XmlTreeNode node = new XmlTreeNode("ROOT");
                node.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", sbjbjgdm));
                node.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", zgswjgdm));
                node.ChildrenNode.Add(new XmlTreeNode("ND", nd));
                _sbjbjgdm = sbjbjgdm;
                _zgswjgdm = zgswjgdm;
                _nd = nd;
                UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_XTCSModel();

                HttpCommon.SetReport(upload, node);

                using (HttpHelper help = new HttpHelper("查询社保费申报系统参数信息接口", upload))
                {
                    help.analysisInterfaceUpload = AnalysisParamMessage;
                    help.GetFromServer();
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("HTPersonalMultSheer获取档次信息失败", ex.ToString());
            }
        }

        private void AnalysisParamMessage(UpLoadFiles upload)
        {
            try
            {
                // Failed calls are ignored. A reply is added only when no entry with the same
                // three keys exists, so the first reply for a key stays and later replies for it
                // are dropped.
                if (upload.Result == true)
                {
                    //分析
                    QUERY_SBF_XTCS_Response response = CommonFun.GetModelFromXML<QUERY_SBF_XTCS_Response>(upload.ResponseStr);

                    if (xtcsList.Where(r => r.SBJBJG_DM == _sbjbjgdm && r.ZGSWJG_DM == _zgswjgdm && r.ND == _nd).Count<QUERY_SBF_XTCS_Request>() == 0)
                    {
                        QUERY_SBF_XTCS_Request request = new QUERY_SBF_XTCS_Request();
                        request.SBJBJG_DM = _sbjbjgdm;
                        request.ZGSWJG_DM = _zgswjgdm;
                        request.ND = _nd;
                        request.Response = response;

                        xtcsList.Add(request);
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("HTPersonalMultSheer保存档次信息失败", ex.ToString());
            }

        }
        /// <summary>
        /// 保存
        /// </summary>
        /// <returns></returns>
        public override UpLoadFiles UpLoad(UpLoadFiles upload)
        {
            // Sends the prepared file with UploadResponse as the reply handler, then passes the
            // same upload to base.UpLoad and returns that result.
            using (HttpHelper help = new HttpHelper("保存城乡居民应缴费款凭证打印信息", upload))
            {
                help.analysisInterfaceUpload = UploadResponse;
                help.GetFromServer();
            }
            return base.UpLoad(upload);
        }

        /// <summary>
        /// Turns the save reply into the upload's outcome. RESULT must read "true" in any letter
        /// case; DYSJ then gives OperTime and PZXH gives the voucher number. A missing RESULT or
        /// PZXH sets Result to false with an error text. Any other RESULT value sets Result to
        /// false without one. An upload that had already failed is left unchanged.
        /// </summary>
        public override void UploadResponse(UpLoadFiles upload)
        {
            if (upload.Result)
            {
                XmlDocument mda_doc = new XmlDocument();
                // A null resolver stops LoadXml from fetching external resources named in the
                // reply.
                mda_doc.XmlResolver = null;
                mda_doc.LoadXml(upload.ResponseStr);
                if (mda_doc.GetElementsByTagName("RESULT").Count > 0)
                {
                    string main_result = mda_doc.GetElementsByTagName("RESULT")[0].InnerText;
                    if (main_result.ToLower() == "true")
                    {
                        upload.Result = true;

                        //赋值操作时间
                        string SJ = mda_doc.GetElementsByTagName("DYSJ")[0].InnerText;
                        // ParseExact throws if DYSJ does not match the 14-digit yyyyMMddHHmmss
                        // pattern, and nothing in this method catches it.
                        IFormatProvider format = new CultureInfo("zh-CN", true);
                        upload.OperTime = DateTime.ParseExact(SJ, "yyyyMMddHHmmss", format);

                        //赋值凭证序号
                        if (mda_doc.GetElementsByTagName("PZXH").Count > 0)
                        {
                            upload.PZXH = mda_doc.GetElementsByTagName("PZXH")[0].InnerText;
                        }
                        else
                        {
                            upload.Result = false;
                            upload.Error = "返回的报文缺少PZXH节点";
                        }
                    }
                    else
                    {
                        upload.Result = false;
                    }
                }
                else
                {
                    upload.Result = false;
                    upload.Error = "返回的报文缺少RESULT节点";
                }
            }
        }

       
        /// <summary>
        /// Parses the registration reply text into a QUERY_CXJM_Response_V1_0 and returns it. It
        /// returns null when the text is empty or no CBXX with items exists. A successful reply
        /// (code 00000, CXJM_BZ Y) is filtered, scanned for newborn cut-off dates and stored in
        /// db4o. Failure replies are returned too, with only query.Message set. Every path that
        /// reaches the end keeps the query in the field for SetDataToSheet.
        /// </summary>
        public override object ReadData(QueryModel query, string httpdata)
        {
            // The flags, the tip counter and the cut-off date are instance state shared with
            // SetDataToSheet. They are reset here so a previous person's values do not leak into
            // this lookup.
            _ylxjrq = DateTime.Now;
            XSE_DM = false;
            GZYXET = false;
            YXXS = false;
            CNJM = false;//仅用作区分成年居民

            index = 1;
            boxmsg = "";
            // Empty input returns null with no message and no database write.
            if (!string.IsNullOrEmpty(httpdata))
            {
                QUERY_CXJM_Response_V1_0 rsp = CommonFun.GetModelFromXML<QUERY_CXJM_Response_V1_0>(httpdata);
                // Only code 00000 with CXJM_BZ equal to Y, in any letter case, is processed. The
                // else-if branches further down only set query.Message.
                if (rsp != null && rsp.SBDJ_SBF_CODE == "00000" && rsp.CXJM_BZ.ToUpper() == "Y")
                {
                    List<string> zsxm_list = new List<string>();

                    if (rsp != null && rsp.DJ_ZRR!=null)
                    {
                        List<CBXX> cbxx_list = new List<CBXX>();
                        // A null CBXX array ends the lookup with a message, before this.query is
                        // updated.
                        if (rsp.CXJM_RDXX.CBXX == null)
                        {
                            query.Message = "未查到该人员参保信息 ";
                            return null;
                        }
                        
                        // Drops CBXX entries without items and replaces the array. The stored
                        // reply, the sheet rows and GetReportData therefore see only CBXX that
                        // have CBXZ. If none remain, the lookup ends with a message.
                        foreach (CBXX cbxx in rsp.CXJM_RDXX.CBXX)
                        {
                            if (cbxx.CBXZ != null)
                            {
                                cbxx_list.Add(cbxx);
                            }
                        }
                        if (cbxx_list.Count==0)
                        {
                            query.Message = "未查到该人员参保信息 ";
                            return null;
                        }
                        rsp.CXJM_RDXX.CBXX = cbxx_list.ToArray();
                        foreach (CBXX cbxx in rsp.CXJM_RDXX.CBXX)
                        {
                            if (cbxx.CBXZ == null)
                            {
                                query.Message = "未查到该人员参保信息 ";
                                return null;
                            }
                            // Builds the distinct ZSXM_DM codes across all items; only CXJM_CHECK
                            // entries for these codes are read below.
                            foreach (CBXZ cbxz in cbxx.CBXZ)
                            {
                                if (!zsxm_list.Contains(cbxz.ZSXM_DM))
                                {
                                    zsxm_list.Add(cbxz.ZSXM_DM);
                                }
                            }
                        }
                        foreach (CBXX cbxx in rsp.CXJM_RDXX.CBXX)
                        {
                            if (cbxx.CBXZ != null)
                            {
                                _cbrytslb_dm = cbxx.CBXZ[0].CBRYTSLB_DM;
                            }
                        }
                        // A blank message marks success for the caller.
                        query.Message = "";

                        IFormatProvider format = new CultureInfo("zh-CN", true);
                        foreach (CBXX cbxx in rsp.CXJM_RDXX.CBXX)
                        {
                            // Classifies each item in turn, resetting the flags first so one
                            // item's category never carries over to the next. In this loop, only
                            // XSE_DM leads to further work.
                            foreach (CBXZ cbxz in cbxx.CBXZ)
                            {
                                _cbrytslb_dm = cbxz.CBRYTSLB_DM;
                                XSE_DM = false;
                                GZYXET = false;
                                YXXS = false;
                                CNJM = false;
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
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000330":
                                        YXXS = true;
                                        break;
                                    case "102120000331":
                                        YXXS = true;
                                        break;
                                    case "102120000332":
                                        YXXS = true;
                                        break;
                                    case "102120000333":
                                        YXXS = true;
                                        break;
                                    case "102120000334":
                                        YXXS = true;
                                        break;
                                    case "102120000335":
                                        YXXS = true;
                                        break;
                                    case "102120000336":
                                        YXXS = true;
                                        break;
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000310":
                                        CNJM = true;
                                        break;
                                    case "102120000311":
                                        CNJM = true;
                                        break;
                                    case "102120000312":
                                        CNJM = true;
                                        break;
                                    case "102120000313":
                                        CNJM = true;
                                        break;
                                    case "102120000314":
                                        CNJM = true;
                                        break;
                                    case "102120000315":
                                        CNJM = true;
                                        break;
                                    case "102120000316":
                                        CNJM = true;
                                        break;
                                    case "102120000317":
                                        CNJM = true;
                                        break;
                                    case "102120000318":
                                        CNJM = true;
                                        break;
                                }
                                // Every message of every matching check is visited once per item.
                                // The last non-empty CHECK_JBJG decides query.CHECK_JBJG. FWQSJ is
                                // always read from the first item of the first CBXX, and parsing
                                // throws if it is not in yyyyMMdd form.
                                foreach (CXJM_CHECK check in rsp.CXJM_CHECKS.CXJM_CHECK)
                                {
                                    if (zsxm_list.Contains(check.ZSXM_DM))
                                    {
                                        foreach (CHECK_MESS check_mess in check.CHECK_MESS)
                                        {
                                            if (!string.IsNullOrEmpty(check_mess.CHECK_JBJG))
                                            {
                                                query.CHECK_JBJG = check_mess.MESS_JBJG;
                                            }

                                            DateTime fwqsj = DateTime.ParseExact(rsp.CXJM_RDXX.CBXX[0].CBXZ[0].FWQSJ, "yyyyMMdd", format);
                                            if (XSE_DM)
                                            {
                                                // For a newborn item with a birth date, the cut-off
                                                // is the earliest of three dates: the first
                                                // birthday, the last day of the TZJFYF month (or
                                                // that month's first day when its year is 9999), and
                                                // 31 December of FWQSJ's year. For example, a birth
                                                // on 15 March Y, TZJFYF Y+1-06 and FWQSJ in Y give
                                                // 15 March Y+1, 30 June Y+1 and 31 December Y, so
                                                // _ylxjrq becomes 31 December Y. With several
                                                // newborn items, the last one computed wins.
                                                if (!string.IsNullOrEmpty(check_mess.CSRQ))
                                                {
                                                    DateTime szrq = DateTime.ParseExact(check_mess.CSRQ, "yyyyMMdd", format);
                                                    DateTime yiliao_xjrq = new DateTime();
                                                    // A birth on 29 February has no matching day when
                                                    // the next year is not a leap year, so the first
                                                    // birthday falls back to the 28th of that month.
                                                    try
                                                    {
                                                        yiliao_xjrq = new DateTime(szrq.Year + 1, szrq.Month, szrq.Day);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        yiliao_xjrq = new DateTime(szrq.Year + 1, szrq.Month, 28);
                                                    }

                                                    DateTime tzjfyf = DateTime.ParseExact(cbxz.TZJFYF, "yyyy-MM", format);
                                                    DateTime ksjfyf = DateTime.ParseExact(cbxz.KSJFYF, "yyyy-MM", format);
                                                    DateTime xsej_yljf;
                                                    if (tzjfyf.Year == 9999)
                                                    {
                                                        xsej_yljf = tzjfyf;
                                                    }
                                                    else
                                                    {
                                                        // Finds the last day of the TZJFYF month by taking
                                                        // the first of the month, adding one month and
                                                        // subtracting one day. Month 02 of a non-leap year
                                                        // gives the 28th, and month 04 gives the 30th.
                                                        DateTime test_yljf = new DateTime(tzjfyf.Year, tzjfyf.Month, 1);
                                                        test_yljf = test_yljf.AddMonths(1);
                                                        xsej_yljf = test_yljf.AddDays(-1);
                                                    }
                                                    DateTime lian18zsyljf = new DateTime(fwqsj.Year, 12, 31);
                                                    if (yiliao_xjrq < xsej_yljf)
                                                    {
                                                        _ylxjrq = yiliao_xjrq;
                                                    }
                                                    else
                                                    {
                                                        _ylxjrq = xsej_yljf;
                                                    }
                                                    if (lian18zsyljf < _ylxjrq)
                                                    {
                                                        _ylxjrq = lian18zsyljf;
                                                    }

                                                    // A birth before 1 September of the year before
                                                    // KSJFYF's year, or after FWQSJ, adds one numbered
                                                    // note. The same text is never added twice, because
                                                    // boxmsg is checked first.
                                                    DateTime xjrq_drssj = new DateTime(ksjfyf.Year - 1, 9, 1);

                                                    if (szrq < xjrq_drssj)
                                                    {
                                                        string mes = "新生儿出生日期为" + szrq.ToString("yyyy年MM月dd日") + "，未到开始缴费时间。";
                                                        if (!boxmsg.Contains(mes))
                                                        {
                                                            boxmsg += index + "、" + mes + "\n";
                                                            index++;
                                                        }
                                                    }
                                                    else if(szrq>fwqsj)
                                                    {
                                                        string mes = "新生儿出生日期为" + szrq.ToString("yyyy年MM月dd日") + "，未到开始缴费时间。";
                                                        if (!boxmsg.Contains(mes))
                                                        {
                                                            boxmsg += index + "、" + mes + "\n";
                                                            index++;
                                                        }
                                                    }

                                                    
                                                }
                                                

                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Leaves CNJM set on return; SetDataToSheet resets all four flags for each
                        // item before reading them.
                        CNJM = true;
                    }

                    // Hands the cut-off to the query. It is the current time unless a newborn item
                    // set it above.
                    query.YLXJRQ = _ylxjrq;

                    #region 保存数据
                    // Stores the query together with the whole reply under the interface name
                    // "QUERY_SBF_DJXX:CXJM", which GetDataFromDB, SetRDXXZRRFromDB and
                    // GetReportData use to find it again. A literal "null" taxpayer ID is blanked
                    // first, so lookups by an empty taxpayer ID can match the record.
                    IObjectContainer dbm = DBHelper.GetDBM();
                    query.InterfaceName = "QUERY_SBF_DJXX:CXJM";
                    query.Data = rsp;
                    query.Djxh = rsp.DJ_SBF.DJXH;
                    if (rsp.DJ_SBF.NSRSBH == "null") rsp.DJ_SBF.NSRSBH = "";
                    if (rsp.DJ_ZRR.NSRSBH == "null") rsp.DJ_ZRR.NSRSBH = "";
                    query.Nsrsbh = rsp.DJ_ZRR.NSRSBH;
                    query.SaveTime = DateTime.Now;
                    // The container is closed here; every later method opens its own through
                    // DBHelper.GetDBM.
                    dbm.Store(query);
                    dbm.Close();
                    #endregion
                }
                else if (rsp != null && rsp.SBDJ_SBF_CODE != "00000")
                {
                    // A code other than 00000 passes the server's own message to the caller.
                    query.Message = rsp.SBDJ_SBF_MESS;
                }
                else if (rsp != null && rsp.SBDJ_SBF_CODE == "00000" && rsp.CXJM_BZ.ToUpper() == "N")
                {
                    // A reply with CXJM_BZ of N sets a message only when the server sent one.
                    if (!string.IsNullOrEmpty(rsp.CXJM_JK_MESS))
                    {
                        query.Message = rsp.CXJM_JK_MESS;
                    }
                }
                // Failure replies are also returned, so a non-null result alone does not mean
                // success; SetDataToSheet checks CXJM_BZ again.
                this.query = query;
                return rsp;
            }
            else
            {
                this.query = query;
                return null;
            }
        }
        /// <summary>
        /// boxmsg holds the notes for the row being written, and boxmsg2 holds those of all rows so
        /// far. boxmsg is checked with Contains before anything is added, so each text appears once
        /// per row. boxmsg2 is shown in a single message box when SetDataToSheet ends.
        /// </summary>
        private string boxmsg = "";
        private string boxmsg2 = "";
        /// <summary>
        /// Draws the reply kept by ReadData: fixed header cells first, then one added row per CBXZ
        /// item in CBXX order, then the footer shifted below the last row. For each row it
        /// classifies the item, writes code Tags and display Data, sets column 7 to 本年 or 次年 by the
        /// category rules, records numbered notes and requests tier parameters. It relies on the
        /// query field set by ReadData and on the _ylxjrq value computed there.
        /// </summary>
        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();//设置缴费时间
            boxmsg = "";
            boxmsg2 = "";
            QUERY_CXJM_Response_V1_0 response = data as QUERY_CXJM_Response_V1_0;
            if (response != null && response.CXJM_BZ.ToUpper() == "Y")
            {
                foreach (string key in _dicJDMCFixed.Keys)
                {
                    string cell_address = key;


                    string value = _dicJDMCFixed[cell_address];
                    Cell cell = sheet.GetCell(cell_address);
                    if (cell != null)
                    {
                        //处理数据类型
                        cell.Data = Model.SaveModelUtil.GetObjectValue(response, value);

                        // Each fixed cell is looked up first on the response, then on DJ_ZRR, then
                        // on the first CBXX detail, and the first non-null value wins. Code values
                        // are then turned into display text by two lookups.
                        if (cell.Data == null) cell.Data = Model.SaveModelUtil.GetObjectValue(response.DJ_ZRR, value);
                        if (cell.Data == null && response.CXJM_RDXX.CBXX!=null && response.CXJM_RDXX.CBXX.Length > 0) cell.Data = Model.SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[0], value);
                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(value, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(value, cell.Data.ToString());
                        }
                        // Every fixed cell is made read-only, even when no source supplied a value
                        // for it.
                        cell.IsReadOnly = true;
                    }
                }
                IFormatProvider format = new CultureInfo("zh-CN", true);
                DateTime? nd = null;
                // row counts the items written so far and is the offset, from _startAddRow and
                // from each template cell, of the row being filled. nd ends up as the FWQSJ of the
                // last row written and feeds the footer date.
                int row = 0;


                if (response.CXJM_RDXX.CBXX != null && response.CXJM_RDXX.CBXX != null)
                {
                    for (int i = 0; i < response.CXJM_RDXX.CBXX.Length; i++)
                    {
                        // Indexes CBXZ without a null check; ReadData's filtering ensures every
                        // CBXX kept has items.
                        for (int j = 0; j < response.CXJM_RDXX.CBXX[i].CBXZ.Length; j++)
                        {
                            // The first item fills the template row itself. Every later item first
                            // calls AddRow with the previous row's offset, so n items give n rows.
                            if (row > 0)
                            {
                                AddRow(sheet, row - 1);
                            }

                            // cbryxz decides most of the rules below. Values 2, 3 and 4 pass the
                            // checks for every category, and 5 and 6 are also accepted for CNJM.
                            // Value 6 additionally draws its own note.
                            string cbryxz = response.CXJM_RDXX.CBXX[i].CBXZ[j].CBRYXZ;//从缴人员性质代码
                            _cbrytslb_dm = response.CXJM_RDXX.CBXX[i].CBXZ[j].CBRYTSLB_DM;//参保人员特殊类别
                            XSE_DM = false;
                            GZYXET = false;
                            YXXS = false;
                            CNJM = false;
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
                            }

                            switch (_cbrytslb_dm)
                            {
                                case "102120000350"://高中以下学生儿童(18以下学生)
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
                                case "102120000330"://高校学生
                                    YXXS = true;
                                    break;
                                case "102120000331":
                                    YXXS = true;
                                    break;
                                case "102120000332":
                                    YXXS = true;
                                    break;
                                case "102120000333":
                                    YXXS = true;
                                    break;
                                case "102120000334":
                                    YXXS = true;
                                    break;
                                case "102120000335":
                                    YXXS = true;
                                    break;
                                case "102120000336":
                                    YXXS = true;
                                    break;
                            }
                            switch (_cbrytslb_dm)
                            {
                                case "102120000310"://一般人员
                                    CNJM = true;
                                    break;
                                case "102120000311":
                                    CNJM = true;
                                    break;
                                case "102120000312":
                                    CNJM = true;
                                    break;
                                case "102120000313":
                                    CNJM = true;
                                    break;
                                case "102120000314":
                                    CNJM = true;
                                    break;
                                case "102120000315":
                                    CNJM = true;
                                    break;
                                case "102120000316":
                                    CNJM = true;
                                    break;
                                case "102120000317":
                                    CNJM = true;
                                    break;
                                case "102120000318":
                                    CNJM = true;
                                    break;
                            }

                            // The payment-year base for every row is the FWQSJ of the first item
                            // of the first CBXX, not that of this row's item.
                            DateTime fwqsj = DateTime.ParseExact(response.CXJM_RDXX.CBXX[0].CBXZ[0].FWQSJ, "yyyyMMdd", format);



                            //设置动态列
                            foreach (string key in _dicJDMCDynamic.Keys)
                            {
                                // Template addresses point into the first added row; the target
                                // cell is in the same column, row rows further down.
                                string cell_address = key;
                                string value = _dicJDMCDynamic[cell_address].ToUpper();

                                Cell c_start_cell = sheet.GetCell(cell_address);
                                Cell cell = sheet.GetCell(new CellPosition(c_start_cell.Row + row, c_start_cell.Column));
                                if (cell != null)
                                {
                                    // The three item codes go into Tag, with their names as Data.
                                    // The tier click reads these Tags from columns 4, 5 and 6 to
                                    // filter the cached tiers.
                                    if (value == "ZSXM_DM")
                                    {
                                        cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSXM_MC;
                                        cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSXM_DM;
                                    }
                                    else if (value == "ZSPM_DM")
                                    {
                                        cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSPM_MC;
                                        cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSPM_DM;
                                    }
                                    else if (value == "ZSZM_DM")
                                    {
                                        cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSZM_MC;
                                        cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSZM_DM;
                                    }
                                    else if (value == "JFND")
                                    {
                                        // Only the year goes into Tag here. The visible 本年 or 次年
                                        // is written later by the category rules, and the click
                                        // handler adds one to this year when the cell shows 次年.
                                        cell.Tag = fwqsj.Year.ToString();
                                    }
                                    else
                                    {
                                        // Other columns are looked up on the CBXX first and then
                                        // on the item. Tag keeps the raw code (for SBJBJG_MC, the
                                        // agency code instead of the name), while Data shows
                                        // converted text. GetDynamicValuesByIndex later reads
                                        // both.
                                        cell.Data = Model.SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[i], value);

                                        if (cell.Data == null) cell.Data = Model.SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[i].CBXZ[j], value);
                                        if (cell.Data != null)
                                        {
                                            if (value == "SBJBJG_MC")
                                            {
                                                cell.Tag = response.CXJM_RDXX.CBXX[i].SBJBJG_DM;
                                            }
                                            else
                                            {
                                                cell.Tag = cell.Data;
                                            }
                                            cell.Data = CommonFun.GetValueFromCode(value, cell.Data.ToString());
                                        }
                                        // nd is set for each such column to this item's own FWQSJ,
                                        // so after the loop it reflects the last row.
                                        nd = DateTime.ParseExact(response.CXJM_RDXX.CBXX[i].CBXZ[j].FWQSJ, "yyyyMMdd", format);
                                    }
                                }
                            }

                            #region 提示
                            // The same distinct ZSXM_DM list as in ReadData, rebuilt for each row.
                            List<string> zsxmlist = new List<string>();
                            foreach (Model.PeopleModel.CXJM.Response.CBXX cbxx in response.CXJM_RDXX.CBXX)
                            {
                                foreach (Model.PeopleModel.CXJM.Response.CBXZ zs in cbxx.CBXZ)
                                {
                                    if (!zsxmlist.Contains(zs.ZSXM_DM))
                                    {
                                        zsxmlist.Add(zs.ZSXM_DM);
                                    }
                                }
                            }
                            foreach (Model.PeopleModel.CXJM.Response.CXJM_CHECK check in response.CXJM_CHECKS.CXJM_CHECK)
                            {
                                if (zsxmlist.Contains(check.ZSXM_DM))
                                {
                                    // Set when any message of this check carries a birth date. If
                                    // none does, a newborn item gets the note about the missing
                                    // birth date after the check.
                                    int csrq_count = 0;
                                    foreach (CHECK_MESS check_mess in check.CHECK_MESS)
                                    {
                                        // An M60BZ of Y adds a note whatever the category.
                                        if (!string.IsNullOrEmpty(check_mess.M60BZ))
                                        {
                                            if (check_mess.M60BZ.ToUpper() == "Y")
                                            {
                                                //缴费人本年度年满60周岁，如需缴费请至经办机构进行核定（提示校验）
                                                string mes = "缴费人本年年满60周岁，如需缴费请至经办机构进行核定（提示校验）。";
                                                if (!boxmsg.Contains(mes))
                                                {
                                                    boxmsg += index + "、" + mes + "\n";
                                                    index++;
                                                }
                                            }
                                        }
                                        if (XSE_DM)
                                        {

                                            if (!string.IsNullOrEmpty(check_mess.CSRQ))
                                            {
                                                csrq_count = 1;
                                                DateTime szrq = DateTime.ParseExact(check_mess.CSRQ, "yyyyMMdd", format);
                                                // A newborn whose cbryxz is outside 2, 3 and 4 gets
                                                // a blocking note, and no year is written.
                                                if (cbryxz != "2" && cbryxz != "3" && cbryxz != "4")
                                                {
                                                    string mes = "社区村组不是工作站，行政村，家庭户的新生儿限制自行缴费（拦截校验）。";
                                                    if (!boxmsg.Contains(mes))
                                                    {
                                                        boxmsg += index + "、" + mes + "\n";
                                                        index++;
                                                    }

                                                }
                                                else
                                                {
                                                    if (!string.IsNullOrEmpty(check_mess.XSRBZ))
                                                    {
                                                        // With XSRBZ of N, the year depends on the birth
                                                        // month and on FWQSJ not being later than the
                                                        // cut-off. A birth before September gives 本年. A
                                                        // birth from September on gives 次年 when born in
                                                        // FWQSJ's year, otherwise 本年. If FWQSJ is after the
                                                        // cut-off, a stop note is added instead. XSRBZ of Y
                                                        // adds its own blocking note; an empty XSRBZ does
                                                        // nothing.
                                                        if (check_mess.XSRBZ.ToUpper() == "N")
                                                        {
                                                            // Birth dates parse at midnight, so exactly one of
                                                            // this test and the 31 August test below holds.
                                                            if (szrq < new DateTime(szrq.Year, 9, 1))
                                                            {
                                                                // _ylxjrq here is the value ReadData computed,
                                                                // unless an earlier row's CNJM branch with value 5
                                                                // has already replaced it.
                                                                if (fwqsj <= _ylxjrq)
                                                                {
                                                                    sheet[_startAddRow + row, 7] = "本年";
                                                                }
                                                                else
                                                                {
                                                                    string mes = "根据人社部门核定信息，缴费人已终止缴费，如有疑问可咨询人社部门（拦截校验）。";
                                                                    if (!boxmsg.Contains(mes))
                                                                    {
                                                                        boxmsg += index + "、" + mes + "\n";
                                                                        index++;
                                                                    }
                                                                }

                                                            }
                                                            if (szrq > new DateTime(szrq.Year, 8, 31))
                                                            {
                                                                if (fwqsj <= _ylxjrq)
                                                                {
                                                                    if (szrq.Year == fwqsj.Year)
                                                                    {
                                                                        sheet[_startAddRow + row, 7] = "次年";
                                                                    }
                                                                    else
                                                                    {
                                                                        sheet[_startAddRow + row, 7] = "本年";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    string mes = "根据人社部门核定信息，缴费人已终止缴费，如有疑问可咨询人社部门（拦截校验）。";
                                                                    if (!boxmsg.Contains(mes))
                                                                    {
                                                                        boxmsg += index + "、" + mes + "\n";
                                                                        index++;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else if (check_mess.XSRBZ.ToUpper() == "Y")
                                                        {
                                                            string mes = "新生儿满一周岁后不允许缴费开单，请变更参保人员身份（拦截校验）。";
                                                            if (!boxmsg.Contains(mes))
                                                            {
                                                                boxmsg += index + "、" + mes + "\n";
                                                                index++;
                                                            }
                                                        }
                                                    }
                                                }



                                            }
                                        }
                                        // cbryxz 6 draws this note whatever the category, once per
                                        // row.
                                        if (cbryxz == "6")
                                        {
                                            string mes = "六大户人员限制自行缴费（拦截校验）。";
                                            if (!boxmsg.Contains(mes))
                                            {
                                                boxmsg += index + "、" + mes + "\n";
                                                index++;
                                            }
                                        }

                                        // The switch date is 1 September when FWQSJ falls in the
                                        // one year named in the code, and 1 July otherwise. That
                                        // same year test also picks the 31 August or 30 June
                                        // cut-off below.
                                        bool is_2020 = false;
                                        if (fwqsj.Year == new DateTime(2020, 1, 1).Year)
                                        {
                                            is_2020 = true;
                                        }
                                        else
                                        {
                                            is_2020 = false;
                                        }

                                        DateTime xjrq_drssj;//学校的缴费日期大于这个日期
                                        if (is_2020)
                                        {
                                            xjrq_drssj = new DateTime(fwqsj.Year, 9, 1);
                                        }
                                        else
                                        {
                                            xjrq_drssj = new DateTime(fwqsj.Year, 7, 1);
                                        }
                                        //判断缴费年度是本年还是次年
                                        if (CNJM)//成年居民（一般人员）
                                        {

                                            // Accepted values for this category are 2 to 6;
                                            // anything else gets a blocking note and no year.
                                            if (cbryxz != "2" && cbryxz != "3" && cbryxz != "4" && cbryxz != "5" && cbryxz != "6")
                                            {
                                                string mes = "社区村组不是工作站，行政村，家庭户，接续户的成年居民限制自行缴费（拦截校验）。";
                                                if (!boxmsg.Contains(mes))
                                                {
                                                    boxmsg += index + "、" + mes + "\n";
                                                    index++;
                                                }

                                            }
                                            else
                                            {
                                                // With value 5 the year is always 本年, and the
                                                // cut-off is the earlier of 31 December of FWQSJ's
                                                // year and the first day of the first item's TZJFYF
                                                // month. For example, TZJFYF Y-06 gives 1 June Y.
                                                // The field _ylxjrq is overwritten as well, so later
                                                // rows' newborn checks compare against this date.
                                                if (cbryxz == "5")//接续户
                                                {
                                                    sheet[_startAddRow + row, 7] = "本年";

                                                    DateTime tzjfsj = DateTime.ParseExact(response.CXJM_RDXX.CBXX[0].CBXZ[0].TZJFYF, "yyyy-MM", format);
                                                    DateTime zjfsj = new DateTime(fwqsj.Year, 12, 31);
                                                    if (zjfsj < tzjfsj)
                                                    {
                                                        _ylxjrq = zjfsj;
                                                    }
                                                    else
                                                    {
                                                        _ylxjrq = tzjfsj;
                                                    }
                                                    query.YLXJRQ = _ylxjrq;
                                                }
                                                else if (cbryxz == "6")
                                                {
                                                    
                                                }
                                                else
                                                {
                                                    // FWQSJ before the switch date gives 本年, with a
                                                    // cut-off of 31 August or 30 June of that year.
                                                    // After 31 August it gives 次年, with a cut-off of 31
                                                    // December of the next year. In between, the year is
                                                    // 本年 and the cut-off stays as it was. In a year with
                                                    // the 1 July switch, FWQSJ on 15 July falls in
                                                    // between and gives 本年; 10 September gives 次年 and a
                                                    // cut-off of 31 December Y+1.
                                                    if (fwqsj < xjrq_drssj)
                                                    {
                                                        sheet[_startAddRow + row, 7] = "本年";
                                                        if (is_2020)
                                                        {
                                                            query.YLXJRQ = new DateTime(fwqsj.Year, 8, 31);
                                                        }
                                                        else
                                                        {
                                                            query.YLXJRQ = new DateTime(fwqsj.Year, 6, 30);
                                                        }

                                                    }
                                                    else if (fwqsj > new DateTime(fwqsj.Year, 8, 31, 23, 59, 59))
                                                    {
                                                        sheet[_startAddRow + row, 7] = "次年";
                                                        query.YLXJRQ = new DateTime(fwqsj.Year + 1, 12, 31);
                                                    }
                                                    else
                                                    {
                                                        sheet[_startAddRow + row, 7] = "本年";
                                                    }
                                                }
                                            }
                                        }

                                        // Students need cbryxz 2, 3 or 4; the year then follows
                                        // the switch-date rule.
                                        if (YXXS)
                                        {
                                            if (cbryxz != "2" && cbryxz != "3" && cbryxz != "4")
                                            {
                                                string mes = "院校学生人员限制自行缴费（拦截校验）。";
                                                if (!boxmsg.Contains(mes))
                                                {
                                                    boxmsg += index + "、" + mes + "\n";
                                                    index++;
                                                }

                                            }
                                            else
                                            {
                                                if ((cbryxz == "7" || cbryxz == "8") && jfnd1 == fwqsj.Year.ToString() && fwqsj > new DateTime(fwqsj.Year, 8, 31, 23, 59, 59) && fwqsj < new DateTime(fwqsj.Year, 12, 31, 23, 59, 59))
                                                {
                                                    string mes = "村组性质为学校（包括中小学和院校），9至12月不允许补缴当年医疗保险费（拦截校验）。";
                                                    if (!boxmsg.Contains(mes))
                                                    {
                                                        boxmsg += index + "、" + mes + "\n";
                                                        index++;
                                                    }



                                                }
                                                else
                                                {
                                                    // The same three-way split as for CNJM: before the
                                                    // switch date, after 31 August, or in between.
                                                    if (fwqsj < xjrq_drssj)
                                                    {
                                                        sheet[_startAddRow + row, 7] = "本年";
                                                        if (is_2020)
                                                        {
                                                            query.YLXJRQ = new DateTime(fwqsj.Year, 8, 31);
                                                        }
                                                        else
                                                        {
                                                            query.YLXJRQ = new DateTime(fwqsj.Year, 6, 30);
                                                        }

                                                    }
                                                    else if (fwqsj > new DateTime(fwqsj.Year, 8, 31, 23, 59, 59))
                                                    {
                                                        sheet[_startAddRow + row, 7] = "次年";
                                                        query.YLXJRQ = new DateTime(fwqsj.Year + 1, 12, 31);
                                                    }
                                                    else
                                                    {
                                                        sheet[_startAddRow + row, 7] = "本年";
                                                    }
                                                }
                                            }
                                        }
                                        // A GZYXM18BZ of Y blocks the row with a note. Any other
                                        // non-empty value applies the 2, 3, 4 check and then the
                                        // switch-date rule. An empty value leaves the row
                                        // untouched.
                                        if (GZYXET)
                                        {
                                            if (!string.IsNullOrEmpty(check_mess.GZYXM18BZ))
                                            {
                                                if (check_mess.GZYXM18BZ == "Y")
                                                {
                                                    string mes = "在经办机构变更人员身份（拦截校验）。";
                                                    if (!boxmsg.Contains(mes))
                                                    {
                                                        boxmsg += index + "、" + mes + "\n";
                                                        index++;
                                                    }
                                                }
                                                else
                                                {
                                                    if (cbryxz != "2" && cbryxz != "3" && cbryxz != "4")
                                                    {
                                                        string mes = "高中以下学生儿童，未满18周岁，限制自行缴费（拦截校验）。";
                                                        if (!boxmsg.Contains(mes))
                                                        {
                                                            boxmsg += index + "、" + mes + "\n";
                                                            index++;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        if (fwqsj < xjrq_drssj)
                                                        {
                                                            sheet[_startAddRow + row, 7] = "本年";
                                                            if (is_2020)
                                                            {
                                                                query.YLXJRQ = new DateTime(fwqsj.Year, 8, 31);
                                                            }
                                                            else
                                                            {
                                                                query.YLXJRQ = new DateTime(fwqsj.Year, 6, 30);
                                                            }

                                                        }
                                                        else if (fwqsj > new DateTime(fwqsj.Year, 8, 31, 23, 59, 59))
                                                        {
                                                            sheet[_startAddRow + row, 7] = "次年";
                                                            query.YLXJRQ = new DateTime(fwqsj.Year + 1, 12, 31);
                                                        }
                                                        else
                                                        {
                                                            sheet[_startAddRow + row, 7] = "本年";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // csrq_count is reset for each check, so this note depends
                                    // only on the messages of the current check.
                                    if (csrq_count == 0 && XSE_DM)
                                    {
                                        string mes = "出生日期没有维护，请核实后申报。";
                                        if (!boxmsg.Contains(mes))
                                        {
                                            boxmsg += index + "、" + mes + "\n";
                                            index++;
                                        }
                                    }



                                }
                            }
                            #endregion

                            #region 档次
                            // With several details, only the detail this row belongs to is used.
                            if (response.CXJM_RDXX.CBXX.Length > 1)
                            {
                                //  多参保险种
                                for (int k = 0; k < response.CXJM_RDXX.CBXX.Length; k++)
                                {
                                    //  每一个缴费险种
                                    if (k == i)
                                    {
                                        // 缴费年度
                                        if (sheet[_startAddRow + row, 7] != null)
                                        {
                                            // Tiers are fetched for this row's own CBXX only, and
                                            // only when column 7 holds a value, so a blocked row
                                            // without a year fetches nothing. Both FWQSJ's year
                                            // and the next are requested, matching the 本年 and 次年
                                            // lookups in the click handler. query ends up holding
                                            // the last agency codes used.
                                            query.SBJBJG_DM = response.CXJM_RDXX.CBXX[k].SBJBJG_DM;
                                            query.ZGSWJG_DM = response.CXJM_RDXX.CBXX[k].ZGSWJG_DM;
                                            GetDCXX(query.SBJBJG_DM, query.ZGSWJG_DM, fwqsj.Year.ToString());
                                            GetDCXX(query.SBJBJG_DM, query.ZGSWJG_DM, (fwqsj.Year + 1).ToString());
                                        }

                                    }
                                }
                            }
                            else
                            {
                                // With one CBXX, the loop covers just that entry, which is also
                                // this row's.
                                for (int k = 0; k < response.CXJM_RDXX.CBXX.Length; k++)
                                {
                                    //  每一个缴费险种
                                    {
                                        // 缴费年度
                                        if (sheet[_startAddRow + row, 7] != null)
                                        {
                                            query.SBJBJG_DM = response.CXJM_RDXX.CBXX[k].SBJBJG_DM;
                                            query.ZGSWJG_DM = response.CXJM_RDXX.CBXX[k].ZGSWJG_DM;
                                            GetDCXX(query.SBJBJG_DM, query.ZGSWJG_DM, fwqsj.Year.ToString());
                                            GetDCXX(query.SBJBJG_DM, query.ZGSWJG_DM, (fwqsj.Year + 1).ToString());
                                        }

                                    }
                                }
                            }
                            #endregion
                            // Column 1 shows the 1-based row number.
                            Cell row1 = sheet.GetCell(new CellPosition(_startAddRow + row, 1));

                            if (row1 != null) row1.Data = row + 1;
                            row++;

                            // Flags are cleared after the row so the next item starts with none
                            // set.
                            XSE_DM = false;
                            GZYXET = false;
                            YXXS = false;
                            CNJM = false;//仅用作区分成年居民
                            // Moves this row's notes into the running total and empties boxmsg.
                            // The Contains check therefore removes duplicates only within a row,
                            // and a shared note appears once per row.
                            boxmsg2 += boxmsg;
                            boxmsg = "";
                        }
                    }
                }

                // All notes from all rows are shown together after the rows are written.
                if (!string.IsNullOrEmpty(boxmsg2))
                {
                    MessageBox.Show(boxmsg2, MessageBoxStyle.HTOrange);
                }
                foreach (string key in _dicJDMCMove.Keys)
                {
                    string cell_address = key;
                    string value = _dicJDMCMove[cell_address].ToUpper();

                    Cell cell = sheet.GetCell(cell_address);
                    // Footer cells sit below the template row and move down with each added row.
                    // With three items, row is 3 and the cells are read 2 rows lower.
                    if (row - 1 != 0)
                    {
                        cell = sheet.GetCell(new CellPosition(cell.Row + row - 1, cell.Column));
                    }
                    if (cell != null)
                    {
                        switch (value.ToUpper())
                        {
                            case "SLSWJG":
                                cell.Data = CommonParam.UserInfo.ZGSWJG_MC;
                                break;
                            case "SLR":
                                cell.Data = CommonParam.UserInfo.XM;
                                break;
                            case "SLRQ":
                                // The footer date is the last row's FWQSJ in 年月日 form, or today's
                                // date when no row set nd.
                                cell.Data = nd != null ? nd.Value.ToString("yyyy年MM月dd日") : DateTime.Now.ToString("yyyy年MM月dd日");
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// 从人员档案里获取数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public override object GetDataFromDB(QueryModel query)
        {
            // Deletes every stored record for this taxpayer ID, or for the ID number when the
            // taxpayer ID is empty. It also clears the agency codes and empties the tier cache. It
            // always returns null.
            QUERY_CXJM_Response_V1_0 rsp = null;
            _sbjbjgdm = "";
            _zgswjgdm = "";
            IObjectContainer dbm = DBHelper.GetDBM();
            //删除以前的同一个纳税人的信息
            if (!string.IsNullOrEmpty(query.Nsrsbh))
            {
                IList<QueryModel> list = dbm.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList<QueryModel>();
                if (list.Count > 0)
                {
                    foreach (QueryModel temp in list)
                    {
                        dbm.Delete(temp);
                    }
                    // Commit makes the deletions permanent before the container is closed.
                    dbm.Commit();
                }
            }
            else
            {
                IList<QueryModel> list = dbm.Query<QueryModel>(s => s.Sfzjhm == query.Sfzjhm && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList<QueryModel>();
                if (list.Count > 0)
                {
                    foreach (QueryModel temp in list)
                    {
                        dbm.Delete(temp);
                    }
                    dbm.Commit();
                }
            }
            dbm.Close();
            // Emptying the cache means tiers are fetched again by the next SetDataToSheet.
            xtcsList.Clear();
            return rsp;
        }

        /// <summary>
        /// 查询社保费登记及认定信息
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public override UpLoadFiles GetDataFromWeb(QueryModel query)
        {
            // Builds the registration query from the taxpayer ID, ID type and ID number in the
            // query, with a fixed CBRLX of "1" and ZSXMDM of "10212". The request is sent only
            // when SetReport left Result true. No reply handler is attached, so the upload is
            // returned in whatever state GetFromServer left it.
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_DJXXModel();
            XmlTreeNode node = new XmlTreeNode("ROOT");
            node.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            node.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1"));
            node.ChildrenNode.Add(new XmlTreeNode("SFZJLX_DM", query.Sfzjlx_dm));
            node.ChildrenNode.Add(new XmlTreeNode("SFZJHM", query.Sfzjhm));
            node.ChildrenNode.Add(new XmlTreeNode("ZSXMDM", "10212"));
            HttpCommon.SetReport(upload, node);
            if (upload.Result)
            {
                using (HttpHelper help = new HttpHelper("查询社保费登记及认定接口", upload))
                {
                    help.GetFromServer();
                }
            }
            return upload;
        }

        /// <summary>
        /// This restores header cells from the newest cached record for the taxpayer ID (for the
        /// ID number when the taxpayer ID is empty) and returns that record in place of the
        /// caller's query. If none is found, the caller's query comes back unchanged and only the
        /// footer is filled.
        /// </summary>
        public override QueryModel SetRDXXZRRFromDB(Worksheet sheet, QueryModel query)
        {
            QUERY_CXJM_Response_V1_0 rsp = null;
            IObjectContainer dbm = DBHelper.GetDBM();
            // The taxpayer ID must match. When the query's ID is empty, records with an empty ID
            // must also match on ID number; ReadData's blanking of a literal "null" lets such
            // records match. The newest SaveTime comes first.
            IList<QueryModel> list = dbm.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && (!string.IsNullOrEmpty(query.Nsrsbh) || s.Sfzjhm == query.Sfzjhm) && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").OrderByDescending(s => s.SaveTime).ToList<QueryModel>();
            if (list.Count > 0)
            {
                rsp = list[0].Data as QUERY_CXJM_Response_V1_0;
                // The stored query replaces the caller's, so its Djxh and other saved fields are
                // carried forward.
                query = list[0];
            }
            dbm.Close();
            if (rsp != null)
            {
                // Here header cells are filled from DJ_ZRR only and are not made read-only, unlike
                // in SetDataToSheet.
                foreach (string key in _dicJDMCFixed.Keys)
                {
                    string cell_address = key;
                    string value = _dicJDMCFixed[cell_address];
                    Cell cell = sheet.GetCell(cell_address);
                    if (cell != null)
                    {
                        //处理数据类型
                        cell.Data = Model.SaveModelUtil.GetObjectValue(rsp.DJ_ZRR, value);
                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(value, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(value, cell.Data.ToString());
                        }
                    }
                }
            }

            // Footer cells are written at their template positions with today's date, since no
            // rows have been added yet.
            foreach (string key in _dicJDMCMove.Keys)
            {
                string cell_address = key;
                string value = _dicJDMCMove[cell_address].ToUpper();
                Cell cell = sheet.GetCell(cell_address);

                if (cell != null)
                {
                    switch (value.ToUpper())
                    {
                        case "SLSWJG":
                            cell.Data = CommonParam.UserInfo.ZGSWJG_MC;
                            break;
                        case "SLR":
                            cell.Data = CommonParam.UserInfo.XM;
                            break;
                        case "SLRQ":
                            cell.Data = DateTime.Now.ToString("yyyy年MM月dd日");
                            break;
                    }
                }
            }
            return query;
        }

        /// <summary>
        ///  获取非固定字段数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public List<Dictionary<string, object>> GetDynamicValuesByIndex(Worksheet sheet, int index)
        {
            // Collects one added row, at offset index from _startAddRow, into a dictionary keyed
            // by dynamic field name. The template row decides which columns are dynamic. A cell
            // with a Tag gives "Tag|Data", so Tag Y and Data 本年 give "Y|本年"; otherwise Data alone
            // is used. The result holds one dictionary, or none when no value was found.
            List<Dictionary<string, object>> result = new List<Dictionary<string, object>>();
            //一行一条数据
            Dictionary<string, object> values = new Dictionary<string, object>();
            for (int column = 0; column < sheet.Columns; column++)
            {
                Cell cell = null;
                cell = sheet.GetCell(_startAddRow, column);
                //设置动态列
                if (cell != null && _dicJDMCDynamic.ContainsKey(cell.Address))
                {
                    string value = _dicJDMCDynamic[cell.Address];
                    Cell sCell = sheet.GetCell(_startAddRow + index, column);
                    if (sCell != null)
                    {
                        // If two columns map to the same field, the leftmost one wins.
                        if (!values.ContainsKey(value))
                        {
                            if (sCell.Tag != null)
                            {
                                values.Add(value, sCell.Tag + "|" + sCell.Data);
                            }
                            else
                            {
                                values.Add(value, sCell.Data);
                            }
                        }
                    }
                }

                if (cell != null)
                {
                    Cell cell1 = sheet.GetCell(_startAddRow + index, column);
                    // Column 0's Tag, when present, is added under the key "hdxx".
                    if (column == 0)
                    {
                        if (cell1 != null && cell1.Tag != null)
                        {
                            if (!values.ContainsKey("hdxx")) values.Add("hdxx", cell1.Tag);
                        }
                    }
                }
            }
            if (values.Count > 0)
            {
                result.Add(values);
            }

            return result;
        }

        /// <summary>
        /// 获取上报数据
        /// </summary>
        /// <returns></returns>
        public override UpLoadFiles GetReportData(Worksheet sheet, UpLoadFiles upload, int index, DateTime dt)
        {
            // Builds the save request for one row and writes it as an XML file in the upload's
            // folder. The reply comes from the cached record with the upload's Djxh (first match),
            // and the row's values from GetDynamicValuesByIndex. XJRQ is taken from dt in yyyyMMdd
            // form. jfnd1 is cleared on entry and ends as 本年 or 次年 when the year check passes.
            jfnd1 = "";
            //统计行，随着上下移动而改变，处理完数据之后必须将该行改为合计行的Address
            SetEndAddRow(sheet);
            QUERY_CXJM_Response_V1_0 rsp = null;
            IObjectContainer dbm = DBHelper.GetDBM();
            // Records are matched on Djxh and interface name only; when several match, the first
            // returned is used.
            IList<QueryModel> list = dbm.Query<QueryModel>(s => s.Djxh == upload.Djxh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList<QueryModel>();
            if (list.Count > 0)
            {
                rsp = list[0].Data as QUERY_CXJM_Response_V1_0;
            }
            dbm.Close();

            //设置纳税人信息
            List<Dictionary<string, object>> values = GetDynamicValuesByIndex(sheet, index);
            // SaveModel maps the row dictionary into the request model's PZXXLIST, which FEHJ sums
            // below.
            SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST> save = new SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST>();
            save.SetList(values, "PZXXLIST", false);
            SBF_CXJM_YJFKPZBC_Request model = save.GetModel();





            // The row index is mapped to the detail whose items hold that row, in sheet order, so
            // with a single detail every row submits CBXX[0]'s agency fields.
            index = RecordOfRow(rsp.CXJM_RDXX.CBXX, index);

            // Agency, tax-office and area fields come from the CBXX chosen for this row, and item
            // fields from its first CBXZ. The person's name and ID come from DJ_ZRR.
            model.CBRLX = "1";
            model.DJXH = upload.Djxh;
            model.JBR = CommonParam.UserInfo.XM;
            model.NSRMC = rsp.DJ_ZRR.XM;
            model.NSRSBH = upload.Nsrsbh;
            model.SBJBJG_DM = rsp.CXJM_RDXX.CBXX[index].SBJBJG_DM;
            model.SBJBJG_MC = rsp.CXJM_RDXX.CBXX[index].SBJBJG_MC;
            model.SFZJHM = rsp.DJ_ZRR.SFZJHM;
            model.SFZJLX_DM = rsp.DJ_ZRR.SFZJLX_DM;
            model.ZGSWJG_DM = rsp.CXJM_RDXX.CBXX[index].ZGSWJG_DM;
            model.ZGSWJG_MC = rsp.CXJM_RDXX.CBXX[index].ZGSWJG_MC;
            model.SBBH = rsp.CXJM_RDXX.CBXX[index].RYBH;
            model.XJRQ = dt.ToString("yyyyMMdd");
            // SBJKYH is set on the upload, not on the model.
            upload.SBJKYH = rsp.DJ_SBF.SBJKYH;

            model.CBRYTSLB_DM = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].CBRYTSLB_DM;
            model.SSXZQH_DM = rsp.CXJM_RDXX.CBXX[index].SSXZQH_DM;//缴费单位所属行政区划
            model.JDXZ_DM = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].JDXZ_DM;
            model.SQCZ_DM = rsp.CXJM_RDXX.CBXX[index].SQCZ_DM;
            model.JFRLX_DM = "0";//默认发送0代表城乡居民
            model.ZGSWKS_DM = rsp.CXJM_RDXX.CBXX[index].ZGSWKS_DM;
            model.SBYWXTBM = "1200000101";
            model.XZLX_DM = "390";//区分业务
            model.TCQ_BM = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].TCQ_BM;
            model.SBHM = rsp.CXJM_RDXX.CBXX[index].SBHM;
            model.SSXZQH_DM = rsp.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            List<string> zsxmlist = new List<string>();
            foreach (Model.PeopleModel.CXJM.Response.CBXX cbxx in rsp.CXJM_RDXX.CBXX)
            {
                foreach (Model.PeopleModel.CXJM.Response.CBXZ zs in cbxx.CBXZ)
                {
                    if (!zsxmlist.Contains(zs.ZSXM_DM))
                    {
                        zsxmlist.Add(zs.ZSXM_DM);
                    }
                }
            }
            // M60BZ takes the last non-empty value found across all matching checks.
            foreach (Model.PeopleModel.CXJM.Response.CXJM_CHECK check in rsp.CXJM_CHECKS.CXJM_CHECK)
            {
                if (zsxmlist.Contains(check.ZSXM_DM))
                {
                    foreach (CHECK_MESS check_mess in check.CHECK_MESS)
                    {
                        if (!string.IsNullOrEmpty(check_mess.M60BZ))
                        {
                            model.M60BZ = check_mess.M60BZ;
                        }
                    }
                }
            }

            string cell_nd = string.Empty;
            // The period is based on the FWQSJ of the chosen CBXX's first item.
            string jfnj = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].FWQSJ;

            upload.SbbdmList.Add("CXJMDY");
            // CheckDataCommon checks each row's values for blanks, and all rows must carry the
            // same JFND, otherwise the upload fails with an error. values holds at most one row.
            // Its "Tag|Data" year, such as "Y|本年", is cut to the part after '|', here 本年.
            for (int i = 0; i < values.Count; i++)
            {
                Dictionary<string, object> c = values[i];
                CommonFun.CheckDataCommon(upload, c, i + 1);//检查公共是否有空值
                if (string.IsNullOrEmpty(cell_nd))
                {
                    cell_nd = values[i]["JFND"].ToString();
                }
                else
                {
                    if (cell_nd != values[i]["JFND"].ToString())
                    {
                        upload.Result = false;
                        upload.Error = "请选择同一年度缴费";
                    }
                }
                if (!string.IsNullOrEmpty(cell_nd))
                {
                    if (cell_nd.Contains("|"))
                    {
                        cell_nd = cell_nd.Split('|')[1];
                    }
                }
            }
            if (upload.Result)
            {
                IFormatProvider format = new CultureInfo("zh-CN", true);
                DateTime fwqsj = DateTime.ParseExact(jfnj, "yyyyMMdd", format);
                // 本年 covers January to December of FWQSJ's year, and 次年 covers the following year.
                // With FWQSJ in year Y and 次年, SSSQ_Q is (Y+1)0101, SSSQ_Z is (Y+1)1231 and JFND
                // is Y+1. Any other text leaves the period unset.
                if (cell_nd == "本年")
                {
                    jfnd1 = "本年";
                    model.SSSQ_Q = fwqsj.Year.ToString() + "0101";
                    model.SSSQ_Z = fwqsj.Year.ToString() + "1231";
                    model.JFND = fwqsj.Year.ToString();
                }
                else if (cell_nd == "次年")
                {
                    jfnd1 = "次年";
                    model.SSSQ_Q = fwqsj.AddYears(1).Year.ToString() + "0101";
                    model.SSSQ_Z = fwqsj.AddYears(1).Year.ToString() + "1231";
                    model.JFND = fwqsj.AddYears(1).Year.ToString();
                }
                // FEHJ adds up every YJFE that parses as a number and skips the rest, so "100",
                // "50.5" and "x" give 150.5.
                double FEHJ = 0;
                foreach (PZXXLIST pz in model.PZXXLIST)
                {
                    double dc_YJFE = 0;
                    if (double.TryParse(pz.YJFE, out dc_YJFE))
                    {
                        FEHJ += dc_YJFE;
                    }
                }
                model.FEHJ = FEHJ.ToString();

            }

            //几种通用参数直接写

            if (upload.Result)
            {
                // The folder is created if missing and the model is written. The file is then
                // reloaded so the attributes of a second top-level ROOT node can be stripped
                // before it is saved again.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }
                CommonFun.CreateXMLFile(model, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                XmlDocument doc = new XmlDocument();
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                if (doc.ChildNodes.Count >= 2 && doc.ChildNodes[1].Name.ToUpper() == "ROOT")
                {
                    doc.ChildNodes[1].Attributes.RemoveAll();
                }
                doc.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                // SetReport then runs on the finished file. A failed check skips the file, but the
                // model is still attached as Tag.
                HttpCommon.SetReport(upload);
            }
            upload.Tag = model;
            return upload;
        }

        /// <summary>
        /// 获取上报数据
        /// </summary>
        /// <returns></returns>
        public override UpLoadFiles GetReportData(Worksheet sheet, UpLoadFiles upload, int index)
        {
            // Works like the overload above, except that XJRQ is the first item's stored XJRQ
            // instead of a supplied date.
            jfnd1 = "";
            //统计行，随着上下移动而改变，处理完数据之后必须将该行改为合计行的Address
            SetEndAddRow(sheet);
            QUERY_CXJM_Response_V1_0 rsp = null;
            IObjectContainer dbm = DBHelper.GetDBM();
            IList<QueryModel> list = dbm.Query<QueryModel>(s => s.Djxh == upload.Djxh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList<QueryModel>();
            if (list.Count > 0)
            {
                rsp = list[0].Data as QUERY_CXJM_Response_V1_0;
            }
            dbm.Close();

            //设置纳税人信息
            List<Dictionary<string, object>> values = GetDynamicValuesByIndex(sheet, index);
            SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST> save = new SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST>();
            save.SetList(values, "PZXXLIST", false);

            SBF_CXJM_YJFKPZBC_Request model = save.GetModel();





            // The row index becomes the CBXX index, as in the other overload.
            index = RecordOfRow(rsp.CXJM_RDXX.CBXX, index);

            model.CBRLX = "1";
            model.DJXH = upload.Djxh;
            model.JBR = CommonParam.UserInfo.XM;//一般是办税员
            model.NSRMC = rsp.DJ_ZRR.XM;
            model.NSRSBH = upload.Nsrsbh;
            model.SBJBJG_DM = rsp.CXJM_RDXX.CBXX[index].SBJBJG_DM;
            model.SBJBJG_MC = rsp.CXJM_RDXX.CBXX[index].SBJBJG_MC;
            model.SFZJHM = rsp.DJ_ZRR.SFZJHM;
            model.SFZJLX_DM = rsp.DJ_ZRR.SFZJLX_DM;
            model.ZGSWJG_DM = rsp.CXJM_RDXX.CBXX[index].ZGSWJG_DM;
            model.ZGSWJG_MC = rsp.CXJM_RDXX.CBXX[index].ZGSWJG_MC;
            model.SBBH = rsp.CXJM_RDXX.CBXX[index].RYBH;
            model.XJRQ = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].XJRQ;
            upload.SBJKYH = rsp.DJ_SBF.SBJKYH;

            model.CBRYTSLB_DM = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].CBRYTSLB_DM;
            model.SSXZQH_DM = rsp.CXJM_RDXX.CBXX[index].SSXZQH_DM;//缴费单位所属行政区划
            model.JDXZ_DM = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].JDXZ_DM;
            model.SQCZ_DM = rsp.CXJM_RDXX.CBXX[index].SQCZ_DM;
            model.JFRLX_DM = "0";//默认发送0代表城乡居民
            model.ZGSWKS_DM = rsp.CXJM_RDXX.CBXX[index].ZGSWKS_DM;
            model.SBYWXTBM = "1200000101";
            model.XZLX_DM = "390";//区分业务
            model.TCQ_BM = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].TCQ_BM;
            model.SBHM = rsp.CXJM_RDXX.CBXX[index].SBHM;
            model.SSXZQH_DM = rsp.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            List<string> zsxmlist = new List<string>();
            foreach (Model.PeopleModel.CXJM.Response.CBXX cbxx in rsp.CXJM_RDXX.CBXX)
            {
                foreach (Model.PeopleModel.CXJM.Response.CBXZ zs in cbxx.CBXZ)
                {
                    if (!zsxmlist.Contains(zs.ZSXM_DM))
                    {
                        zsxmlist.Add(zs.ZSXM_DM);
                    }
                }
            }
            foreach (Model.PeopleModel.CXJM.Response.CXJM_CHECK check in rsp.CXJM_CHECKS.CXJM_CHECK)
            {
                if (zsxmlist.Contains(check.ZSXM_DM))
                {
                    foreach (CHECK_MESS check_mess in check.CHECK_MESS)
                    {
                        if (!string.IsNullOrEmpty(check_mess.M60BZ))
                        {
                            model.M60BZ = check_mess.M60BZ;
                        }
                    }
                }
            }

            string cell_nd = string.Empty;
            string jfnj = rsp.CXJM_RDXX.CBXX[index].CBXZ[0].FWQSJ;

            upload.SbbdmList.Add("CXJMDY");
            // The same single-year rule applies: the row's year value is checked for blanks and
            // cut to the text after '|'.
            for (int i = 0; i < values.Count; i++)
            {
                Dictionary<string, object> c = values[i];
                CommonFun.CheckDataCommon(upload, c, i + 1);//检查公共是否有空值
                if (string.IsNullOrEmpty(cell_nd))
                {
                    cell_nd = values[i]["JFND"].ToString();
                }
                else
                {
                    if (cell_nd != values[i]["JFND"].ToString())
                    {
                        upload.Result = false;
                        upload.Error = "请选择同一年度缴费";
                    }
                }
                if (!string.IsNullOrEmpty(cell_nd))
                {
                    if (cell_nd.Contains("|"))
                    {
                        cell_nd = cell_nd.Split('|')[1];
                    }
                }
            }
            if (upload.Result)
            {
                IFormatProvider format = new CultureInfo("zh-CN", true);
                DateTime fwqsj = DateTime.ParseExact(jfnj, "yyyyMMdd", format);
                // The year text sets the period and jfnd1 exactly as in the other overload.
                if (cell_nd == "本年")
                {
                    jfnd1 = "本年";
                    model.SSSQ_Q = fwqsj.Year.ToString() + "0101";
                    model.SSSQ_Z = fwqsj.Year.ToString() + "1231";
                    model.JFND = fwqsj.Year.ToString();
                }
                else if (cell_nd == "次年")
                {
                    jfnd1 = "次年";
                    model.SSSQ_Q = fwqsj.AddYears(1).Year.ToString() + "0101";
                    model.SSSQ_Z = fwqsj.AddYears(1).Year.ToString() + "1231";
                    model.JFND = fwqsj.AddYears(1).Year.ToString();
                }
                // Amounts that do not parse add nothing to FEHJ.
                double FEHJ = 0;
                foreach (PZXXLIST pz in model.PZXXLIST)
                {
                    double dc_YJFE = 0;
                    if (double.TryParse(pz.YJFE, out dc_YJFE))
                    {
                        FEHJ += dc_YJFE;
                    }
                }
                model.FEHJ = FEHJ.ToString();

            }

            //几种通用参数直接写

            if (upload.Result)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }
                CommonFun.CreateXMLFile(model, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                XmlDocument doc = new XmlDocument();
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                // Attributes of a second top-level ROOT node are removed before the file is saved
                // and reported.
                if (doc.ChildNodes.Count >= 2 && doc.ChildNodes[1].Name.ToUpper() == "ROOT")
                {
                    doc.ChildNodes[1].Attributes.RemoveAll();
                }
                doc.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                HttpCommon.SetReport(upload);
            }
            upload.Tag = model;
            return upload;
        }

        /// <summary>
        /// Blanks columns 0 to 8 of one row; column 9, the amount, is not touched.
        /// </summary>
        public override void InitRow(Worksheet sheet, int index)
        {
            for (int i = 0; i <= 8; i++)
            {
                sheet[index, i] = "";
            }
        }

        public override void CopyFormal(Worksheet sheet)
        {
        }

        /// <summary>
        /// Writes the sum of column 9 over the added rows, as read by ChangeNumber, into the same
        /// column of the total row at EndAddRow. With amounts 100 and 50, the total shows 150.
        /// </summary>
        public override void Calc(Worksheet sheet)
        {
            double value = 0;
            for (int i = this.StartAddRow; i < this.EndAddRow; i++)
            {
                value += ChangeNumber(sheet, i, 9);
            }
            sheet[this.EndAddRow, 9] = value;
        }
        /// <summary>
        /// Checking a box in column 9 unchecks the box in column 10 of the row below the total, and
        /// checking one in column 10 unchecks the box in column 9 of that row. Unchecking does
        /// nothing, so both can end up unchecked.
        /// </summary>
        public override void CheckBox(Worksheet sheet, CheckBoxCell checkbox)
        {
            if (checkbox.IsChecked)
            {
                SetEndAddRow(sheet);
                if (checkbox.Cell.Column == 9)
                {
                    var cell = sheet.GetCell(EndAddRow + 1, 10);
                    var box = cell.Body as CheckBoxCell;
                    box.IsChecked = !checkbox.IsChecked;
                }
                else if (checkbox.Cell.Column == 10)
                {
                    var cell = sheet.GetCell(EndAddRow + 1, 9);
                    var box = cell.Body as CheckBoxCell;
                    box.IsChecked = !checkbox.IsChecked;
                }
            }
        }

        /// <summary>
        /// Builds a different request from all added rows, using GetDynamicValues, with the rows
        /// mapped as sbfJfsbbmxDTO entries into sbfJfsbbmxList.
        /// </summary>
        public override object GetSBDataFromSheet(Worksheet sheet)
        {
            SbfCxjmRcSbYzxxBcRequest model = new SbfCxjmRcSbYzxxBcRequest();
            List<Dictionary<string, object>> values = GetDynamicValues(sheet);
            SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO> save = new SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO>();
            save.SetList(values, "sbfJfsbbmxDTO", false);
            model.sbfJfsbbmxList = save.GetModel();
            return model;
        }
    }
}
