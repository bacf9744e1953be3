/*
 * Lets a worksheet look up a taxpayer's record from a remote query service, keep it in a local
 * db4o store and show it on a sheet loaded from a template file. GetDataFromWeb sends the request.
 * ReadData parses the XML reply and stores it under the key "QUERY_SBF_DJXX:LHJY", but only when
 * LHJY_BZ is "Y". GetDataFromDB reads that same key back. SetDataToSheet then fills the named
 * fixed cells, plus one list row per CBXZ entry. Load must run first, because it sets row 8 as the
 * first list row, which AddRow and the serial numbers rely on.
 */
using System;
using System.Linq;
using unvell.ReoGrid;
using MelraFen.Model;
using Db4objects.Db4o;
using MelraFen.Common;
using MelraFen.Model.PeopleModel.LHJY.Respnose;
using unvell.ReoGrid.CellTypes;

namespace MelraFen
{
    public class HTFreeSearchSheet : HTMultSheet
    {
        public override string GetFileName()
        {
            // The template path is the application base directory plus a backslash-separated
            // relative path.
            return AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\灵活就业人员信息.rgf";
        }
       
        public override void Load(Worksheet sheet)
        {
            // Sets start row 8 for the list area; AddRow and the serial column in SetDataToSheet
            // count from it.
            SetControl(sheet);
            SetStartAddRow(8);            
        }


        /// <summary>
        /// 动态增加行,只现在列表区域
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="addrow"></param>
        public override void AddRow(Worksheet sheet, int addrow)
        {
            
            base.AddRow(sheet, addrow);
            // Gives the new row the height of the first list row; with StartAddRow 8, addrow 0
            // sets row 9 to row 8's height.
            sheet.SetRowsHeight(StartAddRow + addrow+1, 1, sheet.GetRowHeight(StartAddRow));
        }

        /// <summary>
        /// 动态增加行结束位置
        /// </summary>
        /// <param name="sheet"></param>
        public override void SetEndAddRow(Worksheet sheet)
        {
            // The list area may grow to the sheet's current row count.
            EndAddRow = sheet.Rows;
        }

        public override object GetDataFromDB(MelraFen.Model.QueryModel query)
        {
            QUERY_LHJY_Respnose_V1_0 respnose = null;
            // 查询先走这里：消息清空，页面按 "" 填表（请求失败时再写入错误）
            query.Message = "";
            IObjectContainer database = DBHelper.GetDBM();
            // The filter uses the same taxpayer id and key that ReadData stores under; if several
            // records match, only the first is used.
            var list = database.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:LHJY").ToList();
            if (list.Count > 0)
            {
                respnose = list[0].Data as QUERY_LHJY_Respnose_V1_0;
                query.Djxh = respnose.DJ_SBF.DJXH;
            }
            // The container is opened and closed on each call, so none stays open between queries.
            database.Close();
            return respnose;
        }

        public override UpLoadFiles GetDataFromWeb(MelraFen.Model.QueryModel query)
        {
            // The request body is a ROOT node holding the taxpayer id and a fixed CBRLX value of
            // "3".
            UpLoadFiles upLoadFiles = UpLoadFactory.CreateQUERY_SBF_DJXXModel();
            XmlTreeNode ht = new XmlTreeNode("ROOT");
            ht.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            ht.ChildrenNode.Add(new XmlTreeNode("CBRLX", "3"));
            HttpCommon.SetReport(upLoadFiles, ht);
            // The request is only sent when building the report succeeded; upLoadFiles is returned
            // either way, so the caller can check Result.
            if (upLoadFiles.Result)
            {
                using (HttpHelper helper = new HttpHelper("查询社保费登记及认定接口", upLoadFiles))
                {
                    helper.GetFromServer();
                }
            }
            return upLoadFiles;
        }

        public override object ReadData(QueryModel query, string httpdata)
        {
            if (string.IsNullOrEmpty(httpdata))
            {
                // With an empty reply nothing is parsed or stored.
                return null;
            }
            QUERY_LHJY_Respnose_V1_0 respnose = CommonFun.GetModelFromXML<QUERY_LHJY_Respnose_V1_0>(httpdata);
            // A reply whose flag isn't "Y" is still returned but not cached, so GetDataFromDB
            // won't find it later.
            if (respnose != null && respnose.LHJY_BZ == "Y")
            {
                
                IObjectContainer database = DBHelper.GetDBM();
                query.InterfaceName = "QUERY_SBF_DJXX:LHJY";
                query.Data = respnose;
                // Djxh is copied onto the query before Store, so the cached record and the caller
                // both carry it.
                query.Djxh = respnose.DJ_SBF.DJXH;
                query.SaveTime = DateTime.Now;
                database.Store(query);
                database.Close();
            }
            return respnose;
        }


        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();
            QUERY_LHJY_Respnose_V1_0 respnose = data as QUERY_LHJY_Respnose_V1_0;
            // Without the "Y" flag only SetDateCells runs and the sheet keeps its template
            // contents.
            if (respnose != null && respnose.LHJY_BZ == "Y")
            {
                //固定项赋值
                foreach (var k in _dicJDMCFixed.Keys)
                {
                    string gridName = k;
                    string modelPropName = _dicJDMCFixed[gridName];
                    Cell cell = sheet.GetCell(gridName);
                    if (cell != null)
                    {
                        // Each property is looked up in order on the response, DJ_ZRR, LHJY_RDXX
                        // and then CBXX; the first non-null value wins.
                        cell.Data = SaveModelUtil.GetObjectValue(respnose, modelPropName);
                        if (cell.Data == null && respnose.DJ_ZRR != null)
                            cell.Data = SaveModelUtil.GetObjectValue(respnose.DJ_ZRR, modelPropName);
                        if (cell.Data == null && respnose.LHJY_RDXX != null)
                            cell.Data = SaveModelUtil.GetObjectValue(respnose.LHJY_RDXX, modelPropName);
                        if (cell.Data == null && respnose.LHJY_RDXX != null && respnose.LHJY_RDXX.CBXX != null)
                            cell.Data = SaveModelUtil.GetObjectValue(respnose.LHJY_RDXX.CBXX, modelPropName);
                        if (cell.Data != null)
                        {
                            // Non-null values go through two lookups in turn, code-to-text and
                            // then the RDXX mapping.
                            cell.Data = CommonFun.GetValueFromCode(modelPropName, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(modelPropName, cell.Data.ToString());
                        }
                        // Fixed cells are locked even when no value was found.
                        cell.IsReadOnly = true;
                    }
                }
                if (respnose.LHJY_RDXX != null && respnose.LHJY_RDXX.CBXX != null && respnose.LHJY_RDXX.CBXX.CBXZ != null && respnose.LHJY_RDXX.CBXX.CBXZ.Length > 0)
                {
                    for (int i = 0; i < respnose.LHJY_RDXX.CBXX.CBXZ.Length; i++)
                    {
                        // Entry 0 fills the template row; each later entry first calls AddRow, so
                        // three entries make AddRow(0) and AddRow(1) calls.
                        if (i >= 1)
                        {
                            AddRow(sheet, i - 1);
                        }

                        foreach (var k in _dicJDMCDynamic.Keys)
                        {
                            string gridName = k;
                            // Dynamic property names are upper-cased before lookup; fixed names
                            // are not.
                            string modelPropName = _dicJDMCDynamic[gridName].ToUpper();
                            Cell c = sheet.GetCell(gridName);
                            // Entry i is written i rows below the named template cell, in the same
                            // column.
                            Cell cell = sheet.GetCell(new CellPosition(c.Row+i, c.Column));
                            if (cell != null)
                            {
                                cell.Data = SaveModelUtil.GetObjectValue(respnose.LHJY_RDXX.CBXX.CBXZ[i], modelPropName);
                                if (cell.Data != null)
                                {
                                    // List cells get only the code-to-text lookup, not the RDXX
                                    // mapping.
                                    cell.Data = CommonFun.GetValueFromCode(modelPropName, cell.Data.ToString());
                                }
                            }
                        }

                        // Column 0 holds a 1-based serial; with start row 8, entry 0 gets 1 on row
                        // 8 and entry 2 gets 3 on row 10.
                        Cell serial = sheet.GetCell(new CellPosition(_startAddRow + i, 0));
                        if (serial != null)
                            serial.Data = i + 1;
                    }
                }
            }
        }
    }
}
