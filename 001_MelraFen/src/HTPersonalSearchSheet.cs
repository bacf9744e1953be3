/*
 * Fills a worksheet template with a taxpayer's resident social-insurance registration data. The
 * data comes either from a local store, cached under the key "QUERY_SBF_DJXX:CXJM" for the
 * taxpayer number, or from a web request. ReadData parses the XML reply from that request and,
 * when its CXJM_BZ flag is "Y", writes it back under that same key. SetDataToSheet then fills the
 * fixed cells by field name and adds one table row per CBXZ entry, starting from the row that Load
 * sets.
 */
using System;
using System.Linq;
using unvell.ReoGrid;
using MelraFen.Model;
using System.Windows.Controls;
using MelraFen.Common;
using MelraFen.Model.PeopleModel.CXJM.Response;
using MelraFen.Model.PeopleModel.LHJY.Respnose;

namespace MelraFen
{
    public class HTPersonalSearchSheet : HTMultSheet
    {
        public override string GetFileName()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\城乡居民信息.rgf";
        }

        public override void Load(Worksheet sheet)
        {
            SetControl(sheet);
            // Dynamic rows begin at row 8 of the template; SetDataToSheet also uses this start row
            // to place sequence numbers.
            SetStartAddRow(8);
        }

        public override void AddRow(Worksheet sheet, int addrow)
        {
            base.AddRow(sheet, addrow);
            // Gives the newly inserted row the template row's height; with StartAddRow 8 and
            // addrow 0, the row at index 9 gets row 8's height.
            sheet.SetRowsHeight(StartAddRow + addrow + 1, 1, sheet.GetRowHeight(StartAddRow));
        }

        public override void SetEndAddRow(Worksheet sheet)
        {
            // The end of the dynamic area is taken as the sheet's row count at the moment of the
            // call.
            EndAddRow = sheet.Rows;
        }

        public override object GetDataFromDB(QueryModel query)
        {
            QUERY_CXJM_Response_V1_0 data = null;
            var dbm = DBHelper.GetDBM();
            // Reads back the record that ReadData stored, so both must use the same interface-name
            // key; only the first match is used.
            var l = dbm.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:CXJM").ToList();
            if(l.Count > 0)
            {
                data = l[0].Data as QUERY_CXJM_Response_V1_0;
                // Copies the registration number from the cached reply into the caller's query
                // object.
                query.Djxh = data.DJ_SBF.DJXH;
            }
            dbm.Close();
            return data;
        }

        public override UpLoadFiles GetDataFromWeb(QueryModel query)
        {
            UpLoadFiles uf = UpLoadFactory.CreateQUERY_SBF_DJXXModel();
            XmlTreeNode parent = new XmlTreeNode("ROOT");
            parent.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            //单位职工
            parent.ChildrenNode.Add(new XmlTreeNode("CBRLX", "1"));
            // The request is sent only when SetReport leaves uf.Result true; either way uf is
            // returned for the caller to inspect.
            HttpCommon.SetReport(uf, parent);
            if (uf.Result)
            {
                using (HttpHelper http = new HttpHelper("查询社保费登记及认定接口", uf))
                {
                    http.GetFromServer();
                }
            }
            return uf;
        }

        public override object ReadData(QueryModel query, string httpdata)
        {
            if (!string.IsNullOrEmpty(httpdata))
            {
                QUERY_CXJM_Response_V1_0 resp = CommonFun.GetModelFromXML<QUERY_CXJM_Response_V1_0>(httpdata);
                // Only replies flagged CXJM_BZ "Y" are cached, but any parsed reply is returned,
                // flagged or not.
                if (resp != null && resp.CXJM_BZ == "Y")
                {
                    var dbm = DBHelper.GetDBM();
                    query.InterfaceName = "QUERY_SBF_DJXX:CXJM";
                    query.Data = resp;
                    query.Djxh = resp.DJ_SBF.DJXH;//注册序号是唯一的
                    query.SaveTime = DateTime.Now;
                    dbm.Store(query);
                    dbm.Close();
                }
                return resp;
            }
            return null;
        }

        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();
            QUERY_CXJM_Response_V1_0 resp = data as QUERY_CXJM_Response_V1_0;
            if(resp != null && resp.CXJM_BZ == "Y")
            {
                // Each entry maps a cell address to a field name; the value is looked up on the
                // reply, then on DJ_ZRR, then on the first CBXX entry, stopping at the first
                // non-null.
                foreach (string key in _dicJDMCFixed.Keys)
                {
                    string colj = key;
                    string jdmc = _dicJDMCFixed[colj];
                    var cell = sheet.GetCell(colj);
                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(resp, jdmc);
                        if (cell.Data == null) cell.Data = SaveModelUtil.GetObjectValue(resp.DJ_ZRR, jdmc);
                        if (cell.Data == null && resp.CXJM_RDXX.CBXX != null && resp.CXJM_RDXX.CBXX.Any()) cell.Data = SaveModelUtil.GetObjectValue(resp.CXJM_RDXX.CBXX[0], jdmc);
                        if (cell.Data != null)
                        {
                            // Non-null values pass through two code-to-text translations, both
                            // keyed by field name.
                            cell.Data = CommonFun.GetValueFromCode(jdmc, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(jdmc, cell.Data.ToString());
                        }
                        // Fixed cells are locked whether or not a value was found.
                        cell.IsReadOnly = true;
                    }
                }
                //动态追加行情况
                if (resp.CXJM_RDXX.CBXX != null && resp.CXJM_RDXX.CBXX[0].CBXZ != null && resp.CXJM_RDXX.CBXX[0].CBXZ.Length > 0)
                {
                    // Row 0 reuses the template row, and each later row inserts one first, so
                    // three CBXZ entries call AddRow(sheet, 0) and then AddRow(sheet, 1).
                    for (int row = 0; row < resp.CXJM_RDXX.CBXX[0].CBXZ.Length; row++)
                    {
                        if (row >= 1)
                        {
                            this.AddRow(sheet, row - 1);
                        }
                        foreach (string key in _dicJDMCDynamic.Keys)
                        {
                            string colj = key;
                            string jdmc = _dicJDMCDynamic[colj].ToUpper();
                            //动态行数要加上起始行数
                            var cell0 = sheet.GetCell(colj);
                            // Each dynamic cell is found by offsetting the template cell's row by
                            // the entry index while keeping its column.
                            var cell = sheet.GetCell(new CellPosition(cell0.Row + row, cell0.Column));
                            if (cell != null)
                            {
                                cell.Data = SaveModelUtil.GetObjectValue(resp.CXJM_RDXX.CBXX[0].CBXZ[row], jdmc);
                                if(cell.Data != null)
                                {
                                    cell.Data = CommonFun.GetValueFromCode(jdmc, cell.Data.ToString());
                                }
                            }
                        }
                        var cell2 = sheet.GetCell(new CellPosition(_startAddRow + row, 0));
                        // Column 0 gets a 1-based sequence number: entries 0, 1, 2 show 1, 2, 3.
                        if (cell2 != null) cell2.Data = row + 1;
                    }
                }
            }
        }
    }
}
