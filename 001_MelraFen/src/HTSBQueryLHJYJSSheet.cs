/*
 * Fetches payment-base information for one person from the server and shows it on a ReoGrid
 * template, one row per record. QueryDataFromWeb sends SBDJXH and XM inside a ROOT XML tree, and
 * only when SetReport leaves Result true. ReadData parses the returned XML into
 * QUERY_LHJYJFJSXX_Respnose_V1_0. SetDataToSheet places each ROW entry using the base class's
 * _dicJDMCDynamic address-to-property map and _startAddRow.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.FreeModel;
using System;
using unvell.ReoGrid;

namespace MelraFen
{
    public class HTSBQueryLHJYJSSheet : HTSBQuerySheet
    {
        public override string GetFileName()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\" + "灵活就业缴费基数信息查询.rgf";
        }

        #region QueryDataFromWeb

        /// <summary>
        /// 从服务端查询数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public override UpLoadFiles QueryDataFromWeb(SBQueryModel query)
        {
            UpLoadFiles uploadFiles = UpLoadFactory.CreateQUERY_LHJYJFJSXXModel();
            XmlTreeNode root = new XmlTreeNode("ROOT");
            root.ChildrenNode.Add(new XmlTreeNode("SBDJXH", query.SBDJXH));
            root.ChildrenNode.Add(new XmlTreeNode("XM", query.XM));
            // If SetReport leaves Result false, the server is never contacted and the unchanged
            // uploadFiles goes back to the caller.
            HttpCommon.SetReport(uploadFiles, root);
            if (uploadFiles.Result)
            {
                using (HttpHelper help = new HttpHelper("灵活就业缴费基数信息查询", uploadFiles))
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
            // An empty or null reply is not parsed; null comes back, and no rows are filled later.
            if (!string.IsNullOrEmpty(httpdata))
            {
                QUERY_LHJYJFJSXX_Respnose_V1_0 result = CommonFun.GetModelFromXML<QUERY_LHJYJFJSXX_Respnose_V1_0>(httpdata);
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
            // Any object other than this response type casts to null, leaving the sheet with only
            // the date cells set.
            QUERY_LHJYJFJSXX_Respnose_V1_0 model = data as QUERY_LHJYJFJSXX_Respnose_V1_0;
            if (model != null)
            {
                if (model.ROW.Length > 0)
                {
                    for (int i = 0; i < model.ROW.Length; i++)
                    {
                        // Rows are inserted lazily. Two records give one AddRow(sheet, 0) call, so
                        // the second record lands directly below the template row.
                        if (i >= 1)
                        {
                            AddRow(sheet, i - 1);
                        }
                        foreach (String address in _dicJDMCDynamic.Keys)
                        {
                            String PropertyName = _dicJDMCDynamic[address].ToUpper();
                            Cell cellPosition = sheet.GetCell(address);
                            Cell cell = sheet.GetCell(new CellPosition(cellPosition.Row + i, cellPosition.Column));
                            if (cell != null)
                            {
                                cell.Data = SaveModelUtil.GetObjectValue(model.ROW[i], PropertyName);
                                // Raw values go through GetValueFromCode keyed by the property
                                // name, so coded fields show their display text.
                                if (cell.Data != null)
                                    cell.Data = CommonFun.GetValueFromCode(PropertyName, cell.Data.ToString());
                            }
                        }
                        // Column 0 of each data row gets a 1-based serial (row _startAddRow gets
                        // 1), and its Tag keeps the whole record for later use.
                        Cell cell1 = sheet.GetCell(new CellPosition(_startAddRow + i, 0));
                        if (cell1 != null)
                        {
                            cell1.Data = i + 1;
                            cell1.Tag = model.ROW[i];
                        }
                    }
                }
            }
        }
        #endregion


        
    }
}
