/*
 * Drives a ReoGrid form for one resident's medical-insurance contribution: it fetches the person's
 * enrollment data, writes one dynamic row per CBXZ item, lets the user pick a year and a tier, and
 * turns a row into an upload request. ReadData parses the response, computes _ylxjrq for newborns
 * and stores the QueryModel in the db4o container. SetDataToSheet fills the sheet, writes 本年 or 次年
 * into column 7, collects messages and calls GetDCXX, whose callback caches tiers in xtcsList for
 * the mouse handler's picker. GetReportData reloads the stored record by Djxh. ReadData must run
 * before SetDataToSheet, which uses the query, flags, index and _ylxjrq that ReadData leaves
 * behind.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Linq.Expressions;
using System.Linq;
using System.Windows.Markup;
using System.Globalization;
using unvell.ReoGrid;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.Events;
using MelraFen.Common;
using MelraFen.Model.PeopleModel;
using MelraFen.Model;
using MelraFen.Model.PersonalModel;
using MelraFen.Model.PeopleModel.LHJY.Respnose;
using System.Data;
using Db4objects.Db4o.Linq;
using Db4objects.Db4o;
using MelraFen.Model.PeopleModel.CXJM;
using MelraFen.Model.PeopleModel.CXJM.Response;
using Response = MelraFen.Model.PeopleModel.CXJM.Response;
using ThoughtWorks.QRCode.Codec;
using ThoughtWorks.QRCode.Codec.Data;

namespace MelraFen
{
    public class HTPersonalBHYiLSheet : HTMultSheet
    {
        #region 事件
        /// <summary>
        /// Owner window for the tier picker that the mouse handler opens. It stays null until
        /// MainWindow is set, and the dialog is then shown without an owner.
        /// </summary>
        private System.Windows.Window _mainWindow;
        #endregion

        #region 变量、属性
        private string _sqcz_dm;
        /// <summary>
        /// Category code of the CBXZ item being processed. ReadData and SetDataToSheet overwrite it
        /// for each item and switch on it to set XSE_DM, GZYXET, YXXS and CNJM, so outside those
        /// loops it holds the last item's code.
        /// </summary>
        private string _cbrytslb_dm;
        private string _cbryxz;
        /// <summary>
        /// _sbjbjgdm, _zgswjgdm and _nd hold the key of the most recent GetDCXX request. GetDCXX
        /// writes them before it sends, and AnalysisParamMessage reads them to label the response
        /// it caches. GetDataFromDB resets the first two to empty.
        /// </summary>
        private string _sbjbjgdm = string.Empty;
        private string _zgswjgdm = string.Empty;
        private string _nd = string.Empty;

        /// <summary>
        /// Payment-year word chosen by the last GetReportData call. It is reset to empty at the
        /// start of each call and set to 本年 or 次年 only when the row's JFND value is one of those
        /// words.
        /// </summary>
        public string jfnd1 = "";

        /// <summary>
        /// 缴费档次信息
        /// </summary>
        List<QUERY_SBF_XTCS_Request> xtcsList = new List<QUERY_SBF_XTCS_Request>();

        /// <summary>
        /// Latest date the current year may still be paid. ReadData computes it for newborns, and
        /// the adult branch of SetDataToSheet overwrites it. Each ReadData call resets it to the
        /// current time before anything sets it.
        /// </summary>
        private DateTime _ylxjrq = DateTime.Now;

        #endregion

        #region 构造函数
        /// <summary>
        /// Returns the path of the template file in the cellfiles folder under the application base
        /// directory. The path is built by plain concatenation, so it relies on BaseDirectory
        /// ending with a separator.
        /// </summary>
        public override string GetFileName()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory + @"cellfiles\社会保险费缴费申报表（适用城乡居民个人）医疗.rgf";

        }

        /// <summary>
        /// Setup order: SetControl runs first, then the start row is fixed, then the mouse handler
        /// is attached, and base.Load runs last. The handler is added on every Load call, once for
        /// each call.
        /// </summary>
        public override void Load(Worksheet sheet)
        {
            this.SetControl(sheet);

            // Dynamic rows start at sheet row 5. The mouse handler clears tiers from _startAddRow,
            // so it follows this value.
            SetStartAddRow(5);

            sheet.CellMouseUp += new EventHandler<CellMouseEventArgs>(sheet_CellMouseUp);
            base.Load(sheet);
        }

        /// <summary>
        /// 主窗体
        /// </summary>
        public System.Windows.Window MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        /// <summary>
        /// Handles clicks inside the dynamic rows, from _startAddRow up to but not including the
        /// total row. A click in column 8 opens the tier picker for the row's year, and a click in
        /// column 7 opens the year picker. Clicks anywhere else do nothing. Any exception shows a
        /// re-login message and is logged.
        /// </summary>
        void sheet_CellMouseUp(object sender, CellMouseEventArgs e)
        {
            try
            {
                Worksheet sheet = sender as Worksheet;
                // Recomputes _endAddRow before the row check. Rows may have been added since the
                // sheet was filled, and Calc writes the total at EndAddRow, so valid dynamic rows
                // are those below it.
                SetEndAddRow(sheet);
                if (e.Cell != null && e.Cell.Row >= _startAddRow && e.Cell.Row < _endAddRow && e.Cell.Column == 8)
                {
                    // Column 7 holds the year choice. SetDataToSheet stores the base year as text
                    // in its Tag and shows 本年 or 次年 as Data. With Tag "N" and Data 次年, nd becomes
                    // N+1. With any other Data, nd is N. With no Tag, nd stays empty and no cached
                    // tier matches. A non-numeric Tag makes int.Parse throw, which the catch
                    // reports.
                    Cell cellYjnd = sheet.GetCell(new CellPosition(e.Cell.Row, 7));
                    string nd = string.Empty;

                    if (cellYjnd != null && cellYjnd.Tag != null)
                    {
                        if (cellYjnd.Data != null && cellYjnd.Data.ToString() == "次年")
                        {
                            nd = (int.Parse(cellYjnd.Tag.ToString()) + 1).ToString();
                        }
                        else
                        {
                            nd = cellYjnd.Tag.ToString();
                        }
                    }

                    Cell currCell = sheet.GetCell(new CellPosition(e.Cell.Row, 2));
                    int i = _startAddRow;
                    // Clears tier and amount in columns 8 and 9 from _startAddRow to the total row
                    // before a new pick. The comparisons are against the column-2 cell of the
                    // clicked row, so no cell in columns 8 or 9 ever equals it.
                    for (; i < _endAddRow; i++)
                    {
                        var cell1 = sheet.GetCell(new CellPosition(i, 8));
                        var cell2 = sheet.GetCell(new CellPosition(i, 9));
                        if (cell1 != null && cell1 != currCell)
                        {
                            cell1.Data = null;
                        }
                        if (cell2 != null && cell2 != currCell)
                        {
                            cell2.Data = null;
                        }
                    }

                    // Takes every cached XTCS response for year nd and flattens their DCXX rows
                    // into one list. If GetDCXX never stored that year, for example because the
                    // call failed, the list is empty and no dialog opens.
                    List<Model.PeopleModel.QUERY_SBF_XTCS_Request> xtcsRequestList = xtcsList.Where(r => r.ND == nd).ToList();
                    List<CXJM_DCXX_Row> listDCXX = new List<CXJM_DCXX_Row>();
                    foreach (Model.PeopleModel.QUERY_SBF_XTCS_Request x in xtcsRequestList)
                    {
                        listDCXX.AddRange(x.Response.CXJM_DCXX.DCXX.ToList());
                    }
                    // The row's matching keys come from the Tags of columns 2, 4, 5 and 6, not
                    // from their displayed text. A missing cell or Tag leaves its key empty, and
                    // only tier rows with an empty code then match.
                    string sbjbjmdg = string.Empty, zsxm = string.Empty, zspm = string.Empty, zszm = string.Empty;
                    Cell cellInfo = sheet.GetCell(new CellPosition(e.Cell.Row, 2));
                    if (cellInfo != null && cellInfo.Tag != null) sbjbjmdg = cellInfo.Tag.ToString();
                    cellInfo = sheet.GetCell(new CellPosition(e.Cell.Row, 4));
                    if (cellInfo != null && cellInfo.Tag != null) zsxm = cellInfo.Tag.ToString();
                    cellInfo = sheet.GetCell(new CellPosition(e.Cell.Row, 5));
                    if (cellInfo != null && cellInfo.Tag != null) zspm = cellInfo.Tag.ToString();
                    cellInfo = sheet.GetCell(new CellPosition(e.Cell.Row, 6));
                    if (cellInfo != null && cellInfo.Tag != null) zszm = cellInfo.Tag.ToString();

                    // Keeps the tiers whose four codes match the row, sorted by the numeric value
                    // of DCJE in ascending order. A DCJE that is not a number makes double.Parse
                    // throw, and the catch shows the error message.
                    listDCXX = listDCXX.Where(l => l.SBJBJG_DM == sbjbjmdg && l.ZSXM_DM == zsxm && l.ZSPM_DM == zspm && l.ZSZM_DM == zszm).OrderBy(l => double.Parse(l.DCJE)).ToList();

                    //处理缴费机构信息,消除相同的档次记录
                    listDCXX = listDCXX.Distinct(new DistinctItemComparer()).ToList();
                    int num = 0;
                    foreach (var item in listDCXX)
                    {
                        if (item.ZSZM_DM == "1021200012120008")
                        {
                            if (item.DCJE == "230.0")
                            {
                                num++;
                            }
                        }
                    }
                    if (num > 1)
                    {
                        for (i = 0; i < listDCXX.Count; i++)
                        {
                            int num1 = num;
                            if (listDCXX[i].DCJE == "230.0")
                            {
                                listDCXX.Remove(listDCXX[i]);
                                num1--;
                            }
                            if (num1 == 1)
                            {
                                break;
                            }
                        }
                    }
                    // The picker opens only when at least one tier survives filtering. With none,
                    // the click has already cleared columns 8 and 9 of the dynamic rows and leaves
                    // them empty.
                    if (listDCXX.Count > 0)
                    {
                        Model.PeopleModel.CXJM_DCXX_Row cxjmDCXX = null;
                        // The clicked cell's Tag holds the tier row object stored by an earlier
                        // pick. It is passed to the window as the current choice along with the
                        // list and the row's ZSZM code.
                        if (e.Cell != null && e.Cell.Tag != null)
                        {
                            cxjmDCXX = e.Cell.Tag as Model.PeopleModel.CXJM_DCXX_Row;
                        }
                        CXJMJFDCWindow window = new CXJMJFDCWindow(listDCXX, cxjmDCXX, zszm);
                        window.Owner = _mainWindow;
                        if (window.ShowDialog() == true)
                        {
                            if (window.SelectCXJMDXCC != null)
                            {
                                // Column 8 shows the chosen YJFEDC text, its Tag keeps the whole
                                // tier row, and column 9 receives DCJE as the amount.
                                // GetDynamicValuesByIndex later reads this Tag and Data as the
                                // row's values.
                                e.Cell.Data = window.SelectCXJMDXCC.YJFEDC;
                                e.Cell.Tag = window.SelectCXJMDXCC;

                                var cline = sheet.GetCell(new CellPosition(e.Cell.Row, 9));
                                if (cline != null)
                                    cline.Data = window.SelectCXJMDXCC.DCJE;//缴费金额
                            }
                        }
                    }
                }
                else if (e.Cell != null && e.Cell.Row >= _startAddRow && e.Cell.Row < _endAddRow && e.Cell.Column == 7)
                {
                    // This is the clicked cell itself. When its Data is null, meaning
                    // SetDataToSheet wrote no year for the row, the year window does not open.
                    // When the Data equals the literal shown, it does not open either.
                    Cell cellYjnd = sheet.GetCell(new CellPosition(e.Cell.Row, 7));
                    if (cellYjnd.Data != null && cellYjnd.Data.ToString() != "院校学生,一般人员")
                    {
                        string value = e.Cell.Data != null ? e.Cell.Data.ToString() : "";
                        // The current text is passed to the window. Only an OK with a non-empty
                        // value changes the year. The tier and amount are then blanked, because
                        // tiers are cached per year and the old pick may not belong to the new
                        // one.
                        CXJMYLJFNDWindow window = new CXJMYLJFNDWindow(value);
                        if (window.ShowDialog() == true)
                        {
                            if (!string.IsNullOrEmpty(window.SelectedValue))
                            {
                                e.Cell.Data = window.SelectedValue;
                                //缴费档次等于空
                                Cell cline = sheet.GetCell(new CellPosition(e.Cell.Row, 8));
                                cline.Data = "";

                                //缴费金额等于空
                                cline = sheet.GetCell(new CellPosition(e.Cell.Row, 9));
                                cline.Data = "";
                            }
                        }
                    }
                }

            }
            catch (Exception e1)
            {
                MessageBox.Show("查询档次信息失败，重新登录系统", MessageBoxStyle.HTOrange);
                CommonFun.Log("HTPersonalMultSheet点击档次发生异常", e1.ToString());
            }

        }

        #endregion

        #region 公用方法
        /// <summary>
        /// Intentionally empty override. SetDataToSheet calls it first, so nothing date-related is
        /// prepared before filling.
        /// </summary>
        public override void SetDateCells()
        {
        }

        /// <summary>
        /// Blanks columns 0 to 8 of a newly added dynamic row. Column 9, the amount, is not touched
        /// here.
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
        /// Sums column 9 over the dynamic rows through ChangeNumber and writes the result into the
        /// total row at EndAddRow. Example: two rows holding 100 and 200 give 300 in the total
        /// row's column 9.
        /// </summary>
        public override void Calc(Worksheet sheet)
        {
            Double total = 0;
            for (int r = StartAddRow; r < EndAddRow; r++)
            {
                total += ChangeNumber(sheet, r, 9);
            }
            sheet[EndAddRow, 9] = total;
        }

        /// <summary>
        /// Makes the checkboxes in columns 9 and 10 of the row below the total act as a pair:
        /// checking one unchecks the other. Unchecking does nothing, so both may end up unchecked.
        /// EndAddRow is refreshed first because rows may have been added.
        /// </summary>
        public override void CheckBox(Worksheet sheet, CheckBoxCell checkbox)
        {

            if (checkbox.IsChecked == true)
            {

                SetEndAddRow(sheet);
                if (checkbox.Cell.Column == 9)
                {
                    // The partner cell is looked up on row EndAddRow+1, so this assumes the
                    // checked box sits on that row. Its Body is cast to CheckBoxCell.
                    Cell cell = sheet.GetCell(EndAddRow + 1, 10);
                    CheckBoxCell checkbox1 = cell.Body as CheckBoxCell;
                    checkbox1.IsChecked = !checkbox.IsChecked;

                }
                else if (checkbox.Cell.Column == 10)
                {
                    Cell cell = sheet.GetCell(EndAddRow + 1, 9);
                    CheckBoxCell checkbox1 = cell.Body as CheckBoxCell;
                    checkbox1.IsChecked = !checkbox.IsChecked;
                }
            }


        }
        #endregion

        /// <summary>
        /// 从数据库中获取数据
        /// </summary>
        /// <returns></returns>
        public override Object GetDataFromDB(QueryModel query)
        {
            QUERY_CXJM_Response_V1_0 response = null;
            IObjectContainer db = DBHelper.GetDBM();
            _sbjbjgdm = "";
            _zgswjgdm = "";
            // The person is matched by Nsrsbh when the query has one, and by Sfzjhm otherwise. All
            // matching records are deleted, not only the newest.
            if (!string.IsNullOrEmpty(query.Nsrsbh))
            {
                IList<QueryModel> queryModels = db.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
                if (queryModels.Count > 0)
                {
                    foreach (QueryModel queryModel in queryModels)
                    {
                        QueryModel modle = queryModel;
                        db.Delete(modle);
                    }
                    db.Commit();
                }
            }
            else
            {
                IList<QueryModel> queryModels = db.Query<QueryModel>(s => s.Sfzjhm == query.Sfzjhm && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
                if (queryModels.Count > 0)
                {
                    foreach (QueryModel queryModel in queryModels)
                    {
                        QueryModel modle = queryModel;
                        db.Delete(modle);
                    }
                    db.Commit();
                }
            }
            db.Close();


            xtcsList.Clear();
            return response;
        }

        /// <summary>
        /// 从接口中获取数据
        /// </summary>
        /// <returns></returns>
        public override UpLoadFiles GetDataFromWeb(QueryModel query)
        {
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_DJXXModel();
            //组织报文内容
            XmlTreeNode node = new XmlTreeNode("ROOT");
            node.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh)); //纳税人识别号
            node.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1")); // 参保人类型 1 自然人
            node.ChildrenNode.Add(new XmlTreeNode("SFZJLX_DM", query.Sfzjlx_dm)); // 身份证件类型代码
            node.ChildrenNode.Add(new XmlTreeNode("SFZJHM", query.Sfzjhm)); // 身份证件号码
            node.ChildrenNode.Add(new XmlTreeNode("ZSXMDM", "10212")); // 征收项目代码 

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
        /// 获取人员相关信息
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public override QueryModel SetRDXXZRRFromDB(Worksheet sheet, QueryModel query)
        {
            QUERY_CXJM_Response_V1_0 response = null;
            IObjectContainer db = DBHelper.GetDBM();
            // Records must share Nsrsbh with the query. When the query's Nsrsbh is empty they must
            // also share Sfzjhm, because then the middle clause reduces to the ID comparison.
            List<QueryModel> queryModels = db.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && (!string.IsNullOrEmpty(query.Nsrsbh) || s.Sfzjhm == query.Sfzjhm) && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").OrderByDescending(s => s.SaveTime).ToList();
            if (queryModels.Count > 0)
            {
                response = queryModels[0].Data as QUERY_CXJM_Response_V1_0;
                query = queryModels[0];
            }
            db.Close();
            if (response != null)
            {
                foreach (var key in _dicJDMCFixed.Keys)
                {
                    string p = key;
                    string v = _dicJDMCFixed[p];
                    Cell cell = sheet.GetCell(p);
                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(response.DJ_ZRR, v);
                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(v, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(v, cell.Data.ToString());
                        }
                    }
                }
            }
            // The move cells are filled whether or not a record was found: the tax office name and
            // the user's name come from the logged-in user, and today's date goes in as
            // yyyy年MM月dd日.
            foreach (var key in _dicJDMCMove.Keys)
            {
                string p = key;
                string v = _dicJDMCMove[p].ToUpper();
                Cell cell = sheet.GetCell(p);
                if (cell != null)
                {
                    switch (v.ToUpper())
                    {
                        case "SLSWJG": cell.Data = CommonParam.UserInfo.ZGSWJG_MC; break;
                        case "SLR": cell.Data = CommonParam.UserInfo.XM; break;
                        case "SLRQ": cell.Data = DateTime.Now.ToString("yyyy年MM月dd日"); break;
                        default:
                            break;
                    }
                }
            }
            return query;
        }

        /// <summary>
        /// 获取某一行的值的集合
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="index">行索引</param>
        /// <returns></returns>
        public List<Dictionary<string, Object>> GetDynamicValuesByIndex(Worksheet sheet, int index)
        {
            List<Dictionary<string, Object>> result = new List<Dictionary<string, object>>();
            Dictionary<string, Object> param = new Dictionary<string, object>();

            // _dicJDMCDynamic is keyed by addresses in the first dynamic row, so each column's
            // field name is found through that template row and the value is then read from the
            // target row.
            for (int col = 0; col < sheet.Columns; col++)
            {
                Cell cell1 = sheet.GetCell(this._startAddRow, col);
                if (cell1 != null)
                    if (this._dicJDMCDynamic.ContainsKey(cell1.Address))
                    {
                        string v = _dicJDMCDynamic[cell1.Address];
                        Cell cell = sheet.GetCell(this._startAddRow + index, col);
                        if (cell != null)
                        {
                            // If two columns map to the same field name, the leftmost column's
                            // value is kept.
                            if (!param.ContainsKey(v))
                            {
                                if (cell.Tag != null)  //true和false的数据验证支持
                                {
                                    param.Add(v, cell.Tag + "|" + cell.Data);
                                }
                                else
                                {
                                    param.Add(v, cell.Data);
                                }
                            }
                        }
                    }

                if (cell1 != null)
                {
                    Cell cell = sheet.GetCell(this._startAddRow + index, col);
                    // Column 0's Tag, when present, is added under "hdxx" in addition to any field
                    // mapped for that column.
                    if (col == 0)//序号列
                    {
                        if (cell != null)
                            if (cell.Tag != null)
                            {
                                if (!param.ContainsKey("hdxx"))
                                    param.Add("hdxx", cell.Tag);
                            }
                    }
                }
            }

            // With an empty dictionary the list stays empty, so the caller's row loop never runs
            // and its year stays empty.
            if (param.Count > 0)
            {
                result.Add(param);
            }

            return result;
        }

        /// <summary>
        /// 组织需要上传的文件
        /// </summary>
        /// <param name="upload"></param>
        /// <returns></returns>
        public override UpLoadFiles GetReportData(Worksheet sheet, UpLoadFiles upload, int index, DateTime dt)
        {
            jfnd1 = "";
            SetEndAddRow(sheet);
            QUERY_CXJM_Response_V1_0 response = null;
            IObjectContainer db = DBHelper.GetDBM();
            // Uses the first stored record with this Djxh, not the newest. The response is assumed
            // present from here on.
            IList<Model.QueryModel> queryModels = db.Query<Model.QueryModel>(s => s.Djxh == upload.Djxh
                && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
            if (queryModels.Count > 0)
            {
                response = queryModels[0].Data as QUERY_CXJM_Response_V1_0;
            }
            db.Close();

            List<Dictionary<string, Object>> param = GetDynamicValuesByIndex(sheet, index);


            SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST> model = new SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST>();
            // The single row dictionary becomes the PZXXLIST items of a new request. The header
            // fields are then filled on that request.
            model.SetList(param, "PZXXLIST", false);
            SBF_CXJM_YJFKPZBC_Request request = model.GetModel();

            // With a single enrollment record, every row maps to record 0. Otherwise the row index
            // is mapped to the record whose items hold that row, in sheet order.
            index = RecordOfRow(response.CXJM_RDXX.CBXX, index);//统账


            // Header fields come from the record chosen above and from its first CBXZ item,
            // whichever item the row was built from. Codes such as JFRLX_DM, SBYWXTBM and XZLX_DM
            // are fixed literals.
            request.CBRLX = "1";
            request.DJXH = upload.Djxh;
            request.JBR = CommonParam.UserInfo.XM;
            request.NSRMC = response.DJ_ZRR.XM;
            request.NSRSBH = upload.Nsrsbh;
            request.SBJBJG_DM = response.CXJM_RDXX.CBXX[index].SBJBJG_DM; ;
            request.SBJBJG_MC = response.CXJM_RDXX.CBXX[index].SBJBJG_MC;
            request.SFZJHM = response.DJ_ZRR.SFZJHM;
            request.SFZJLX_DM = response.DJ_ZRR.SFZJLX_DM;
            request.ZGSWJG_DM = response.CXJM_RDXX.CBXX[index].ZGSWJG_DM;
            request.ZGSWJG_MC = response.CXJM_RDXX.CBXX[index].ZGSWJG_MC;
            request.SBBH = response.CXJM_RDXX.CBXX[index].RYBH;
            // The payable-by date is the caller's dt formatted as yyyyMMdd. The other overload
            // uses the record's own XJRQ instead.
            request.XJRQ = dt.ToString("yyyyMMdd");
            upload.SBJKYH = response.DJ_SBF.SBJKYH;


            request.CBRYTSLB_DM = response.CXJM_RDXX.CBXX[index].CBXZ[0].CBRYTSLB_DM;
            request.SSXZQH_DM = response.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            request.JDXZ_DM = response.CXJM_RDXX.CBXX[index].CBXZ[0].JDXZ_DM;
            request.SQCZ_DM = response.CXJM_RDXX.CBXX[index].SQCZ_DM;
            request.JFRLX_DM = "0";
            request.ZGSWKS_DM = response.CXJM_RDXX.CBXX[index].ZGSWKS_DM;

            request.SBYWXTBM = "1200000101";
            request.XZLX_DM = "390";
            request.TCQ_BM = response.CXJM_RDXX.CBXX[index].CBXZ[0].TCQ_BM;
            request.SBHM = response.CXJM_RDXX.CBXX[index].SBHM;
            request.SSXZQH_DM = response.CXJM_RDXX.CBXX[index].SSXZQH_DM;

            // Gathers every ZSXM code across all records. For each check entry with one of those
            // codes, every non-empty M60BZ is copied in turn, so the last one found is the one
            // sent.
            List<string> listZSXM = new List<string>();

            foreach (var item in response.CXJM_RDXX.CBXX)
            {
                foreach (var item2 in item.CBXZ)
                {
                    if (!listZSXM.Contains(item2.ZSXM_DM))
                    {
                        listZSXM.Add(item2.ZSXM_DM);
                    }
                }
            }
            foreach (var item in response.CXJM_CHECKS.CXJM_CHECK)
            {
                if (listZSXM.Contains(item.ZSXM_DM))
                {
                    foreach (Model.PeopleModel.CXJM.Response.CHECK_MESS check in item.CHECK_MESS)
                    {
                        if (!string.IsNullOrEmpty(check.M60BZ))
                        {
                            request.M60BZ = check.M60BZ;

                        }
                    }
                }
            }
            //缴费金额 应缴费额
            string patient = string.Empty;
            // FWQSJ of the record's first item, in yyyyMMdd form. Its year is the base year for
            // the period below.
            string cbryxz = response.CXJM_RDXX.CBXX[index].CBXZ[0].FWQSJ;

            // Adds the report code for this declaration type to the upload on every call.
            upload.SbbdmList.Add("CXJMDY");
            // Each row is checked by CheckDataCommon and must give the same JFND value. The text
            // after '|' is then kept, so "N|次年" becomes 次年. GetDynamicValuesByIndex returns at
            // most one row, so this loop runs at most once.
            for (int i = 0; i < param.Count; i++)
            {
                Dictionary<string, Object> dic1 = param[i];
                CommonFun.CheckDataCommon(upload, dic1, i + 1);
                if (string.IsNullOrEmpty(patient))
                {
                    patient = param[i]["JFND"].ToString();
                }
                else
                {
                    if (patient != param[i]["JFND"].ToString())
                    {
                        upload.Result = false;
                        upload.Error = "请选择同一年度缴费";
                    }
                }
                if (!string.IsNullOrEmpty(patient) && patient.Contains("|"))
                {
                    patient = patient.Split('|')[1];
                }

            }
            // With base year Y, 本年 gives the period Y0101 to Y1231 and JFND Y, while 次年 gives Y+1
            // for all three. Any other word leaves the period fields unset and jfnd1 empty.
            if (upload.Result)
            {
                var provider = new CultureInfo("zh-CN", true);
                DateTime time1 = DateTime.ParseExact(cbryxz, "yyyyMMdd", provider);
                if (patient == "本年")
                {
                    jfnd1 = "本年";
                    request.SSSQ_Q = time1.Year.ToString() + "0101";
                    request.SSSQ_Z = time1.Year.ToString() + "1231";
                    request.JFND = time1.Year.ToString();
                }
                else if (patient == "次年")
                {
                    jfnd1 = "次年";
                    request.SSSQ_Q = time1.AddYears(1).Year.ToString() + "0101";
                    request.SSSQ_Z = time1.AddYears(1).Year.ToString() + "1231";
                    request.JFND = time1.AddYears(1).Year.ToString();
                }
                // FEHJ is the sum of every YJFE in PZXXLIST, and an amount that does not parse
                // counts as zero. Example: "120.5" and "abc" give a total of 120.5.
                Double dblZHYE = 0;
                foreach (var item in request.PZXXLIST)
                {
                    double dblSK = 0;
                    double.TryParse(item.YJFE, out dblSK);
                    dblZHYE += dblSK;
                }
                request.FEHJ = dblZHYE.ToString();
            }
            // Serializes the request to BaseDirectory plus DirName plus Filename, creating the
            // folder if needed. It reloads the file, strips all attributes from the second
            // top-level node when that node is ROOT, saves it again, and lets SetReport prepare
            // the upload from the file.
            if (upload.Result)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }
                CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                XmlDocument document = new XmlDocument();
                document.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                if (document.ChildNodes.Count >= 2 && document.ChildNodes[1].Name.ToUpper() == "ROOT")
                {
                    document.ChildNodes[1].Attributes.RemoveAll();
                }
                document.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                HttpCommon.SetReport(upload);
            }
            // The request is attached to the upload even when the checks failed, so callers can
            // still inspect what was built.
            upload.Tag = request;
            return upload;
        }

        /// <summary>
        /// 组织需要上传的文件
        /// </summary>
        /// <param name="upload"></param>
        /// <returns></returns>
        public override UpLoadFiles GetReportData(Worksheet sheet, UpLoadFiles upload, int index)
        {
            jfnd1 = "";
            SetEndAddRow(sheet);
            QUERY_CXJM_Response_V1_0 response = null;
            IObjectContainer db = DBHelper.GetDBM();
            IList<Model.QueryModel> queryModels = db.Query<Model.QueryModel>(s => s.Djxh == upload.Djxh
                && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
            if (queryModels.Count > 0)
            {
                response = queryModels[0].Data as QUERY_CXJM_Response_V1_0;
            }
            db.Close();

            List<Dictionary<string, Object>> param = GetDynamicValuesByIndex(sheet, index);


            SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST> model = new SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST>();
            model.SetList(param, "PZXXLIST", false);
            SBF_CXJM_YJFKPZBC_Request request = model.GetModel();

            // With a single enrollment record, every row maps to record 0. Otherwise the row index
            // is mapped to the record whose items hold that row, in sheet order.
            index = RecordOfRow(response.CXJM_RDXX.CBXX, index);//统账


            request.CBRLX = "1";
            request.DJXH = upload.Djxh;
            request.JBR = CommonParam.UserInfo.XM;
            request.NSRMC = response.DJ_ZRR.XM;
            request.NSRSBH = upload.Nsrsbh;
            request.SBJBJG_DM = response.CXJM_RDXX.CBXX[index].SBJBJG_DM; ;
            request.SBJBJG_MC = response.CXJM_RDXX.CBXX[index].SBJBJG_MC;
            request.SFZJHM = response.DJ_ZRR.SFZJHM;
            request.SFZJLX_DM = response.DJ_ZRR.SFZJLX_DM;
            request.ZGSWJG_DM = response.CXJM_RDXX.CBXX[index].ZGSWJG_DM;
            request.ZGSWJG_MC = response.CXJM_RDXX.CBXX[index].ZGSWJG_MC;
            request.SBBH = response.CXJM_RDXX.CBXX[index].RYBH;
            // XJRQ is copied as stored in the record's first CBXZ item, without reformatting.
            request.XJRQ = response.CXJM_RDXX.CBXX[index].CBXZ[0].XJRQ;
            upload.SBJKYH = response.DJ_SBF.SBJKYH;


            request.CBRYTSLB_DM = response.CXJM_RDXX.CBXX[index].CBXZ[0].CBRYTSLB_DM;
            request.SSXZQH_DM = response.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            request.JDXZ_DM = response.CXJM_RDXX.CBXX[index].CBXZ[0].JDXZ_DM;
            request.SQCZ_DM = response.CXJM_RDXX.CBXX[index].SQCZ_DM;
            request.JFRLX_DM = "0";
            request.ZGSWKS_DM = response.CXJM_RDXX.CBXX[index].ZGSWKS_DM;

            request.SBYWXTBM = "1200000101";
            request.XZLX_DM = "390";
            request.TCQ_BM = response.CXJM_RDXX.CBXX[index].CBXZ[0].TCQ_BM;
            request.SBHM = response.CXJM_RDXX.CBXX[index].SBHM;
            request.SSXZQH_DM = response.CXJM_RDXX.CBXX[index].SSXZQH_DM;

            List<string> listZSXM = new List<string>();

            foreach (var item in response.CXJM_RDXX.CBXX)
            {
                foreach (var item2 in item.CBXZ)
                {
                    if (!listZSXM.Contains(item2.ZSXM_DM))
                    {
                        listZSXM.Add(item2.ZSXM_DM);
                    }
                }
            }
            // The last non-empty M60BZ among the check entries whose ZSXM code appears in any
            // record is the value sent.
            foreach (var item in response.CXJM_CHECKS.CXJM_CHECK)
            {
                if (listZSXM.Contains(item.ZSXM_DM))
                {
                    foreach (Model.PeopleModel.CXJM.Response.CHECK_MESS check in item.CHECK_MESS)
                    {
                        if (!string.IsNullOrEmpty(check.M60BZ))
                        {
                            request.M60BZ = check.M60BZ;

                        }
                    }
                }
            }
            //缴费金额 应缴费额
            string patient = string.Empty;
            string cbryxz = response.CXJM_RDXX.CBXX[index].CBXZ[0].FWQSJ;

            upload.SbbdmList.Add("CXJMDY");
            for (int i = 0; i < param.Count; i++)
            {
                Dictionary<string, Object> dic1 = param[i];
                CommonFun.CheckDataCommon(upload, dic1, i + 1);
                if (string.IsNullOrEmpty(patient))
                {
                    patient = param[i]["JFND"].ToString();
                }
                else
                {
                    if (patient != param[i]["JFND"].ToString())
                    {
                        upload.Result = false;
                        upload.Error = "请选择同一年度缴费";
                    }
                }
                if (!string.IsNullOrEmpty(patient) && patient.Contains("|"))
                {
                    patient = patient.Split('|')[1];
                }

            }
            // The period derives from FWQSJ of the record's first item: 本年 keeps its year, and 次年
            // moves all three fields to the next year.
            if (upload.Result)
            {
                var provider = new CultureInfo("zh-CN", true);
                DateTime time1 = DateTime.ParseExact(cbryxz, "yyyyMMdd", provider);
                if (patient == "本年")
                {
                    jfnd1 = "本年";
                    request.SSSQ_Q = time1.Year.ToString() + "0101";
                    request.SSSQ_Z = time1.Year.ToString() + "1231";
                    request.JFND = time1.Year.ToString();
                }
                else if (patient == "次年")
                {
                    jfnd1 = "次年";
                    request.SSSQ_Q = time1.AddYears(1).Year.ToString() + "0101";
                    request.SSSQ_Z = time1.AddYears(1).Year.ToString() + "1231";
                    request.JFND = time1.AddYears(1).Year.ToString();
                }
                Double dblZHYE = 0;
                foreach (var item in request.PZXXLIST)
                {
                    double dblSK = 0;
                    double.TryParse(item.YJFE, out dblSK);
                    dblZHYE += dblSK;
                }
                request.FEHJ = dblZHYE.ToString();
            }
            // The file is written, cleaned of ROOT attributes and handed to SetReport only when
            // every check passed.
            if (upload.Result)
            {
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }
                CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                XmlDocument document = new XmlDocument();
                document.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                if (document.ChildNodes.Count >= 2 && document.ChildNodes[1].Name.ToUpper() == "ROOT")
                {
                    document.ChildNodes[1].Attributes.RemoveAll();
                }
                document.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                HttpCommon.SetReport(upload);
            }
            upload.Tag = request;
            return upload;


        }


        /// <summary>
        /// Requests tier parameters for one office pair and year. The key is stored in fields
        /// before sending, so AnalysisParamMessage, registered as the parse callback, can label
        /// what it caches. Failures are only logged, and the mouse handler then finds no tiers for
        /// that key.
        /// </summary>
        public void GetDCXX(string sbjbjgdm, string zgswjgdm, string nd)
        {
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
                    http.analysisInterfaceUpload = new HttpHelper.AnalysisInterfaceUpload(AnalysisParamMessage);
                    http.GetFromServer();
                }

            }
            catch (Exception e1)
            {
                CommonFun.Log("HTPersonalMultSheer获取档次信息失败", e1.ToString());

            }


        }

        /// <summary>
        /// Parses a successful XTCS response and caches it under the current key. An entry is added
        /// only if none with the same SBJBJG_DM, ZGSWJG_DM and ND exists, so repeated fetches for
        /// one key keep the first response. SetDataToSheet fetches the base year and the next year
        /// for each row, so duplicates are common. Parse errors are logged and nothing is added.
        /// </summary>
        private void AnalysisParamMessage(UpLoadFiles upload)
        {
            try
            {
                if (upload.Result)
                {
                    QUERY_SBF_XTCS_Response response = CommonFun.GetModelFromXML<QUERY_SBF_XTCS_Response>(upload.ResponseStr);
                    if (xtcsList.Where(r => r.SBJBJG_DM == _sbjbjgdm && r.ZGSWJG_DM == _zgswjgdm && r.ND == _nd).Count() == 0)
                    {
                        Model.PeopleModel.QUERY_SBF_XTCS_Request request = new Model.PeopleModel.QUERY_SBF_XTCS_Request();
                        request.SBJBJG_DM = _sbjbjgdm;
                        request.ZGSWJG_DM = _zgswjgdm;
                        request.ND = _nd;
                        request.Response = response;
                        xtcsList.Add(request);
                    }

                }
            }
            catch (Exception e1)
            {
                CommonFun.Log("HTPersonalMultSheer保存档次信息失败", e1.ToString());
            }
        }

        /// <summary>
        /// 上传报文
        /// </summary>
        /// <param name="upload"></param>
        /// <returns></returns>
        public override UpLoadFiles UpLoad(UpLoadFiles upload)
        {
            using (HttpHelper http = new HttpHelper("保存城乡居民应缴费款凭证打印信息", upload))
            {
                http.analysisInterfaceUpload = new HttpHelper.AnalysisInterfaceUpload(UploadResponse);
                http.GetFromServer();
            }
            return base.UpLoad(upload);
        }

        /// <summary>
        /// 报文解析
        /// </summary>
        /// <param name="upload"></param>
        public override void UploadResponse(UpLoadFiles upload)
        {
            if (upload.Result)
            {
                XmlDocument document = new XmlDocument();
                document.XmlResolver = null;
                document.LoadXml(upload.ResponseStr);
                if (document.GetElementsByTagName("RESULT").Count > 0)
                {
                    string result = document.GetElementsByTagName("RESULT")[0].InnerText;
                    if (result.ToLower() == "true")
                    {
                        upload.Result = true;
                        string text = document.GetElementsByTagName("DYSJ")[0].InnerText;
                        IFormatProvider provider = new CultureInfo("zh-CN", true);
                        upload.OperTime = DateTime.ParseExact(text, "yyyyMMddHHmmss", provider);
                        if (document.GetElementsByTagName("PZXH").Count > 0)
                            upload.PZXH = document.GetElementsByTagName("PZXH")[0].InnerText;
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
        /// Parses the registration query response and, when its code is "00000" and CXJM_BZ is Y,
        /// prepares and stores the person's record. Records without CBXZ items are dropped. Each
        /// item's category code sets the four flags, and for newborn items _ylxjrq is computed from
        /// the birth date and the stop month. The query is then stored with its YLXJRQ, Djxh and
        /// Nsrsbh. Other response codes copy the service message into query.Message.
        /// </summary>
        public override object ReadData(QueryModel query, string httpdata)
        {
            // Resets the category flags, message counter, message text and last-payable date left
            // over from the previous person.
            _ylxjrq = DateTime.Now;
            XSE_DM = false;
            GZYXET = false;
            YXXS = false;
            CNJM = false;
            index = 1;
            boxmsg = "";
            // An empty httpdata returns null after remembering the query.
            if (!string.IsNullOrEmpty(httpdata))
            {
                var dataModel = CommonFun.GetModelFromXML<QUERY_CXJM_Response_V1_0>(httpdata);
                if (dataModel != null && dataModel.SBDJ_SBF_CODE == "00000" &&
                    dataModel.CXJM_BZ.ToUpper() == "Y")
                {
                    List<string> strZSXM = new List<string>();
                    if (dataModel != null && dataModel.DJ_ZRR != null)
                    {
                        List<Model.PeopleModel.CXJM.Response.CBXX> listCBXX = new List<Model.PeopleModel.CXJM.Response.CBXX>();
                        // With no CBXX, or with none having CBXZ items, the method returns before
                        // anything is stored and before this.query is assigned.
                        if (dataModel.CXJM_RDXX.CBXX == null)
                        {
                            query.Message = "未查到该人员参保信息 ";
                            return null;
                        }
                        foreach (var item in dataModel.CXJM_RDXX.CBXX)
                        {
                            if (item.CBXZ != null)//解决校认定信息为null问题
                            {
                                listCBXX.Add(item);
                            }
                        }
                        if (listCBXX.Count == 0)
                        {
                            query.Message = "未查到该人员参保信息 ";
                            return null;
                        }
                        // The records are replaced by those with CBXZ items, so every later loop
                        // can index CBXZ safely.
                        dataModel.CXJM_RDXX.CBXX = listCBXX.ToArray();
                        foreach (var item in dataModel.CXJM_RDXX.CBXX)
                        {
                            if (item.CBXZ == null)
                            {
                                query.Message = "未查到该人员参保信息 ";
                                return null;
                            }
                            //拼接认定险种
                            foreach (Model.PeopleModel.CXJM.Response.CBXZ cbxz in item.CBXZ)
                            {
                                if (!strZSXM.Contains(cbxz.ZSXM_DM))
                                {
                                    strZSXM.Add(cbxz.ZSXM_DM);
                                }
                            }
                        }
                        foreach (var item in dataModel.CXJM_RDXX.CBXX)
                        {
                            if (item.CBXZ != null)
                            {
                                _cbrytslb_dm = item.CBXZ[0].CBRYTSLB_DM;
                            }
                        }
                        query.Message = "";
                        var provider = new CultureInfo("zh-CN", true);
                        foreach (var item in dataModel.CXJM_RDXX.CBXX)
                        {
                            foreach (Model.PeopleModel.CXJM.Response.CBXZ cbxz in item.CBXZ)
                            {
                                _cbrytslb_dm = cbxz.CBRYTSLB_DM;

                                XSE_DM = false;
                                GZYXET = false;
                                YXXS = false;
                                CNJM = false;


                                // Each code list is disjoint from the others, so one item sets at
                                // most one of XSE_DM, GZYXET, YXXS and CNJM. Codes outside all
                                // four lists leave every flag false. The flags are cleared before
                                // each item.
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000370":
                                    case "102120000371":
                                    case "102120000372":
                                    case "102120000373":
                                    case "102120000374":
                                    case "102120000375":
                                        XSE_DM = true;
                                        break;
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000350":
                                    case "102120000351":
                                    case "102120000352":
                                    case "102120000353":
                                    case "102120000354":
                                    case "102120000355":
                                        GZYXET = true;
                                        break;
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000330":
                                    case "102120000331":
                                    case "102120000332":
                                    case "102120000333":
                                    case "102120000334":
                                    case "102120000335":
                                    case "102120000336":
                                        YXXS = true;
                                        break;
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000310":
                                    case "102120000311":
                                    case "102120000312":
                                    case "102120000313":
                                    case "102120000314":
                                    case "102120000315":
                                    case "102120000316":
                                    case "102120000317":
                                    case "102120000318":
                                        CNJM = true;
                                        break;
                                }

                                // Walks every check entry whose ZSXM code appears in any record. A
                                // non-empty CHECK_JBJG copies MESS_JBJG into the query. Only
                                // newborn items go on to compute a date.
                                foreach (var item1 in dataModel.CXJM_CHECKS.CXJM_CHECK)
                                {
                                    if (strZSXM.Contains(item1.ZSXM_DM))
                                    {
                                        foreach (Model.PeopleModel.CXJM.Response.CHECK_MESS check in item1.CHECK_MESS)
                                        {
                                            if (!string.IsNullOrEmpty(check.CHECK_JBJG))
                                            {
                                                query.CHECK_JBJG = check.MESS_JBJG;
                                            }

                                            // The base date is always FWQSJ of the first record's
                                            // first item, whichever item is being processed.
                                            var date1 = DateTime.ParseExact(dataModel.CXJM_RDXX.CBXX[0].CBXZ[0].FWQSJ, "yyyyMMdd", provider);
                                            if (XSE_DM)
                                            {
                                                if (!string.IsNullOrEmpty(check.CSRQ))
                                                {
                                                    // First birthday of the newborn. For a birth on 29
                                                    // February, the next year's 29 February may not
                                                    // exist, the constructor throws, and the 28th of
                                                    // that month is used instead.
                                                    DateTime csrq = DateTime.ParseExact(check.CSRQ, "yyyyMMdd", provider);
                                                    DateTime sbcbsdjxx = new DateTime();
                                                    try
                                                    {
                                                        sbcbsdjxx = new DateTime(csrq.Year + 1, csrq.Month, csrq.Day);
                                                    }
                                                    catch (Exception)
                                                    {
                                                        sbcbsdjxx = new DateTime(csrq.Year + 1, csrq.Month, 28);
                                                    }
                                                    // provideCodeD is the last day of the TZJFYF month.
                                                    // Example: TZJFYF "...-04" gives 1 May minus a day,
                                                    // which is 30 April. A year of 9999 keeps the first
                                                    // of the month, because adding a month to December
                                                    // 9999 would overflow.
                                                    var date2 = DateTime.ParseExact(cbxz.TZJFYF, "yyyy-MM", provider);
                                                    var date3 = DateTime.ParseExact(cbxz.KSJFYF, "yyyy-MM", provider);
                                                    DateTime provideCodeD = new DateTime();
                                                    if (date2.Year == 9999)
                                                    {
                                                        provideCodeD = date2;
                                                    }
                                                    else
                                                    {
                                                        provideCodeD = new DateTime(date2.Year, date2.Month, 1);
                                                        provideCodeD = provideCodeD.AddMonths(1);
                                                        provideCodeD = provideCodeD.AddDays(-1);
                                                    }
                                                    DateTime d1 = new DateTime(date1.Year, 12, 31);
                                                    // _ylxjrq becomes the earliest of the first
                                                    // birthday, the end of the stop month and 31
                                                    // December of the base year. Example: a birth on 10
                                                    // May with a stop month of December and a base year
                                                    // ending first gives 31 December of the base year.
                                                    if (sbcbsdjxx < provideCodeD)
                                                    {
                                                        _ylxjrq = sbcbsdjxx;
                                                    }
                                                    else
                                                    {
                                                        _ylxjrq = provideCodeD;
                                                    }

                                                    if (d1 < _ylxjrq)
                                                    {
                                                        _ylxjrq = d1;
                                                    }
                                                    // d2 is 1 September of the year before the KSJFYF
                                                    // year. A birth before d2 or after the base date
                                                    // adds the not-yet-time message once, numbered by
                                                    // index.
                                                    var d2 = new DateTime(date3.Year - 1, 9, 1);
                                                    if (csrq < d2)
                                                    {
                                                        string strboxmsg = "新生儿出生日期为" + csrq.ToString("yyyy年MM月dd日") + "，未到开始缴费时间。";
                                                        if (!boxmsg.Contains(strboxmsg))
                                                        {
                                                            boxmsg += index + "、" + strboxmsg + "\n";
                                                            index++;
                                                        }
                                                    }
                                                    else if (csrq > date1)
                                                    {
                                                        string strboxmsg = "新生儿出生日期为" + csrq.ToString("yyyy年MM月dd日") + "，未到开始缴费时间。";
                                                        if (!boxmsg.Contains(strboxmsg))
                                                        {
                                                            boxmsg += index + "、" + strboxmsg + "\n";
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
                        // CNJM is left true when ReadData finishes. SetDataToSheet clears all
                        // flags before it uses them.
                        CNJM = true;
                    }
                    // _ylxjrq is still the current time unless a newborn item changed it. Literal
                    // "null" NSRSBH strings become empty before Nsrsbh is taken from DJ_ZRR. A new
                    // record is stored on each successful read, and SaveTime lets SetRDXXZRRFromDB
                    // pick the latest.
                    query.YLXJRQ = _ylxjrq;
                    IObjectContainer db = DBHelper.GetDBM();
                    query.InterfaceName = "QUERY_SBF_DJXX:CXJM";
                    query.Data = dataModel;
                    query.Djxh = dataModel.DJ_SBF.DJXH;
                    if (dataModel.DJ_SBF.NSRSBH == "null")
                    {
                        dataModel.DJ_SBF.NSRSBH = "";
                    }
                    if (dataModel.DJ_ZRR.NSRSBH == "null")
                    {
                        dataModel.DJ_ZRR.NSRSBH = "";
                    }
                    query.Nsrsbh = dataModel.DJ_ZRR.NSRSBH;
                    query.SaveTime = DateTime.Now;
                    db.Store(query);
                    db.Close();
                }
                // A non-"00000" code shows the service message. A "00000" response with CXJM_BZ N
                // shows CXJM_JK_MESS when that is non-empty.
                if (dataModel != null && dataModel.SBDJ_SBF_CODE != "00000")
                {
                    query.Message = dataModel.SBDJ_SBF_MESS;
                }
                else if (dataModel != null && dataModel.SBDJ_SBF_CODE == "00000" &&
                    dataModel.CXJM_BZ.ToUpper() == "N")
                {
                    if (!string.IsNullOrEmpty(dataModel.CXJM_JK_MESS))
                    {
                        query.Message = dataModel.CXJM_JK_MESS;
                    }
                }
                // The query is kept in a field because SetDataToSheet later writes YLXJRQ on it.
                // The parsed model is returned whatever the code was.
                this.query = query;
                return dataModel;
            }
            this.query = query;
            return null;
        }


        /// <summary>
        /// Category flags for the item being processed, shared by ReadData and SetDataToSheet and
        /// reset for each item.
        /// </summary>
        private bool XSE_DM = false;
        private bool GZYXET = false;
        private bool YXXS = false;
        private bool CNJM = false;
        /// <summary>
        /// Number prefixed to each message. ReadData sets it to 1, and SetDataToSheet does not
        /// reset it, so its numbering continues after any messages ReadData counted.
        /// </summary>
        int index = 1;
        QueryModel query = null;
        string boxmsg = "";
        /// <summary>
        /// Messages gathered across all rows. boxmsg holds only the current row's messages and is
        /// moved into boxmsg2 after each row, then shown in one box at the end.
        /// </summary>
        string boxmsg2 = "";
        /// <summary>
        /// Fills the sheet from a response with CXJM_BZ Y: first the read-only fixed cells, then
        /// one dynamic row per CBXZ item of every record, in record order. Per row it writes codes
        /// and names, chooses 本年 or 次年 in column 7 by category and dates, sets query.YLXJRQ, adds
        /// messages and fetches tiers. Finally it shows the messages and fills the move cells below
        /// the last row.
        /// </summary>
        public override void SetDataToSheet(Worksheet sheet, Object data)
        {
            SetDateCells();
            boxmsg = "";
            boxmsg2 = "";
            QUERY_CXJM_Response_V1_0 response = data as QUERY_CXJM_Response_V1_0;
            if (response != null && response.CXJM_BZ.ToUpper() == "Y")
            {
                // Fixed cells are made read-only whether or not a value was found.
                foreach (var key in _dicJDMCFixed.Keys)
                {
                    string p = key;
                    string v = _dicJDMCFixed[p];
                    Cell cell = sheet.GetCell(p);
                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(response, v);
                        if (cell.Data == null)
                            cell.Data = SaveModelUtil.GetObjectValue(response.DJ_ZRR, v);
                        // Fixed cells are looked up on the response root first, then on DJ_ZRR,
                        // then on the first CBXX record.
                        if (cell.Data == null && response.CXJM_RDXX.CBXX != null && response.CXJM_RDXX.CBXX.Length > 0) cell.Data = SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[0], v);
                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(v, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(v, cell.Data.ToString());
                        }
                        cell.IsReadOnly = true;
                    }
                }
                var provider = new CultureInfo("zh-CN", true);
                DateTime? cbryxz = null;

                int currrow = 0;
                XSE_DM = false;
                GZYXET = false;
                YXXS = false;
                CNJM = false;

                if (response.CXJM_RDXX.CBXX != null)
                    if (response.CXJM_RDXX.CBXX != null)
                    {
                        // Example: two records with two and one items give three rows. AddRow is
                        // called before the second and third, with offsets 0 and 1, so the
                        // template row is followed by the added ones.
                        for (int i = 0; i < response.CXJM_RDXX.CBXX.Length; i++)
                        {
                            for (int j = 0; j < response.CXJM_RDXX.CBXX[i].CBXZ.Length; j++)
                            {

                                if (currrow >= 1)
                                {
                                    AddRow(sheet, currrow - 1);
                                }
                                // CBRYXZ of this item. The branches below compare it against the
                                // literal values "2" to "8".
                                string cbryxz1 = response.CXJM_RDXX.CBXX[i].CBXZ[j].CBRYXZ;
                                _cbrytslb_dm = response.CXJM_RDXX.CBXX[i].CBXZ[j].CBRYTSLB_DM;
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000370":
                                    case "102120000371":
                                    case "102120000372":
                                    case "102120000373":
                                    case "102120000374":
                                    case "102120000375":
                                        XSE_DM = true;
                                        break;
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000350":
                                    case "102120000351":
                                    case "102120000352":
                                    case "102120000353":
                                    case "102120000354":
                                    case "102120000355":
                                        GZYXET = true;
                                        break;
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000330":
                                    case "102120000331":
                                    case "102120000332":
                                    case "102120000333":
                                    case "102120000334":
                                    case "102120000335":
                                    case "102120000336":
                                        YXXS = true;
                                        break;
                                }
                                switch (_cbrytslb_dm)
                                {
                                    case "102120000310":
                                    case "102120000311":
                                    case "102120000312":
                                    case "102120000313":
                                    case "102120000314":
                                    case "102120000315":
                                    case "102120000316":
                                    case "102120000317":
                                    case "102120000318":
                                        CNJM = true;
                                        break;
                                }
                                // The base date comes from the first record's first item for every
                                // row, so all rows share one base year.
                                var date1 = DateTime.ParseExact(response.CXJM_RDXX.CBXX[0].CBXZ[0].FWQSJ, "yyyyMMdd", provider);


                                //填充动态行信息
                                foreach (var key in _dicJDMCDynamic.Keys)
                                {
                                    string p = key;
                                    string v = _dicJDMCDynamic[p].ToUpper();
                                    Cell cellfrom = sheet.GetCell(p);
                                    Cell cell = sheet.GetCell(new CellPosition(cellfrom.Row + currrow, cellfrom.Column));
                                    if (cell != null)
                                    {
                                        switch (v)
                                        {
                                            case "ZSXM_DM":
                                                cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSXM_MC;
                                                cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSXM_DM;
                                                break;
                                            case "ZSPM_DM":
                                                cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSPM_MC;
                                                cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSPM_DM;
                                                break;
                                            case "ZSZM_DM":
                                                cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSZM_MC;
                                                cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[j].ZSZM_DM;
                                                break;
                                            case "JFND":
                                                cell.Tag = date1.Year.ToString();
                                                break;
                                            default:
                                                cell.Data = SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[i], v);
                                                if (cell.Data == null)
                                                    cell.Data = SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[i].CBXZ[j], v);
                                                if (cell.Data != null)
                                                {
                                                    if (v == "SBJBJG_MC")
                                                    {
                                                        cell.Tag = response.CXJM_RDXX.CBXX[i].SBJBJG_DM;
                                                    }
                                                    else
                                                    {
                                                        cell.Tag = cell.Data;
                                                    }
                                                    cell.Data = CommonFun.GetValueFromCode(v, cell.Data.ToString());

                                                }
                                                // cbryxz ends as FWQSJ of the last item that reached
                                                // the default branch. The SLRQ move cell later shows
                                                // it.
                                                cbryxz = DateTime.ParseExact(
                                                                response.CXJM_RDXX.CBXX[i].CBXZ[j].FWQSJ,
                                                                    "yyyyMMdd", provider);
                                                break;
                                        }
                                    }
                                }
                                // The set of ZSXM codes across all records is rebuilt for each
                                // row. It is the same every time.
                                List<string> listZSXM = new List<string>();
                                foreach (var item in response.CXJM_RDXX.CBXX)
                                {
                                    foreach (var item2 in item.CBXZ)
                                    {
                                        if (!listZSXM.Contains(item2.ZSXM_DM))
                                        {
                                            listZSXM.Add(item2.ZSXM_DM);
                                        }
                                    }
                                }
                                foreach (var item in response.CXJM_CHECKS.CXJM_CHECK)
                                {
                                    if (listZSXM.Contains(item.ZSXM_DM))
                                    {
                                        // numXSRKSSJ is reset for each check entry. It marks
                                        // whether that entry had a CSRQ for a newborn item, and an
                                        // entry without one adds the missing-birth-date message.
                                        int numXSRKSSJ = 0;
                                        foreach (Model.PeopleModel.CXJM.Response.CHECK_MESS check in item.CHECK_MESS)
                                        {

                                            if (!string.IsNullOrEmpty(check.M60BZ))
                                            {
                                                if (check.M60BZ.ToUpper() == "Y")
                                                {
                                                    string strboxmsg = "缴费人本年年满60周岁，如需缴费请至经办机构进行核定（提示校验）。";
                                                    if (!boxmsg.Contains(strboxmsg))
                                                    {
                                                        boxmsg += index + "、" + strboxmsg + "\n";
                                                        index++;
                                                    }
                                                }
                                            }

                                            if (XSE_DM)
                                            {
                                                if (!string.IsNullOrEmpty(check.CSRQ))
                                                {
                                                    numXSRKSSJ = 1;

                                                    DateTime csrq = DateTime.ParseExact(check.CSRQ, "yyyyMMdd", provider);
                                                    // Newborn rules: CBRYXZ other than "2", "3" or "4"
                                                    // gets a blocking message. Otherwise XSRBZ N picks a
                                                    // year when the base date is not after _ylxjrq, and
                                                    // shows the stop message when it is. XSRBZ Y gets
                                                    // the over-one-year message. An empty XSRBZ writes
                                                    // nothing.
                                                    if (cbryxz1 != "2" && cbryxz1 != "3" && cbryxz1 != "4")
                                                    {
                                                        string strboxmsg = "社区村组不是工作站，行政村，家庭户的新生儿限制自行缴费（拦截校验）。";
                                                        if (!boxmsg.Contains(strboxmsg))
                                                        {
                                                            boxmsg += index + "、" + strboxmsg + "\n";
                                                            index++;
                                                        }
                                                    }
                                                    else if (!string.IsNullOrEmpty(check.XSRBZ))
                                                    {
                                                        if (check.XSRBZ.ToUpper() == "N")
                                                        {
                                                            // The birth date has no time part, so exactly one of
                                                            // the before-1-September and after-31-August tests
                                                            // holds. A birth before September gives 本年.
                                                            if (csrq < new DateTime(csrq.Year, 9, 1))
                                                            {
                                                                if (date1 <= _ylxjrq)
                                                                {
                                                                    sheet[_startAddRow + currrow, 7] = "本年";
                                                                }
                                                                else
                                                                {
                                                                    string strboxmsg = "根据人社部门核定信息，缴费人已终止缴费，如有疑问可咨询人社部门（拦截校验）。";
                                                                    if (!boxmsg.Contains(strboxmsg))
                                                                    {
                                                                        boxmsg += index + "、" + strboxmsg + "\n";
                                                                        index++;
                                                                    }
                                                                }
                                                            }
                                                            // A birth after August gives 次年 when the child was
                                                            // born in the base year and 本年 otherwise. Example: a
                                                            // birth on 10 October of base year Y with an earlier
                                                            // base date gives 次年.
                                                            if (csrq > new DateTime(csrq.Year, 8, 31))
                                                            {
                                                                if (date1 <= _ylxjrq)
                                                                {
                                                                    if (csrq.Year == date1.Year)
                                                                    {
                                                                        sheet[_startAddRow + currrow, 7] = "次年";
                                                                    }
                                                                    else
                                                                    {
                                                                        sheet[_startAddRow + currrow, 7] = "本年";
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    string strboxmsg = "根据人社部门核定信息，缴费人已终止缴费，如有疑问可咨询人社部门（拦截校验）。";
                                                                    if (!boxmsg.Contains(strboxmsg))
                                                                    {
                                                                        boxmsg += index + "、" + strboxmsg + "\n";
                                                                        index++;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else if (check.XSRBZ.ToUpper() == "Y")
                                                        {
                                                            string strboxmsg = "新生儿满一周岁后不允许缴费开单，请变更参保人员身份（拦截校验）。";
                                                            if (!boxmsg.Contains(strboxmsg))
                                                            {
                                                                boxmsg += index + "、" + strboxmsg + "\n";
                                                                index++;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // CBRYXZ "6" adds its blocking message for any
                                            // category, once per row.
                                            if (cbryxz1 == "6")
                                            {
                                                string strboxmsg = "六大户人员限制自行缴费（拦截校验）。";
                                                if (!boxmsg.Contains(strboxmsg))
                                                {
                                                    boxmsg += index + "、" + strboxmsg + "\n";
                                                    index++;
                                                }
                                            }

                                            // For one fixed base year the cutoff cbsj is 1
                                            // September and the early last-payable date is 31
                                            // August. For every other year they are 1 July and 30
                                            // June.
                                            bool istr = false;
                                            if (date1.Year == new DateTime(2020, 1, 1).Year)
                                            {
                                                istr = true;
                                            }
                                            else
                                            {
                                                istr = false;
                                            }
                                            DateTime cbsj;
                                            if (istr)
                                            {
                                                cbsj = new DateTime(date1.Year, 9, 1);
                                            }
                                            else
                                            {
                                                cbsj = new DateTime(date1.Year, 7, 1);
                                            }

                                            // Adult rules: CBRYXZ outside "2" to "6" gets a
                                            // message. "5" always gives 本年, with _ylxjrq set to
                                            // the earlier of 31 December and the first day of the
                                            // TZJFYF month. Otherwise a base date before cbsj
                                            // gives 本年 with the early last-payable date, a date
                                            // after 31 August gives 次年 with 31 December of the
                                            // next year, and a date in between gives 本年 and leaves
                                            // YLXJRQ unchanged.
                                            if (CNJM)
                                            {
                                                if (cbryxz1 != "2" && cbryxz1 != "3" && cbryxz1 != "4" && cbryxz1 != "5" && cbryxz1 != "6")
                                                {
                                                    string strboxmsg = "社区村组不是工作站，行政村，家庭户，接续户的成年居民限制自行缴费（拦截校验）。";
                                                    if (!boxmsg.Contains(strboxmsg))
                                                    {
                                                        boxmsg += index + "、" + strboxmsg + "\n";
                                                        index++;
                                                    }
                                                }
                                                else if (cbryxz1 == "5")
                                                {
                                                    sheet[_startAddRow + currrow, 7] = "本年";

                                                    // TZJFYF has only a month, so it parses to the first
                                                    // day of that month. Example: "...-03" yields 1
                                                    // March, which is earlier than 31 December and
                                                    // becomes _ylxjrq.
                                                    var dates = DateTime.ParseExact(response.CXJM_RDXX.CBXX[0].CBXZ[0].TZJFYF, "yyyy-MM", provider);
                                                    var date333 = new DateTime(date1.Year, 12, 31);

                                                    if (date333 < dates)
                                                    {
                                                        _ylxjrq = date333;
                                                    }
                                                    else
                                                    {
                                                        _ylxjrq = dates;
                                                    }
                                                    query.YLXJRQ = _ylxjrq;
                                                }
                                                else if (date1 < cbsj)
                                                {
                                                    sheet[_startAddRow + currrow, 7] = "本年";
                                                    if (istr)
                                                    {
                                                        query.YLXJRQ = new DateTime(date1.Year, 8, 31);
                                                    }
                                                    else
                                                    {
                                                        query.YLXJRQ = new DateTime(date1.Year, 6, 30);
                                                    }
                                                }
                                                else if (date1 > new DateTime(date1.Year, 8, 31, 23, 59, 59))
                                                {
                                                    sheet[_startAddRow + currrow, 7] = "次年";
                                                    query.YLXJRQ = new DateTime(date1.Year + 1, 12, 31);
                                                }
                                                else
                                                {
                                                    sheet[_startAddRow + currrow, 7] = "本年";
                                                }
                                            }
                                            // Student rules mirror the adult date rules, but only
                                            // CBRYXZ "2", "3" or "4" passes. Example: a base date
                                            // in October of year Y gives 次年 and a YLXJRQ of 31
                                            // December of Y+1.
                                            if (YXXS)
                                            {
                                                if (cbryxz1 != "2" && cbryxz1 != "3" && cbryxz1 != "4")
                                                {
                                                    string strboxmsg = "院校学生人员限制自行缴费（拦截校验）。";
                                                    if (!boxmsg.Contains(strboxmsg))
                                                    {
                                                        boxmsg += index + "、" + strboxmsg + "\n";
                                                        index++;
                                                    }
                                                }
                                                else if ((cbryxz1 == "7" || cbryxz1 == "8") && jfnd1 == date1.Year.ToString() && date1 > new DateTime(date1.Year, 8, 31, 23, 59, 59) && date1 < new DateTime(date1.Year, 12, 31, 23, 59, 59))
                                                {
                                                    string strboxmsg = "村组性质为学校（包括中小学和院校），9至12月不允许补缴当年医疗保险费（拦截校验）。";
                                                    if (!boxmsg.Contains(strboxmsg))
                                                    {
                                                        boxmsg += index + "、" + strboxmsg + "\n";
                                                        index++;
                                                    }
                                                }
                                                else if (date1 < cbsj)
                                                {
                                                    sheet[_startAddRow + currrow, 7] = "本年";
                                                    if (istr)
                                                    {
                                                        query.YLXJRQ = new DateTime(date1.Year, 8, 31);
                                                    }
                                                    else
                                                    {
                                                        query.YLXJRQ = new DateTime(date1.Year, 6, 30);
                                                    }
                                                }
                                                else if (date1 > new DateTime(date1.Year, 8, 31, 23, 59, 59))
                                                {
                                                    sheet[_startAddRow + currrow, 7] = "次年";
                                                    query.YLXJRQ = new DateTime(date1.Year + 1, 12, 31);
                                                }
                                                else
                                                {
                                                    sheet[_startAddRow + currrow, 7] = "本年";
                                                }
                                            }
                                            // For this category, GZYXM18BZ Y gets the
                                            // change-identity message. Any other non-empty value
                                            // applies the student-style checks and dates. An empty
                                            // flag writes nothing for the row.
                                            if (GZYXET)
                                            {
                                                if (!string.IsNullOrEmpty(check.GZYXM18BZ))
                                                {
                                                    if (check.GZYXM18BZ == "Y")
                                                    {
                                                        string strboxmsg = "在经办机构变更人员身份（拦截校验）。";
                                                        if (!boxmsg.Contains(strboxmsg))
                                                        {
                                                            boxmsg += index + "、" + strboxmsg + "\n";
                                                            index++;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (cbryxz1 != "2" && cbryxz1 != "3" && cbryxz1 != "4")
                                                        {
                                                            string strboxmsg = "高中以下学生儿童，未满18周岁，限制自行缴费（拦截校验）。";
                                                            if (!boxmsg.Contains(strboxmsg))
                                                            {
                                                                boxmsg += index + "、" + strboxmsg + "\n";
                                                                index++;
                                                            }
                                                        }
                                                        else if (date1 < cbsj)
                                                        {
                                                            sheet[_startAddRow + currrow, 7] = "本年";
                                                            if (istr)
                                                            {
                                                                query.YLXJRQ = new DateTime(date1.Year, 8, 31);
                                                            }
                                                            else
                                                            {
                                                                query.YLXJRQ = new DateTime(date1.Year, 6, 30);
                                                            }
                                                        }
                                                        else if (date1 > new DateTime(date1.Year, 8, 31, 23, 59, 59))
                                                        {
                                                            sheet[_startAddRow + currrow, 7] = "次年";
                                                            query.YLXJRQ = new DateTime(date1.Year + 1, 12, 31);
                                                        }
                                                        else
                                                        {
                                                            sheet[_startAddRow + currrow, 7] = "本年";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Added once for each check entry of a newborn item that
                                        // carried no CSRQ.
                                        if (numXSRKSSJ == 0 && XSE_DM)
                                        {
                                            string strboxmsg = "出生日期没有维护，请核实后申报。";
                                            if (!boxmsg.Contains(strboxmsg))
                                            {
                                                boxmsg += index + "、" + strboxmsg + "\n";
                                                index++;
                                            }
                                        }
                                    }
                                }

                                // Tiers are fetched for the base year and the next so the picker
                                // can serve either choice. With several records, only the record
                                // this row belongs to is fetched. With one record it is fetched
                                // for every row.
                                if (response.CXJM_RDXX.CBXX.Length > 1)
                                {
                                    //统账
                                    for (int i1 = 0; i1 < response.CXJM_RDXX.CBXX.Length; i1++)
                                    {
                                        // Only the record the current row belongs to is fetched,
                                        // and only when column 7 of the row holds a value.
                                        if (i1 == i)
                                            if (sheet[_startAddRow + currrow, 7] != null)
                                            {
                                                GetDCXX(response.CXJM_RDXX.CBXX[i1].SBJBJG_DM, response.CXJM_RDXX.CBXX[i1].ZGSWJG_DM,
                                                    date1.Year.ToString());
                                                GetDCXX(response.CXJM_RDXX.CBXX[i1].SBJBJG_DM, response.CXJM_RDXX.CBXX[i1].ZGSWJG_DM,
                                                    (date1.Year + 1).ToString());
                                            }
                                    }

                                }
                                else
                                {
                                    for (int i2 = 0; i2 < response.CXJM_RDXX.CBXX.Length; i2++)
                                    {
                                        if (sheet[_startAddRow + currrow, 7] != null)
                                        {
                                            GetDCXX(response.CXJM_RDXX.CBXX[i2].SBJBJG_DM, response.CXJM_RDXX.CBXX[i2].ZGSWJG_DM,
                                                 date1.Year.ToString());
                                            GetDCXX(response.CXJM_RDXX.CBXX[i2].SBJBJG_DM, response.CXJM_RDXX.CBXX[i2].ZGSWJG_DM,
                                                (date1.Year + 1).ToString());
                                        }
                                    }
                                }

                                // Column 1 gets a one-based sequence number. The flags are then
                                // cleared and the row's messages moved to boxmsg2. Because boxmsg
                                // is emptied after each row, the same message can appear once per
                                // row.
                                var ggg = sheet.GetCell(new CellPosition(_startAddRow + currrow, 1));
                                if (ggg != null)
                                    ggg.Data = currrow + 1;
                                currrow++;

                                XSE_DM = false;
                                GZYXET = false;
                                YXXS = false;
                                CNJM = false;
                                boxmsg2 = boxmsg2 + boxmsg;
                                boxmsg = "";
                            }
                        }
                    }

                // All rows' messages appear together in one dialog, each line numbered by index.
                if (!string.IsNullOrEmpty(boxmsg2))
                {
                    MessageBox.Show(boxmsg2, MessageBoxStyle.HTOrange);
                }

                // The move cells sit below the dynamic rows, so with more than one row they are
                // shifted down by currrow-1. Example: three rows move each cell two rows down.
                // SLRQ uses cbryxz when one was parsed and today's date otherwise.
                foreach (var key in _dicJDMCMove.Keys)
                {
                    string p = key;
                    string v = _dicJDMCMove[p].ToUpper();
                    Cell cell = sheet.GetCell(p);
                    if (currrow - 1 != 0)
                    {
                        cell = sheet.GetCell(new CellPosition(cell.Row + currrow - 1, cell.Column));
                    }
                    if (cell != null)
                    {
                        switch (v.ToUpper())
                        {
                            case "SLSWJG": cell.Data = CommonParam.UserInfo.ZGSWJG_MC; break;
                            case "SLR": cell.Data = CommonParam.UserInfo.XM; break;
                            case "SLRQ": cell.Data = cbryxz.HasValue ? cbryxz.Value.ToString("yyyy年MM月dd日") : DateTime.Now.ToString("yyyy年MM月dd日"); break;
                            default:
                                break;
                        }
                    }
                }


            }
        }


        /// <summary>
        /// Builds the daily declaration request from all dynamic rows: GetDynamicValues reads them
        /// as dictionaries, which become the sbfJfsbbmxDTO items of sbfJfsbbmxList. The request is
        /// returned as an object.
        /// </summary>
        public override object GetSBDataFromSheet(Worksheet sheet)
        {
            SbfCxjmRcSbYzxxBcRequest request = new SbfCxjmRcSbYzxxBcRequest();

            List<Dictionary<string, Object>> listValues = GetDynamicValues(sheet);
            SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO> saveModel = new SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO>();
            saveModel.SetList(listValues, "sbfJfsbbmxDTO", false);
            request.sbfJfsbbmxList = saveModel.GetModel();

            return request;
        }
    }
}
