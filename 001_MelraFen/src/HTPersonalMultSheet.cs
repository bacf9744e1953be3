/*
 * Drives a ReoGrid sheet for a per-person contribution declaration. ReadData parses the
 * registration reply, caches it in the local database and calls GetDCXX once per CBXX entry;
 * AnalysisParamMessage then stores the returned grade parameters under the agency pair and the
 * current year. SetDataToSheet writes the reply into fixed cells and into one dynamic row per CBXZ
 * item, keeping codes in cell tags. Releasing the mouse on column 8 of a dynamic row reads those
 * tags, looks up the cached grades and lets the user pick one, which fills columns 8 and 9.
 * GetReportData builds and saves the voucher XML for a row from the newest cached reply, and
 * UpLoad sends it while UploadResponse reads back the result.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel;
using MelraFen.Model.PeopleModel.CXJM;
using MelraFen.Model.PeopleModel.CXJM.Response;
using MelraFen.Model.PersonalModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using unvell.ReoGrid;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.Events;

namespace MelraFen
{
    /// <summary>
    /// Sheet handler for the HTMultSheet hooks. Dynamic rows run from the start row up to, but not
    /// including, the end row. The end row takes the column 9 total, and the row below it holds the
    /// checkbox pair.
    /// </summary>
    public class HTPersonalMultSheet : HTMultSheet
    {
        /// <summary>
        /// Owner window for the grade-selection dialog, set through MainWindow; if it is left null,
        /// the dialog opens with no owner.
        /// </summary>
        private Window _mainWindow;
        /// <summary>
        /// Template for this sheet: the .rgf file in the cellfiles folder under the application
        /// base directory, so the path follows wherever the program runs from.
        /// </summary>
        public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\社会保险费缴费申报表（适用城乡居民个人）养老.rgf";
        }

        /// <summary>
        /// Sets the controls, makes row 5 the first dynamic row and hooks the mouse-up handler, all
        /// before base.Load runs, so the start row is already set when the base class loads the
        /// sheet.
        /// </summary>
        public override void Load(Worksheet sheet)
        {
            this.SetControl(sheet);

            this.SetStartAddRow(5);

            sheet.CellMouseUp += sheet_CellMouseUp;

            base.Load(sheet);
        }

        public Window MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        /// <summary>
        /// Opens the grade picker when the mouse is released on column 8 of a dynamic row; clicks
        /// anywhere else do nothing. Any exception, such as a malformed tag or an amount that will
        /// not parse, is logged and shown as a message box instead of propagating.
        /// </summary>
        private void sheet_CellMouseUp(object sender, CellMouseEventArgs e)
        {
            try
            {
                Worksheet sheet = sender as Worksheet;

                //重新检测结束行
                SetEndAddRow(sheet);
                // Only rows from the start row up to the freshly recomputed end row qualify; the
                // end row itself holds the total that Calc writes.
                if (e.Cell != null && e.Cell.Row >= _startAddRow && e.Cell.Row < _endAddRow)
                {
                    if (e.Cell.Column == 8)
                    {
                        string sbjbjmdg = string.Empty;
                        string swjgmdg = string.Empty;
                        string zsxm = string.Empty;
                        string zspm = string.Empty;
                        string zszm = string.Empty;
                        // Column 2 of the clicked row carries a tag of the form
                        // "SBJBJG_DM,ZGSWJG_DM", as SetDataToSheet writes for the SBJBJG_MC field.
                        // A tag with no comma makes the [1] index throw, which lands in the catch.
                        Cell cell = sheet.GetCell(new CellPosition(e.Cell.Row, 2));
                        if (cell != null)
                        {
                            if (cell.Tag != null)
                            {
                                sbjbjmdg = cell.Tag.ToString().Split(',')[0];
                                swjgmdg = cell.Tag.ToString().Split(',')[1];
                            }
                        }

                        //清空各行的档次和实缴额
                        for (int i = _startAddRow; i < _endAddRow; i++)
                        {
                            // Only the clicked row keeps its grade and amount. Columns 8 and 9 of
                            // every other dynamic row are cleared, even if the user then cancels
                            // the dialog.
                            Cell cellDCZL = sheet.GetCell(new CellPosition(i, 8));
                            Cell cellDCJE = sheet.GetCell(new CellPosition(i, 9));
                            if (cellDCZL != null && i != e.Cell.Row)
                                cellDCZL.Data = null;
                            if (cellDCJE != null && i != e.Cell.Row)
                                cellDCJE.Data = null;
                        }

                        // Looks up the cached grade parameters by example, using the agency pair
                        // and the current year. AnalysisParamMessage always stores under the
                        // current year, whatever year GetDCXX was asked for, so the keys line up.
                        // With no cached record, dcList stays empty.
                        QUERY_SBF_XTCS_Request request = new QUERY_SBF_XTCS_Request();
                        request.SBJBJG_DM = sbjbjmdg;
                        request.ZGSWJG_DM = swjgmdg;
                        request.ND = DateTime.Now.Year.ToString();
                        List<CXJM_DCXX_Row> dcList = new List<CXJM_DCXX_Row>();
                        var db = DBHelper.GetDBM();
                        var result = db.QueryByExample(request);
                        if (result.HasNext())
                        {
                            // Only the first matching cached record is used.
                            QUERY_SBF_XTCS_Request req = result.Next() as QUERY_SBF_XTCS_Request;
                            dcList = req.Response.CXJM_DCXX.DCXX.ToList();
                        }
                        db.Close();

                        cell = sheet.GetCell(new CellPosition(e.Cell.Row, 4));
                        if (cell != null && cell.Tag != null)
                            zsxm = cell.Tag.ToString();
                        //支持品目
                        cell = sheet.GetCell(new CellPosition(e.Cell.Row, 5));
                        if (cell != null && cell.Tag != null)
                            zspm = cell.Tag.ToString();
                        //支持征免品目
                        cell = sheet.GetCell(new CellPosition(e.Cell.Row, 6));
                        if (cell != null && cell.Tag != null)
                            zszm = cell.Tag.ToString();
                        
                        // Keeps only grades for the row's agency and for the item, sub-item and
                        // exemption codes read from the tags of columns 4 to 6, ordered by numeric
                        // DCJE. Amounts "1000" and "200" therefore sort as 200 then 1000, where
                        // string order would reverse them. A non-numeric DCJE throws into the
                        // catch.
                        dcList = dcList.Where(l => l.SBJBJG_DM == sbjbjmdg && l.ZSXM_DM == zsxm && l.ZSPM_DM == zspm && l.ZSZM_DM == zszm).OrderBy(l => double.Parse(l.DCJE)).ToList();
                        // Drops entries that DistinctItemComparer treats as equal; Distinct keeps
                        // first occurrences in order, so the dialog still receives the list in
                        // ascending amount order.
                        dcList = dcList.Distinct(new DistinctItemComparer()).ToList();
                        if (dcList.Count > 0)
                        {
                            //之前选中的
                            CXJM_DCXX_Row before = null;
                            // The grade row stored in the clicked cell's tag by an earlier pick is
                            // handed to the dialog; a tag of any other type gives null.
                            if (e.Cell != null && e.Cell.Tag != null)
                            {
                                before = e.Cell.Tag as CXJM_DCXX_Row;
                            }
                            CXJMJFDCWindow win = new CXJMJFDCWindow(dcList, before, zszm);
                            win.Owner = _mainWindow;
                            if (win.ShowDialog() == true)
                            {
                                if (win.SelectCXJMDXCC != null)
                                {
                                    // Column 8 shows YJFEDC and keeps the whole grade row in its
                                    // tag for the next click; column 9 gets DCJE, which Calc adds
                                    // into the total.
                                    e.Cell.Data = win.SelectCXJMDXCC.YJFEDC;
                                    e.Cell.Tag = win.SelectCXJMDXCC;
                                    cell = sheet.GetCell(new CellPosition(e.Cell.Row, 9));
                                    if (cell != null)
                                        cell.Data = win.SelectCXJMDXCC.DCJE;
                                }
                            }
                        }
                        else
                        {
                            // An empty filtered list, from either no cached parameters or no
                            // matching codes, shows a message instead of the dialog.
                            MessageBox.Show("查询档次信息失败，重新获取登记信息", MessageBoxStyle.HTOrange);
                        }
                    }
                }
            }
            catch(Exception exp)
            {
                MessageBox.Show("查询档次信息失败，重新登录系统", MessageBoxStyle.HTOrange);
                CommonFun.Log("HTPersonalMultSheet点击档次发生异常", exp.ToString());
            }
        }

        public override void SetDateCells()
        {
        }

        /// <summary>
        /// Blanks columns 0 through 8 of the given row, nine cells in all; column 9 keeps its
        /// value.
        /// </summary>
        public override void InitRow(Worksheet sheet, int index)
        {
            for (int i = 0; i <= 8; i++)
            {
                sheet[index, i] = "";
            }//end for
        }

        public override void CopyFormal(Worksheet sheet)
        {
        }

        /// <summary>
        /// Adds the ChangeNumber value of column 9 for each dynamic row and writes the sum into
        /// column 9 of the end row. For example, rows holding 100, 250 and 0 give 350.
        /// </summary>
        public override void Calc(Worksheet sheet)
        {
            double dynamicTotal = 0;
            for (int i = StartAddRow; i < EndAddRow; i++)
            {
                dynamicTotal += ChangeNumber(sheet, i, 9);
            }

            sheet[EndAddRow, 9] = dynamicTotal;
        }

        /// <summary>
        /// A checked box in column 9 or 10 unchecks the other column's box in the row just below
        /// the end row, so at most one of the pair stays checked. Unchecking a box changes nothing,
        /// so both can end up clear. The partner cell must have a CheckBoxCell body.
        /// </summary>
        public override void CheckBox(Worksheet sheet, CheckBoxCell checkbox)
        {
            if (checkbox.IsChecked)
            {
                //重新检测结束行
                SetEndAddRow(sheet);
                Cell cell = null;
                CheckBoxCell cb = null;
                //选择的是首次缴费
                if (checkbox.Cell.Column == 9)
                {
                    //得选择续缴人员类型
                    cell = sheet.GetCell(EndAddRow + 1, 10);
                    cb = cell.Body as CheckBoxCell;
                    cb.IsChecked = !checkbox.IsChecked;
                }//如果选择续缴
                else if (checkbox.Cell.Column == 10)
                {
                    cell = sheet.GetCell(EndAddRow + 1, 9);
                    cb = cell.Body as CheckBoxCell;
                    cb.IsChecked = !checkbox.IsChecked;
                }
            }
        }

        /// <summary>
        /// Deletes every cached registration record for the query's taxpayer number, or for its ID
        /// number when the taxpayer number is empty, commits only when something was found, and
        /// returns null.
        /// </summary>
        public override object GetDataFromDB(QueryModel query)
        {
            QUERY_CXJM_Response_V1_0 response = null;
            var db = DBHelper.GetDBM();

            //如果纳税人识别号不为空的话，采用识别号查询
            if (!string.IsNullOrEmpty(query.Nsrsbh))
            {
                var listQuery = db.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
                if (listQuery.Count > 0)
                {
                    foreach(var q in listQuery)
                    {
                        var dbquery = q;
                        db.Delete(dbquery);
                    }
                    db.Commit();
                }
            }//否则采用证件号码
            else
            {
                var listQuery = db.Query<QueryModel>(s => s.Sfzjhm == query.Sfzjhm && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
                if (listQuery.Count > 0)
                {
                    foreach (var q in listQuery)
                    {
                        var dbquery = q;
                        db.Delete(dbquery);
                    }
                    db.Commit();
                }
            }
            db.Close();

            return response;
        }

        /// <summary>
        /// Builds the registration query with CBRLX fixed to "1" and ZSXMDM to "10210". It contacts
        /// the server only if SetReport leaves Result true, and returns the upload either way, so
        /// the caller has to check Result.
        /// </summary>
        public override UpLoadFiles GetDataFromWeb(QueryModel query)
        {
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_DJXXModel();

            XmlTreeNode rootNode = new XmlTreeNode("ROOT");
            rootNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            rootNode.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1"));
            rootNode.ChildrenNode.Add(new XmlTreeNode("SFZJLX_DM", query.Sfzjlx_dm));
            rootNode.ChildrenNode.Add(new XmlTreeNode("SFZJHM", query.Sfzjhm));
            rootNode.ChildrenNode.Add(new XmlTreeNode("ZSXMDM", "10210"));//如果是人员类型为灵活就业人员的话，就传入为70
            HttpCommon.SetReport(upload, rootNode);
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
        /// Refills fixed cells from the newest cached record for this taxpayer number (for the ID
        /// number when it is empty) and returns that record in place of the query. With no record,
        /// only the acceptance cells are filled.
        /// </summary>
        public override QueryModel SetRDXXZRRFromDB(Worksheet sheet, QueryModel query)
        {
            QUERY_CXJM_Response_V1_0 response = null;
            var db = DBHelper.GetDBM();

            //查询返回的数据  利用DataList保存
            var list = db.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && (!string.IsNullOrEmpty(query.Nsrsbh) || s.Sfzjhm == query.Sfzjhm) && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").OrderByDescending(s => s.SaveTime).ToList();
            if (list.Count > 0)
            {
                response = list[0].Data as QUERY_CXJM_Response_V1_0;
                query = list[0];
            }
            db.Close();

            // Unlike SetDataToSheet, fixed cells here read only DJ_ZRR, then go through the same
            // code-to-text and GetRDXXValue conversions.
            if (response != null)
            {
                //查询报文的数据
                foreach (var key in _dicJDMCFixed.Keys)
                {
                    string jdbm = key;
                    string jdzdm = _dicJDMCFixed[jdbm];
                    var cell = sheet.GetCell(jdbm);
                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(response.DJ_ZRR, jdzdm);
                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(jdzdm, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(jdzdm, cell.Data.ToString());
                        }

                    }
                }
            }

            //需要移动
            foreach (var key in _dicJDMCMove.Keys)
            {
                // The acceptance cells are filled even when no record was found: the tax office
                // name and user name come from the logged-in user, and the date is today's. The
                // cells are read at their template addresses, with no shift for added rows.
                string jdbm = key;
                string jdzdm = _dicJDMCMove[jdbm].ToUpper();
                var cell = sheet.GetCell(jdbm);
                if (cell != null)
                {
                    //受理税务机关
                    if (jdzdm.ToUpper() == "SLSWJG")
                    {
                        cell.Data = CommonParam.UserInfo.ZGSWJG_MC;
                    }//受理人
                    else if (jdzdm.ToUpper() == "SLR")
                    {
                        cell.Data = CommonParam.UserInfo.XM;
                    }//受理日期
                    else if (jdzdm.ToUpper() == "SLRQ")
                    {
                        cell.Data = DateTime.Now.ToString("yyyy年MM月dd日");
                    }
                }
            }
            // Returns the cached record when one was found, so the caller gets its Djxh and stored
            // data; otherwise it returns the query that was passed in.
            return query;
        }

        /// <summary>
        /// Collects one row's values into a single dictionary keyed by field code, with the start
        /// row as the template. For each column whose start-row address is a dynamic key, the cell
        /// index rows below supplies the value, so index 0 is the start row itself.
        /// </summary>
        public List<Dictionary<string, object>> GetDynamicValuesByIndex(Worksheet sheet, int index)
        {
            List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
            Dictionary<string, object> dicXML = new Dictionary<string, object>();
            for (int i = 0; i < sheet.Columns; i++)
            {
                var cell = sheet.GetCell(_startAddRow, i);
                if (cell != null && _dicJDMCDynamic.ContainsKey(cell.Address))
                {
                    string zdzdm = _dicJDMCDynamic[cell.Address];
                    var cell1 = sheet.GetCell(_startAddRow + index, i);
                    if (cell1 != null)
                    {
                        // The first column mapped to a field code wins. A tagged cell yields
                        // "Tag|Data", so Tag "A1" with Data "X" gives "A1|X"; an untagged cell
                        // yields its Data alone.
                        if (!dicXML.ContainsKey(zdzdm))
                        {
                            if (cell1.Tag != null)
                            {
                                dicXML.Add(zdzdm, cell1.Tag + "|" + cell1.Data);
                            }
                            else
                            {
                                dicXML.Add(zdzdm, cell1.Data);
                            }
                        }
                    }
                }
                if (cell != null)
                {
                    var cell1 = sheet.GetCell(_startAddRow + index, i);
                    //征收项目的Tag存放了户登记序号户
                    if (i == 0 && cell1 != null && cell1.Tag != null)
                    {
                        // Stored once under "hdxx" as the raw tag object, not joined with the
                        // data.
                        if (!dicXML.ContainsKey("hdxx"))
                            dicXML.Add("hdxx", cell1.Tag);
                    }
                }
            }

            // The list holds one dictionary, or none when no mapped cell was found, so callers see
            // zero or one entry.
            if (dicXML.Count > 0)
            {
                list.Add(dicXML);
            }
            return list;
        }

        /// <summary>
        /// Builds and saves the voucher request for one row. index picks the sheet row, and the
        /// CBXX entry is the one whose CBXZ rows hold that row, in the order of CBXX as returned.
        /// </summary>
        public override UpLoadFiles GetReportData(Worksheet sheet, UpLoadFiles upload, int index)
        {
            SetEndAddRow(sheet);

            QUERY_CXJM_Response_V1_0 response = null;
            var db = DBHelper.GetDBM();
            // Reads the newest cached reply for this registration number; all the field reads
            // below depend on that reply being present.
            var list = db.Query<QueryModel>(s => s.Djxh == upload.Djxh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
            //只查询最新的那条记录
            list = list.OrderByDescending(p => p.SaveTime).ToList();
            if (list.Count > 0)
            {
                response = list[0].Data as QUERY_CXJM_Response_V1_0;
            }
            db.Close();

            //需要传输的动态的数据
            var dvalue = GetDynamicValuesByIndex(sheet, index);

            // SaveModel builds the request and fills its PZXXLIST items from the row dictionary.
            SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST> save = new SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST>();
            save.SetList(dvalue, "PZXXLIST", false);
            var req = save.GetModel();

            // From here on, index selects a CBXX entry rather than a sheet row. Each field below
            // reads that entry, or the first item of its CBXZ.
            index = RecordOfRow(response.CXJM_RDXX.CBXX, index);

            req.CBRLX = "1";
            req.DJXH = upload.Djxh;
            req.JBR = CommonParam.UserInfo.XM;
            req.NSRMC = response.DJ_ZRR.XM;
            req.NSRSBH = upload.Nsrsbh;
            req.SBJBJG_DM = response.CXJM_RDXX.CBXX[index].SBJBJG_DM;
            req.SBJBJG_MC = response.CXJM_RDXX.CBXX[index].SBJBJG_MC;
            req.SFZJHM = response.DJ_ZRR.SFZJHM;
            req.SFZJLX_DM = response.DJ_ZRR.SFZJLX_DM;
            req.ZGSWJG_DM = response.CXJM_RDXX.CBXX[index].ZGSWJG_DM;
            req.ZGSWJG_MC = response.CXJM_RDXX.CBXX[index].ZGSWJG_MC;

            req.SBBH = response.CXJM_RDXX.CBXX[index].RYBH;

            req.XJRQ = response.CXJM_RDXX.CBXX[index].CBXZ[0].XJRQ;
            // The bank code goes on the upload, not on the request.
            upload.SBJKYH = response.DJ_SBF.SBJKYH;
            req.CBRYTSLB_DM = response.CXJM_RDXX.CBXX[index].CBXZ[0].CBRYTSLB_DM;
            req.SSXZQH_DM = response.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            req.JDXZ_DM = response.CXJM_RDXX.CBXX[index].CBXZ[0].JDXZ_DM;
            req.SQCZ_DM = response.CXJM_RDXX.CBXX[index].SQCZ_DM;//隶属关系???居民社保费没有这些地址，直接参考登记信息测试环境暂时传的
            // JFRLX_DM, SBYWXTBM and XZLX_DM are fixed literals, not read from the reply.
            req.JFRLX_DM = "0";
            req.ZGSWKS_DM = response.CXJM_RDXX.CBXX[index].ZGSWKS_DM;
            req.SBYWXTBM = "1200000101";
            req.XZLX_DM = "170";
            req.TCQ_BM = response.CXJM_RDXX.CBXX[index].CBXZ[0].TCQ_BM;
            req.SBHM = response.CXJM_RDXX.CBXX[index].SBHM;

            //需要查询此次缴费的征收项目是否有涉及到人员信息（纳税人基本信息）的
            //如果有，要把人员信息的60周岁设置到报文中
            req.SSXZQH_DM = response.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            // Gathers the item codes of every CBXX entry, not just the selected one, without
            // duplicates; a check whose ZSXM_DM is among them can supply M60BZ.
            List<string> listCBZS = new List<string>();
            foreach (CBXX cbxx in response.CXJM_RDXX.CBXX)
            {
                foreach (CBXZ cbxz in cbxx.CBXZ)
                {
                    if (!listCBZS.Contains(cbxz.ZSXM_DM))
                    {
                        listCBZS.Add(cbxz.ZSXM_DM);
                    }
                }
            }

            //如果数据有60周岁标志的话，设置到报文中
            if (response.CXJM_CHECKS != null && response.CXJM_CHECKS.CXJM_CHECK != null)
            {
                // Each non-empty M60BZ in a matching check overwrites the previous one, so the
                // last one in reply order is sent.
                foreach (CXJM_CHECK cXJM_CHECK in response.CXJM_CHECKS.CXJM_CHECK)
                {
                    if (listCBZS.Contains(cXJM_CHECK.ZSXM_DM))
                    {
                        foreach (CHECK_MESS check in cXJM_CHECK.CHECK_MESS)
                        {
                            if (!string.IsNullOrEmpty(check.M60BZ))
                            {
                                req.M60BZ = check.M60BZ;
                            }
                        }
                    }
                }
            }
            
            // first holds the JFND text of the first row. Any later row with a different value
            // sets Result false with an error, so all rows must share one year choice.
            string first = string.Empty;
            string fwqsj = response.CXJM_RDXX.CBXX[index].CBXZ[0].FWQSJ;  //服务起始时间 20190101
            // CXJMDY is added to SbbdmList on every call, before any row is checked.
            upload.SbbdmList.Add("CXJMDY");
            for (int i = 0; i < dvalue.Count; i++)
            {
                Dictionary<string, object> dValue = dvalue[i];
                CommonFun.CheckDataCommon(upload, dValue, i + 1);
                if (string.IsNullOrEmpty(first))
                {
                    first = dvalue[i]["JFND"].ToString();
                }
                else
                {
                    if (first != dvalue[i]["JFND"].ToString())
                    {
                        upload.Result = false;
                        upload.Error = "请选择同一年度缴费";
                    }
                }
            }
            if (upload.Result)
            {
                //缴费年度是次年的话，缴费起止时间就是次年
                CultureInfo culture = new CultureInfo("zh-CN", true);
                // FWQSJ is parsed as yyyyMMdd. For a start date in year Y, "本年" sends the period
                // Y0101 to Y1231 with JFND Y, and "次年" sends the same span for Y+1. Any other JFND
                // value leaves these three fields unset.
                DateTime date = DateTime.ParseExact(fwqsj, "yyyyMMdd", culture);
                if (first == "本年")
                {
                    //如果不是次年的话，那么就是本年的
                    req.SSSQ_Q = date.Year.ToString() + "0101";
                    req.SSSQ_Z = date.Year.ToString() + "1231";
                    req.JFND = date.Year.ToString();
                }
                else if (first == "次年")
                {
                    req.SSSQ_Q = date.AddYears(1).Year.ToString() + "0101";
                    req.SSSQ_Z = date.AddYears(1).Year.ToString() + "1231";
                    req.JFND = date.AddYears(1).Year.ToString();
                }

                //计算
                double number = 0;
                // FEHJ is the sum of the YJFE values that parse as numbers under the current
                // culture; YJFE values "120.5" and "abc" give "120.5".
                foreach (PZXXLIST pz in req.PZXXLIST)
                {
                    double n1 = 0;
                    if (double.TryParse(pz.YJFE, out n1))
                    {
                        number += n1;
                    }
                }
                req.FEHJ = number.ToString();
            }

            //保存XML文件
            if (upload.Result)
            {
                // Writes the request to DirName plus Filename under the base directory, creating
                // the folder first if it is absent.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }
                CommonFun.CreateXMLFile(req, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                //处理掉ROOT节点的属性
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                doc.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                // After reloading, the second top-level node, the one after a leading node such as
                // the XML declaration, has all its attributes removed if it is named ROOT. The
                // file is then saved again before SetReport is called.
                if (doc.ChildNodes.Count >= 2 && doc.ChildNodes[1].Name.ToUpper() == "ROOT")
                {
                    doc.ChildNodes[1].Attributes.RemoveAll();
                }
                doc.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);

                HttpCommon.SetReport(upload);
                // Result keeps whatever SetReport left in it.
            }
            // The request is attached to the upload even when a row check failed.
            upload.Tag = req;
            return upload;
        }

        /// <summary>
        /// Requests grade parameters for one agency pair and year. The pair travels in upload.Tag
        /// as "SBJBJG_DM,ZGSWJG_DM" so that AnalysisParamMessage, set as the reply handler, can
        /// rebuild its storage key. Failures are only logged.
        /// </summary>
        public void GetDCXX(string sbjbjgdm, string zgswjgdm, string nd)
        {
            try
            {
                XmlTreeNode rootNode = new XmlTreeNode("ROOT");
                rootNode.ChildrenNode.Add(new XmlTreeNode("SBJBJG_DM", sbjbjgdm));
                rootNode.ChildrenNode.Add(new XmlTreeNode("ZGSWJG_DM", zgswjgdm));
                rootNode.ChildrenNode.Add(new XmlTreeNode("ND", nd));

                UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_XTCSModel();
                upload.Tag = sbjbjgdm + "," + zgswjgdm;
                HttpCommon.SetReport(upload, rootNode);

                using (HttpHelper http = new HttpHelper("查询社保费申报系统参数信息接口", upload))
                {
                    http.analysisInterfaceUpload = AnalysisParamMessage;
                    http.GetFromServer();
                }
            }
            catch (Exception exp)
            {
                CommonFun.Log("HTPersonalMultSheer获取档次信息失败", exp.ToString());
            }
        }

        /// <summary>
        /// For a successful reply, parses it and stores it on the cached request that matches the
        /// agency pair and the current year, replacing that request's Response. When none matches,
        /// a new request is stored. The stored ND is always the current year, not the year that was
        /// sent.
        /// </summary>
        private void AnalysisParamMessage(UpLoadFiles upload)
        {
            try
            {
                if (upload.Result)
                {
                    QUERY_SBF_XTCS_Response response = CommonFun.GetModelFromXML<QUERY_SBF_XTCS_Response>(upload.ResponseStr);
                    QUERY_SBF_XTCS_Request request = new QUERY_SBF_XTCS_Request();
                    string str = upload.Tag.ToString();
                    request.SBJBJG_DM = str.Split(',')[0];
                    request.ZGSWJG_DM = str.Split(',')[1];
                    request.ND = DateTime.Now.Year.ToString();
                    var db = DBHelper.GetDBM();
                    var result = db.QueryByExample(request);
                    if (result.HasNext())
                    {
                        QUERY_SBF_XTCS_Request req = result.Next() as QUERY_SBF_XTCS_Request;
                        req.Response = response;
                        db.Store(req);
                    }
                    else
                    {
                        request.Response = response;
                        db.Store(request);
                    }
                    db.Close();
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("HTPersonalMultSheer保存档次信息失败", ex.ToString());
            }
        }

        /// <summary>
        /// Sends the saved voucher request, lets UploadResponse set Result, operation time and
        /// voucher number from the reply, and then passes the upload on to base.UpLoad.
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
        /// A reply counts as success only with RESULT "true" (any case) and a PZXH node; DYSJ is
        /// parsed as yyyyMMddHHmmss into OperTime. A RESULT other than true sets Result false
        /// without any Error text. Nothing changes when Result was already false on entry.
        /// </summary>
        public override void UploadResponse(UpLoadFiles upload)
        {
            if (upload.Result)
            {
                System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                xmldoc.LoadXml(upload.ResponseStr);
                if (xmldoc.GetElementsByTagName("RESULT").Count > 0)
                {
                    string result = xmldoc.GetElementsByTagName("RESULT")[0].InnerText;
                    if (result.ToLower() == "true")
                    {
                        upload.Result = true;
                        string date = xmldoc.GetElementsByTagName("DYSJ")[0].InnerText;
                        CultureInfo culture = new CultureInfo("zh-CN", true);
                        upload.OperTime = DateTime.ParseExact(date, "yyyyMMddHHmmss", culture);
                        if (xmldoc.GetElementsByTagName("PZXH").Count > 0)
                        {
                            upload.PZXH = xmldoc.GetElementsByTagName("PZXH")[0].InnerText;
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
        /// Turns the raw registration reply into the response object. Only code "00000" with
        /// CXJM_BZ "Y" is cached and triggers grade requests. Another code puts SBDJ_SBF_MESS into
        /// query.Message, and "N" puts CXJM_JK_MESS there when it is present. Empty input, missing
        /// insured data or a 60-year flag return null; otherwise the parsed response is returned.
        /// </summary>
        public override object ReadData(QueryModel query, string httpdata)
        {
            query.Message = "";
            if (!string.IsNullOrEmpty(httpdata))
            {
                QUERY_CXJM_Response_V1_0 response = CommonFun.GetModelFromXML<QUERY_CXJM_Response_V1_0>(httpdata);
                if (response != null && response.SBDJ_SBF_CODE == "00000" && response.CXJM_BZ.ToUpper() == "Y")
                {
                    List<string> listCBZS = new List<string>();
                    //如果RDXX节点为空，给出提示，未查到该人员参保信息
                    if (response.CXJM_RDXX.CBXX == null)
                    {
                        query.Message = "未查到该人员参保信息 ";
                        return null;
                    }
                    else
                    {
                        // A CBXX entry without CBXZ items also ends the read with the not-found
                        // message; otherwise listCBZS collects each distinct item code.
                        foreach (CBXX cbxx in response.CXJM_RDXX.CBXX)
                        {
                            if (cbxx.CBXZ == null)
                            {
                                query.Message = "未查到该人员参保信息 ";
                                return null;
                            }
                            foreach (CBXZ cbxz in cbxx.CBXZ)
                            {
                                if (!listCBZS.Contains(cbxz.ZSXM_DM))
                                {
                                    listCBZS.Add(cbxz.ZSXM_DM);
                                }
                            }
                        }
                    }

                    //如果数据有，是60周岁的话，要提示
                    int messcount = 1;
                    if (response.CXJM_CHECKS != null && response.CXJM_CHECKS.CXJM_CHECK != null)
                    {
                        foreach (CXJM_CHECK cXJM_CHECK in response.CXJM_CHECKS.CXJM_CHECK)
                        {
                            if (listCBZS.Contains(cXJM_CHECK.ZSXM_DM))
                            {
                                foreach (CHECK_MESS check in cXJM_CHECK.CHECK_MESS)
                                {
                                    if (!string.IsNullOrEmpty(check.M60BZ))
                                    {
                                        // An M60BZ of "Y" (any case) on a check for one of those
                                        // item codes stops the read: the message is set and null
                                        // is returned before anything is cached.
                                        if (check.M60BZ.ToUpper() == "Y")
                                        {
                                            //缴费人本年年满60周岁，如需缴费请至经办机构进行核定（拦截校验）
                                            query.Message += messcount + "、缴费人本年年满60周岁，如需缴费请至经办机构进行核定（拦截校验）。\r\n";
                                            messcount++;
                                            return null;
                                        }
                                    }
                                    //如果拦截内容里面包含行政区划的代码的话
                                    if (!string.IsNullOrEmpty(check.CHECK_XZQH))
                                    {
                                        // Non-empty CHECK_XZQH and MESS_XZQH values are copied
                                        // onto the query, with later checks overwriting earlier
                                        // ones.
                                        query.CHECK_XZQH = check.CHECK_XZQH;
                                    }
                                    if (!string.IsNullOrEmpty(check.MESS_XZQH))
                                    {
                                        query.MESS_XZQH = check.MESS_XZQH;
                                    }
                                }
                            }
                        }
                    }

                    var culture = new CultureInfo("zh-CN", true);
                    var db = DBHelper.GetDBM();
                    // The query object itself becomes the cache record: its interface name, reply,
                    // registration number, taxpayer number and save time are set before Store.
                    // SetRDXXZRRFromDB and GetReportData find the record again by these fields.
                    query.InterfaceName = "QUERY_SBF_DJXX:CXJM";
                    query.Data = response;
                    //保存缴费信息唯一号
                    query.Djxh = response.DJ_SBF.DJXH;
                    //有的时候返回null
                    if (response.DJ_SBF.NSRSBH == "null")
                    {
                        // A literal "null" taxpayer number is replaced with an empty string before
                        // the query copies it, so lookups by an empty number can match.
                        response.DJ_SBF.NSRSBH = "";
                    }
                    if (response.DJ_ZRR.NSRSBH == "null")
                    {
                        response.DJ_ZRR.NSRSBH = "";
                    }
                    query.Nsrsbh = response.DJ_ZRR.NSRSBH;
                    query.SaveTime = DateTime.Now;
                    db.Store(query);
                    db.Close();
                    if (response.CXJM_RDXX != null && response.CXJM_RDXX.CBXX != null && response.CXJM_RDXX.CBXX.Length > 0)
                    {
                        // Sends one grade request per CBXX entry, all using the year of the first
                        // entry's first FWQSJ. Entries that share an agency pair repeat the
                        // request, and AnalysisParamMessage overwrites the same record.
                        DateTime fwqsj = DateTime.ParseExact(response.CXJM_RDXX.CBXX[0].CBXZ[0].FWQSJ, "yyyyMMdd", culture);
                        foreach (var cbxx in response.CXJM_RDXX.CBXX)
                        {
                            GetDCXX(cbxx.SBJBJG_DM, cbxx.ZGSWJG_DM, fwqsj.Year.ToString());
                        }
                    }
                }
                else if(response != null && response.SBDJ_SBF_CODE != "00000")
                {
                    query.Message = response.SBDJ_SBF_MESS;
                }
                else if(response != null && response.SBDJ_SBF_CODE == "00000" && response.CXJM_BZ.ToUpper() == "N")
                {
                    
                    if (!string.IsNullOrEmpty(response.CXJM_JK_MESS))
                    {
                        query.Message = response.CXJM_JK_MESS;
                    }
                }
                return response;
            }
            return null;
        }

        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();
            QUERY_CXJM_Response_V1_0 response = data as QUERY_CXJM_Response_V1_0;
            // Fixed cells are filled from the response first, then DJ_ZRR, then the first CBXX
            // entry, and are made read-only.
            if (response != null && response.CXJM_BZ.ToUpper() == "Y")
            {
                //固定的数据
                foreach (var key in _dicJDMCFixed.Keys)
                {
                    string jdbm = key;
                    string jdzdm = _dicJDMCFixed[jdbm];
                    var cell = sheet.GetCell(jdbm);
                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(response, jdzdm);
                        if (cell.Data == null)
                            cell.Data = SaveModelUtil.GetObjectValue(response.DJ_ZRR, jdzdm);
                        if (cell.Data == null && response.CXJM_RDXX.CBXX != null && response.CXJM_RDXX.CBXX.Length > 0)
                            cell.Data = SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[0], jdzdm);

                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(jdzdm, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(jdzdm, cell.Data.ToString());
                        }

                        cell.IsReadOnly = true;
                    }
                }

                //动态的数据
                CultureInfo culture = new CultureInfo("zh-CN", true);
                DateTime? date = null;
                int count = 0;
                if (response.CXJM_RDXX.CBXX != null && response.CXJM_RDXX.CBXX != null)
                {
                    // Flattens every CBXZ item of every CBXX entry into consecutive sheet rows.
                    // For example, with two items in the first entry and one in the second, three
                    // rows are written, AddRow is called with 0 and then 1, and column 1 numbers
                    // the rows 1 to 3.
                    for (int i = 0; i < response.CXJM_RDXX.CBXX.Length; i++)
                    {
                        for (int n = 0; n < response.CXJM_RDXX.CBXX[i].CBXZ.Length; n++)
                        {
                            if (count >= 1)
                            {
                                AddRow(sheet, count - 1);
                            }
                            //动态的数据
                            foreach (var key in _dicJDMCDynamic.Keys)
                            {
                                string jdbm = key;
                                string jdzdm = _dicJDMCDynamic[jdbm].ToUpper();
                                var cell1 = sheet.GetCell(jdbm);
                                // Each dynamic key names a cell in the template row; the cell
                                // actually written is count rows below it.
                                var cell = sheet.GetCell(new CellPosition(cell1.Row + count, cell1.Column));
                                if (cell != null)
                                {
                                    // The three code fields show the name and keep the code in
                                    // Tag, which the mouse handler reads to filter grades.
                                    if (jdzdm == "ZSXM_DM")
                                    {
                                        cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[n].ZSXM_MC;
                                        cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[n].ZSXM_DM;
                                    }
                                    else if (jdzdm == "ZSPM_DM")
                                    {
                                        cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[n].ZSPM_MC;
                                        cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[n].ZSPM_DM;
                                    }
                                    else if (jdzdm == "ZSZM_DM")
                                    {
                                        cell.Data = response.CXJM_RDXX.CBXX[i].CBXZ[n].ZSZM_MC;
                                        cell.Tag = response.CXJM_RDXX.CBXX[i].CBXZ[n].ZSZM_DM;
                                    }
                                    else
                                    {
                                        // Other fields come from the CBXX entry, falling back to
                                        // the CBXZ item. The tag holds the raw value, except for
                                        // SBJBJG_MC, whose tag becomes the "SBJBJG_DM,ZGSWJG_DM"
                                        // pair that the mouse handler splits. Data is then
                                        // converted from code to text.
                                        cell.Data = SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[i], jdzdm);
                                        if (cell.Data == null)
                                            cell.Data = SaveModelUtil.GetObjectValue(response.CXJM_RDXX.CBXX[i].CBXZ[n], jdzdm);

                                        if (cell.Data != null)
                                        {
                                            if (jdzdm == "SBJBJG_MC")
                                            {
                                                cell.Tag = response.CXJM_RDXX.CBXX[i].SBJBJG_DM + "," + response.CXJM_RDXX.CBXX[i].ZGSWJG_DM;
                                            }
                                            else
                                            {
                                                cell.Tag = cell.Data;
                                            }
                                            cell.Data = CommonFun.GetValueFromCode(jdzdm, cell.Data.ToString());
                                        }

                                        // date keeps the FWQSJ of the last item processed and
                                        // later fills the acceptance date.
                                        date = DateTime.ParseExact(response.CXJM_RDXX.CBXX[i].CBXZ[n].FWQSJ, "yyyyMMdd", culture);
                                    }
                                }
                            }
                            //缴费年度
                            sheet[_startAddRow + count, 7] = "本年";
                            // Column 1 gets the 1-based row number.
                            Cell cell3 = sheet.GetCell(new CellPosition(_startAddRow + count, 1));
                            if (cell3 != null)
                                cell3.Data = count + 1;
                            count++;
                        }
                    }
                }

                //需要移动
                foreach (var key in _dicJDMCMove.Keys)
                {
                    string jdbm = key;
                    string jdzdm = _dicJDMCMove[jdbm].ToUpper();
                    var cell = sheet.GetCell(jdbm);
                    // Because rows were inserted, each acceptance cell is moved down by count - 1
                    // rows; with three rows written, it sits two rows below its template address.
                    if (count - 1 != 0)
                    {
                        cell = sheet.GetCell(new CellPosition(cell.Row + count - 1, cell.Column));
                    }
                    if (cell != null)
                    {
                        //受理税务机关
                        if (jdzdm.ToUpper() == "SLSWJG")
                        {
                            cell.Data = CommonParam.UserInfo.ZGSWJG_MC;
                        }//受理人
                        else if (jdzdm.ToUpper() == "SLR")
                        {
                            cell.Data = CommonParam.UserInfo.XM;
                        }//受理日期
                        else if (jdzdm.ToUpper() == "SLRQ")
                        {
                            // The acceptance date uses the last parsed service start date when
                            // there is one, and today's date otherwise.
                            cell.Data = date == null ? DateTime.Now.ToString("yyyy年MM月dd日") : date.Value.ToString("yyyy年MM月dd日");
                        }
                    }
                }
            }
        }

        //取基础数据是省略掉了人员基本信息部分
        public override object GetSBDataFromSheet(Worksheet sheet)
        {
            // Packs all dynamic rows, read by GetDynamicValues, into sbfJfsbbmxList as
            // sbfJfsbbmxDTO items of the returned request.
            SbfCxjmRcSbYzxxBcRequest request = new SbfCxjmRcSbYzxxBcRequest();
            List<Dictionary<string, object>> dvalue = GetDynamicValues(sheet);
            SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO> save = new SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO>();
            save.SetList(dvalue, "sbfJfsbbmxDTO", false);
            request.sbfJfsbbmxList = save.GetModel();
            return request;
        }
    }
}
