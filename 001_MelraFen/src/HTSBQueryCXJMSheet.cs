/*
 * Fetches declaration-detail records from the server and lays them out on a ReoGrid template, one
 * sheet row per returned record. QueryDataFromWeb packs the NSRSBH, ZSXM_DM, NDQ and NDZ values of
 * the query into a ROOT XML tree. It sends the request only when SetReport leaves Result true.
 * ReadData turns the response text into a QUERY_CXJMSBMX_Respnose_V1_0, and SetDataToSheet writes
 * its ROW array. The layout comes from base-class state: _dicJDMCDynamic maps each template cell
 * address to a property name, and _startAddRow is the first data row.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PersonalModel;
using System;
using unvell.ReoGrid;

namespace MelraFen
{
    public class HTSBQueryCXJMSheet : HTSBQuerySheet
    {
        /// <summary>
        /// The path is plain string concatenation onto the application base directory, so the
        /// template must sit in a cellfiles folder beside the program.
        /// </summary>
        public override string GetFileName()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\" + "城乡居民社会保险费申报明细查询.rgf";
        }

        #region QueryDataFromWeb

        /// <summary>
        /// 从服务端查询数据
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
        public override UpLoadFiles QueryDataFromWeb(SBQueryModel query)
        {
            UpLoadFiles uploadFiles = UpLoadFactory.CreateQUERY_CXJMSBMXModel();
            XmlTreeNode root = new XmlTreeNode("ROOT");
            root.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            root.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", query.ZSXM_DM));
            root.ChildrenNode.Add(new XmlTreeNode("NDQ", query.NDQ));
            root.ChildrenNode.Add(new XmlTreeNode("NDZ", query.NDZ));
            // SetReport attaches the tree to uploadFiles. When it leaves Result false, no request
            // is made and the object is returned as SetReport left it, so callers must check
            // Result.
            HttpCommon.SetReport(uploadFiles, root);
            if (uploadFiles.Result)
            {
                using (HttpHelper help = new HttpHelper("城乡居民社会保险费申报明细查询", uploadFiles))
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
            // Null or empty response text yields null, and SetDataToSheet then writes only the
            // date cells.
            if (!string.IsNullOrEmpty(httpdata))
            {
                QUERY_CXJMSBMX_Respnose_V1_0 result = CommonFun.GetModelFromXML<QUERY_CXJMSBMX_Respnose_V1_0>(httpdata);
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
            QUERY_CXJMSBMX_Respnose_V1_0 model = data as QUERY_CXJMSBMX_Respnose_V1_0;
            if (model != null)
            {
                if (model.ROW.Length > 0)
                {
                    for (int i = 0; i < model.ROW.Length; i++)
                    {
                        // The template holds one data row, so record 0 fills it and each later
                        // record first inserts a row. With 3 records, AddRow runs with 0 and then
                        // 1, and the records land on the template row and the two rows below it.
                        if (i >= 1)
                        {
                            AddRow(sheet, i - 1);
                        }
                        foreach (String address in _dicJDMCDynamic.Keys)
                        {
                            String PropertyName = _dicJDMCDynamic[address].ToUpper();
                            Cell cellPosition = sheet.GetCell(address);
                            // The dictionary address marks the cell in the first data row; adding
                            // i moves down to this record's row in the same column.
                            Cell cell = sheet.GetCell(new CellPosition(cellPosition.Row + i, cellPosition.Column));
                            if (cell != null)
                            {
                                // Property names are upper-cased first, so they must match the
                                // record's property names in that case. A null value is left empty
                                // rather than passed to code translation.
                                cell.Data = SaveModelUtil.GetObjectValue(model.ROW[i], PropertyName);
                                if (cell.Data != null)
                                    cell.Data = CommonFun.GetValueFromCode(PropertyName, cell.Data.ToString());
                            }
                        }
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
