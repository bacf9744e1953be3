/*
 * Queries declaration-detail information for one SBDJXH over the period SSSQQ to SSSQZ and fills a
 * ReoGrid template with the results. Control runs from QueryDataFromWeb, which builds and sends
 * the ROOT XML request, to ReadData, which parses the reply into QUERY_LHJYSBMX_Respnose_V1_0.
 * SetDataToSheet then writes one row per ROW entry. Cell placement is driven by the inherited
 * _dicJDMCDynamic map and _startAddRow.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.FreeModel;
using System;
using unvell.ReoGrid;

namespace MelraFen
{
    public class HTSBQueryLHJYSheet : HTSBQuerySheet
    {
        public override string GetFileName()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\" + "灵活就业申报明细信息查询.rgf";
        }

        #region QueryDataFromWeb

        /// <summary>
        /// 从服务端查询数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public override UpLoadFiles QueryDataFromWeb(SBQueryModel query)
        {
            UpLoadFiles uploadFiles = UpLoadFactory.CreateQUERY_LHJYSBMXModel();
            XmlTreeNode root = new XmlTreeNode("ROOT");
            root.ChildrenNode.Add(new XmlTreeNode("SBDJXH", query.SBDJXH));
            root.ChildrenNode.Add(new XmlTreeNode("SSSQQ", query.SSSQQ));
            root.ChildrenNode.Add(new XmlTreeNode("SSSQZ", query.SSSQZ));
            // The request goes out only when SetReport leaves Result true; otherwise the caller
            // gets uploadFiles as SetReport left it.
            HttpCommon.SetReport(uploadFiles, root);
            if (uploadFiles.Result)
            {
                using (HttpHelper help = new HttpHelper("灵活就业申报明细信息查询", uploadFiles))
                {
                    help.GetFromServer();
                }
            }
            return uploadFiles;
        }

        #endregion

        #region ReadData

        /// <summary>
        /// 读取数据
        /// </summary>
        /// <param name="httpdata"></param>
        /// <returns></returns>
        public override object ReadData(SBQueryModel query, string httpdata)
        {
            // Null or empty text gives null instead of attempting to parse.
            if (!string.IsNullOrEmpty(httpdata))
            {
                QUERY_LHJYSBMX_Respnose_V1_0 result = CommonFun.GetModelFromXML<QUERY_LHJYSBMX_Respnose_V1_0>(httpdata);
                if (result != null)
                {
                }
                return result;
            }
            return null;
        }
        #endregion

        #region SetDataToSheet
        /// <summary>
        /// 设置数据到表格
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="data"></param>
        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();
            QUERY_LHJYSBMX_Respnose_V1_0 model = data as QUERY_LHJYSBMX_Respnose_V1_0;
            // Anything other than the response type gives null here, so nothing beyond the date
            // cells is written.
            if (model != null)
            {
                if (model.ROW.Length > 0)
                {
                    for (int i = 0; i < model.ROW.Length; i++)
                    {
                        // Record 0 reuses the template's single data row. Record i first inserts a
                        // row after relative row i-1; for 4 records, that means AddRow with 0, 1
                        // and 2.
                        if (i >= 1)
                        {
                            AddRow(sheet, i - 1);
                        }
                        foreach (String address in _dicJDMCDynamic.Keys)
                        {
                            String PropertyName = _dicJDMCDynamic[address].ToUpper();
                            Cell cellPosition = sheet.GetCell(address);
                            // The template address gives the first-row cell; adding i selects the
                            // same column in record i's row.
                            Cell cell = sheet.GetCell(new CellPosition(cellPosition.Row + i, cellPosition.Column));
                            if (cell != null)
                            {
                                cell.Data = SaveModelUtil.GetObjectValue(model.ROW[i], PropertyName);
                                if (cell.Data != null)
                                    cell.Data = CommonFun.GetValueFromCode(PropertyName, cell.Data.ToString());
                            }
                        }
                        Cell cell1 = sheet.GetCell(new CellPosition(_startAddRow + i, 0));
                        if (cell1 != null)
                        {
                            cell1.Data = i + 1;
                            // Each row's column 0 carries a 1-based serial number and keeps the
                            // source record in Tag.
                            cell1.Tag = model.ROW[i];
                        }
                    }
                }
            }
        }
        #endregion


        
    }
}
