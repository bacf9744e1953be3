/*
 * A worksheet that requests a taxpayer's registration data from the remote service, caches a reply
 * marked "Y" in the db4o store under the tag "QUERY_SBF_DJXX:XNH", and fills its template from the
 * cellfiles folder. GetDataFromDB clears the records stored under that tag for the taxpayer.
 * SetDataToSheet fills the fixed cells from the reply and then writes one numbered table row for
 * each insurance item. Unlike the two query sheets, it draws fixed values from DJ_NSR and sets no
 * user message.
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
   public class HTVirtualSchoolSheet:HTMultSheet
    {
       public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + @"cellfiles\" + @"虚拟户信息申报（学校）.rgf";
        }

       public override void Load(Worksheet sheet)
       { 
           SetControl(sheet);
           // The repeating table starts at row 5, and both row insertion and numbering are counted
           // from there.
           SetStartAddRow(5);
       }

       public override void AddRow(Worksheet sheet, int addrow)
       { 
           base.AddRow(sheet,addrow);

           // The inserted row gets the first data row's height. If StartAddRow is 5, addrow 0 sets
           // row 6 to the height of row 5.
           sheet.SetRowsHeight(StartAddRow + addrow + 1, 1, sheet.GetRowHeight(StartAddRow));
       }

       public override void SetEndAddRow(Worksheet sheet)
       { 
            // EndAddRow is the sheet's row count at the time of the call.
            EndAddRow=sheet.Rows;
       }

       #region Run时的处理

       //获得当前查询条件下db4o中存储的数据
       public override object GetDataFromDB(QueryModel query)
       { 
           // result is never assigned, so the method returns null once any matching records are
           // deleted.
           Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 result = null;
           IObjectContainer db = DBHelper.GetDBM();
           var querys = from QueryModel s
                        in db
                        where s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:XNH"
                          select s;
           // Records are matched on both the taxpayer id and the interface tag. They are deleted
           // in one pass and committed once.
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
           // The container is closed on both paths, with or without deletions.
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
           // The request is sent only when SetReport leaves Result true. postReq is returned
           // regardless so the caller can check the outcome.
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
               // The reply XML becomes the response model. An empty httpdata string returns null
               // without parsing.
               Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 result = CommonFun.GetModelFromXML<Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0>(httpdata);

               //存储数据。
               if (result!=null&&result.XNH_BZ == "Y")
               { 
                   // A reply is cached only when XNH_BZ is "Y". The stored query carries the tag,
                   // the reply, the save time and, when DJ_SBF exists, its DJXH.
                   IObjectContainer db = DBHelper.GetDBM();
                   query.InterfaceName = "QUERY_SBF_DJXX:XNH";
                   query.Data = result;
                   if (result.DJ_SBF != null)
                       query.Djxh = result.DJ_SBF.DJXH;
                   query.SaveTime = DateTime.Now;
                   db.Store(query);
                   db.Close();
               }
               // No error code is examined here, so query.Message stays untouched.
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
            // Date cells are filled first, even when the reply is missing or not marked "Y".
            SetDateCells();


            Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0 info = data as Model.PeopleModel.XNH.Respnose.QUERY_XNH_Respnose_V1_0;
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
                        // Fixed cells look on the reply, then DJ_NSR, then XNH_RDXX, then the
                        // first CBXX entry, and keep the first non-null value.
                        if (cell.Data == null && info.DJ_NSR != null)
                            cell.Data = SaveModelUtil.GetObjectValue(info.DJ_NSR, propertyName);
                        if (cell.Data == null && info.XNH_RDXX != null)
                            cell.Data = SaveModelUtil.GetObjectValue(info.XNH_RDXX, propertyName);
                        if (cell.Data == null && info.XNH_RDXX != null && info.XNH_RDXX.CBXX != null && info.XNH_RDXX.CBXX.Length > 0)
                            cell.Data = SaveModelUtil.GetObjectValue(info.XNH_RDXX.CBXX[0], propertyName);

                        if (cell.Data != null)
                        {
                            // GetValueFromCode runs first and GetRDXXValue then works on its
                            // output, both keyed by the property name.
                            cell.Data = CommonFun.GetValueFromCode(propertyName, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(propertyName, cell.Data.ToString());
                        }
                    }
                }


                //加载动态的
                if (info.XNH_RDXX != null && info.XNH_RDXX.CBXX != null)
                {
                    // index counts rows across all groups; it decides row insertion, cell positions
                    // and numbering.
                    int index= 0 ;
                    for (int i = 0; i < info.XNH_RDXX.CBXX.Length; i++)
                    {
                        for (int j = 0; j < info.XNH_RDXX.CBXX[i].CBXZ.Length; j++)
                        {
                            // Row insertion begins with the second item, since the template
                            // already has the first row. Item 3, for example, calls AddRow(sheet,
                            // 1).
                            if (index >= 1)
                            {
                                AddRow(sheet, index - 1);

                            }
                            foreach (string xpath in _dicJDMCDynamic.Keys)
                            {
                                string elementName = xpath;
                                // Only dynamic names are upper-cased before they are looked up.
                                string propertyName = _dicJDMCDynamic[elementName].ToUpper();

                                //获取对应的单元格
                                Cell start = sheet.GetCell(elementName);
                                // A cell at the same column, index rows below the template cell,
                                // receives the value.
                                Cell cell = sheet.GetCell(new CellPosition(start.Row + index, start.Column));
                                if (cell != null)
                                {
                                    // A value on the CBXX entry takes precedence over the CBXZ
                                    // item, so entry fields repeat on each of the entry's rows.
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
                            // index is raised before the numbering cell is located, so the row is
                            // found with index - 1. The first item writes 1 at _startAddRow,
                            // column 0.
                            index++;
                            //赋值 序号。
                            Cell bh = sheet.GetCell(new CellPosition(_startAddRow + index - 1, 0));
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
