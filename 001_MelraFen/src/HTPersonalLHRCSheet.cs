/*
 * Fills a ReoGrid worksheet from a cached or downloaded registration reply, lets the user pick a
 * contribution tier for each row, totals the amounts and builds the upload request. SetCXJMToSheet
 * writes one row per enrolment item and runs eligibility checks that decide column 7 ("本年" or
 * "次年"). When a row raises no message it calls GetDCXX, whose reply handler caches tier parameters
 * in xtcsList. A click on column 8 reads that cache in sheet_CellMouseUp and writes the chosen
 * tier into columns 8 and 9, which Calc sums. GetReportData reads one row back, joins it with the
 * registration stored in the db4o container and writes an XML request; UpLoad sends it and
 * UploadResponse reads the reply. ReadData must run before SetCXJMToSheet, because that method
 * writes payment deadlines into the QueryModel that ReadData stores.
 */
using System.Windows;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel;
using Db4objects.Db4o;
using Microsoft.CSharp.RuntimeBinder;
using System.Collections.Generic;
using MelraFen.Model.PeopleModel.CXJM.Response;
using MelraFen.Model.PersonalModel;
using System.IO;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Data;
using System;

namespace MelraFen
{
    public partial class HTPersonalLHRCSheet : HTMultSheet
	{
        /// <summary>
        /// Owner window for the tier dialog opened by sheet_CellMouseUp; set through MainWindow.
        /// </summary>
        Window _mainWindow;
        private string _sqcz_dm;                //社区村组
        /// <summary>
        /// Person category code of the item being written; SetCXJMToSheet matches it against fixed
        /// code lists to set the four flags below.
        /// </summary>
        private string _cbrytslb_dm;            //人员类型
        /// <summary>
        /// Enrolment-type code (CBRYXZ) of the item being written; the eligibility checks compare
        /// it with the values "2" to "6".
        /// </summary>
        private string _cbryxz;                 //户主还是成员
        /// <summary>
        /// GetReportData sets this to "本年" or "次年" and resets it to empty at the start of every
        /// call, so it stays empty when the year check fails.
        /// </summary>
        public String jfnd1 = "";
        /// <summary>
        /// Codes and year of the latest GetDCXX request. AnalysisParamMessage reads them to label
        /// the reply it stores, so they must be written before the request is sent; GetDataFromDB
        /// resets the two codes.
        /// </summary>
        private string _sbjbjgdm = string.Empty;
        private string _zgswjgdm = string.Empty;
        private string _nd = string.Empty;
        /// <summary>
        /// Cache of tier-parameter replies, one entry per office pair and year.
        /// AnalysisParamMessage fills it, sheet_CellMouseUp reads it by year alone, and
        /// GetDataFromDB clears it.
        /// </summary>
        private List<QUERY_SBF_XTCS_Request> xtcsList = new List<QUERY_SBF_XTCS_Request>();
        /// <summary>
        /// Date limit for the newborn checks; it starts as the construction time. The type "5"
        /// branch of the adult-resident check replaces it with the earlier of the stop month and
        /// December 31 of the service year, and that value then applies to later rows of the same
        /// fill.
        /// </summary>
        private DateTime _ylxjrq = DateTime.Now;
        /// <summary>
        /// Category flags for the row being written. They are set from the code lists, read by the
        /// checks, and cleared both before the rows and after each row, so one item's category
        /// never carries into the next.
        /// </summary>
        private bool XSE_DM = false;
        private bool GZYXET = false;
        private bool YXXS = false;
        private bool CNJM = false;
        /// <summary>
        /// Running number put before each message. SetCXJMToSheet never resets it, so numbering
        /// continues across rows: two messages on the first row get 1 and 2, and one on the second
        /// row gets 3.
        /// </summary>
        private int index = 1;
        /// <summary>
        /// Messages for the current row, used both for de-duplication and to decide whether tiers
        /// are fetched; boxmsg2 gathers the messages of every row for the single box shown at the
        /// end.
        /// </summary>
        private string boxmsg = "";
        private string boxmsg2 = "";

		public override string GetFileName()
		{
            // Path of the sheet template, in the cellfiles folder under the application base
            // directory.
            return AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\社会保险费缴费申报表（适用灵活就业人员）.rgf";
        }

		public override void Load(unvell.ReoGrid.Worksheet sheet)
		{
			// Order matters: controls and start row 5 are set before the mouse handler is attached
			// and before the base load runs.
			SetControl(sheet);

            SetStartAddRow(5);

            sheet.CellMouseUp += new EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(sheet_CellMouseUp);

            base.Load(sheet);
		}

        public Window MainWindow
        {
            get
            {
                return _mainWindow;
            }

            set
            {
                _mainWindow = value;
            }
        }
        
        /// <summary>
        /// Handles clicks on column 8 (the tier) of an added row. It works out the year from column
        /// 7, takes the cached tier parameters for that year, keeps those matching the row's codes
        /// in columns 2, 4, 5 and 6, and shows them in CXJMJFDCWindow. A confirmed choice puts the
        /// tier label in the clicked cell, the tier row in its Tag and the amount in column 9. Any
        /// exception, including a DCJE that double.Parse rejects, ends in a message box and a log
        /// entry.
        /// </summary>
        void sheet_CellMouseUp(object sender, unvell.ReoGrid.Events.CellMouseEventArgs e)
        {
            try
            {
                unvell.ReoGrid.Worksheet sheet = sender as unvell.ReoGrid.Worksheet;

                // Refreshes the end row so the range test below sees rows added since the last
                // call.
                SetEndAddRow(sheet);

                // 灵活就业明细没有档次
                if (_lhjy != null)
                    return;

                // Only column 8 of rows from _startAddRow up to, but not including, _endAddRow
                // opens the dialog; clicks elsewhere only refresh the end row.
                if (e.Cell != null && e.Cell.Row >= _startAddRow && e.Cell.Row < _endAddRow && e.Cell.Column == 8)
                {
                    unvell.ReoGrid.Cell cell = sheet.GetCell(new unvell.ReoGrid.CellPosition(e.Cell.Row, 7));
                    string nd = string.Empty;

                    // Column 7 holds the year in its Tag and "本年" or "次年" in its Data; "次年" adds
                    // one, so a Tag of Y with "次年" looks up year Y+1. An untagged cell leaves nd
                    // empty, a year that no entry cached by GetDCXX carries.
                    if (cell != null && cell.Tag != null)
                    {
                        if (cell.Data != null && cell.Data.ToString() == "次年")
                        {
                            nd = (int.Parse(cell.Tag.ToString()) + 1).ToString();
                        }
                        else
                        {
                            nd = cell.Tag.ToString();
                        }
                    }

                    unvell.ReoGrid.Cell cellzs = sheet.GetCell(new unvell.ReoGrid.CellPosition(e.Cell.Row, 2));
                    int count = _startAddRow;

                    // Clears columns 8 and 9 in every added row from row 5 down, the clicked cell
                    // included, so only one tier stays chosen on the sheet. If the dialog is
                    // cancelled, the clicked row is left empty too.
                    for (; count < _endAddRow; count++)
                    {
                        unvell.ReoGrid.Cell cell1 = sheet.GetCell(new unvell.ReoGrid.CellPosition(count, 8));
                        unvell.ReoGrid.Cell cell2 = sheet.GetCell(new unvell.ReoGrid.CellPosition(count, 9));

                        if (cell1 != null && cell1 != cellzs)
                        {
                            cell1.Data = null;
                        }

                        if (cell2 != null && cell2 != cellzs)
                        {
                            cell2.Data = null;
                        }
                    }

                    // Entries are matched on year only; the office and item codes are checked
                    // later, on each tier row.
                    List<QUERY_SBF_XTCS_Request> queryList = xtcsList.Where(r => r.ND == nd).ToList();

                    List<CXJM_DCXX_Row> cxxList = new List<CXJM_DCXX_Row>();

                    // Flattens the DCXX rows of every matching cached reply into one list.
                    foreach (QUERY_SBF_XTCS_Request model in queryList)
                    {
                        cxxList.AddRange(model.Response.CXJM_DCXX.DCXX.ToList());
                    }

                    string sbjbjmdg = string.Empty;
                    string zsxm = string.Empty;
                    string zspm = string.Empty;
                    string zszm = string.Empty;

                    // The same cell variable is reused for columns 2, 4, 5 and 6 of the clicked
                    // row. A missing Tag leaves its code empty, which matches only tiers whose
                    // code is empty.
                    cell = sheet.GetCell(new unvell.ReoGrid.CellPosition(e.Cell.Row, 2));

                    if (cell != null && cell.Tag != null)
                        sbjbjmdg = cell.Tag.ToString();

                    cell = sheet.GetCell(new unvell.ReoGrid.CellPosition(e.Cell.Row, 4));

                    if (cell != null && cell.Tag != null)
                        zsxm = cell.Tag.ToString();

                    cell = sheet.GetCell(new unvell.ReoGrid.CellPosition(e.Cell.Row, 5));

                    if (cell != null && cell.Tag != null)
                        zspm = cell.Tag.ToString();

                    cell = sheet.GetCell(new unvell.ReoGrid.CellPosition(e.Cell.Row, 6));

                    if (cell != null && cell.Tag != null)
                        zszm = cell.Tag.ToString();

                    // Keeps tiers whose office and item codes equal those Tags and sorts them by
                    // numeric amount, ascending, so "100.0" comes before "230.0".
                    cxxList = cxxList.Where(l => l.SBJBJG_DM == sbjbjmdg && l.ZSXM_DM == zsxm && l.ZSPM_DM == zspm && l.ZSZM_DM == zszm).OrderBy(l => double.Parse(l.DCJE)).ToList();

                    // Distinct drops the repeats that DistinctItemComparer reports, keeping the
                    // first one in sorted order.
                    cxxList = cxxList.Distinct(new DistinctItemComparer()).ToList();

                    // Counts tiers whose amount string is exactly "230.0" under the subitem code
                    // compared below; the comparison is on text, so "230" or "230.00" are not
                    // counted.
                    int yzcc31 = 0;
                    //230元档无龄
                    foreach (CXJM_DCXX_Row r in cxxList)
                    {
                        if (r.ZSZM_DM == "1021200012120008")
                        {
                            if (r.DCJE == "230.0")
                            {
                                yzcc31 = yzcc31 + 1;
                            }
                        }
                    }

                    // With two such tiers, the first "230.0" found is removed, number drops to 1
                    // and the loop stops, leaving one.
                    if (yzcc31 > 1)
                    {
                        for (count = 0; count < cxxList.Count; count++)
                        {
                            int number = yzcc31;
                            if (cxxList[count].DCJE == "230.0")
                            {
                                cxxList.Remove(cxxList[count]);
                                number = number - 1;
                            }
                            if (number == 1)
                            {
                                break;
                            }
                        }
                    }

                    // The dialog opens only when at least one tier survives the filters; otherwise
                    // the click has no effect beyond the clearing above.
                    if (cxxList.Count > 0)
                    {
                        CXJM_DCXX_Row curRow = null;

                        // The clicked cell's Tag holds the tier chosen earlier and is passed to
                        // the dialog together with the subitem code.
                        if (e.Cell != null && e.Cell.Tag != null)
                        {
                            curRow = e.Cell.Tag as CXJM_DCXX_Row;
                        }

                        // Owning the dialog by MainWindow keeps it above the main window while it
                        // is modal.
                        CXJMJFDCWindow window = new CXJMJFDCWindow(cxxList, curRow, zszm);
                        window.Owner = _mainWindow;

                        // ShowDialog returns a nullable bool; a null result counts as cancel.
                        if (window.ShowDialog() ?? false)
                        {
                            if (window.SelectCXJMDXCC != null)
                            {
                                // YJFEDC is shown and the whole tier row is kept in Tag, so the
                                // next click passes it back as curRow.
                                e.Cell.Data = window.SelectCXJMDXCC.YJFEDC;
                                e.Cell.Tag = window.SelectCXJMDXCC;

                                // Column 9 receives the amount that Calc adds up.
                                cell = sheet.GetCell(new unvell.ReoGrid.CellPosition(e.Cell.Row, 9));

                                if (cell != null)
                                    cell.Data = window.SelectCXJMDXCC.DCJE;
                            }
                        }

                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show("查询档次信息失败，重新登录系统", MessageBoxStyle.HTOrange);
                CommonFun.Log("HTPersonalMultSheet点击档次发生异常", err.ToString());
            }
        }

		/// <summary>
		/// Left empty: this sheet sets no date cells.
		/// </summary>
		public override void SetDateCells()
		{
		}

		/// <summary>
		/// Blanks columns 0 to 8 of the given row; column 9 is not touched.
		/// </summary>
		public override void InitRow(unvell.ReoGrid.Worksheet sheet, int index)
		{
            for (int i = 0; i <= 8; i++)
            {
                sheet[index, i] = "";
            }
		}

		public override void CopyFormal(unvell.ReoGrid.Worksheet sheet)
		{
		}

        /// <summary>
        /// CalcLHJY runs first. Then the amounts in column 9 of the added rows are summed into
        /// column 9 of the row just below them; amounts 100 and 230 in rows 5 and 6, with EndAddRow
        /// 7, give 330 in row 7.
        /// </summary>
        public override void Calc(unvell.ReoGrid.Worksheet sheet)
		{
			double totalNum = 0;
			CalcLHJY(sheet);
			
			//总数
			for (int i = StartAddRow; i < EndAddRow; i++)
			{
				totalNum += ChangeNumber(sheet, i, 9);
			}

			// The total row is EndAddRow itself, the first row past the data.
			sheet[EndAddRow, 9] = totalNum;
		}
		
		/// <summary>
		/// Keeps the two check boxes in columns 9 and 10 of the row after the total row mutually
		/// exclusive: checking one unchecks the other. Unchecking does nothing, so both may end up
		/// clear.
		/// </summary>
		public override void CheckBox(unvell.ReoGrid.Worksheet sheet, unvell.ReoGrid.CellTypes.CheckBoxCell checkbox)
		{
            if (checkbox.IsChecked)
            {
            // Refreshes EndAddRow so that EndAddRow + 1 points at the check box row.
            SetEndAddRow(sheet);

            if (checkbox.Cell.Column == 9)
            {
                unvell.ReoGrid.Cell cell = sheet.GetCell(EndAddRow + 1, 10);
                unvell.ReoGrid.CellTypes.CheckBoxCell check = cell.Body as unvell.ReoGrid.CellTypes.CheckBoxCell;

                check.IsChecked = !checkbox.IsChecked;
            }
            else if (checkbox.Cell.Column == 10)
            {
                unvell.ReoGrid.Cell cell = sheet.GetCell(EndAddRow + 1, 9);
                unvell.ReoGrid.CellTypes.CheckBoxCell check = cell.Body as unvell.ReoGrid.CellTypes.CheckBoxCell;

                check.IsChecked = !checkbox.IsChecked;
            }
            }

        }

        /// <summary>
        /// Loads nothing. It deletes the cached registration records for the taxpayer number, or
        /// for the ID number, commits, clears the tier cache and the office codes, and returns null
        /// in every case.
        /// </summary>
        public override object GetDataFromDB(QueryModel query)
        {
            QUERY_CXJM_Response_V1_0 map = null;

            IObjectContainer db = DBHelper.GetDBM();

            _sbjbjgdm = "";
            _zgswjgdm = "";

            // The ID number is used only when the taxpayer number is empty.
            if (!string.IsNullOrEmpty(query.Nsrsbh))
            {
                // Records are keyed by InterfaceName "QUERY_SBF_DJXX:CXJM", the same key that
                // SetRDXXZRRFromDB and GetReportData search for.
                IList<QueryModel> result = db.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();

                if (result.Count > 0)
                {
                    foreach (var o in result)
                    {
                        QueryModel model = o;
                        db.Delete(model);
                    }

                    // Commit runs only when something was deleted; Close below runs either way.
                    db.Commit();
                }
            }
            else
            {
                IList<QueryModel> result = db.Query<QueryModel>(s => s.Sfzjhm == query.Sfzjhm && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();

                if (result.Count > 0)
                {
                    foreach (var o in result)
                    {
                        QueryModel model = o;
                        db.Delete(model);
                    }

                    db.Commit();
                }
            }

            // Closes the container obtained above; every method here that opens one closes it
            // before returning.
            db.Close();

            // Clearing the cache means replies from later GetDCXX calls are stored afresh instead
            // of being skipped as duplicates.
            xtcsList.Clear();

            return map;
        }

        /// <summary>
        /// Builds a ROOT node with the taxpayer number, ID type, ID number and Sblx, lets
        /// HttpCommon.SetReport fill the upload, and sends it only when that step left Result true.
        /// The upload is returned either way, so callers read Result and the reply from it.
        /// </summary>
        public override UpLoadFiles GetDataFromWeb(QueryModel query)
        {
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_LHJY_DJXX();
            XmlTreeNode node = new XmlTreeNode("ROOT");
            node.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            node.ChildrenNode.Add(new XmlTreeNode("SFZJLX_DM", query.Sfzjlx_dm));
            node.ChildrenNode.Add(new XmlTreeNode("SFZJHM", query.Sfzjhm));
            node.ChildrenNode.Add(new XmlTreeNode("SBLX", Sblx));

            HttpCommon.SetReport(upload, node);

            if (upload.Result)
            {
                using (HttpHelper http = new HttpHelper("查询社保费登记及认定接口", upload))
                {
                    http.GetFromServer();
                }
            }

            return upload;
        }

        /// <summary>
        /// Only the newest cached record with a matching Nsrsbh (a matching Sfzjhm when Nsrsbh is
        /// empty) is used. When one is found, the stored QueryModel is returned in place of the
        /// argument.
        /// </summary>
        public override QueryModel SetRDXXZRRFromDB(unvell.ReoGrid.Worksheet sheet, QueryModel query)
        {
            QUERY_CXJM_Response_V1_0 map = null;

            IObjectContainer db = DBHelper.GetDBM();

            // Sorted newest first by SaveTime, so result[0] is the latest save.
            IList<QueryModel> result = db.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && (!string.IsNullOrEmpty(query.Nsrsbh) || s.Sfzjhm == query.Sfzjhm) && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").OrderByDescending(s => s.SaveTime).ToList();

            if (result.Count > 0)
            {
                // The stored QueryModel replaces the argument and becomes the return value.
                map = result[0].Data as QUERY_CXJM_Response_V1_0;
                query = result[0];
            }

            db.Close();

            if (map != null)
            {
                // Each fixed cell gets the DJ_ZRR property named by its mapping, and then
                // GetValueFromCode and GetRDXXValue run on the text in that order. Cells whose
                // property is null stay null.
                foreach (string key in _dicJDMCFixed.Keys)
                {
                    string cellkey = key;
                    string jdmc = _dicJDMCFixed[cellkey];

                    unvell.ReoGrid.Cell cell = sheet.GetCell(cellkey);

                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(((QUERY_CXJM_Response_V1_0)map).DJ_ZRR, jdmc);

                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(jdmc, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(jdmc, cell.Data.ToString());
                        }
                    }
                }
            }

            // These cells are filled even when no record was found: the office name and user name
            // come from CommonParam.UserInfo, and the date is today's in yyyy年MM月dd日 form.
            foreach (string key in _dicJDMCMove.Keys)
            {
                string cellkey = key;
                string jdmc = _dicJDMCMove[cellkey].ToUpper();

                unvell.ReoGrid.Cell cell = sheet.GetCell(cellkey);

                if (cell != null)
                {
                    switch (jdmc.ToUpper())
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
                        default:
                            break;
                    }
                }
            }

            return query;
        }


        #region 数据采集
        /// <summary>
        /// 获取动态数据
        /// </summary>
        /// <returns></returns>
        public List<Dictionary<string, object>> GetDynamicValuesByIndex(unvell.ReoGrid.Worksheet sheet, int index)
        {
            // Reads one sheet row. Row _startAddRow is the template: a column is read only when
            // that row's cell address is a key of _dicJDMCDynamic, and the value comes from row
            // _startAddRow + index. A tagged cell yields "Tag|Data", so Tag Y with Data "本年" gives
            // "Y|本年"; an untagged cell yields Data alone. Only the first column for each field
            // name is kept.
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            Dictionary<string, object> datalist = new Dictionary<string, object>();

            for (int j = 0; j < sheet.Columns; j++)
            {
                unvell.ReoGrid.Cell dcell = sheet.GetCell(_startAddRow, j);

                if (dcell != null && _dicJDMCDynamic.ContainsKey(dcell.Address))
                {
                    string jdmc = _dicJDMCDynamic[dcell.Address];
                    unvell.ReoGrid.Cell cell = sheet.GetCell(_startAddRow + index, j);

                    if (cell != null)
                    {
                        if (!datalist.ContainsKey(jdmc))
                        {
                            if (cell.Tag != null)
                            {
                                datalist.Add(jdmc, cell.Tag + "|" + cell.Data);
                            }
                            else
                            {
                                datalist.Add(jdmc, cell.Data);
                            }
                        }
                    }
                }
                // The Tag of column 0 in the read row, when there is one, is added under "hdxx".
                if (dcell != null)
                {
                    unvell.ReoGrid.Cell cell = sheet.GetCell(_startAddRow + index, j);
                    if (j == 0 && cell != null && cell.Tag != null)
                    {
                        if (!datalist.ContainsKey("hdxx"))
                            datalist.Add("hdxx", cell.Tag);
                    }
                }
            }

            // Returns an empty list when no field was read and a single dictionary otherwise,
            // never more.
            if (datalist.Count > 0)
                list.Add(datalist);

            return list;
        }

        /// <summary>
        /// Builds the payment-voucher request for sheet row index, using dt as XJRQ. The result is
        /// an XML file in the upload folder, upload.Tag set to the request, and Result and Error
        /// set by the checks. The steps below read map, so a registration with the upload's Djxh
        /// must be cached.
        /// </summary>
        public override UpLoadFiles GetReportData(unvell.ReoGrid.Worksheet sheet, UpLoadFiles upload,
            int index, DateTime dt)
        {
            jfnd1 = "";
            SetEndAddRow(sheet);

            QUERY_CXJM_Response_V1_0 map = null;

            IObjectContainer db = DBHelper.GetDBM();

            // The first match is used; no ordering is applied.
            IList<QueryModel> result1 = db.Query<QueryModel>(s => s.Djxh == upload.Djxh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();

            if (result1.Count > 0)
            {
                map = result1[0].Data as QUERY_CXJM_Response_V1_0;
            }

            db.Close();
            List<Dictionary<string, object>> datalist = GetDynamicValuesByIndex(sheet, index);
            SaveModel<SBF_CXJM_YJFKPZBC_Request, MelraFen.Model.PersonalModel.PZXXLIST> saveModel = new SaveModel<SBF_CXJM_YJFKPZBC_Request, MelraFen.Model.PersonalModel.PZXXLIST>();
            // Turns the row dictionary into the PZXXLIST items of the request model.
            saveModel.SetList(datalist, "PZXXLIST", false);

            SBF_CXJM_YJFKPZBC_Request curData = saveModel.GetModel();

            // With a single registration every row maps to it. Otherwise the row index is mapped
            // to the registration whose items hold that row, in sheet order.
            index = RecordOfRow(map.CXJM_RDXX.CBXX, index);

            // The fields below mix fixed codes with values from the registration chosen by
            // RecordOfRow and from its first item, CBXZ[0].
            curData.CBRLX = "1";
            curData.DJXH = upload.Djxh;
            curData.JBR = CommonParam.UserInfo.XM;
            curData.NSRMC = map.DJ_ZRR.XM;
            curData.NSRSBH = upload.Nsrsbh;
            curData.SBJBJG_DM = map.CXJM_RDXX.CBXX[index].SBJBJG_DM;
            curData.SBJBJG_MC = map.CXJM_RDXX.CBXX[index].SBJBJG_MC;
            curData.SFZJHM = map.DJ_ZRR.SFZJHM;
            curData.SFZJLX_DM = map.DJ_ZRR.SFZJLX_DM;
            curData.ZGSWJG_DM = map.CXJM_RDXX.CBXX[index].ZGSWJG_DM;
            curData.ZGSWJG_MC = map.CXJM_RDXX.CBXX[index].ZGSWJG_MC;
            curData.SBBH = map.CXJM_RDXX.CBXX[index].RYBH;
            curData.XJRQ = dt.ToString("yyyyMMdd");
            // SBJKYH goes on the upload, not on the request model.
            upload.SBJKYH = map.DJ_SBF.SBJKYH;

            curData.CBRYTSLB_DM = map.CXJM_RDXX.CBXX[index].CBXZ[0].CBRYTSLB_DM;
            curData.SSXZQH_DM = map.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            curData.JDXZ_DM = map.CXJM_RDXX.CBXX[index].CBXZ[0].JDXZ_DM;
            curData.SQCZ_DM = map.CXJM_RDXX.CBXX[index].SQCZ_DM;
            curData.JFRLX_DM = "0";
            curData.ZGSWKS_DM = map.CXJM_RDXX.CBXX[index].ZGSWKS_DM;
            curData.SBYWXTBM = "1200000101";
            curData.XZLX_DM = "390";
            curData.TCQ_BM = map.CXJM_RDXX.CBXX[index].CBXZ[0].TCQ_BM;
            curData.SBHM = map.CXJM_RDXX.CBXX[index].SBHM;
            curData.SSXZQH_DM = map.CXJM_RDXX.CBXX[index].SSXZQH_DM;

            //无需缴费 60岁标志M60BZ
            var listzsxmdmby = new List<string> { };
            // Collects the item codes of every registration, not only the chosen one. Any check
            // entry for one of these codes copies its non-empty M60BZ, and the last such value
            // wins.
            foreach (var cb in map.CXJM_RDXX.CBXX)
            {
                foreach (var cbxz in cb.CBXZ)
                {
                    if (!listzsxmdmby.Contains(cbxz.ZSXM_DM))
                    {
                        listzsxmdmby.Add(cbxz.ZSXM_DM);
                    }
                }
            }
            foreach (var crk in map.CXJM_CHECKS.CXJM_CHECK)
            {
                if (listzsxmdmby.Contains(crk.ZSXM_DM))
                {
                    foreach (var zb in crk.CHECK_MESS)
                    {
                        if (!string.IsNullOrEmpty(zb.M60BZ))
                        {
                            curData.M60BZ = zb.M60BZ;
                        }
                    }
                }
            }


            string jfnd = string.Empty;
            // The FWQSJ of the chosen registration's first item fixes the year below.
            string fwqsj = map.CXJM_RDXX.CBXX[index].CBXZ[0].FWQSJ;
            // "CXJMDY" is added to SbbdmList on every call, before the checks run.
            upload.SbbdmList.Add("CXJMDY");

            // datalist holds at most one dictionary here, so this loop runs at most once, and
            // CheckDataCommon gets row number 1. A "JFND" value such as "Y|次年" is cut to the text
            // after the bar.
            for (int i = 0; i < datalist.Count; i++)
            {
                CommonFun.CheckDataCommon(upload, datalist[i], i + 1);

                if (string.IsNullOrEmpty(jfnd))
                {
                    jfnd = datalist[i]["JFND"].ToString();
                }
                else
                {
                    if (jfnd != datalist[i]["JFND"].ToString())
                    {
                        upload.Result = false;
                        upload.Error = "请选择同一年度缴费";
                    }
                }
                if (!string.IsNullOrEmpty(jfnd))
                {
                    if (jfnd.Contains("|"))
                    {
                        jfnd = jfnd.Split('|')[1];
                    }
                }
            }

            if (upload.Result)
            {
                // FWQSJ must be in yyyyMMdd form or ParseExact throws. With FWQSJ in year Y, "本年"
                // gives SSSQ_Q "Y0101", SSSQ_Z "Y1231" and JFND "Y", and "次年" gives the same for
                // Y+1. Any other text leaves these fields and jfnd1 unset.
                CultureInfo provider = new CultureInfo("zh-CN", true);
                DateTime dt1 = DateTime.ParseExact(fwqsj, "yyyyMMdd", provider);

                if (jfnd == "本年")
                {
                    jfnd1 = "本年";
                    curData.SSSQ_Q = dt1.Year + "0101";
                    curData.SSSQ_Z = dt1.Year + "1231";
                    curData.JFND = dt1.Year.ToString();
                }
                else if (jfnd == "次年")
                {
                    jfnd1 = "次年";
                    curData.SSSQ_Q = dt1.AddYears(1).Year + "0101";
                    curData.SSSQ_Z = dt1.AddYears(1).Year + "1231";
                    curData.JFND = dt1.AddYears(1).Year.ToString();
                }

                // FEHJ is the sum of the YJFE values that parse as numbers; "100" and an empty
                // value give "100".
                double fehj = 0;

                foreach (MelraFen.Model.PersonalModel.PZXXLIST zxx in curData.PZXXLIST)
                {
                    double yjfe = 0;

                    if (double.TryParse(zxx.YJFE, out yjfe))
                    {
                        fehj += yjfe;
                    }
                }

                // FEHJ is written with default double formatting.
                curData.FEHJ = fehj.ToString();
            }

            if (upload.Result)
            {
                // The folder is created when missing and the request is written, then reloaded so
                // the ROOT attributes can be stripped.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }

                CommonFun.CreateXMLFile(curData, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                //校验xml节点   以下代码为去掉第二个节点属性
                System.Xml.XmlDocument doc1 = new System.Xml.XmlDocument();
                doc1.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                // ChildNodes[1] is checked, so ROOT is changed only when another node, such as a
                // declaration, comes first. All of its attributes are removed before the file is
                // saved back.
                if (doc1.ChildNodes.Count >= 2 && doc1.ChildNodes[1].Name.ToUpper() == "ROOT")
                {
                    doc1.ChildNodes[1].Attributes.RemoveAll();
                }

                doc1.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                // SetReport runs only after the file has been saved in its final form.
                HttpCommon.SetReport(upload);
            }

            // Tag gets the request model even when a check failed and no file was written.
            upload.Tag = curData;

            return upload;
        }

        /// <summary>
        /// Same steps as the overload above, except that XJRQ is copied from the registration's
        /// first item instead of a passed date.
        /// </summary>
        public override UpLoadFiles GetReportData(unvell.ReoGrid.Worksheet sheet, UpLoadFiles upload,
            int index)
        {
            jfnd1 = "";
            SetEndAddRow(sheet);

            QUERY_CXJM_Response_V1_0 map = null;

            IObjectContainer db = DBHelper.GetDBM();

            IList<QueryModel> result1 = db.Query<QueryModel>(s => s.Djxh == upload.Djxh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();

            if (result1.Count > 0)
            {
                map = result1[0].Data as QUERY_CXJM_Response_V1_0;
            }

            db.Close();
            List<Dictionary<string, object>> datalist = GetDynamicValuesByIndex(sheet, index);
            SaveModel<SBF_CXJM_YJFKPZBC_Request, MelraFen.Model.PersonalModel.PZXXLIST> saveModel = new SaveModel<SBF_CXJM_YJFKPZBC_Request, MelraFen.Model.PersonalModel.PZXXLIST>();
            saveModel.SetList(datalist, "PZXXLIST", false);

            SBF_CXJM_YJFKPZBC_Request curData = saveModel.GetModel();

            // Maps the row index to a registration the same way the overload above does.
            index = RecordOfRow(map.CXJM_RDXX.CBXX, index);

            curData.CBRLX = "1";
            curData.DJXH = upload.Djxh;
            curData.JBR = CommonParam.UserInfo.XM;
            curData.NSRMC = map.DJ_ZRR.XM;
            curData.NSRSBH = upload.Nsrsbh;
            curData.SBJBJG_DM = map.CXJM_RDXX.CBXX[index].SBJBJG_DM;
            curData.SBJBJG_MC = map.CXJM_RDXX.CBXX[index].SBJBJG_MC;
            curData.SFZJHM = map.DJ_ZRR.SFZJHM;
            curData.SFZJLX_DM = map.DJ_ZRR.SFZJLX_DM;
            curData.ZGSWJG_DM = map.CXJM_RDXX.CBXX[index].ZGSWJG_DM;
            curData.ZGSWJG_MC = map.CXJM_RDXX.CBXX[index].ZGSWJG_MC;
            curData.SBBH = map.CXJM_RDXX.CBXX[index].RYBH;
            // XJRQ comes from the registration here; this is the only field that differs from the
            // dt overload.
            curData.XJRQ = map.CXJM_RDXX.CBXX[index].CBXZ[0].XJRQ;
            upload.SBJKYH = map.DJ_SBF.SBJKYH;

            curData.CBRYTSLB_DM = map.CXJM_RDXX.CBXX[index].CBXZ[0].CBRYTSLB_DM;
            curData.SSXZQH_DM = map.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            curData.JDXZ_DM = map.CXJM_RDXX.CBXX[index].CBXZ[0].JDXZ_DM;
            curData.SQCZ_DM = map.CXJM_RDXX.CBXX[index].SQCZ_DM;
            curData.JFRLX_DM = "0";
            curData.ZGSWKS_DM = map.CXJM_RDXX.CBXX[index].ZGSWKS_DM;
            curData.SBYWXTBM = "1200000101";
            curData.XZLX_DM = "390";
            curData.TCQ_BM = map.CXJM_RDXX.CBXX[index].CBXZ[0].TCQ_BM;
            curData.SBHM = map.CXJM_RDXX.CBXX[index].SBHM;
            curData.SSXZQH_DM = map.CXJM_RDXX.CBXX[index].SSXZQH_DM;

            //无需缴费 60岁标志M60BZ
            var listzsxmdmby = new List<string> { };
            foreach (var cb in map.CXJM_RDXX.CBXX)
            {
                foreach (var cbxz in cb.CBXZ)
                {
                    if (!listzsxmdmby.Contains(cbxz.ZSXM_DM))
                    {
                        listzsxmdmby.Add(cbxz.ZSXM_DM);
                    }
                }
            }
            foreach (var crk in map.CXJM_CHECKS.CXJM_CHECK)
            {
                if (listzsxmdmby.Contains(crk.ZSXM_DM))
                {
                    foreach (var zb in crk.CHECK_MESS)
                    {
                        if (!string.IsNullOrEmpty(zb.M60BZ))
                        {
                            curData.M60BZ = zb.M60BZ;
                        }
                    }
                }
            }

            string jfnd = string.Empty;
            string fwqsj = map.CXJM_RDXX.CBXX[index].CBXZ[0].FWQSJ;
            upload.SbbdmList.Add("CXJMDY");

            for (int i = 0; i < datalist.Count; i++)
            {
                CommonFun.CheckDataCommon(upload, datalist[i], i + 1);

                if (string.IsNullOrEmpty(jfnd))
                {
                    jfnd = datalist[i]["JFND"].ToString();
                }
                else
                {
                    if (jfnd != datalist[i]["JFND"].ToString())
                    {
                        upload.Result = false;
                        upload.Error = "请选择同一年度缴费";
                    }
                }
                if (!string.IsNullOrEmpty(jfnd))
                {
                    if (jfnd.Contains("|"))
                    {
                        jfnd = jfnd.Split('|')[1];
                    }
                }
            }

            if (upload.Result)
            {
                CultureInfo provider = new CultureInfo("zh-CN", true);
                DateTime dt1 = DateTime.ParseExact(fwqsj, "yyyyMMdd", provider);

                if (jfnd == "本年")
                {
                    jfnd1 = "本年";
                    curData.SSSQ_Q = dt1.Year + "0101";
                    curData.SSSQ_Z = dt1.Year + "1231";
                    curData.JFND = dt1.Year.ToString();
                }
                else if (jfnd == "次年")
                {
                    jfnd1 = "次年";
                    curData.SSSQ_Q = dt1.AddYears(1).Year + "0101";
                    curData.SSSQ_Z = dt1.AddYears(1).Year + "1231";
                    curData.JFND = dt1.AddYears(1).Year.ToString();
                }

                double fehj = 0;

                foreach (MelraFen.Model.PersonalModel.PZXXLIST zxx in curData.PZXXLIST)
                {
                    double yjfe = 0;

                    if (double.TryParse(zxx.YJFE, out yjfe))
                    {
                        fehj += yjfe;
                    }
                }

                curData.FEHJ = fehj.ToString();
            }

            if (upload.Result)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }

                CommonFun.CreateXMLFile(curData, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                //校验xml节点   以下代码为去掉第二个节点属性
                System.Xml.XmlDocument doc1 = new System.Xml.XmlDocument();
                doc1.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                if (doc1.ChildNodes.Count >= 2 && doc1.ChildNodes[1].Name.ToUpper() == "ROOT")
                {
                    doc1.ChildNodes[1].Attributes.RemoveAll();
                }

                doc1.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                HttpCommon.SetReport(upload);
            }

            upload.Tag = curData;

            return upload;
        }

        #region 档次信息查询
        /// <summary>
        /// 获取系统参数信息
        /// </summary>
        public void GetDCXX(string sbjbjgdm, string zgswjgdm, string nd)
        {
            // Requests tier parameters for a registration office, a tax office and a year. The
            // three values are saved in fields before sending, because AnalysisParamMessage uses
            // them to label the stored reply. Failures are only logged, so a failed request leaves
            // that year out of the cache and the tier click finds nothing.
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

                using (HttpHelper http = new HttpHelper("查询社保费申报系统参数信息接口", upload))
                {
                    http.analysisInterfaceUpload = AnalysisParamMessage;

                    http.GetFromServer();
                }
            }
            catch (Exception err)
            {
                CommonFun.Log("HTPersonalMultSheer获取档次信息失败", err.ToString());
            }
        }

        /// <summary>
        /// Reply handler for GetDCXX. It parses the response and adds it to xtcsList unless an
        /// entry with the same office codes and year is already there, so a repeated request keeps
        /// the first reply. Failed uploads and parse errors add nothing.
        /// </summary>
        private void AnalysisParamMessage(UpLoadFiles upload)
        {
            try
            {
                if (upload.Result)
                {
                    QUERY_SBF_XTCS_Response xtcs = CommonFun.GetModelFromXML<QUERY_SBF_XTCS_Response>(upload.ResponseStr);

                    // Matched on all three keys, unlike sheet_CellMouseUp, which reads entries by
                    // year only.
                    List<QUERY_SBF_XTCS_Request> queryList = xtcsList.Where(r => r.SBJBJG_DM == _sbjbjgdm && r.ZGSWJG_DM == _zgswjgdm && r.ND == _nd).ToList();

                    if (queryList.Count == 0)
                    {
                        QUERY_SBF_XTCS_Request request = new QUERY_SBF_XTCS_Request();
                        request.SBJBJG_DM = _sbjbjgdm;
                        request.ZGSWJG_DM = _zgswjgdm;
                        request.ND = _nd;
                        request.Response = xtcs;
                        xtcsList.Add(request);
                    }
                }
            }
            catch (Exception err)
            {
                CommonFun.Log("HTPersonalMultSheer保存档次信息失败", err.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Sends the request with UploadResponse as the reply handler, then passes the upload to
        /// the base UpLoad.
        /// </summary>
        public override UpLoadFiles UpLoad(UpLoadFiles upload)
        {
            using (HttpHelper http = new HttpHelper("保存城乡居民应缴费款凭证打印信息", upload))
            {
                http.analysisInterfaceUpload = UploadResponse;

                http.GetFromServer();
            }

            return base.UpLoad(upload);
        }

        /// <summary>
        /// Result stays true only when RESULT is "true" in any letter case and PZXH is present;
        /// OperTime then comes from DYSJ. A RESULT other than true clears Result without setting
        /// Error; a missing RESULT or PZXH also sets an error text.
        /// </summary>
        public override void UploadResponse(UpLoadFiles upload)
		{
			if (upload.Result)
			{
				System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
				// A null XmlResolver stops external entities and DTDs from being fetched while the
				// reply is loaded.
				xmlDoc.XmlResolver = null;
				xmlDoc.LoadXml(upload.ResponseStr);

				if (xmlDoc.GetElementsByTagName("RESULT").Count > 0)
				{
					string result = xmlDoc.GetElementsByTagName("RESULT")[0].InnerText;

					if (result.ToLower() == "true")
					{
						upload.Result = true;

						// DYSJ must be present and in yyyyMMddHHmmss form, or the parse fails.
						string dysj = xmlDoc.GetElementsByTagName("DYSJ")[0].InnerText;
                        IFormatProvider provider = new CultureInfo("zh-CN", true);
						upload.OperTime = DateTime.ParseExact(dysj, "yyyyMMddHHmmss", provider);

						if (xmlDoc.GetElementsByTagName("PZXH").Count > 0)
						{
							upload.PZXH = xmlDoc.GetElementsByTagName("PZXH")[0].InnerText;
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
		#endregion

		#region 读取数据

        /// <summary>
        /// QueryModel saved by ReadData. SetCXJMToSheet writes YLXJRQ payment deadlines into it, so
        /// ReadData must run first.
        /// </summary>
        private QueryModel query = null;

		public override object ReadData(QueryModel query, string httpdata)
		{
			// Parses httpdata as QUERY_LHJYDJXX_Response and copies any text from GetLHJYError
			// into query.Message. The query is kept in both branches, and an empty httpdata
			// returns null.
			boxmsg = "";
			if (!string.IsNullOrEmpty(httpdata))
			{
				bool result = false;

				// GetModelFromXML may yield null; only a non-null reply is checked for an error,
				// and the reply is returned in either case.
				QUERY_LHJYDJXX_Response mapLH = CommonFun.GetModelFromXML<QUERY_LHJYDJXX_Response>(httpdata);

				// 回执有错误时带回服务端信息，页面据此提示且不填表
				if (mapLH != null && GetLHJYError(mapLH) != "")
				{
					query.Message = GetLHJYError(mapLH);
				}
				this.query = query;
				return mapLH;
			}
			else
			{
				this.query = query;
				return null;
			}
		}

		/// <summary>
		/// Only a QUERY_CXJM_Response_V1_0 with CXJM_BZ "Y" fills the sheet. Any other data leaves
		/// it untouched. (An LHJY reply goes to SetLHJYToSheet instead, see SetDataToSheet.)
		/// </summary>
		private void SetCXJMToSheet(unvell.ReoGrid.Worksheet sheet, object data)
		{
			boxmsg = "";
			boxmsg2 = "";

			QUERY_LHJYDJXX_Response madLH = data as QUERY_LHJYDJXX_Response;

			QUERY_CXJM_Response_V1_0 map = data as QUERY_CXJM_Response_V1_0;

			// CXJM_BZ is compared with "Y" in any letter case; calling ToUpper on it requires the
			// field to be set.
			if (map != null && map.CXJM_BZ.ToUpper() == "Y")
			{
				// Each fixed cell tries three sources in order: the reply itself, DJ_ZRR, then the
				// first registration. A value found is turned into display text by
				// GetValueFromCode and then GetRDXXValue. Every mapped cell is made read-only,
				// filled or not.
				foreach (string key in _dicJDMCFixed.Keys)
				{
					string cellkey = key;
					string jdmc = _dicJDMCFixed[cellkey];

					unvell.ReoGrid.Cell cell = sheet.GetCell(cellkey);

					if (cell != null)
					{
						cell.Data = SaveModelUtil.GetObjectValue(map, jdmc);

						if (cell.Data == null)
							cell.Data = SaveModelUtil.GetObjectValue(((QUERY_CXJM_Response_V1_0)map).DJ_ZRR, jdmc);

						if (cell.Data == null && map.CXJM_RDXX.CBXX != null && map.CXJM_RDXX.CBXX.Length > 0)
							cell.Data = SaveModelUtil.GetObjectValue(map.CXJM_RDXX.CBXX[0], jdmc);

						if (cell.Data != null)
						{
							cell.Data = CommonFun.GetValueFromCode(jdmc, cell.Data.ToString());
							cell.Data = CommonFun.GetRDXXValue(jdmc, cell.Data.ToString());
						}
                        //只读
                        cell.IsReadOnly = true;
                    }
				}

                IFormatProvider provider = new CultureInfo("zh-CN", true);

				DateTime? dateTime = null;

				// rowIndex counts rows across all registrations and their items, so two
				// registrations with one and two items give rows 0, 1 and 2. The first row already
				// exists in the template, so AddRow runs only from the second row on.
				int rowIndex = 0;
				XSE_DM = false;
				GZYXET = false;
				YXXS = false;
				CNJM = false;

				if (map.CXJM_RDXX.CBXX != null && map.CXJM_RDXX.CBXX != null)
				{
					for (int i = 0; i < map.CXJM_RDXX.CBXX.Length; i++)
					{
						for (int j = 0; j < map.CXJM_RDXX.CBXX[i].CBXZ.Length; j++)
						{
							if (rowIndex >= 1)
							{
								// AddRow gets rowIndex - 1, the index of the row written last.
								AddRow(sheet, rowIndex - 1);
							}
							//户主还是成员标志
							_cbryxz = map.CXJM_RDXX.CBXX[i].CBXZ[j].CBRYXZ;
							//人员类型
							_cbrytslb_dm = map.CXJM_RDXX.CBXX[i].CBXZ[j].CBRYTSLB_DM;
							// Sets one of four flags when the category code is in its fixed list;
							// an unlisted code sets none, and the row skips the category checks.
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
								default:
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
								default:
									break;
							}

							// Always read from the first item of the first registration, whichever
							// row is being written, and parsed as yyyyMMdd.
							DateTime fwqsj = DateTime.ParseExact(map.CXJM_RDXX.CBXX[0].CBXZ[0].FWQSJ, "yyyyMMdd", provider);

							// Each dynamic cell mapping points at the template row and is shifted
							// down by rowIndex. The three code fields show the name and keep the
							// code in Tag, which the tier click later reads back.
							foreach (string key in _dicJDMCDynamic.Keys)
							{
								string cellkey = key;
								string jdmc = _dicJDMCDynamic[cellkey].ToUpper();

								unvell.ReoGrid.Cell cell = sheet.GetCell(cellkey);
								cell = sheet.GetCell(new unvell.ReoGrid.CellPosition(cell.Row + rowIndex, cell.Column));

								if (cell != null)
								{
									switch (jdmc.ToUpper())
									{
										case "ZSXM_DM":
											cell.Data = map.CXJM_RDXX.CBXX[i].CBXZ[j].ZSXM_MC;
											cell.Tag = map.CXJM_RDXX.CBXX[i].CBXZ[j].ZSXM_DM;
											break;
										case "ZSPM_DM":
											cell.Data = map.CXJM_RDXX.CBXX[i].CBXZ[j].ZSPM_MC;
											cell.Tag = map.CXJM_RDXX.CBXX[i].CBXZ[j].ZSPM_DM;
											break;
										case "ZSZM_DM":
											cell.Data = map.CXJM_RDXX.CBXX[i].CBXZ[j].ZSZM_MC;
											cell.Tag = map.CXJM_RDXX.CBXX[i].CBXZ[j].ZSZM_DM;
											break;
										case "JFND":
											// Only the year goes into the Tag; the checks below
											// write the visible text, and the tier click adds one
											// for "次年".
											cell.Tag = fwqsj.Year.ToString();
											break;
										default:
											// Other fields come from the registration first, then
											// from the item. SBJBJG_MC keeps the office code in
											// its Tag, which the tier click matches; other fields
											// keep the raw value.
											cell.Data = SaveModelUtil.GetObjectValue(map.CXJM_RDXX.CBXX[i], jdmc);

											if (cell.Data == null)
												cell.Data = SaveModelUtil.GetObjectValue(map.CXJM_RDXX.CBXX[i].CBXZ[j], jdmc);

											if (cell.Data != null)
											{
												if (jdmc == "SBJBJG_MC")
												{
													cell.Tag = map.CXJM_RDXX.CBXX[i].SBJBJG_DM;
												}
												else
												{
													cell.Tag = cell.Data;
												}


												cell.Data = CommonFun.GetValueFromCode(jdmc, cell.Data.ToString());
											}
											// Each item's FWQSJ must be yyyyMMdd. dateTime ends up
											// holding the FWQSJ of the last cell written this way,
											// which is used for SLRQ later.
											dateTime = DateTime.ParseExact(map.CXJM_RDXX.CBXX[i].CBXZ[j].FWQSJ, "yyyyMMdd", provider);
											break;
									}
								}
							}

							// Item codes of all registrations, rebuilt for every row; a check
							// entry is applied only when its ZSXM_DM is among them.
							List<string> listzsxmdm = new List<string> { };
							foreach (var cb in map.CXJM_RDXX.CBXX)
							{
								foreach (var cbxz in cb.CBXZ)
								{
									if (!listzsxmdm.Contains(cbxz.ZSXM_DM))
									{
										listzsxmdm.Add(cbxz.ZSXM_DM);
									}
								}
							}
							foreach (var crk in map.CXJM_CHECKS.CXJM_CHECK)
							{
								if (listzsxmdm.Contains(crk.ZSXM_DM))
								{
									// num records whether any message of this check entry had a
									// birth date; it is reset for each entry.
									int num = 0;
									foreach (var crkm in crk.CHECK_MESS)
									{ 
										//是否为满60周岁人员
										if (!string.IsNullOrEmpty(crkm.M60BZ))
										{
											if(crkm.M60BZ.ToUpper()=="Y")
											{
												// Each text is added once per row: boxmsg.Contains
												// skips repeats, and the counter numbers each new
												// one.
												string boxmsg1 = "缴费人本年年满60周岁，如需缴费请至经办机构进行核定（提示校验）。";
												if (!boxmsg.Contains(boxmsg1))
												{
													boxmsg += index + "、" + boxmsg1 + "\n";
													index++;
												}
											}
										}
										if (XSE_DM)
										{
											//新生儿  生育信息获取年龄
											if (!string.IsNullOrEmpty(crkm.CSRQ))
											{
												num = 1;
												DateTime dt = DateTime.ParseExact(crkm.CSRQ, "yyyyMMdd", provider);
												// Newborns whose enrolment type is not "2", "3" or
												// "4" are blocked. For XSRBZ "N", a birth before
												// month 9 day 1 gets "本年", and a later birth gets
												// "次年" when born in the fwqsj year, else "本年". Both
												// apply only while fwqsj is not after _ylxjrq; past
												// it, the stopped-payment message is added instead.
												if (_cbryxz != "2" && _cbryxz != "3" && _cbryxz != "4")
												{
													//拦截
													string boxmsg1 = "社区村组不是工作站，行政村，家庭户的新生儿限制自行缴费（拦截校验）。";
													if (!boxmsg.Contains(boxmsg1))
													{
														boxmsg += index + "、" + boxmsg1 + "\n";
														index++;
													}
												}
												else
												{
													if (!string.IsNullOrEmpty(crkm.XSRBZ))
													{
														//是否新生儿
														if (crkm.XSRBZ.ToUpper() == "N")
														{
															if (dt < new DateTime(dt.Year, 9, 1))
															{

																if (fwqsj <= _ylxjrq)
																{
																	sheet[_startAddRow + rowIndex, 7] = "本年";
																}
																else
																{
																	string boxmsg1 = "根据人社部门核定信息，缴费人已终止缴费，如有疑问可咨询人社部门（拦截校验）。";
																	if (!boxmsg.Contains(boxmsg1))
																	{
																		boxmsg += index + "、" + boxmsg1 + "\n";
																		index++;
																	}
																}
															}

															if (dt > new DateTime(dt.Year, 8, 31))
															{
																if (fwqsj <= _ylxjrq)
																{
																	if (dt.Year == fwqsj.Year)
																	{
																		sheet[_startAddRow + rowIndex, 7] = "次年";
																	}
																	else
																	{
																		sheet[_startAddRow + rowIndex, 7] = "本年";
																	}
																}
																else
																{
																	string boxmsg1 = "根据人社部门核定信息，缴费人已终止缴费，如有疑问可咨询人社部门（拦截校验）。";
																	if (!boxmsg.Contains(boxmsg1))
																	{
																		boxmsg += index + "、" + boxmsg1 + "\n";
																		index++;
																	}
																}
															}
														}

														// XSRBZ "Y" always blocks.
														if (crkm.XSRBZ.ToUpper() == "Y")
														{
															//拦截
															string boxmsg1 = "新生儿满一周岁后不允许缴费开单，请变更参保人员身份（拦截校验）。";
															if (!boxmsg.Contains(boxmsg1))
															{
																boxmsg += index + "、" + boxmsg1 + "\n";
																index++;
															}
														}
													}
												}
											}
										}

										// Enrolment type "6" blocks whatever the category.
										if (_cbryxz == "6")
										{
											//拦截
											string boxmsg1 = "六大户人员限制自行缴费（拦截校验）。";
											if (!boxmsg.Contains(boxmsg1))
											{
												boxmsg += index + "、" + boxmsg1 + "\n";
												index++;
											}
										}

										// isnf is true only when fwqsj falls in the year parsed on
										// the next line. It moves the cutoff from month 7 day 1 to
										// month 9 day 1 and the first deadline from June 30 to
										// August 31.
										bool isnf = false;
										//成年居民
										if (fwqsj.Year == DateTime.Parse("2020-1-1").Year)
										{
											isnf = true;
										}
										else
										{
											isnf = false;
										}
										//参保时间判断截点
										DateTime fwwdtsj8 = new DateTime(); 
										if (isnf == true)
										{
											fwwdtsj8 = new DateTime(fwqsj.Year, 9, 1);
										}
										else
										{
											fwwdtsj8 = new DateTime(fwqsj.Year, 7, 1);
										}
										if (CNJM)
										{
											// Adult residents need enrolment type "2" to "6". Type
											// "5" gets "本年" and sets _ylxjrq to the earlier of the
											// stop month and December 31 of the fwqsj year.
											// TZJFYF, read from the first item as yyyy-MM, gives
											// the first day of its month, so a stop month of March
											// in that year gives March 1.
											if (_cbryxz != "2" && _cbryxz != "3" && _cbryxz != "4" && _cbryxz != "5" && _cbryxz != "6")
											{
												//拦截
												string boxmsg1 = "社区村组不是工作站，行政村，家庭户，接续户的成年居民限制自行缴费（拦截校验）。";
												if (!boxmsg.Contains(boxmsg1))
												{
													boxmsg += index + "、" + boxmsg1 + "\n";
													index++;
												}
											}
											else
											{
												if (_cbryxz == "5")
												{
													sheet[_startAddRow + rowIndex, 7] = "本年";
													DateTime tzxfyy = DateTime.ParseExact(map.CXJM_RDXX.CBXX[0].CBXZ[0].TZJFYF, "yyyy-MM", provider);
													DateTime tzxfyy1 = new DateTime(fwqsj.Year, 12, 31);
													if (tzxfyy1 < tzxfyy)
													{
														_ylxjrq = tzxfyy1;
													}
													else
													{
														_ylxjrq = tzxfyy;
													}
												}
												else
												{
													// Before the cutoff, a row gets "本年" with a deadline
													// of June 30, or August 31 when isnf. After August
													// 31 it gets "次年". In between, a blocking message is
													// added and continue skips the remaining checks of
													// this message. Only the month 7 cutoff reaches that
													// branch, because with the month 9 cutoff every date
													// falls into one of the first two.
													if (fwqsj < fwwdtsj8)
													{
														sheet[_startAddRow + rowIndex, 7] = "本年";
														if (isnf == true)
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
														//8月31日一过，自动变为次年
														sheet[_startAddRow + rowIndex, 7] = "次年";
														// The deadline is December 31 of the year after
														// fwqsj.
														query.YLXJRQ = new DateTime(fwqsj.Year + 1, 12, 31);
													}
													else
													{
														if (isnf == true)
														{
														}
														else
														{
															string boxmsg1 = "人社部门规定7,8月不接收正常申报（拦截校验）。";
															if (!boxmsg.Contains(boxmsg1))
															{
																boxmsg += index + "、" + boxmsg1 + "\n";
																index++;
															}
															continue;

														}
													}
												}
											}
										}
                                        // Students follow the same year rules, but only types "2",
                                        // "3" and "4" pass, and here the month 7 and 8 case adds
                                        // the message without skipping later checks.
                                        if (YXXS)
                                        {
                                            if (_cbryxz != "2" && _cbryxz != "3" && _cbryxz != "4")
                                            {
                                                //拦截
                                                string boxmsg1 = "院校学生人员限制自行缴费（拦截校验）。";
                                                if (!boxmsg.Contains(boxmsg1))
                                                {
                                                    boxmsg += index + "、" + boxmsg1 + "\n";
                                                    index++;
                                                }
                                            }
                                            else
                                            {
                                                if (fwqsj < fwwdtsj8)
                                                {
                                                    sheet[_startAddRow + rowIndex, 7] = "本年";
                                                    if (isnf == true)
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
                                                    //8月31日一过，自动变为次年
                                                    sheet[_startAddRow + rowIndex, 7] = "次年";
                                                    query.YLXJRQ = new DateTime(fwqsj.Year + 1, 12, 31);
                                                }
                                                else
                                                {
                                                    if (isnf == true)
                                                    {
                                                    }
                                                    else
                                                    {
                                                        string boxmsg1 = "人社部门规定7,8月不接收正常申报（拦截校验）。";
                                                        if (!boxmsg.Contains(boxmsg1))
                                                        {
                                                            boxmsg += index + "、" + boxmsg1 + "\n";
                                                            index++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // For this category, GZYXM18BZ "Y" asks for a status
                                        // change at the office, and any other non-empty value
                                        // applies the student rules; an empty value adds nothing.
                                        if (GZYXET)
										{
                                            //高中以下学生儿童人员
                                            if (!string.IsNullOrEmpty(crkm.GZYXM18BZ))
                                            {
                                                //儿童
                                                if (crkm.GZYXM18BZ == "Y")
                                                {
                                                    string boxmsg1 = "在经办机构变更人员身份（拦截校验）。";
                                                    if (!boxmsg.Contains(boxmsg1))
                                                    {
                                                        boxmsg += index + "、" + boxmsg1 + "\n";
                                                        index++;
                                                    }
                                                }
                                                //学生
                                                else
                                                {
                                                    //拦截
                                                    if (_cbryxz != "2" && _cbryxz != "3" && _cbryxz != "4")
                                                    {
                                                        string boxmsg1 = "高中以下学生儿童，未满18周岁，限制自行缴费（拦截校验）。";
                                                        if (!boxmsg.Contains(boxmsg1))
                                                        {
                                                            boxmsg += index + "、" + boxmsg1 + "\n";
                                                            index++;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (fwqsj < fwwdtsj8)
                                                        {
                                                            sheet[_startAddRow + rowIndex, 7] = "本年";
                                                            if (isnf == true)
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
                                                            //8月31日一过，自动变为次年
                                                            sheet[_startAddRow + rowIndex, 7] = "次年";
                                                            query.YLXJRQ = new DateTime(fwqsj.Year + 1, 12, 31);
                                                        }
                                                        else
                                                        {
                                                            if (isnf == true)
                                                            {
                                                            }
                                                            else
                                                            {
                                                                string boxmsg1 = "人社部门规定7,8月不接收正常申报（拦截校验）。";
                                                                if (!boxmsg.Contains(boxmsg1))
                                                                {
                                                                    boxmsg += index + "、" + boxmsg1 + "\n";
                                                                    index++;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                            }
                                        }
									}
									// A newborn whose check entry had no birth date gets a message
									// asking for one.
									if (num == 0)
									{
									   if (XSE_DM)
										{
											//新生儿需维护出生日期
											string boxmsg1 = "出生日期没有维护，请核实后申报。";
											if (!boxmsg.Contains(boxmsg1))
											{
												boxmsg += index + "、" + boxmsg1 + "\n";
												index++;
											}
										}
									}
								}
							}

                            // Tiers are fetched only when this row raised no message. With several
                            // registrations, only the registration this row belongs to
                            // is queried.
                            if (map.CXJM_RDXX.CBXX.Length > 1)
                            {
                                for (int c = 0; c < map.CXJM_RDXX.CBXX.Length; c++)
                                {
                                    if (c == i)
                                        if (sheet[_startAddRow + rowIndex, 7] != null)
                                        {
                                            // The year requested matches the one the tier click
                                            // computes from column 7: the fwqsj year, plus one for
                                            // "次年".
                                            if (sheet[_startAddRow + rowIndex, 7].ToString() == "本年" && string.IsNullOrEmpty(boxmsg))
                                            {
                                                string c2 = map.CXJM_RDXX.CBXX[c].SBJBJG_DM;
                                                string c3 = map.CXJM_RDXX.CBXX[c].ZGSWJG_DM;
                                                GetDCXX(c2, c3, fwqsj.Year.ToString());
                                            }
                                            else if (sheet[_startAddRow + rowIndex, 7].ToString() == "次年" && string.IsNullOrEmpty(boxmsg))
                                            {
                                                string c2 = map.CXJM_RDXX.CBXX[c].SBJBJG_DM;
                                                string c3 = map.CXJM_RDXX.CBXX[c].ZGSWJG_DM;
                                                GetDCXX(c2, c3, (fwqsj.Year + 1).ToString());
                                            }
                                        }
                                }
                            }
                            else
                            {
                                for (int c= 0; c < map.CXJM_RDXX.CBXX.Length; c++)
                                {
                                    // With a single registration the loop runs once, for that
                                    // registration, using the same year rule.
                                    if (sheet[_startAddRow + rowIndex, 7] != null)
                                    {
                                        if (sheet[_startAddRow + rowIndex, 7].ToString() == "本年" && string.IsNullOrEmpty(boxmsg))
                                        {
                                            string c2 = map.CXJM_RDXX.CBXX[c].SBJBJG_DM;
                                            string c3 = map.CXJM_RDXX.CBXX[c].ZGSWJG_DM;  
                                            GetDCXX(c2, c3, fwqsj.Year.ToString());
                                        }
                                        else if (sheet[_startAddRow + rowIndex, 7].ToString() == "次年" && string.IsNullOrEmpty(boxmsg))
                                        {
                                            string c2 = map.CXJM_RDXX.CBXX[c].SBJBJG_DM;
                                            string c3 = map.CXJM_RDXX.CBXX[c].ZGSWJG_DM;  
                                            GetDCXX(c2, c3, (fwqsj.Year + 1).ToString());
                                        }
                                    }
                                }
                            }

						    // Column 1 shows the 1-based row number.
						    unvell.ReoGrid.Cell rowcell=sheet.GetCell(new unvell.ReoGrid.CellPosition(_startAddRow + rowIndex, 1));

						    if (rowcell != null)
							    rowcell.Data = rowIndex + 1;
                            rowIndex++;

                            // Flags are cleared so the next item starts from its own category.
                            XSE_DM = false;
                            GZYXET = false;
                            YXXS = false;
                            CNJM = false;


                            // This row's messages move to boxmsg2 and boxmsg is emptied, so
                            // de-duplication and the tier-fetch test start fresh for the next row.
                            boxmsg2 += boxmsg;
                            boxmsg = "";
                        }
					}
				
				}

				// The messages of all rows appear in one box after the sheet is filled; the rows
				// stay filled either way.
				if (!string.IsNullOrEmpty(boxmsg2))
				{
					MessageBox.Show(boxmsg2, MessageBoxStyle.HTOrange);
				}

				foreach (string key in _dicJDMCMove.Keys)
				{
					string cellkey = key;
					string jdmc = _dicJDMCMove[cellkey].ToUpper();

					unvell.ReoGrid.Cell cell = sheet.GetCell(cellkey);

					// Footer cells follow the last data row: the template position is shifted by
					// rowIndex - 1, which is zero when there is a single row.
					if (rowIndex - 1 != 0)
					{
						cell = sheet.GetCell(new unvell.ReoGrid.CellPosition(cell.Row + rowIndex - 1, cell.Column));
					}

					if (cell != null)
					{
						switch (jdmc.ToUpper())
						{
							case "SLSWJG":
								cell.Data = CommonParam.UserInfo.ZGSWJG_MC;
								break;
							case "SLR":
								cell.Data = CommonParam.UserInfo.XM;
								break;
							case "SLRQ":
								// Uses the dateTime set while writing the rows when there is one,
								// else today, in yyyy年MM月dd日 form.
								cell.Data = dateTime == null ? DateTime.Now.ToString("yyyy年MM月dd日") : dateTime.Value.ToString("yyyy年MM月dd日");
								break;
							default:
								break;
						}
					}
				}
			}
		}
		#endregion

		#region 申报数据获取
        /// <summary>
        /// Gathers every added row through GetDynamicValues into sbfJfsbbmxDTO items and wraps them
        /// in a SbfCxjmRcSbYzxxBcRequest; no registration data is read here.
        /// </summary>
        public override object GetSBDataFromSheet(unvell.ReoGrid.Worksheet sheet)
        {
            SbfCxjmRcSbYzxxBcRequest xml = new SbfCxjmRcSbYzxxBcRequest();

            List<Dictionary<string, object>> datalist = GetDynamicValues(sheet);

            SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO> saveModel = new SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO>();
            saveModel.SetList(datalist, "sbfJfsbbmxDTO", false);

            // The model built from the list becomes the sbfJfsbbmxList of the request.
            xml.sbfJfsbbmxList = saveModel.GetModel();

            return xml;
        }
		#endregion
	}
}
