/*
 * Fills a ReoGrid declaration sheet from a cached or fetched base-data response, reads its rows
 * back as field dictionaries, and turns them into XML request files for upload. Data flows from
 * the response into SetDataToSheet, which writes one row per HDXX record and keeps that record in
 * the Tag of column 0. GetDynamicValues then yields one dictionary per row, keyed by field name
 * plus "hdxx", which GetReportData, GetXGJSFromSheet and GetSBDataFromSheet consume. Responses and
 * registration records are kept in a db4o container under interface names: ReadData stores what
 * GetDataFromDB later finds. Row loops run from StartAddRow up to, but not including, EndAddRow,
 * so those bounds must be current before they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows;
using System.Drawing.Printing;
using Db4objects.Db4o;
using unvell.ReoGrid;
using unvell.ReoGrid.CellTypes;
using unvell.ReoGrid.Rendering;
using unvell.ReoGrid.IO;
using unvell.ReoGrid.Events;
using unvell.ReoGrid.Print;
using unvell.ReoGrid.Editor;
using unvell.ReoGrid.Graphics;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.SearchModel.Respnose;
using FreeModel = MelraFen.Model.FreeModel;
using SearchModel = MelraFen.Model.SearchModel;
using PeopleModel = MelraFen.Model.PeopleModel;


namespace MelraFen
{
    public class HTFreeMultSheet : HTMultSheet
    {
        /// <summary>
        /// Toggle shared across CheckBox calls. In read-only mode it is 0 on the first call, which
        /// reverts the click, and 1 on the call after, which clears it.
        /// </summary>
        int count = 0;
        public HTFreeMultSheet()
            : base()
        {
           
        }



        /// <summary>
        /// Path of the sheet template, resolved against the application base directory so it does
        /// not depend on the working directory.
        /// </summary>
        public override string GetFileName()
        {
            return AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\灵活就业人员基础数据.rgf";
        }
        /// <summary>
        /// Sets the control and a start row of 6 before base.Load runs. Zero-based row 6 is sheet
        /// row 7, and SetDateCells, Calc and GetDynamicValues all count data rows from this value.
        /// </summary>
        public override void Load(Worksheet sheet)
        {  
            this.SetControl(sheet); 
            this.SetStartAddRow(6);
            base.Load(sheet); 
        }

        /// <summary>
        /// Resets a row before use. Columns 0 to 7 and 9 become empty strings, while 8 and 10 start
        /// at 0 because Calc sums those two columns.
        /// </summary>
        public override void InitRow(Worksheet sheet, int index)
        {
            for (int i = 0; i <= 7; i++)
            {
                sheet[index, i] = "";
            }            
            sheet[index, 8] = 0;
            sheet[index, 9] = "";            
            sheet[index, 10] = 0;

            
        }

        /// <summary>
        /// Turns zero-based row indexes into one-based A1 addresses for columns G and H. For
        /// example, with StartAddRow 6 and EndAddRow 8 the array is G7, H7, G8, H8. An empty row
        /// range gives an empty array.
        /// </summary>
        public override void SetDateCells()
        {
            List<string> tempAddress = new List<string>();

            for (int index = this.StartAddRow; index < this.EndAddRow; index++)
            {
                tempAddress.Add(string.Format("G{0}", index + 1));
                tempAddress.Add(string.Format("H{0}", index + 1));
            }
            this._dateCells = tempAddress.ToArray();
        }

        /// <summary>
        /// Adds up columns 8 and 10 over the data rows and writes the totals into row EndAddRow,
        /// just below the last data row. For example, values 100 and 250 in column 8 give 350
        /// there.
        /// </summary>
        public override void Calc(Worksheet sheet)
        {
            double salary18 = 0;
            double salary30 = 0;
            

            for (int index = this.StartAddRow; index < this.EndAddRow; index++)
            {
                salary18 += ChangeNumber(sheet, index, 8);
                salary30 += ChangeNumber(sheet, index, 10);
            }
            sheet[this.EndAddRow, 8] = salary18;
            sheet[this.EndAddRow, 10] = salary30;
        }

        /// <summary>
        /// Columns 7 and 9 on row EndAddRow + 1 form a pair. When one is checked, the other is set
        /// to the opposite state, which is unchecked.
        /// </summary>
        public override void CheckBox(Worksheet sheet, CheckBoxCell checkbox)
        {
            //模拟只有单项设置情况下允许跨单元格单选
            if (sheet.HasSettings(WorksheetSettings.Edit_ReadOnly) && count == 0)
            {
                count = 1;
                checkbox.IsChecked = !checkbox.IsChecked;
            }
            else
            {
                count = 0;
                if (checkbox.IsChecked)
                {
                    // EndAddRow is refreshed first, so the paired checkbox is looked up below the
                    // current last data row.
                    SetEndAddRow(sheet);

                    if (checkbox.Cell.Column == 7)
                    {
                        Cell _cell = sheet.GetCell(this.EndAddRow + 1, 9);
                        // The pair is set through a cast, so it relies on the target cell holding
                        // a CheckBoxCell body. A different body makes the cast yield null.
                        CheckBoxCell _checkbox = _cell.Body as CheckBoxCell;
                        _checkbox.IsChecked = !checkbox.IsChecked;

                    }
                    else if (checkbox.Cell.Column == 9)
                    {
                        Cell _cell = sheet.GetCell(this.EndAddRow + 1, 7);
                        CheckBoxCell _checkbox = _cell.Body as CheckBoxCell;
                        _checkbox.IsChecked = !checkbox.IsChecked;

                    }
                } 
            }

        }

        /// <summary>
        /// Builds one dictionary per data row. Each column is matched to a field name by looking up
        /// the address of that column's cell in the first data row in _dicJDMCDynamic. The value is
        /// then read from the same column of row i.
        /// </summary>
        public override List<Dictionary<string, object>> GetDynamicValues(Worksheet sheet)
        {
            List<Dictionary<string, object>> lstObj1 = new List<Dictionary<string, object>>();
            for (int i =_startAddRow; i < _endAddRow; i++)
            {
                int index = this._startAddRow + ((i - this._startAddRow) + 1);
                
                Dictionary<string, object> obj = new Dictionary<string, object>();
                for (int j = 0; j < sheet.Columns; j++)
                {
                    // The lookup always uses row _startAddRow, so the keys of _dicJDMCDynamic must
                    // be addresses on the first data row.
                    Cell cell1 = sheet.GetCell(this._startAddRow, j);
            
                    if (cell1 != null && this._dicJDMCDynamic.ContainsKey(cell1.Address))
                    {
                        string key = this._dicJDMCDynamic[cell1.Address];
                        Cell cell = sheet.GetCell(i, j);
                        if(cell!=null)
                        if (!obj.ContainsKey(key)) obj.Add(key, cell.Data);
                    }
                    //索引
                    if (cell1 != null)
                    {
                        Cell cell = sheet.GetCell(i, j);

                        // The column-0 Tag holds the HDXX record that SetDataToSheet attached. It
                        // is passed on as "hdxx" for GetReportData to copy its identifiers. Rows
                        // added by hand have no Tag and so no "hdxx" entry.
                        if (j == 0 && cell!=null  && cell.Tag!=null)
                        {
                            if (!obj.ContainsKey("hdxx")) obj.Add("hdxx", cell.Tag);
                        }
                    } 
                }
                // A dictionary is added for every row, even one with no mapped cells, so the list
                // length always equals EndAddRow minus StartAddRow.
                lstObj1.Add(obj);
            }
            return lstObj1;
        }

        /// <summary>
        /// Builds the declaration request from the sheet rows. Every row is checked first, then the
        /// detail records are built only while upload.Result stays true, and the XML file is
        /// written only if it is still true at the end.
        /// </summary>
        public override UpLoadFiles GetReportData(Worksheet sheet, UpLoadFiles upload)
        {
          
            upload.Sbbdm = "12702";
            upload.SbbdmList = new List<String>();
            upload.SbbdmList.Add("12702001");

            upload.ControlFile.Nsrsbh = upload.Nsrsbh;
            FreeModel.SbfLhjyryRcSbYzxxBcRequest request = new FreeModel.SbfLhjyryRcSbYzxxBcRequest();


            request.sbfJfsbbZxx = new FreeModel.sbfJfsbbZxx();
            request.sbfJfsbbZxx.lhjydjxh = upload.Djxh;
            request.sbfJfsbbZxx.zgswjgDm = CommonParam.UserInfo.JGModel.SWJGDM;
            request.sbfJfsbbZxx.jfrlxDm = "1";
            request.sbfJfsbbZxx.sbfsDm = "32";
            request.sbfJfsbbZxx.sbsxDm = "0101";
            request.sbfJfsbbZxx.yzpzzlDm = "BDA0610223";
            request.sbfJfsbbZxx.bz = "";

            List<Dictionary<string, object>> lstData = GetDynamicValues(sheet);
            request.sbfJfsbbmxList = new FreeModel.sbfJfsbbmxList();
            // The array is sized to the row count up front, so entry i matches dictionary i from
            // GetDynamicValues.
            request.sbfJfsbbmxList.sbfJfsbbmxDTO = new FreeModel.sbfJfsbbmxDTO[lstData.Count];
            for (int i = 0; i < lstData.Count; i++)
            {
                Dictionary<string, object> item = lstData[i];
                // Row numbers passed for checking are one-based, for example 1 for the first data
                // row, and are presumably used in error messages.
                CommonFun.CheckDataCommon(upload, item, i + 1);
            }

            if (upload.Result)
            {
                for (int i = 0; i < lstData.Count; i++)
                {
                    Dictionary<string, object> item = lstData[i];
                    request.sbfJfsbbmxList.sbfJfsbbmxDTO[i] = new FreeModel.sbfJfsbbmxDTO();
                    // A row without "hdxx" was not filled from base data. The loop then stops with
                    // an error and no XML is written.
                    if (item.ContainsKey("hdxx"))
                    {
                        HDXX obj = item["hdxx"] as HDXX;
                        if (obj != null)
                        {
                            request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].lhjyryhdId = obj.HD_ID;
                            request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].sjly = obj.SJLY;
                            request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].jhsx = obj.JHSX;
                            request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].sblsh = obj.SBLSH;
                            request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].sbjbjgDm = obj.SBJBJG_DM;
                            request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].lhjysbbm = obj.SBBM;
                        }

                        // These keys come from _dicJDMCDynamic. A missing key throws
                        // KeyNotFoundException, and non-numeric text makes long.Parse or
                        // double.Parse throw FormatException.
                        request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].xxh = long.Parse(item["XXH"].ToString());
                        // Period cells use the form YYYY年MM月, which these replacements turn into
                        // YYYY-MM.
                        request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].fkssrqq = item["SSSQ_Q"].ToString().Replace("年", "-").Replace("月", "");
                        request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].fkssqz = item["SSSQ_Z"].ToString().Replace("年", "-").Replace("月", "");
                        ZSPMDMBCode model = new ZSPMDMBCode();
                        // The ZSPM_DM cell holds an item name, not a code, so it is matched
                        // against ZSPMMC by example. The first match supplies both codes. With no
                        // match, zsxmDm and zspmDm stay unset.
                        model.ZSPMMC = item["ZSPM_DM"].ToString();
                        IObjectContainer db = DBHelper.GetDBS();
                        IObjectSet result = db.QueryByExample(model);
                        if (result.HasNext())
                        {
                            model = result.Next() as ZSPMDMBCode;
                            request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].zsxmDm = model.ZSXM_DM;
                            request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].zspmDm = model.ZSPM_DM;
                        }
                        // The code-table container is opened and closed once for each row.
                        db.Close();
                        request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].zszmDm = item["ZSZM_DM"].ToString();
                        request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].jfjs = double.Parse(item["JFJS"].ToString());
                        request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].jfbl = double.Parse(item["JFBL"].ToString());
                        request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].yjfe = double.Parse(item["YJFE"].ToString());
                        request.sbfJfsbbmxList.sbfJfsbbmxDTO[i].hdscrq = DateTime.Now.ToString("yyyy-MM-dd");

                        // The permission is checked inside the loop. A missing permission sets the
                        // error on the first row and stops, so Result stays false and no file is
                        // written.
                        bool result1 = CommonParam.CheckQX("LH_JYSB");
                        if (result1)
                        {
                            upload.Result = true;
                        }
                        else
                        {
                            upload.Result = false;
                            upload.Error = "缺少灵活就业人员社会保险费申报权限，请联系管理员添加权限";
                            break;
                        }
                    }
                    else
                    {
                        upload.Result = false;
                        upload.Error = "缺少基础数据，请先获取基础数据";
                        break;
                    }
                }
            }

            if (upload.Result)
            {
                // The new item is read back at index 0, so this relies on ControlFile.FileItems
                // being empty on entry.
                upload.ControlFile.FileItems.Add(new UpLoadFileItem());
                // The file name combines the taxpayer number with the current year and month, so
                // two runs in the same month use the same name.
                upload.ControlFile.FileItems[0].XmlFile = string.Format("SBFLHJY_{0}_{1}.xml", upload.Nsrsbh, DateTime.Now.ToString("yyyyMM")); 
                CommonFun.CreateXMLFile(request, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[0].XmlFile);
                // The XML written by CreateXMLFile is then opened again by XMLFreeBuilder and
                // saved back to the same path.
                XMLBaseBuilder builder = new XMLFreeBuilder(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.ControlFile.FileItems[0].XmlFile);
                builder.Save();
                upload.Result = true;
            }
            return upload;
        }

        public override UpLoadFiles UpLoad(UpLoadFiles upload)
        {
            // Disposing the helper ends the exchange. Result is then forced to true whatever the
            // server returned, and base.UpLoad finishes the upload.
            using (var httphelper = new HttpHelper("灵活就业人员申报接口", upload))
            {
                httphelper.GetFromServer();
            }
            upload.Result = true;
            return base.UpLoad(upload);
        }

        public override void UploadResponse(UpLoadFiles upload)
        { 
        }

        /// <summary>
        /// Looks up a cached base-data response by taxpayer number, exact start and end time, and
        /// the interface name that ReadData stores. The first match wins. It returns null when
        /// nothing matches or the stored Data is of another type.
        /// </summary>
        public override object GetDataFromDB(QueryModel search)
        {
            SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0 obj = null;

            IObjectContainer db = DBHelper.GetDBM();

            IList<QueryModel> list = db.Query<QueryModel>(delegate(QueryModel s)
            {
                return s.Nsrsbh == search.Nsrsbh && s.StartTime == search.StartTime && s.EndTime == search.EndTime && s.InterfaceName == "QUERY_LHJY_JCSJ";
            });
            if (list.ToList().Count > 0)
            {
                obj = list[0].Data as SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0;
            }
            db.Close();
            return obj;
        }

        /// <summary>
        /// Builds a ROOT request holding DJXH, the period bounds formatted as yyyy-MM, and the tax
        /// authority code of the signed-in user. It then runs the exchange and returns the upload
        /// object.
        /// </summary>
        public override UpLoadFiles GetDataFromWeb(QueryModel search)
        {
            UpLoadFiles upload1 = UpLoadFactory.CreateQUERY_LHJY_JCSJModel();
            XmlTreeNode node1 = new XmlTreeNode("ROOT");
            node1.ChildrenNode.Add(new XmlTreeNode("DJXH", search.Djxh));
            node1.ChildrenNode.Add(new XmlTreeNode("SSSQ_Q", search.StartTime.ToString("yyyy-MM")));
            node1.ChildrenNode.Add(new XmlTreeNode("SSSQ_Z", search.EndTime.ToString("yyyy-MM")));
            node1.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM", CommonParam.UserInfo.JGModel.SWJGDM));
            HttpCommon.SetReport(upload1, node1);
            using (var httphelper = new HttpHelper("查询灵活就业人员社保费申报的基础数据接口", upload1))
            {
                httphelper.GetFromServer();

            }

            return upload1;
        }

        /// <summary>
        /// Parses the response XML and, if parsing yields an object, stores it on the query under
        /// the interface name that GetDataFromDB searches. It returns the parsed response, or null
        /// for empty input.
        /// </summary>
        public override object ReadData(QueryModel query, string httpdata)
        {
            if (!string.IsNullOrEmpty(httpdata))
            {
                SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0 response = CommonFun.GetModelFromXML<SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0>(httpdata);
                if (response != null)
                {
                    IObjectContainer db = DBHelper.GetDBM();
                    query.InterfaceName = "QUERY_LHJY_JCSJ";
                    query.Data = response;
                    query.SaveTime = DateTime.Now;
                    // The query object is stored as given. Storing the same period again adds
                    // another record, and GetDataFromDB returns whichever matches first.
                    db.Store(query);
                    db.Close();
                }
                return response;
            }
            else return null;

        }

        /// <summary>
        /// Reads the cached registration record for a taxpayer, matching on number and interface
        /// name only. It returns null if none exists.
        /// </summary>
        private PeopleModel.LHJY.Respnose.QUERY_LHJY_Respnose_V1_0 GetRDXX(string nsrsbh)
        {
            PeopleModel.LHJY.Respnose.QUERY_LHJY_Respnose_V1_0 obj = null;

            IObjectContainer db = DBHelper.GetDBM();

            IList<QueryModel> list = db.Query<QueryModel>(delegate(QueryModel s)
            {
                return s.Nsrsbh == nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:LHJY";
            });
            if (list.ToList().Count > 0)
            {
                obj = list[0].Data as PeopleModel.LHJY.Respnose.QUERY_LHJY_Respnose_V1_0;
            }
            db.Close();
            return obj;
        }

        /// <summary>
        /// Fills header cells from the cached registration record and returns that stored
        /// QueryModel in place of the argument when one is found. Otherwise the caller's query is
        /// returned unchanged.
        /// </summary>
        public override QueryModel SetRDXXZRRFromDB(Worksheet sheet, QueryModel query)
        {
            PeopleModel.LHJY.Respnose.QUERY_LHJY_Respnose_V1_0 obj = null;

            IObjectContainer db = DBHelper.GetDBM();

            IList<QueryModel> list = db.Query<QueryModel>(delegate(QueryModel s)
            {
                return s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:LHJY";
            });
            if (list.ToList().Count > 0)
            {
                obj = list[0].Data as PeopleModel.LHJY.Respnose.QUERY_LHJY_Respnose_V1_0;
                query = list[0];
            }
            db.Close();

            if (obj != null)
            {
                foreach (string key in this._dicJDMCFixed.Keys)
                {

                    string address = key;
                    string jdmc = this._dicJDMCFixed[address];
                    Cell cell = sheet.GetCell(address);
                    if (cell != null)
                    {
                        // Each fixed cell maps to a field of DJ_ZRR. A code value is turned into
                        // display text by GetValueFromCode and then passed through GetRDXXValue,
                        // in that order.
                        cell.Data = SaveModelUtil.GetObjectValue(obj.DJ_ZRR, jdmc);

                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(jdmc, cell.Data.ToString());
                            cell.Data = CommonFun.GetRDXXValue(jdmc, cell.Data.ToString());
                        }

                    }
                }
            }
              
            // These cells are filled even when no registration record exists. They take the office
            // name, the user name, and today's date in yyyy年MM月dd日 form.
            foreach (string key in this._dicJDMCMove.Keys)
            {

                string address = key;
                string jdmc = this._dicJDMCMove[address].ToUpper();
                
                Cell cell = sheet.GetCell(address);
                if (cell != null)
                {
                    switch (jdmc.ToUpper())
                    {
                        case "SLSWJG":
                            cell.Data = CommonParam.UserInfo.JGModel.Name;
                            break;
                        case "SLR":
                            cell.Data = CommonParam.UserInfo.UserName;
                            break;
                        case "SLRQ":
                            cell.Data = DateTime.Now.ToString("yyyy年MM月dd日");
                            break;
                    }
                }
            }

           
            return query;
        }

        /// <summary>
        /// SetDateCells runs first so the date-cell addresses match the current row range before
        /// data arrives.
        /// </summary>
        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();
            SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0 response = data as SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0;
            if (response != null && response.LHJY_JCSJ != null && response.LHJY_JCSJ.HDXX != null)
            {
                // The template has one data row. Each further record adds a row through
                // AddRow(sheet, i - 1) before it is filled, so record i lands i rows below the
                // template row.
                if (response.LHJY_JCSJ.HDXX.Length > 0)
                {
                    for (int i = 0; i < response.LHJY_JCSJ.HDXX.Length; i++)
                    {
                        if (i >= 1)
                        {
                            this.AddRow(sheet, i - 1);

                        }
                        foreach (string key in this._dicJDMCDynamic.Keys)
                        {

                            string address = key;
                            string jdmc = this._dicJDMCDynamic[address].ToUpper();

                            Cell fcell = sheet.GetCell(address);
                            // Each target cell is found by offsetting the template address by i
                            // rows in the same column. This requires every key of _dicJDMCDynamic
                            // to resolve to a cell.
                            Cell cell = sheet.GetCell(new CellPosition(fcell.Row + i, fcell.Column));

                            if (cell != null && response.LHJY_JCSJ != null && response.LHJY_JCSJ.HDXX != null)
                            {
                                cell.Data = SaveModelUtil.GetObjectValue(response.LHJY_JCSJ.HDXX[i], jdmc);
                                // Only code-to-text translation is applied here. GetRDXXValue is
                                // not used for these cells.
                                if (cell.Data != null) cell.Data = CommonFun.GetValueFromCode(jdmc, cell.Data.ToString());
                            }
                        }


                        Cell cell1 = sheet.GetCell(new CellPosition(_startAddRow + i, 0));
                        if (cell1 != null && response.LHJY_JCSJ != null && response.LHJY_JCSJ.HDXX != null)
                        {
                            // Column 0 gets a one-based sequence number, and its Tag keeps the
                            // source record. GetDynamicValues reads that Tag back as "hdxx".
                            cell1.Data = i + 1;
                            cell1.Tag = response.LHJY_JCSJ.HDXX[i];
                        }


                    }

                }
            } 
        }

        /// <summary>
        /// Builds the contribution-base change request and loads the written file into
        /// upload.PostData. It returns without touching upload when no registration record is
        /// cached.
        /// </summary>
        public override void GetXGJSFromSheet(Worksheet sheet, UpLoadFiles upload)
        {
            PeopleModel.LHJY.Respnose.QUERY_LHJY_Respnose_V1_0 listRDXX = GetRDXX(upload.Nsrsbh);
            if (listRDXX == null) return;

            SaveModel<FreeModel.Request.UPDATE_LHJY_JFJS_Request> saveRequest = new SaveModel<FreeModel.Request.UPDATE_LHJY_JFJS_Request>();
            FreeModel.Request.UPDATE_LHJY_JFJS_Request requestModel = saveRequest.GetModel();
            requestModel.DJXH = upload.Djxh;
            requestModel.ZGSWJG_DM = CommonParam.UserInfo.SBJBJG_DM;



            SaveModel<FreeModel.Request.HDXX> saveHDXX = new SaveModel<FreeModel.Request.HDXX>();
            // The first row is loaded into a separate HDXX model, while the list built below reads
            // all rows again through a second GetDynamicValues call.
            saveHDXX.SetModel(GetDynamicValues(sheet)[0]);


            SaveModel<FreeModel.Request.LHJY_HDXX, FreeModel.Request.HDXX> saveHDXXS = new SaveModel<FreeModel.Request.LHJY_HDXX, FreeModel.Request.HDXX>();
            List<Dictionary<string, object>> lstDataHDXXS = GetDynamicValues(sheet);
            saveHDXXS.SetList(lstDataHDXXS, "HDXX", false);
            FreeModel.Request.LHJY_HDXX model_hdxxs = ((SaveModel<FreeModel.Request.LHJY_HDXX>)saveHDXXS).GetModel();
            IObjectContainer dbs = DBHelper.GetDBS();
            foreach (var item in model_hdxxs.HDXX)
            {
                // The sheet's item name is kept in fldm, because item.ZSPM_DM is replaced by the
                // code below, and fldm is still needed to match sheet rows.
                string fldm = item.ZSPM_DM; 
                ZSPMDMBCode model = new ZSPMDMBCode();
                model.ZSPMMC = fldm;
                IObjectSet result = dbs.QueryByExample(model);
                if (result.HasNext())
                {
                    model = result.Next() as ZSPMDMBCode;
                    item.ZSXM_DM = model.ZSXM_DM;
                    item.ZSPM_DM = model.ZSPM_DM;
                    // SingleOrDefault throws if two coverage entries share the code. A null result
                    // leaves CBXZ_ID unset.
                    var temp = listRDXX.LHJY_RDXX.CBXX.CBXZ.Where(c => c.ZSPM_DM == item.ZSPM_DM).SingleOrDefault();
                    if (temp != null) item.CBXZ_ID = temp.CBXZ_ID;
                }
                // JFJSQR_JE starts empty and is taken from the JFJS of the sheet row with the same
                // item name. Because the loop does not break, the last matching row wins.
                item.XZQRFS = "1";
                item.JFJSQR_JE = "";
                foreach (Dictionary<string, object> itemHDXX in lstDataHDXXS)
                {
                     
                    if (itemHDXX.ContainsKey("ZSPM_DM") && itemHDXX["ZSPM_DM"].ToString() == fldm)
                    {
                        item.JFJSQR_JE = itemHDXX["JFJS"].ToString();
                    }
                }
                item.XSNY = DateTime.Now.ToString("yyyy-MM");
            }
            dbs.Close();
             

            requestModel.LHJY_HDXX = model_hdxxs;
             
            // The directory is created first, because the XML is written and then read back from
            // it.
            Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + upload.DirName);
            CommonFun.CreateXMLFile(requestModel, AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename); 
            CommonFun.SetXmlFile(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename);
            using (FileStream fileStream = new FileStream(AppDomain.CurrentDomain.BaseDirectory + upload.DirName + upload.Filename, FileMode.Open))
            {
                int l = (int)fileStream.Length;
                byte[] s = new byte[l];


                int count = fileStream.Read(s, 0, s.Length);
                // The file is decoded as GBK for the post body, so it must be written in an
                // encoding compatible with GBK.
                upload.PostData = Encoding.GetEncoding("GBK").GetString(s);
                upload.Result = true;
            }

        }

        /// <summary>
        /// SetReport runs first, and the request is sent only if upload.Result is still true after
        /// it.
        /// </summary>
        public override void SendXGJSToWeb(UpLoadFiles upload)
        {

            HttpCommon.SetReport(upload);
            if (upload.Result)
            {
                using (var httphelper = new HttpHelper("修改灵活就业人员缴费基数", upload))
                {
                    httphelper.GetFromServer();
                }
            }
            return;
        }
        /// <summary>
        /// Rebuilds a response-shaped model from the current rows. The sheet's HDXX rows become
        /// LHJY_JCSJ.HDXX, in the same shape that SetDataToSheet reads.
        /// </summary>
        public override Object GetSBDataFromSheet(Worksheet sheet)
        {
            SaveModel<SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0> saveRequest = new SaveModel<SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0>();
            SearchModel.Respnose.QUERY_LHJY_JCSJ_Respnose_V1_0 model = saveRequest.GetModel();



            SaveModel<SearchModel.Respnose.LHJY_JCSJ, SearchModel.Respnose.HDXX> saveHDXXS = new SaveModel<SearchModel.Respnose.LHJY_JCSJ, HDXX>();
            List<Dictionary<string, object>> lstDataHDXXS = GetDynamicValues(sheet);
            saveHDXXS.SetList(lstDataHDXXS, "HDXX", false);
            model.LHJY_JCSJ= ((SaveModel<SearchModel.Respnose.LHJY_JCSJ>)saveHDXXS).GetModel();


            return model;
        }

    }
}
