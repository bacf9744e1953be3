/*
 * A worksheet that queries a taxpayer's registration data from a remote service, caches a reply
 * marked "Y" in the db4o store and lays it out on a template loaded from the cellfiles folder.
 * ReadData stores the reply under the tag "QUERY_SBF_DJXX:XNH", and GetDataFromDB deletes records
 * with that same tag for the same taxpayer. SetDataToSheet first fills the fixed cells from the
 * reply and its sub-objects. It then writes one table row for each insurance item, inserting
 * template rows as the item count grows.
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
   public class HTVirtualCXSearchSheet:HTMultSheet
    {
       public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + @"cellfiles\" + @"虚拟户信息申报查询.rgf";
        }

       public override void Load(Worksheet sheet)
       { 
           SetControl(sheet);
           // Row 5 is the first row of the repeating table. AddRow and the item numbering count
           // from it.
           SetStartAddRow(5);
       }

       public override void AddRow(Worksheet sheet, int addrow)
       { 
           base.AddRow(sheet,addrow);

           // The new row copies the first data row's height. For example, if StartAddRow is 5 and
           // addrow is 2, row 8 gets the height of row 5.
           sheet.SetRowsHeight(StartAddRow + addrow + 1, 1, sheet.GetRowHeight(StartAddRow));
       }

       public override void SetEndAddRow(Worksheet sheet)
       { 
            // The end of the added area is the sheet's row count at the moment of the call.
            EndAddRow=sheet.Rows;
       }

       #region Run时的处理

       //获得当前查询条件下db4o中存储的数据
       public override object GetDataFromDB(QueryModel query)
       { 
           // Nothing is read back from the store: result stays null, so this method always returns
           // null after clearing the cached records.
           Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 result = null;
           IObjectContainer db = DBHelper.GetDBM();
           var querys = from QueryModel s
                          in db
                          where s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:XNH"
                          select s;
           // Matches are the records with the same taxpayer id and this interface tag. They are
           // collected into a list, deleted one by one, and a single Commit writes all the
           // deletions.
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
           // The container is closed whether or not anything was deleted.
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
           // SetReport decides postReq.Result. The request goes out only when it is true, and
           // postReq is returned either way so the caller can check it. The using block disposes
           // the HttpHelper after GetFromServer.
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
               // A null parse result skips both storing and the message step, and null is
               // returned.
               Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 result = CommonFun.GetModelFromXML<Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0>(httpdata);

               //存储数据。
               if (result!=null&&result.XNH_BZ == "Y")
               { 
                   // Only a reply with XNH_BZ "Y" is cached, under the tag that GetDataFromDB
                   // deletes. Djxh is copied only when DJ_SBF is present.
                   IObjectContainer db = DBHelper.GetDBM();
                   query.InterfaceName = "QUERY_SBF_DJXX:XNH";
                   query.Data = result;
                   if (result.DJ_SBF != null)
                       query.Djxh = result.DJ_SBF.DJXH;
                   query.SaveTime = DateTime.Now;
                   db.Store(query);
                   db.Close();
               }
               // Any SBDJ_SBF_CODE other than "00000", including null, copies SBDJ_SBF_MESS into
               // query.Message. The result is still returned.
               if (result != null && result.SBDJ_SBF_CODE != "00000")
               { 
                    query.Message = result.SBDJ_SBF_MESS;
               }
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
           // Date cells are set before the XNH_BZ check, so they are filled even when there is no
           // data to show.
           SetDateCells();

           Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 info = data as Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0;
           // A null reply, a reply of another type, or an XNH_BZ other than "Y" leaves the sheet
           // with only its date cells.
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
                       // Each fixed cell takes the first non-null value found on the reply, then
                       // DJ_SBF, then XNH_RDXX, then the first CBXX entry.
                       cell.Data = SaveModelUtil.GetObjectValue(info, propertyName);
                       if (cell.Data == null && info.DJ_SBF != null)
                           cell.Data = SaveModelUtil.GetObjectValue(info.DJ_SBF, propertyName);
                       if (cell.Data == null && info.XNH_RDXX != null)
                           cell.Data = SaveModelUtil.GetObjectValue(info.XNH_RDXX, propertyName);
                       if (cell.Data == null && info.XNH_RDXX != null && info.XNH_RDXX.CBXX != null && info.XNH_RDXX.CBXX.Length > 0)
                           cell.Data = SaveModelUtil.GetObjectValue(info.XNH_RDXX.CBXX[0], propertyName);

                       if (cell.Data != null)
                       {
                           // The raw value is first translated by GetValueFromCode, and that
                           // output then goes through GetRDXXValue. Both lookups are keyed by the
                           // property name.
                           cell.Data = CommonFun.GetValueFromCode(propertyName, cell.Data.ToString());
                           cell.Data = CommonFun.GetRDXXValue(propertyName, cell.Data.ToString());
                       }
                   }
               }


               //加载动态的
               if (info.XNH_RDXX != null && info.XNH_RDXX.CBXX != null)
               {
                   // index counts rows across every CBXX entry and its CBXZ items, so each (i, j)
                   // pair fills exactly one row.
                   int index = 0;
                   for (int i = 0; i < info.XNH_RDXX.CBXX.Length; i++)
                   {
                       for (int j = 0; j < info.XNH_RDXX.CBXX[i].CBXZ.Length; j++)
                       {
                           if (index >= 1)
                           {
                               // The template already holds the first row, so rows are added from
                               // the second item on. At index 1 this calls AddRow(sheet, 0), and
                               // at index 2 it calls AddRow(sheet, 1).
                               AddRow(sheet, index - 1);

                           }
                           foreach (string xpath in _dicJDMCDynamic.Keys)
                           {
                               string elementName = xpath;
                               // Dynamic property names are upper-cased before lookup, unlike the
                               // fixed ones.
                               string propertyName = _dicJDMCDynamic[elementName].ToUpper();

                               //获取对应的单元格
                               Cell start = sheet.GetCell(elementName);
                               // Cells are offset by the running index, as is the
                               // numbering.
                               Cell cell = sheet.GetCell(new CellPosition(start.Row + index, start.Column));
                               if (cell != null)
                               {
                                   // The CBXX entry is tried before the CBXZ item, so a field
                                   // found on the entry repeats on every row that entry produces.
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
                           // The cell position uses index before this increment, and the number
                           // uses it after. Index 0 writes 1 into column 0 of the first data row,
                           // and index 1 writes 2 into the next row.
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
