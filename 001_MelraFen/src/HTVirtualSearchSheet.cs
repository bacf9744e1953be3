/*
 * A worksheet that queries a taxpayer's registration data from the remote service, keeps a reply
 * marked "Y" in the db4o store under the tag "QUERY_SBF_DJXX:XNH", and lays the reply out on its
 * template from the cellfiles folder. GetDataFromDB removes records cached under that tag for the
 * same taxpayer. ReadData also copies a service message into the query and returns the reply only
 * when it holds insurance entries. SetDataToSheet fills the fixed cells and then one numbered row
 * for each insurance item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using unvell.ReoGrid;
using System.Windows;
using MelraFen.Model;
using MelraFen.Common;
using Db4objects.Db4o.Linq;
using Db4objects.Db4o;

namespace MelraFen
{
    /// <summary>
    /// 模板。
    /// </summary>
   public class HTVirtualSearchSheet:HTMultSheet
    {
       public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + @"cellfiles\" + @"虚拟户信息申报.rgf";
        }

       public override void Load(Worksheet sheet)
       { 
           SetControl(sheet);
           // Row 5 is the first row of the repeating table, and both row insertion and numbering
           // count from it.
           SetStartAddRow(5);
       }

       public override void AddRow(Worksheet sheet, int addrow)
       { 
           // After the base insertion, the row at StartAddRow + addrow + 1 takes the first data
           // row's height. If StartAddRow is 5, addrow 1 resizes row 7.
           base.AddRow(sheet,addrow);
           //添加行的行间距。
           sheet.SetRowsHeight(StartAddRow+addrow+1,1, sheet.GetRowHeight(StartAddRow));
       }

       public override void SetEndAddRow(Worksheet sheet)
       { 
            // EndAddRow takes the worksheet's row count at the moment this runs.
            EndAddRow=sheet.Rows;
       }

       #region Run时的处理

       //获得当前查询条件下db4o中存储的数据
       public override object GetDataFromDB(QueryModel query)
       { 
           // result is never filled, so the method returns null after removing any cached records.
           Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 result = null;
           IObjectContainer db = DBHelper.GetDBM();
           var querys = from QueryModel s
                          in db
                          where s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:XNH"
                          select s;
           // All records for this taxpayer and tag are listed, deleted and then committed once.
           List<QueryModel> array = querys.ToList<QueryModel>();

           //找到之前存储过的数据，先将之前的数据删除。
           if (array.Count > 0)
           {
               foreach (QueryModel s in array)
               {
                   db.Delete(s);
               }
               db.Commit();
           }
           // The container is closed on every path, with or without deletions.
           db.Close();

           return result;
       }

      //从web服务获取数据并反序列化。
        public override Model.UpLoadFiles GetDataFromWeb(QueryModel query)
       {
           UpLoadFiles postReq = UpLoadFactory.CreateQUERY_SBF_DJXXModel();

           XmlTreeNode root = new XmlTreeNode("ROOT");
           root.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
           root.ChildrenNode.Add(new XmlTreeNode("CBRLX", "2"));

           HttpCommon.SetReport(postReq, root);
           // Result, set by SetReport, gates the call to the server. postReq is returned in both
           // cases for the caller to check.
           if (postReq.Result)
           {
               using (HttpHelper httpServer = new HttpHelper("查询社保费登记及认定接口", postReq))
               {
                   httpServer.GetFromServer();
               }
           }

           return postReq;
       
       }

      //读取从Web服务返回的数据，根据不同的情况对数据做处理。
        public override object ReadData(QueryModel query, string httpdata)
       {
           if (!string.IsNullOrEmpty(httpdata))
           {
               // Parsing happens only for non-empty text. Empty text returns null at once.
               Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 result = CommonFun.GetModelFromXML<Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0>(httpdata);
              
               //存储数据。
               if (result != null && result.XNH_BZ == "Y")
               { 
                   // Only XNH_BZ "Y" replies are stored. Djxh is copied when DJ_SBF is present.
                   IObjectContainer db = DBHelper.GetDBM();
                   query.InterfaceName = "QUERY_SBF_DJXX:XNH";
                   query.Data = result;
                   if (result.DJ_SBF != null)
                       query.Djxh = result.DJ_SBF.DJXH;
                   query.SaveTime = DateTime.Now;
                   db.Store(query);
                   db.Close();
               }
               else if (result != null && result.XNH_BZ == "N")
               {
                   // With XNH_BZ "N", the reply's XNH_JK_MESS becomes the user message.
                   query.Message = result.XNH_JK_MESS;
               }

               // This check runs after the XNH_BZ branch, so a code other than "00000" replaces
               // XNH_JK_MESS with SBDJ_SBF_MESS.
               if (result != null && result.SBDJ_SBF_CODE != "00000")
               { 
                   query.Message = result.SBDJ_SBF_MESS;
               }
               // The reply is returned only when XNH_RDXX and its CBXX array exist. Otherwise null
               // is returned, even after the reply was stored or a message was set.
               if (result != null && result.XNH_RDXX != null && result.XNH_RDXX.CBXX != null)
               {          
               }
               else { return null; }
               return result;
           }
           return null;
       }

        /// <summary>
        /// 设置数据填充到表格对应的格子
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            // Fixed cells are searched on the reply, then DJ_SBF, XNH_RDXX and the first CBXX
            // entry, and the first non-null value wins.
            SetDateCells();

            Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 info = data as Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0;
            // A null reply, a reply of another type, or one not marked "Y" leaves only the date
            // cells filled.
            if (info != null && info.XNH_BZ == "Y")
            {
                //先加载固定的。
                foreach (string xpath in _dicJDMCFixed.Keys)
                {
                    string elementName = xpath;
                    string propertyName = _dicJDMCFixed[elementName];

                    Cell cell = sheet.GetCell(elementName);
                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(info, propertyName);
                        if (cell.Data == null && info.DJ_SBF != null)
                            cell.Data = SaveModelUtil.GetObjectValue(info.DJ_SBF, propertyName);
                        if (cell.Data == null && info.XNH_RDXX != null)
                            cell.Data = SaveModelUtil.GetObjectValue(info.XNH_RDXX, propertyName);
                        if (cell.Data == null && info.XNH_RDXX != null && info.XNH_RDXX.CBXX != null && info.XNH_RDXX.CBXX.Length > 0)
                            cell.Data = SaveModelUtil.GetObjectValue(info.XNH_RDXX.CBXX[0], propertyName);

                        if (cell.Data != null)
                        {
                            // The found value goes through GetValueFromCode and then GetRDXXValue,
                            // each keyed by the property name.
                            cell.Data = CommonFun.GetValueFromCode(propertyName, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(propertyName, cell.Data.ToString());
                        }
                    }
                }

              
                  //加载动态的
                if (info.XNH_RDXX != null && info.XNH_RDXX.CBXX != null)
                {
                    // index counts the rows written so far across all entries.
                    int index = 0;
                    for (int i = 0; i < info.XNH_RDXX.CBXX.Length; i++)
                    {
                       for (int j = 0; j < info.XNH_RDXX.CBXX[i].CBXZ.Length; j++)
                      {
                        // The template supplies the first row, so AddRow runs from the second item
                        // on, with index - 1. Index 1 calls AddRow(sheet, 0).
                        if (index >= 1)
                        {
                              AddRow(sheet, index-1);

                          }
                        foreach (string xpath in _dicJDMCDynamic.Keys)
                          {
                            string elementName = xpath;
                            // Dynamic property names are upper-cased, while fixed ones are used as
                            // given.
                            string propertyName = _dicJDMCDynamic[elementName].ToUpper();

                            //获取对应的单元格
                            Cell start = sheet.GetCell(elementName);
                            // The row offset is the running index across all CBXX entries, so
                            // items of a later entry follow those of earlier entries.
                            Cell cell = sheet.GetCell(new CellPosition(start.Row + index, start.Column));
                            if (cell != null)
                            {
                                // The CBXX entry is searched before the CBXZ item, so an entry
                                // field is written on every row of that entry.
                                cell.Data = SaveModelUtil.GetObjectValue(info.XNH_RDXX.CBXX[i], propertyName);
                                if (cell.Data != null)
                                {
                                    cell.Data = CommonFun.GetValueFromCode(propertyName, cell.Data.ToString());
                                }
                                if (cell.Data == null)
                                {
                                    cell.Data = SaveModelUtil.GetObjectValue(info.XNH_RDXX.CBXX[i].CBXZ[j], propertyName);
                                    if (cell.Data != null)
                                    {
                                        cell.Data = CommonFun.GetValueFromCode(propertyName, cell.Data.ToString());
                                    }
                                }
                            }
                            }
                       

                        //赋值 序号。
                        Cell bh = sheet.GetCell(new CellPosition(_startAddRow + index, 0));
                        // The numbering cell was located with the old index and receives the new
                        // one. Index 0 writes 1 at _startAddRow, column 0, and index 1 writes 2 on
                        // the next row.
                        index++;
                        if (bh != null)
                            bh.Data = index;
                    }

                }
                }
            }
        }
            #endregion
    }
}
