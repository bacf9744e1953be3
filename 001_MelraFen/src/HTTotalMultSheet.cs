/*
 * Shows, for one registration number, the linked residents and their enrolment details, and fills
 * header cells from a locally stored record. GetDataFromWeb sends DJXH, ZGSWSKFJ_DM, SQCZ_DM and
 * CBCXJM_SFZJHM in a ROOT XML tree. ReadData parses the reply into
 * QUERY_XNPLCXJM_DJXX_Respnose_V1_0. SetDataToSheet flattens its three nested levels DJXX, CBXX
 * and CBXZ into one sheet row per CBXZ. SetRDXXZRRFromDB reads a saved QueryModel from the db4o
 * container and fills the _dicJDMCFixed and _dicJDMCMove cells. Load hooks the file-loaded event
 * that unlocks the sheet.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel.LHJY.Respnose;
using MelraFen.Model.PeopleModel.XNH.Respnose;
using MelraFen.Model.VirtualModel;
using CBXX = MelraFen.Model.VirtualModel.CBXX;
using CBXZ = MelraFen.Model.VirtualModel.CBXZ;
using System;
using System.Linq;
using unvell.ReoGrid;
using unvell.ReoGrid.Events;
using Db4objects.Db4o;
using unvell.ReoGrid.Actions;

namespace MelraFen
{
    /// <summary>
    /// 通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息
    /// </summary>
    public class HTTotalMultSheet : HTMultSheet
    {
        public JumpSheet JumpSheet;

        /// <summary>
        /// 增加一行
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="addrow"></param>
        public override void AddRow(Worksheet sheet, int addrow)
        {
            // The base class inserts the row. addrow is an offset from the first data row, so
            // adding _startAddRow converts it to an absolute sheet row.
            base.AddRow(sheet, addrow);
            addrow += _startAddRow;
            if (addrow < _startAddRow || addrow >= _endAddRow)
                return;
        }


        /// <summary>
        /// Runs after the template file loads. It makes the sheet editable, hides the row header
        /// and sets the end row, because the row count is known only after loading.
        /// </summary>
        private void sheet_FileLoaded(object sender, FileLoadedEventArgs e)
        {
            Worksheet sheet = sender as Worksheet;
            sheet.SetSettings(WorksheetSettings.Edit_Readonly, false);
            sheet.SetSettings(WorksheetSettings.View_ShowRowHeader, false);
            SetEndAddRow(sheet);
        }

        public override string GetFileName()
        {
            return System.AppDomain.CurrentDomain.BaseDirectory + "cellfiles\\" + "通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息.rgf";
        }

        public override void Load(Worksheet sheet)
        {
            this.SetControl(sheet);
            this.SetStartAddRow(3);
            // The handler is attached during Load, so it reacts to files loaded after this call.
            sheet.FileLoaded += sheet_FileLoaded;
        }

        /// <summary>
        /// An empty override, so the SetDateCells call in SetDataToSheet writes nothing for this
        /// sheet.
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
            // Clears columns 0 to 8, nine cells of the given row.
            for (int i = 0; i <= 8; i++)
            {
                sheet[index, i] = "";
            }
        }





        /// <summary>
        /// Both CopyFormal and Calc are overridden with no behaviour for this sheet.
        /// </summary>
        public override void CopyFormal(Worksheet sheet)
        {
            return;
        }

        public override void Calc(Worksheet sheet)
        {
            return;
        }

        public override void SetEndAddRow(Worksheet sheet)
        {
            _endAddRow = sheet.Rows;
        }

        public override UpLoadFiles GetDataFromWeb(QueryModel search)
        {
            UpLoadFiles uploadFiles = UpLoadFactory.CreateQUERY_XNPLCXJM_DJXXModel();
            XmlTreeNode root = new XmlTreeNode("ROOT");
            root.ChildrenNode.Add(new XmlTreeNode("DJXH", search.Djxh));
            root.ChildrenNode.Add(new XmlTreeNode("ZGSWSKFJ_DM",search.ZGSWSKFJ_DM));
            root.ChildrenNode.Add(new XmlTreeNode("SQCZ_DM",search.SQCZ_DM));
            root.ChildrenNode.Add(new XmlTreeNode("CBCXJM_SFZJHM", search.CBCXJM_SFZJHM));
            HttpCommon.SetReport(uploadFiles, root);
            // The request is sent whatever Result SetReport produced, with no check as in the
            // query sheets.
            using (HttpHelper help = new HttpHelper("通过虚拟户登记序号获取该虚拟户下所关联参保的城乡居民信息及参保信息", uploadFiles))
            {
                help.GetFromServer();
            }
            return uploadFiles;
        }

        public override object ReadData(QueryModel query, string httpdata)
        {
            // Null or empty reply text returns null without parsing.
            if (!string.IsNullOrEmpty(httpdata))
            {
                QUERY_XNPLCXJM_DJXX_Respnose_V1_0 resquestModel = CommonFun.GetModelFromXML<QUERY_XNPLCXJM_DJXX_Respnose_V1_0>(httpdata);
                return resquestModel;
            }
            return null;
        }

        /// <summary>
        /// Looks for a stored QueryModel with the given Nsrsbh and the interface name
        /// QUERY_SBF_DJXX:XNH and takes the first match. Null comes back when nothing matches or
        /// when its Data is another type. The container is closed before returning.
        /// </summary>
        private QUERY_XNH_Respnose_V1_0 GetRDXX(string nsrsbh)
        {

            QUERY_XNH_Respnose_V1_0  rsl = null;
            IObjectContainer oc = DBHelper.GetDBM();

            var v = oc.Query<QueryModel>(s => s.Nsrsbh == nsrsbh&&s.InterfaceName=="QUERY_SBF_DJXX:XNH").ToList();
            if (v.Count > 0)
            {
                rsl = v[0].Data as QUERY_XNH_Respnose_V1_0;
            }
            oc.Close();
            return rsl; 
        }

        /// <summary>
        /// Repeats that stored-record lookup. When a record is found, it replaces the incoming
        /// query, so the caller gets the stored QueryModel instead of the one passed in. Fixed
        /// cells are filled from its DJ_ZRR part, while the move cells are filled even when no
        /// record exists.
        /// </summary>
        public override QueryModel SetRDXXZRRFromDB(Worksheet sheet, QueryModel query)
        {

            QUERY_XNH_Respnose_V1_0 rsl = null;
            IObjectContainer oc = DBHelper.GetDBM();

            var v = oc.Query<QueryModel>(s => s.Nsrsbh == query.Nsrsbh && s.InterfaceName == "QUERY_SBF_DJXX:XNH").ToList();
            if (v.Count > 0)
            {
                rsl = v[0].Data as QUERY_XNH_Respnose_V1_0;
                query = v[0];
            }
            oc.Close();

            if (rsl != null)
            {
                foreach (String address in _dicJDMCFixed.Keys)
                {
                    string PropertyName = address;
                    String fieldName = _dicJDMCFixed[PropertyName];
                    Cell cell = sheet.GetCell(PropertyName);
                    if (cell != null)
                    {
                        cell.Data = SaveModelUtil.GetObjectValue(rsl.DJ_ZRR, fieldName);
                        if (cell.Data != null)
                        {
                            cell.Data = CommonFun.GetValueFromCode(fieldName, cell.Data.ToString());
                            // Two conversions are applied in order: code to display text first,
                            // then GetRDXXValue on that result.
                            cell.Data = CommonFun.GetRDXXValue(fieldName, cell.Data.ToString());
                        }
                    }
                }
            }

            foreach (String address in _dicJDMCMove.Keys)
            {
                string PropertyName = address;
                String fieldName = _dicJDMCMove[PropertyName].ToUpper();
                Cell cell = sheet.GetCell(PropertyName);
                if (cell != null)
                {
                    // Only the three names below get values from the current user, organisation
                    // and clock; any other mapped name leaves its cell unchanged.
                    switch (fieldName.ToUpper())
                    {
                        case "SLSWJG"://受理税务机关
                            cell.Data = CommonParam.UserInfo.JGModel.Name;
                            break;
                        case "SLR"://受理人
                            cell.Data = CommonParam.UserInfo.UserName;
                            break;
                        case "SLRQ"://受理人日期
                            // Today's date is written in year, month, day order with two-digit
                            // month and day.
                            cell.Data = DateTime.Now.ToString("yyyy年MM月dd日");
                            break;
                    }
                }
            }
            
            return query;
        }

        public override void SetDataToSheet(Worksheet sheet, object data)
        {
            SetDateCells();


            QUERY_XNPLCXJM_DJXX_Respnose_V1_0 model = data as QUERY_XNPLCXJM_DJXX_Respnose_V1_0;
            if (model != null)
            {
                if (model.XNPL_DJXX != null && model.XNPL_DJXX.DJXX != null)
                {
                    // count is the sheet row offset across all three nested loops. For example,
                    // two DJXX each with one CBXX holding 2 and 1 CBXZ entries give counts 0, 1
                    // and 2. That means three rows and AddRow calls with 0 and 1.
                    int count = 0;
                    for (int j = 0; j < model.XNPL_DJXX.DJXX.Length; j++)
                    {
                        //人登信息
                        DJXX rdmodel = model.XNPL_DJXX.DJXX[j];

                        // A null list at any level adds no rows and leaves count unchanged.
                        if (rdmodel.CXJM_CBXX != null && rdmodel.CXJM_CBXX.CBXX != null)
                        {
                            for (int z = 0; z < rdmodel.CXJM_CBXX.CBXX.Length; z++)
                            {
                                 CBXX cbmodel = rdmodel.CXJM_CBXX.CBXX[z];
                                if (cbmodel.CXJM_CBXZ != null && cbmodel.CXJM_CBXZ.CBXZ != null)
                                {
                                    for (int i = 0; i < cbmodel.CXJM_CBXZ.CBXZ.Length; i++)
                                    {
                                        //城乡居民信息
                                        CBXZ model1 = cbmodel.CXJM_CBXZ.CBXZ[i];
                                        // Writes the row offset and the current time to the
                                        // console for every CBXZ entry.
                                        Console.WriteLine(count + " " + DateTime.Now);
                                        if (count >= 1)
                                        {
                                            this.AddRow(sheet, count - 1);
                                        }
                                        foreach (String address in _dicJDMCDynamic.Keys)
                                        {
                                            String PropertyName = _dicJDMCDynamic[address].ToUpper();

                                            Cell cellPosition = sheet.GetCell(address);

                                            Cell cell = sheet.GetCell(new CellPosition(cellPosition.Row + count, cellPosition.Column));
                                            if (cell != null)
                                            {
                                                // Values are looked up on the outer DJXX entry
                                                // first, then on the CBXX entry, then on the CBXZ
                                                // entry. A non-null value on an outer level wins
                                                // when names repeat.
                                                cell.Data = SaveModelUtil.GetObjectValue(rdmodel, PropertyName);
                                                if (cell.Data == null)
                                                    cell.Data = SaveModelUtil.GetObjectValue(cbmodel, PropertyName);
                                                if (cell.Data == null)
                                                    cell.Data = SaveModelUtil.GetObjectValue(model1, PropertyName);
                                                if (cell.Data != null)
                                                    cell.Data = CommonFun.GetValueFromCode(PropertyName, cell.Data.ToString());
                                            }
                                        }
                                        // Column 0 gets a 1-based serial; unlike the query sheets,
                                        // no record is stored in Tag.
                                        Cell cell1 = sheet.GetCell(new CellPosition(_startAddRow + count, 0));
                                        if (cell1 != null)
                                        {
                                            cell1.Data = count + 1;
                                        }
                                        count++;
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }

    }
}
