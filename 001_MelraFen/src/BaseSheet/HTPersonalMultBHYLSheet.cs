/*
 * Drives a ReoGrid worksheet that declares one person's payments, one data row per CBXZ item, from
 * a cached registration response. GetDataFromWeb sends the query and ReadData parses the reply.
 * ReadData stores it in db4o under the interface name "QUERY_SBF_DJXX:CXJM" and calls GetDCXX for
 * each CBXX; AnalysisParamMessage then caches the tier lists under SBJBJG_DM, ZGSWJG_DM and the
 * current year. SetDataToSheet writes the rows, putting codes in cell tags that sheet_CellMouseUp
 * and GetDynamicValuesByIndex read back. GetReportData builds one XML request per row from the
 * newest cached record, and UpLoad posts it. Each method opens its own db4o container and closes
 * it before returning.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel;
using MelraFen.Model.PersonalModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Collections;
using System.Xml;
using System.Xml.Serialization;
using System.Windows;
using unvell.ReoGrid;
using unvell.ReoGrid.Events;
using unvell.ReoGrid.CellTypes;
using System.Globalization;

namespace MelraFen.BaseSheet
{
    /// <summary>
    /// Data rows start at row 5, set in Load, and end at _endAddRow, which is refreshed by
    /// SetEndAddRow before the handlers compare rows against it.
    /// </summary>
    public class HTPersonalMultBHYLSheet : HTMultSheet
    {
        /// <summary>
        /// 主窗体
        /// </summary>
        private Window _mainWindow;

        #region 重载方法

        /// <summary>
        /// 获取更新的文件名称
        /// </summary>
        /// <returns></returns>
        public override string GetFileName()
        {
            // BaseDirectory normally ends with a path separator, so plain concatenation gives a
            // valid path under the application folder.
            return AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\社会保险费缴费申报表（适用城乡居民个人）养老.rgf";
        }

        /// <summary>
        /// 初始化创建表格
        /// </summary>
        /// <param name="sheet"></param>
        public override void Load(Worksheet sheet)
        {
            // The start row is fixed before base.Load runs, and the click handler below uses it to
            // decide whether a clicked cell is a data row.
            SetControl(sheet);
            SetStartAddRow(5);
            // The mouse-up handler is how a payment tier gets chosen; without it column 8 can
            // never be filled.
            sheet.CellMouseUp += new EventHandler<CellMouseEventArgs>(sheet_CellMouseUp);
            base.Load(sheet);
        }

        /// <summary>
        /// 设置主窗体
        /// </summary>
        public Window MainWindow
        {
          get { return _mainWindow; }
          set {_mainWindow=value;}
        }

        /// <summary>
        /// Opens the tier dialog for a click in column 8 of a data row. It collects the row's codes
        /// from tagged cells, loads the cached tier list and filters it to those codes. It then
        /// writes the chosen tier to column 8 and its amount to column 9. Any failure shows one
        /// message and is logged.
        /// </summary>
        void sheet_CellMouseUp(object sender, CellMouseEventArgs e)
        {
            try
            {
                var sheet = sender as Worksheet;
                // Refreshed on every click because rows may have been added since the last one.
                SetEndAddRow(sheet);
                if (e.Cell != null && e.Cell.Row >= _startAddRow && e.Cell.Row < _endAddRow && e.Cell.Column == 8)
                {
                    var sbjbjmdg=string.Empty;
                    string zgswjg="";
                    string zsxm=string.Empty, zspm=string.Empty, zszm=string.Empty;
                    var cell = sheet.GetCell(new CellPosition(e.Cell.Row, 2));
                    if (cell != null && cell.Tag != null)
                    {
                        // The tag holds "SBJBJG_DM,ZGSWJG_DM", as written by SetDataToSheet; for
                        // "A,B" this gives "A" and "B". A tag without a comma throws here, and the
                        // outer catch reports it.
                        sbjbjmdg = cell.Tag.ToString().Split(',')[0];
                        zgswjg = cell.Tag.ToString().Split(',')[1];
                    }
                        

                    // Every tier and amount cell in the data rows is cleared before the dialog
                    // opens, so at most one row holds a tier at a time. The clicked cell itself is
                    // skipped so its Tag can seed the dialog.
                    for (int i = _startAddRow; i < _endAddRow; i++)
                    {
                        var cell1 = sheet.GetCell(new CellPosition(i, 8));
                        var cell2 = sheet.GetCell(new CellPosition(i, 9));
                        if (cell1 != null && cell1 != cell)
                        {
                            cell1.Data = null;
                        }
                        if (cell2 != null && cell2 != cell)
                        {
                            cell2.Data = null;
                        }
                    }

                    // db4o query-by-example matches on the fields set here, and Response is left
                    // null so it is not part of the match. The year is the machine's current year,
                    // the same key AnalysisParamMessage stores under.
                    var query = new QUERY_SBF_XTCS_Request();
                    query.SBJBJG_DM = sbjbjmdg;
                    query.ZGSWJG_DM = zgswjg;
                    query.ND = DateTime.Now.Year.ToString();
                    //取缴费档次
                    var dcxx = new List<CXJM_DCXX_Row>();
                    var dbm = DBHelper.GetDBM();
                    var set = dbm.QueryByExample(query);
                    // Only the first match is read; with no cached record dcxx stays empty and the
                    // else branch shows the failure message.
                    if (set.HasNext())
                    {
                        var p = set.Next() as QUERY_SBF_XTCS_Request;
                        dcxx = p.Response.CXJM_DCXX.DCXX.ToList();
                    }
                    dbm.Close();
                    // Columns 4, 5 and 6 carry the ZSXM, ZSPM and ZSZM codes in their tags, while
                    // their Data shows names; an untagged cell leaves the code empty, so no tier
                    // matches.
                    cell = sheet.GetCell(new CellPosition(e.Cell.Row, 4));
                    if (cell != null && cell.Tag != null)
                        zsxm = cell.Tag.ToString();
                    cell = sheet.GetCell(new CellPosition(e.Cell.Row, 5));
                    if (cell != null && cell.Tag != null)
                        zspm = cell.Tag.ToString();
                    cell = sheet.GetCell(new CellPosition(e.Cell.Row, 6));
                    if (cell != null && cell.Tag != null)
                        zszm = cell.Tag.ToString();
                    // Sorting parses DCJE as a number, so "100.5", "180" and "1000" come out in
                    // that order rather than in string order. A non-numeric DCJE throws and
                    // reaches the catch.
                    dcxx = dcxx.Where(l => l.SBJBJG_DM == sbjbjmdg && l.ZSXM_DM == zsxm&&l.ZSPM_DM==zspm&&l.ZSZM_DM==zszm).OrderBy(l => double.Parse(l.DCJE)).ToList();
                    // LINQ Distinct keeps the first of each group judged equal by
                    // DistinctItemComparer, so the ascending amount order is preserved.
                    dcxx = dcxx.Distinct(new DistinctItemComparer()).ToList();
                    if (dcxx.Count > 0)
                    {

                        // A tier chosen on an earlier click is kept in the cell's tag and handed
                        // to the dialog as the current selection.
                        MelraFen.Model.PeopleModel.CXJM_DCXX_Row bj = null;
                        if (e.Cell != null && e.Cell.Tag != null)
                        {
                            bj = e.Cell.Tag as MelraFen.Model.PeopleModel.CXJM_DCXX_Row;
                        }

                        var cxjmje = new CXJMJFDCWindow(dcxx, bj, zszm);
                        cxjmje.Owner = _mainWindow;
                        // ShowDialog returns a nullable bool; closing without confirming gives
                        // false or null, and the row is then left with its column 8 and 9 cleared.
                        if (cxjmje.ShowDialog().GetValueOrDefault())
                        {
                            if (cxjmje.SelectCXJMDXCC != null)
                            {
                                // Data shows YJFEDC, while the Tag keeps the whole row object so a
                                // later click can preselect it and the report data can read it.
                                e.Cell.Data = cxjmje.SelectCXJMDXCC.YJFEDC;
                                e.Cell.Tag = cxjmje.SelectCXJMDXCC;
                                cell = sheet.GetCell(new CellPosition(e.Cell.Row, 9));
                                // The amount goes into column 9, the column that Calc sums.
                                if (cell != null)
                                    cell.Data = cxjmje.SelectCXJMDXCC.DCJE;//缴费金额
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("查询档次信息失败，重新获取登记信息",MessageBoxStyle.HTOrange);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches any exception in the handler, including bad tags and parse failures, so
                // a click never crashes the sheet.
                MessageBox.Show("查询档次信息失败，重新登录系统",MessageBoxStyle.HTOrange);
                MelraFen.Common.CommonFun.Log("HTPersonalMultSheet点击档次发生异常", ex.ToString());
            }
        }

       

        /// <summary>
        /// 设置日期的CELL格式
        /// </summary>
        public override void SetDateCells()
        {

        }


        /// <summary>
        /// 初始化行
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="index"></param>
        public override void InitRow(Worksheet sheet, int index)
        {
            // Only columns 0 to 8 are blanked on a new row; column 9, the amount column, is not
            // touched here.
            for (int i = 0; i <= 8; i++)
            {
                sheet[index, i] = "";
            }
        }

        public override void CopyFormal(Worksheet sheet)
        {
        }

        /// <summary>
        /// 合计的时候要转换单位（元），要是直接拿来算，要报错
        /// </summary>
        /// <param name="sheet"></param>
        public override void Calc(Worksheet sheet)
        {
            // Each data row's column 9 is run through ChangeNumber before adding, so values 100
            // and 200.5 give 300.5. The total goes into row EndAddRow, the row right after the
            // data.
            double total = 0;
            for (int i = StartAddRow; i < EndAddRow; i++)
            {
                total += ChangeNumber(sheet, i, 9);
            }
            sheet[EndAddRow, 9] = total;
        }


        /// <summary>
        /// 选中的行改变的时候
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="checkbox"></param>
        public override void CheckBox(Worksheet sheet, unvell.ReoGrid.CellTypes.CheckBoxCell checkbox)
        {
            // Only a check is acted on. Unchecking one box does not check the other, so both may
            // end up unchecked but never both checked.
            if (checkbox.IsChecked)
            {
                SetEndAddRow(sheet);
                // The two boxes sit in columns 9 and 10 of the row after the total row; checking
                // either one unchecks the other.
                if (checkbox.Cell.Column == 9)
                {
                    var cell = sheet.GetCell(_endAddRow + 1, 10);
                    var column10 = cell.Body as unvell.ReoGrid.CellTypes.CheckBoxCell;
                    column10.IsChecked = !checkbox.IsChecked;
                }
                else if (checkbox.Cell.Column == 10)
                {
                    var cell = sheet.GetCell(_endAddRow + 1, 9);
                    var column9 = cell.Body as unvell.ReoGrid.CellTypes.CheckBoxCell;
                    column9.IsChecked = !checkbox.IsChecked;
                }
            }
        }
        #endregion

        /// <summary>
        /// 查询数据库
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public override object GetDataFromDB(QueryModel query)
        {
            // Always returns null. Its only effect is to delete cached registration records,
            // matched by taxpayer id or, when that is empty, by id number.
            MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0 result = null;
            Db4objects.Db4o.IObjectContainer dbm = DBHelper.GetDBM();
        
            if (!String.IsNullOrEmpty(query.Nsrsbh))
            {
                //删除统一社会信用代码
                IList<QueryModel> ss = dbm.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
                if (ss.Count > 0)
                {
                    foreach (var item in ss)
                    {
                        QueryModel m = item as QueryModel;
                        dbm.Delete(m);
                    }
                    // Deletions are committed only when something was found, so an empty match
                    // leaves the container untouched.
                    dbm.Commit();
                }
            }
            else
            {
                //删除身份证
                IList<QueryModel> ss = dbm.Query<QueryModel>(s => s.Sfzjhm == query.Sfzjhm&& s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
                if (ss.Count > 0)
                {
                    foreach (var item in ss)
                    {
                        QueryModel m = item as QueryModel;
                        dbm.Delete(m);
                    }
                    dbm.Commit();
                }
            }
            dbm.Close();
            return result;
        }

        /// <summary>
        /// 新网报登记参保接口
        /// </summary>
        /// <param name="query"></param>
        public override UpLoadFiles GetDataFromWeb(QueryModel query)
        {
            // Builds the registration query request. CBRLX is fixed to "1" and ZSXMDM to "10210",
            // while the id fields come from the query.
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_SBF_DJXXModel();

            XmlTreeNode require = new XmlTreeNode("ROOT");
            require.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            require.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1"));//默认个人包括两险一金用这个接口类型，因为要查缴费档次
            require.ChildrenNode.Add(new XmlTreeNode("SFZJLX_DM", query.Sfzjlx_dm));
            require.ChildrenNode.Add(new XmlTreeNode("SFZJHM", query.Sfzjhm));
            require.ChildrenNode.Add(new XmlTreeNode("ZSXMDM", "10210"));//默认养老保险
            // The request is only sent when SetReport leaves upload.Result true; otherwise the
            // upload returns with its failure state set.
            HttpCommon.SetReport(upload, require);

            if (upload.Result)
            {
                using (HttpHelper helper = new HttpHelper("查询社保费登记及认定接口", upload))
                {
 
                    helper.GetFromServer();
                }
            }
            return upload;
        }

        /// <summary>
        /// 从库里面拿身份信息登记錶数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="query"></param>
        /// <returns></returns>
        public override QueryModel SetRDXXZRRFromDB(Worksheet sheet, QueryModel query)
        {
            // Fills the fixed and move cells from the newest cached record for this person. It
            // returns that cached QueryModel in place of the one passed in, or the original when
            // nothing is cached.
            MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0 result = null;
            Db4objects.Db4o.IObjectContainer dbm = DBHelper.GetDBM();
            // Only the newest cached record with the same taxpayer id (the same id number when the
            // taxpayer id is empty) is used; the query model passed in is replaced by that record
            // when one exists.
            IList<QueryModel> ds = dbm.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && (!string.IsNullOrEmpty(query.Nsrsbh) || s.Sfzjhm == query.Sfzjhm) && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").OrderByDescending(s => s.SaveTime).ToList();
            if (ds.Count > 0)
            {
                // A cached record whose Data is not this response type leaves result null, so only
                // the move cells are filled.
                result = ds[0].Data as MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0;
                query = ds[0];
            }
            dbm.Close();

            // Here the fixed cells are read from DJ_ZRR alone, while SetDataToSheet also tries the
            // response root and the first CBXX.
            if (result != null)
            {
                foreach (string key in _dicJDMCFixed.Keys)
                {
                    string ss = key;
                    string property = _dicJDMCFixed[ss];
                    var cell = sheet.GetCell(ss);
                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(result.DJ_ZRR, property);
                        if (cell.Data != null)
                        {
                            // The raw value is first turned from a code into its display value,
                            // and that value is then mapped again through GetRDXXValue, so the
                            // order of the two calls matters.
                            cell.Data = CommonFun.GetValueFromCode(property, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(property, cell.Data.ToString());
                        }
                    }
                }
            }
            // The move cells are filled whether or not a cached record was found.
            foreach (string key in _dicJDMCMove.Keys)
            {
                string ss = key;
                string property = _dicJDMCMove[ss].ToUpper();
                var cell = sheet.GetCell(ss);
                if (cell != null)
                {
                    switch (property.ToUpper())
                    {
                        case "SLSWJG":
                            cell.Data = CommonParam.UserInfo.ZGSWJG_MC;
                            break;
                        case "SLR":
                            cell.Data = CommonParam.UserInfo.XM;
                            break;
                        case "SLRQ":
                            // The acceptance date here comes from the local clock; SetDataToSheet
                            // uses the server date when it has one.
                            cell.Data = DateTime.Now.ToString("yyyy年MM月dd日");
                            break;
                    }
                }
            }
            return query;
        }

        /// <summary>
        /// 根据index获取当前选中的行
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public List<Dictionary<string, object>> GetDynamicValuesByIndex(Worksheet sheet, int index)
        {
            // Collects one row's values into a dictionary. Keys are property names from
            // _dicJDMCDynamic, whose addresses are those of the first data row, and values are
            // read from the same column index rows below. The result holds this one dictionary, or
            // nothing when no column matched.
            List<Dictionary<string, object>> ds = new List<Dictionary<string, object>>();
            Dictionary<string, object> dicNsrcl = new Dictionary<string, object>();
            for (int i = 0; i < sheet.Columns; i++)
            {
                Cell cell = sheet.GetCell(_startAddRow, i);
                if (cell != null && _dicJDMCDynamic.ContainsKey(cell.Address))
                {
                    string ss = _dicJDMCDynamic[cell.Address];
                    var cell1 = sheet.GetCell(_startAddRow + index, i);
                    if (cell1 != null)
                    {
                        // When two columns map to the same property, the leftmost one wins.
                        if (!dicNsrcl.ContainsKey(ss))
                        {
                            if (cell1.Tag != null)
                            {
                                // A tagged cell yields "tag|data", so tag "A1" with data "Name"
                                // gives "A1|Name"; untagged cells give the raw data.
                                dicNsrcl.Add(ss, cell1.Tag + "|" + cell1.Data);
                            }
                            else
                            {
                                dicNsrcl.Add(ss, cell1.Data);
                            }
                        }
                    }
                }
                //这个是取隐藏的表头单元格
                if (cell != null)
                {
                    var cell1 = sheet.GetCell(_startAddRow + index, i);
                    // Column 0's tag of the row is passed along under the key "hdxx".
                    if (i == 0 && cell1 != null && cell1.Tag != null)
                    {
                        if (!dicNsrcl.ContainsKey("hdxx"))
                        dicNsrcl.Add("hdxx", cell1.Tag);
                    }
                }
                
            }
            if (dicNsrcl.Count > 0)
            {
                ds.Add(dicNsrcl);
            }
            return ds;
        }
     
        /// <summary>
        /// 准备报文数据，每一行一个报文
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="upload"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public override UpLoadFiles GetReportData(Worksheet sheet, UpLoadFiles upload, int index)
        {
            // Builds and writes the XML request for the sheet row at index. The values come from
            // the newest cached response for upload.Djxh plus the row's cell values. Validation
            // failures set upload.Result false and skip writing the file.
            SetEndAddRow(sheet);
            MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0 result = null;
            Db4objects.Db4o.IObjectContainer dbm = DBHelper.GetDBM();
            // db4o returns records in storage order, so the list is re-sorted to take the most
            // recently saved response.
            IList<QueryModel> ur = dbm.Query<QueryModel>(p => p.Djxh == upload.Djxh && p.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
            ur = ur.OrderByDescending(p => p.SaveTime).ToList();
            if (ur.Count > 0)
            {
                result = ur[0].Data as MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0;
            }
            dbm.Close();

            var paramsList = GetDynamicValuesByIndex(sheet, index);

            SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST> saveData = new SaveModel<SBF_CXJM_YJFKPZBC_Request, PZXXLIST>();
            // SaveModel maps the dictionary keys onto PZXXLIST items; false is passed through to
            // SetList as its third argument.
            saveData.SetList(paramsList, "PZXXLIST", false);
            var save = saveData.GetModel();
            index = RecordOfRow(result.CXJM_RDXX.CBXX, index);
            // Fixed header values are set after the row mapping so they override anything of the
            // same name from the row.
            save.CBRLX = "1";
            save.DJXH = upload.Djxh;
            save.JBR = CommonParam.UserInfo.XM;
            save.NSRMC = result.DJ_ZRR.XM;
            save.NSRSBH = upload.Nsrsbh;
            // index is mapped to the CBXX entry whose CBXZ rows hold the sheet row, in the order of
            // CBXX. Only the first CBXZ of that entry feeds XJRQ, FWQSJ and the other per-item
            // fields.
            save.SBJBJG_DM = result.CXJM_RDXX.CBXX[index].SBJBJG_DM;
            save.SBJBJG_MC = result.CXJM_RDXX.CBXX[index].SBJBJG_MC;
            save.SFZJHM = result.DJ_ZRR.SFZJHM;
            save.SFZJLX_DM = result.DJ_ZRR.SFZJLX_DM;
            save.ZGSWJG_DM = result.CXJM_RDXX.CBXX[index].ZGSWJG_DM;
            save.ZGSWJG_MC = result.CXJM_RDXX.CBXX[index].ZGSWJG_MC;
            save.SBBH = result.CXJM_RDXX.CBXX[index].RYBH;
            save.XJRQ = result.CXJM_RDXX.CBXX[index].CBXZ[0].XJRQ;
            upload.SBJKYH = result.DJ_SBF.SBJKYH;//保存要修改的社保金库银行账户设置
            save.CBRYTSLB_DM = result.CXJM_RDXX.CBXX[index].CBXZ[0].CBRYTSLB_DM;
            save.SSXZQH_DM = result.CXJM_RDXX.CBXX[index].SSXZQH_DM;
            save.JDXZ_DM = result.CXJM_RDXX.CBXX[index].CBXZ[0].JDXZ_DM;
            save.SQCZ_DM = result.CXJM_RDXX.CBXX[index].SQCZ_DM;
            save.JFRLX_DM = "0";
            save.ZGSWKS_DM = result.CXJM_RDXX.CBXX[index].ZGSWKS_DM;
            save.SBYWXTBM = "1200000101";
            save.XZLX_DM = "170";
            save.TCQ_BM = result.CXJM_RDXX.CBXX[index].CBXZ[0].TCQ_BM;
            save.SBHM = result.CXJM_RDXX.CBXX[index].SBHM;
            save.SSXZQH_DM = result.CXJM_RDXX.CBXX[index].SSXZQH_DM;

            // The distinct ZSXM codes over all CBXX items decide which CXJM_CHECK blocks apply to
            // this person.
            List<string> zsxmCache = new List<string>();
            //防止重复出现多个循环导致总循环过多报错
            foreach (var item in result.CXJM_RDXX.CBXX)
            {
                foreach (var it in item.CBXZ)
                {
                    if (!zsxmCache.Contains(it.ZSXM_DM))
                    {
                        zsxmCache.Add(it.ZSXM_DM);
                    }
                }
            }

            if (result.CXJM_CHECKS != null && result.CXJM_CHECKS.CXJM_CHECK != null)
            foreach (var item in result.CXJM_CHECKS.CXJM_CHECK)
            {
                // Every non-empty M60BZ in a matching block is written in turn, so the last one
                // found is what is sent.
                if (zsxmCache.Contains(item.ZSXM_DM))
                {
                    foreach (var it in item.CHECK_MESS)
                    {
                        if (!string.IsNullOrEmpty(it.M60BZ))
                        {
                            save.M60BZ = it.M60BZ;
                        }
                    }
                }
            }


            string jfndlb = string.Empty;
            // FWQSJ of the first CBXZ of the mapped CBXX supplies the year that JFND is resolved
            // against below.
            string fwqsj = result.CXJM_RDXX.CBXX[index].CBXZ[0].FWQSJ;
            upload.SbbdmList.Add("CXJMDY");
            for (int i = 0; i < paramsList.Count; i++)
            {
                // Each row is checked with its 1-based position, which CheckDataCommon receives as
                // its row argument.
                CommonFun.CheckDataCommon(upload, paramsList[i], i + 1);
                // The first row's JFND is the reference, and any later row with a different value
                // fails the upload. paramsList holds at most one row here, so in practice this
                // only records the value.
                if (string.IsNullOrEmpty(jfndlb))
                {
                    jfndlb = paramsList[i]["JFND"].ToString();
                }
                else
                {
                    if (jfndlb != paramsList[i]["JFND"].ToString())
                    {
                        upload.Result = false;
                        upload.Error = "请选择同一年度缴费";
                    }
                }
            }
            if (upload.Result)
            {
                CultureInfo CultureHome = new CultureInfo("zh-CN", true);
                // The server date is parsed with the exact pattern yyyyMMdd. For a year Y, "本年"
                // gives Y0101 to Y1231 and JFND Y, and "次年" gives the same fields for Y+1.
                DateTime dt = DateTime.ParseExact(fwqsj, "yyyyMMdd", CultureHome);
                if (jfndlb == "本年")
                {
                    save.SSSQ_Q = dt.Year.ToString() + "0101";
                    save.SSSQ_Z = dt.Year.ToString() + "1231";
                    save.JFND = dt.Year.ToString();
                }
                else if (jfndlb == "次年")
                {
                    save.SSSQ_Q = dt.AddYears(1).Year.ToString() + "0101";
                    save.SSSQ_Z = dt.AddYears(1).Year.ToString() + "1231";
                    save.JFND = dt.AddYears(1).Year.ToString();
                }

                // FEHJ is the sum of every PZXXLIST YJFE that parses as a number; "100" and
                // "200.5" give "300.5", and blank or text values are skipped.
                double total = 0;
                foreach (var item in save.PZXXLIST)
                {
                    double output = 0;
                    if (double.TryParse(item.YJFE, out output))
                    {
                        total += output;
                    }
                }
                save.FEHJ = total.ToString();
            }
            if (upload.Result)
            {
                // The output folder is created on first use, so CreateXMLFile can write into it.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + upload.DirName))
                {
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
                }
                CommonFun.CreateXMLFile(save, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                XmlDocument document = new XmlDocument();
                document.Load(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                // The first child is the XML declaration, so the second child is the root element;
                // its attributes are removed before saving again.
                if (document.ChildNodes.Count >= 2 && document.ChildNodes[1].Name.ToUpper() == "ROOT")
                {
                    document.ChildNodes[1].Attributes.RemoveAll();
                }
                document.Save(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
                upload.Result = true;
                // Called only after the file is on disk, with upload.Result forced back to true.
                HttpCommon.SetReport(upload);
            }
            //把数据挂在完成后门，报表界面要拿数据
            upload.Tag = save;
            return upload;
        }

        /// <summary>
        /// 获得缴费档次信息
        /// </summary>
        /// <param name="sbjbjgdm"></param>
        /// <param name="zgswjgdm"></param>
        public void GetDCXX(string sbjbjgdm, string zgswjgdm, string nd)
        {
            // Requests the tier list for one office pair and year. The two codes ride along in
            // upload.Tag, joined by a comma, so AnalysisParamMessage can build its cache key.
            // Failures are only logged.
            try
            {
                MelraFen.Model.XmlTreeNode require = new MelraFen.Model.XmlTreeNode("ROOT");
                require.ChildrenNode.Add(new MelraFen.Model.XmlTreeNode("SBJBJG_DM", sbjbjgdm));
                require.ChildrenNode.Add(new MelraFen.Model.XmlTreeNode("ZGSWJG_DM", zgswjgdm));
                require.ChildrenNode.Add(new MelraFen.Model.XmlTreeNode("ND", nd));
                MelraFen.Model.UpLoadFiles upload = MelraFen.Common.UpLoadFactory.CreateQUERY_SBF_XTCSModel();
                //主要用来传社保经办机构代码和主管税务机构代码
                upload.Tag = sbjbjgdm + "," + zgswjgdm; ;
                MelraFen.Common.HttpCommon.SetReport(upload, require);

                using (MelraFen.Common.HttpHelper helper = new MelraFen.Common.HttpHelper("查询社保费申报系统参数信息接口", upload))
                {
                    // The response is handed to AnalysisParamMessage, which saves it in the local
                    // db4o cache.
                    helper.analysisInterfaceUpload = AnalysisParamMessage;
                    helper.GetFromServer();
                }
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("HTPersonalMultSheer获取档次信息失败", ex.ToString());
            }
        }
        /// <summary>
        /// 存档次
        /// </summary>
        /// <param name="upload"></param>
        private void AnalysisParamMessage(MelraFen.Model.UpLoadFiles upload)
        {
            try
            {
                if (upload.Result)
                {
                    // Stores the parsed tier response. If a record already exists for the two
                    // codes and the current year, its Response is replaced; otherwise a new record
                    // is added, so each key keeps a single record.
                    var Response = MelraFen.Common.CommonFun.GetModelFromXML<MelraFen.Model.PeopleModel.QUERY_SBF_XTCS_Response>(upload.ResponseStr);

                    MelraFen.Model.PeopleModel.QUERY_SBF_XTCS_Request query = new MelraFen.Model.PeopleModel.QUERY_SBF_XTCS_Request();
                    // The tag is "SBJBJG_DM,ZGSWJG_DM" as set by GetDCXX. The year is the
                    // machine's current year, not the nd that was sent, and sheet_CellMouseUp
                    // looks records up by that same current year.
                    string con = upload.Tag.ToString();
                    query.SBJBJG_DM = con.Split(',')[0];
                    query.ZGSWJG_DM = con.Split(',')[1];
                    query.ND = DateTime.Now.Year.ToString();
                    var dbm = MelraFen.Common.DBHelper.GetDBM();
                    var set = dbm.QueryByExample(query);
                    if (set.HasNext())
                    {
                        var result = set.Next() as MelraFen.Model.PeopleModel.QUERY_SBF_XTCS_Request;
                        result.Response = Response;
                        // Storing an object db4o already holds updates it in place instead of
                        // adding a second copy.
                        dbm.Store(result);
                    }
                    else
                    {
                        query.Response = Response;
                        dbm.Store(query);
                    }
                    dbm.Close();
                }
            }
            catch (Exception ex)
            {
                MelraFen.Common.CommonFun.Log("HTPersonalMultSheer保存档次信息失败", ex.ToString());
            }
        }
      

        /// <summary>
        /// 上传数据
        /// </summary>
        /// <param name="upload"></param>
        /// <returns></returns>
        public override UpLoadFiles UpLoad(UpLoadFiles upload)
        {

            // Posts the file prepared by GetReportData; UploadResponse then decides upload.Result
            // before base.UpLoad runs.
            using (HttpHelper helper = new HttpHelper("保存城乡居民应缴费款凭证打印信息", upload))
            {
                helper.analysisInterfaceUpload = this.UploadResponse;
                helper.GetFromServer();
            }
           

            return base.UpLoad(upload);
        }
        /// <summary>
        /// 解析返回报文
        /// </summary>
        /// <param name="upload"></param>
        public override void UploadResponse(UpLoadFiles upload)
        {
            // Success needs RESULT to read "true" in any letter case, a DYSJ time in
            // yyyyMMddHHmmss format and a PZXH node. A missing RESULT or PZXH sets an error text,
            // while a RESULT other than true only clears Result.
            if (upload.Result)
            {
                var document = new XmlDocument();
                document.LoadXml(upload.ResponseStr);

                if (document.GetElementsByTagName("RESULT").Count > 0)
                {
                    string result = document.GetElementsByTagName("RESULT")[0].InnerText;
                    if (result.ToLower() == "true")
                    {
                        upload.Result = true;
                        string time = document.GetElementsByTagName("DYSJ")[0].InnerText;
                        CultureInfo CultureHome = new CultureInfo("zh-CN", true);

                        upload.OperTime = DateTime.ParseExact(time, "yyyyMMddHHmmss", CultureHome);
                        if (document.GetElementsByTagName("PZXH").Count > 0)
                        {
                            upload.PZXH = document.GetElementsByTagName("PZXH")[0].InnerText;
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
        #region 解析登记认定接口

        /// <summary>
        /// 读取数据返回
        /// </summary>
        /// <param name="query"></param>
        /// <param name="httpdata"></param>
        /// <returns></returns>
        public override Object ReadData(QueryModel query, string httpdata)
        {
            // Message is reset so that only text from this response is returned to the caller.
            query.Message = "";

            if (!String.IsNullOrEmpty(httpdata))
            {
                MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0 response = MelraFen.Common.CommonFun.GetModelFromXML<MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0>(httpdata);
                // Only a reply with code "00000" and CXJM_BZ "Y" is cached and triggers the tier
                // download.
                if (response != null && response.SBDJ_SBF_CODE == "00000" && response.CXJM_BZ.ToUpper() == "Y")
                {
                    #region 锁定默认险种
                    List<string> zsxmCache = new List<string>();
                    // A missing CBXX list, or any CBXX without CBXZ items, ends the read with a
                    // message and returns null before anything is cached.
                    if (response.CXJM_RDXX.CBXX == null)
                    {
                        query.Message = "未查到该人员参保信息 ";
                        return null;
                    }
                    //防止重复出现多个循环导致总循环过多报错
                    foreach (var item in response.CXJM_RDXX.CBXX)
                    {
                        if (item.CBXZ == null)
                        {
                            query.Message = "未查到该人员参保信息 ";
                            return null;
                        }
                        foreach (var it in item.CBXZ)
                        {
                            if (!zsxmCache.Contains(it.ZSXM_DM))
                            {
                                zsxmCache.Add(it.ZSXM_DM);
                            }
                        }
                    }
                    #endregion

                    #region 获取明细主体信息

                    int serialNumber = 1;
                    if (response.CXJM_CHECKS != null && response.CXJM_CHECKS.CXJM_CHECK != null)
                    {
                        foreach (var item in response.CXJM_CHECKS.CXJM_CHECK)
                        {
                            if (zsxmCache.Contains(item.ZSXM_DM))
                            {
                                // A check block applies only when its ZSXM is one of this person's
                                // items.
                                foreach (var it in item.CHECK_MESS)
                                {
                                    if (!string.IsNullOrEmpty(it.M60BZ))
                                    {
                                        // An M60BZ of "Y" stops the read at once with a message,
                                        // returning null before caching, so the sheet is not
                                        // filled. serialNumber is still 1 at that point.
                                        if (it.M60BZ.ToUpper() == "Y")
                                        {
                                            query.Message += serialNumber + "、缴费人本年年满60周岁，如需缴费请至经办机构进行核定（拦截校验）。\r\n";
                                            serialNumber++;
                                            return null;
                                        }
                                    }
                                    // Each non-empty CHECK_XZQH and MESS_XZQH overwrites the
                                    // previous one, so the last value found is kept on the query.
                                    if (!string.IsNullOrEmpty(it.CHECK_XZQH))
                                    {
                                        query.CHECK_XZQH = it.CHECK_XZQH;
                                    }
                                    if (!string.IsNullOrEmpty(it.MESS_XZQH))
                                    {
                                        query.MESS_XZQH = it.MESS_XZQH;
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    CultureInfo provider = new CultureInfo("zh-CN", true);
                    Db4objects.Db4o.IObjectContainer dbm = DBHelper.GetDBM();
                    // The interface name, Djxh, taxpayer id and SaveTime set here are exactly the
                    // fields that GetDataFromDB, SetRDXXZRRFromDB and GetReportData use to find
                    // this record again.
                    query.InterfaceName = "QUERY_SBF_DJXX:CXJM";
                    query.Data = response;
                    query.Djxh = response.DJ_SBF.DJXH;
                    // A literal "null" string from the service is replaced with an empty string,
                    // so an absent taxpayer id is stored as empty and lookups fall back to the id
                    // number.
                    if (response.DJ_SBF.NSRSBH == "null")
                    {
                        response.DJ_SBF.NSRSBH = "";
                    }
                    if (response.DJ_ZRR.NSRSBH == "null")
                    {
                        response.DJ_ZRR.NSRSBH = "";
                    }
                    query.Nsrsbh = response.DJ_ZRR.NSRSBH;
                    query.SaveTime = DateTime.Now;
                    dbm.Store(query);
                    dbm.Close();
                    //取服务器时间，防止电脑时间不一致
                    if (response.CXJM_RDXX != null && response.CXJM_RDXX.CBXX != null && response.CXJM_RDXX.CBXX.Length > 0)
                    {
                        // The year comes from the first CBXZ's server date, and a tier request is
                        // sent for each CBXX. Items that share the same office pair are requested
                        // again, each time updating the same cache record.
                        DateTime tm = DateTime.ParseExact(response.CXJM_RDXX.CBXX[0].CBXZ[0].FWQSJ, "yyyyMMdd", provider);
                        foreach (var item in response.CXJM_RDXX.CBXX)
                        {
                            GetDCXX(item.SBJBJG_DM, item.ZGSWJG_DM, tm.Year.ToString());
                        }
                    }
                }
                else if (response != null && response.SBDJ_SBF_CODE != "00000")
                {
                    query.Message = response.SBDJ_SBF_MESS;
                }
                else if (response != null && response.SBDJ_SBF_CODE == "00000" && response.CXJM_BZ.ToUpper() == "N")
                {
                    if (!string.IsNullOrEmpty(response.CXJM_JK_MESS))
                    {
                        query.Message = response.CXJM_JK_MESS;
                    }
                }

                // Failure replies are still returned so the caller can read Message; null is
                // returned for empty input, for the blocking cases above, and when parsing yields
                // nothing.
                return response;
            }
            return null;
        }

        /// <summary>
        /// 设置sheet数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="data"></param>
        public override void SetDataToSheet(Worksheet sheet, Object data)
        {
            // Writes a parsed response into the sheet: fixed cells, then one data row per CBXZ
            // across all CBXX in order, then the move cells below the last row. Nothing is written
            // unless CXJM_BZ is "Y".
            SetDateCells();

            #region 设置值
            MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0 result = data as MelraFen.Model.PeopleModel.CXJM.Response.QUERY_CXJM_Response_V1_0;
            if (result != null && result.CXJM_BZ.ToUpper() == "Y")
            {
                foreach (string key in _dicJDMCFixed.Keys)
                {
                    string ss = key;
                    string property = _dicJDMCFixed[ss];
                    var cell = sheet.GetCell(ss);
                    if (cell != null)
                    {
                        // Each fixed property is looked up on the response root, then on DJ_ZRR,
                        // then on the first CBXX, and the first non-null value wins.
                        cell.Data = SaveModelUtil.GetObjectValue(result, property);
                        if (cell.Data == null)
                            cell.Data = SaveModelUtil.GetObjectValue(result.DJ_ZRR, property);
                        if (cell.Data == null && result.CXJM_RDXX.CBXX != null && result.CXJM_RDXX.CBXX.Length > 0)
                            cell.Data = SaveModelUtil.GetObjectValue(result.CXJM_RDXX.CBXX[0], property);
                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(property, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(property, cell.Data.ToString());
                        }
                        cell.IsReadOnly = true;
                    }
                }
                CultureInfo CultureHome = new CultureInfo("zh-CN", true);
                DateTime? fwqsj = null;//取缴费起始时间
                // rowCount counts written rows across all CBXX. Two CBXX with 2 and 1 CBXZ give 3
                // rows, reusing the template row and calling AddRow twice.
                int rowCount = 0;
                if (result.CXJM_RDXX.CBXX != null && result.CXJM_RDXX.CBXX != null)
                {
                    for (int i = 0; i < result.CXJM_RDXX.CBXX.Length; i++)
                    {
                        for (int t = 0; t < result.CXJM_RDXX.CBXX[i].CBXZ.Length; t++)
                        {
                            if (rowCount >= 1)
                            {
                                // The template row takes the first item; each later item first
                                // adds a row after the previous one.
                                AddRow(sheet, rowCount - 1);
                            }
                            foreach (string key in _dicJDMCDynamic.Keys)
                            {
                                string ss = key;
                                string property = _dicJDMCDynamic[ss].ToUpper();
                                var cell0 = sheet.GetCell(ss);
                                // The key addresses point into the template row, so each value is
                                // written rowCount rows below it.
                                var cell = sheet.GetCell(new CellPosition(cell0.Row + rowCount, cell0.Column));
                                if (cell != null)
                                {
                                    // For the three code properties the cell shows the name and
                                    // keeps the code in its Tag, which the click handler reads
                                    // from columns 4 to 6.
                                    if (property == "ZSXM_DM")
                                    {
                                        cell.Data = result.CXJM_RDXX.CBXX[i].CBXZ[t].ZSXM_MC;
                                        cell.Tag = result.CXJM_RDXX.CBXX[i].CBXZ[t].ZSXM_DM;
                                    }
                                    else if (property == "ZSPM_DM")
                                    {
                                        cell.Data = result.CXJM_RDXX.CBXX[i].CBXZ[t].ZSPM_MC;
                                        cell.Tag = result.CXJM_RDXX.CBXX[i].CBXZ[t].ZSPM_DM;
                                    }
                                    else if (property == "ZSZM_DM")
                                    {
                                        cell.Data = result.CXJM_RDXX.CBXX[i].CBXZ[t].ZSZM_MC;
                                        cell.Tag = result.CXJM_RDXX.CBXX[i].CBXZ[t].ZSZM_DM;
                                    }
                                    else
                                    {
                                        cell.Data = SaveModelUtil.GetObjectValue(result.CXJM_RDXX.CBXX[i], property);
                                        // Other properties are looked up on the CBXX item first
                                        // and then on its CBXZ entry.
                                        if (cell.Data == null) cell.Data = SaveModelUtil.GetObjectValue(result.CXJM_RDXX.CBXX[i].CBXZ[t], property);
                                        if (cell.Data != null)
                                        {
                                            if (property == "SBJBJG_MC")
                                            {
                                                // The office name cell's tag keeps both office codes
                                                // joined by a comma, the format split by the click
                                                // handler.
                                                cell.Tag = result.CXJM_RDXX.CBXX[i].SBJBJG_DM + "," + result.CXJM_RDXX.CBXX[i].ZGSWJG_DM;
                                            }
                                            else
                                            {
                                                cell.Tag = cell.Data;
                                            }
                                            cell.Data = CommonFun.GetValueFromCode(property, cell.Data.ToString());
                                        }

                                        // fwqsj is overwritten for each item, so it ends up
                                        // holding the last item's server date.
                                        fwqsj = DateTime.ParseExact(result.CXJM_RDXX.CBXX[i].CBXZ[t].FWQSJ, "yyyyMMdd", CultureHome);
                                    }
                                }
                            }
                            // Every row starts with the year choice "本年".
                            sheet[_startAddRow + rowCount, 7] = "本年";
                            var cellx = sheet.GetCell(new CellPosition(_startAddRow + rowCount, 1));
                            // Column 1 numbers the rows from 1.
                            if (cellx != null) cellx.Data = rowCount + 1;
                            rowCount++;
                        }

                    }
                }
                foreach (string key in _dicJDMCMove.Keys)
                {
                    string ss = key;
                    string property = _dicJDMCMove[ss].ToUpper();
                    var cell = sheet.GetCell(ss);
                    // With n rows written, the move cells shift down n-1 rows, the number of rows
                    // added past the template.
                    if (rowCount - 1 != 0)
                    {
                        cell = sheet.GetCell(new CellPosition(cell.Row + rowCount - 1, cell.Column));
                    }
                    if (cell != null)
                    {
                        switch (property.ToUpper())
                        {
                            case "SLSWJG":
                                cell.Data = CommonParam.UserInfo.ZGSWJG_MC;
                                break;
                            case "SLR":
                                cell.Data = CommonParam.UserInfo.XM;
                                break;
                            case "SLRQ":
                                // The acceptance date prefers the server date from the data and
                                // uses the local clock only when no row set it.
                                cell.Data = fwqsj == null ? DateTime.Now.ToString("yyyy年MM月dd日") : fwqsj.Value.ToString("yyyy年MM月dd日");
                                break;

                        }
                    }
                }
                #endregion
            }
        }

        #endregion

        #region 设置缴费申报书的数据
        /// <summary>
        /// 获取社保数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <returns></returns>
        public override Object GetSBDataFromSheet(Worksheet sheet)
        {
            // Reads every data row through GetDynamicValues into the sbfJfsbbmxDTO list of a new
            // request object, with no other fields filled.
            SbfCxjmRcSbYzxxBcRequest result = new SbfCxjmRcSbYzxxBcRequest();

            var paramsDynamic = GetDynamicValues(sheet);
            SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO> saveModel = new SaveModel<sbfJfsbbmxList, sbfJfsbbmxDTO>();
            saveModel.SetList(paramsDynamic, "sbfJfsbbmxDTO", false);
            result.sbfJfsbbmxList = saveModel.GetModel();
            
            return result;
        }

        #endregion
    }
}
