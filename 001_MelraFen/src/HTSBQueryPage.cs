/*
 * Social-insurance query pages built on ReoGrid. Each page subclass creates one or two
 * HTSBQuerySheet objects in Init, loads their template files into worksheets, and maps a worksheet
 * name back to its sheet through GetHTQuerySheet. The base page sends web queries, result reading
 * and data filling to the sheet for whichever worksheet is current, so Init must run before any of
 * those calls. HTSBQuerySheet makes each worksheet it loads read-only with hidden headers and
 * keeps that after later file loads. It also sends two query types to the server as XML built from
 * SBQueryModel fields.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using unvell.ReoGrid;
using System.Windows.Controls;
using unvell.ReoGridEditor;
using MelraFen.Common;
using MelraFen.Model;
using unvell.ReoGrid.Events;

namespace MelraFen
{
    /// <summary>
    /// 社保查询
    /// </summary>
    public class HTSBQueryPage : HTGeoPage
    {

        public HTSBQueryPage()
            : base()
        {
             
        }

        /// <summary>
        /// Returns null here. QueryDataFromWeb, ReadData and SetDataToSheet use the result without
        /// a check, so each concrete page overrides this to return a sheet for any worksheet name
        /// it can be asked about.
        /// </summary>
        public virtual HTSBQuerySheet GetHTQuerySheet(string name)
        {
             
            return null;
        }

        public virtual UpLoadFiles QueryDataFromWeb(SBQueryModel query)
        {


            // The sheet is chosen by the name of the worksheet the user is on. On two-sheet pages
            // the same call therefore goes to a different HTSBQuerySheet depending on the active
            // tab.
            HTSBQuerySheet querySheet = GetHTQuerySheet(RgControl.CurrentWorksheet.Name);

            return querySheet.QueryDataFromWeb(query);
        }


        public virtual object ReadData(SBQueryModel query, string httpdata)
        {
           
            // HTSBQuerySheet.ReadData itself returns null, so a parsed result comes only from a
            // sheet subclass that overrides it.
            HTSBQuerySheet querySheet = GetHTQuerySheet(RgControl.CurrentWorksheet.Name);

            return querySheet.ReadData(query, httpdata);
        }


        public override void Print(Window ower)
        {
             
            Worksheet worksheet = RgControl.CurrentWorksheet;
          // Prints every row of the current worksheet, from 0 to Rows - 1; ShowDialog blocks until
          // the print window closes.
          new PrintWindow(worksheet, 0, worksheet.Rows - 1){Owner=ower}.ShowDialog();
        }

        public override void SetDataToSheet(object data)
        {
          
            HTSBQuerySheet querySheet = GetHTQuerySheet(RgControl.CurrentWorksheet.Name);
            // 每次查询从模板填起，不留上次的行
            RgControl.CurrentWorksheet.Load(querySheet.GetFileName());
            // Filling comes after the reload, or the template load would replace the filled cells.
            // The reload also raises FileLoaded, which HTSBQuerySheet.Load hooked to restore
            // read-only mode and hidden headers.
            querySheet.SetDataToSheet(RgControl.CurrentWorksheet, data);
        }



    }

    /// <summary>
    /// 城乡居民
    /// </summary>
    public class HTSBQueryCXJMPage : HTSBQueryPage
    {
        /// <summary>
        /// Holds the single sheet created in Init; it is null until Init runs.
        /// </summary>
        HTSBQuerySheet querySheet = null;


        public HTSBQueryCXJMPage()
            : base()
        {
             
        }

        /// <summary>
        /// The name is ignored: this page has one worksheet, so every name maps to the same sheet.
        /// </summary>
        public override HTSBQuerySheet GetHTQuerySheet(string name)
        {
             
            return querySheet;
        }

        public override void Init()
        {
             
            querySheet = new HTSBQueryCXJMSheet();
            // The template path is given to the control before querySheet.Load applies the start
            // row and view settings to the current worksheet.
            RgControl.LoadFromFile = querySheet.GetFileName();
            querySheet.Load(RgControl.CurrentWorksheet);
            _sheetName = "城乡居民";
            RgControl.CurrentWorksheet.Name = "城乡居民";
        }

    }

    /// <summary>
    /// 灵活就业
    /// </summary>
    public class HTSBQueryLHJYPage : HTSBQueryPage
    {
        /// <summary>
        /// Index 0 is the main sheet and index 1 the 缴费基数 sheet; GetHTQuerySheet relies on this
        /// order.
        /// </summary>
        List<HTSBQuerySheet> querySheets = null;


        public HTSBQueryLHJYPage()
            : base()
        {
             
        }

        /// <summary>
        /// Only the exact name 缴费基数 selects index 1. Any other name, including the renamed first
        /// worksheet 灵活就业人员, falls back to index 0.
        /// </summary>
        public override HTSBQuerySheet GetHTQuerySheet(string name)
        {
             
            if ("缴费基数" == name)
            {
                return querySheets[1] as HTSBQuerySheet;
            }
            else
            {
                return querySheets[0] as HTSBQuerySheet;
            }
        }

        public override void Init()
        {
             
            querySheets = new List<HTSBQuerySheet>();

            HTSBQueryLHJYSheet querySheet = new HTSBQueryLHJYSheet();
            HTSBQueryLHJYJSSheet querySheetjs = new HTSBQueryLHJYJSSheet();
            // Added in this order so that indexes 0 and 1 match GetHTQuerySheet.
            this.querySheets.Add(querySheet);
            this.querySheets.Add(querySheetjs);

            RgControl.LoadFromFile = querySheets[0].GetFileName();
            querySheets[0].Load(RgControl.CurrentWorksheet);
            RgControl.CurrentWorksheet.Name = "灵活就业人员";
            // The DatePickerCell mouse-up handler is attached to the first worksheet only; the
            // 缴费基数 worksheet gets none.
            RgControl.CurrentWorksheet.CellMouseUp += new EventHandler<CellMouseEventArgs>(DatePickerCell.sheet_CellMouseUp);

            // The second worksheet is created only when no worksheet with that name exists, so
            // calling Init again adds no duplicate tab, though querySheets is rebuilt each time.
            if (RgControl.GetWorksheetByName("缴费基数") == null)
            {
                Worksheet worksheet = RgControl.CreateWorksheet();
                // The template is loaded before querySheets[1].Load subscribes to FileLoaded, so
                // Load applies the same view settings directly instead.
                worksheet.Load(querySheets[1].GetFileName());
                worksheet.Name = "缴费基数";
                querySheets[1].Load(worksheet);
                RgControl.AddWorksheet(worksheet);
            }
        }


    }

    public class HTSBQueryXNHPage : HTSBQueryPage
    {
        /// <summary>
        /// Index 0 is the 汇总申报 sheet and index 1 the 明细申报 sheet, matching GetHTQuerySheet.
        /// </summary>
        List<HTSBQuerySheet> querySheets = null;


        public HTSBQueryXNHPage()
            : base()
        {
             
        }

        /// <summary>
        /// Same rule as the 灵活就业 page: only the exact name 明细申报 picks index 1.
        /// </summary>
        public override HTSBQuerySheet GetHTQuerySheet(string name)
        {
             
            if ("明细申报" == name)
            {
                return querySheets[1] as HTSBQuerySheet;
            }
            else
            {
                return querySheets[0] as HTSBQuerySheet;
            }
        }

        public override void Init()
        {
             
            querySheets = new List<HTSBQuerySheet>();

            HTSBQueryXNHHZSheet querySheet = new HTSBQueryXNHHZSheet();
            HTSBQueryXNHMXSheet querySheetmx = new HTSBQueryXNHMXSheet();

            this.querySheets.Add(querySheet);
            this.querySheets.Add(querySheetmx);

            RgControl.LoadFromFile = querySheets[0].GetFileName();
            querySheets[0].Load(RgControl.CurrentWorksheet);
            RgControl.CurrentWorksheet.Name = "汇总申报";

            // Guarded the same way, so repeated Init keeps one 明细申报 worksheet.
            if (RgControl.GetWorksheetByName("明细申报") == null)
            {
                Worksheet worksheet = RgControl.CreateWorksheet();
                worksheet.Load(querySheets[1].GetFileName());
                worksheet.Name = "明细申报";
                querySheets[1].Load(worksheet);
                RgControl.AddWorksheet(worksheet);
            }
        }

    }

    /// <summary>
    /// 社保查询类
    /// </summary>
    public class HTSBQuerySheet : HTMultSheet
    {
         

        /// <summary>
        /// Called by the page Init methods for each worksheet they set up. Row 3 becomes the start
        /// row that AddRow measures from.
        /// </summary>
        public override void Load(Worksheet sheet)
        {
            this.SetStartAddRow(3);
            this.SetJDMCS(sheet);

          
            sheet.SetSettings(WorksheetSettings.View_ShowColumnHeader, false);
            sheet.SetSettings(WorksheetSettings.View_ShowRowHeader, false);

            sheet.SetSettings(WorksheetSettings.Edit_Readonly, true);//设置是否可以编辑

            // Each later file load into this worksheet reapplies the three settings, and each Load
            // call adds one more subscription.
            sheet.FileLoaded += new EventHandler<unvell.ReoGrid.Events.FileLoadedEventArgs>(sheet_FileLoaded);
        }

        void sheet_FileLoaded(object sender, unvell.ReoGrid.Events.FileLoadedEventArgs e)
        {
            Worksheet sheet = sender as Worksheet;
            sheet.SetSettings(WorksheetSettings.View_ShowColumnHeader, false);
            sheet.SetSettings(WorksheetSettings.View_ShowRowHeader, false);
            sheet.SetSettings(WorksheetSettings.Edit_Readonly, true);
        }

        #region 添加行保存数据

        /// <summary>
        /// After the base adds a row, the row just past StartAddRow + addrow gets the start row's
        /// height. For example, StartAddRow 3 and addrow 2 set row 6 to row 3's height.
        /// </summary>
        public override void AddRow(Worksheet sheet, int addrow)
        {
             
            base.AddRow(sheet, addrow);

            sheet.SetRowsHeight(this.StartAddRow + addrow + 1, 1, sheet.GetRowHeight(this.StartAddRow));

        }

        public override void SetEndAddRow(Worksheet sheet)
        {
            // The end marker is the sheet's total row count, so it moves as rows are added.
            this.EndAddRow = sheet.Rows;
        }
        #endregion


        #region 查询申报信息

          

        /// <summary>
        /// Only the two 基本信息查询 types build a request. Every other type, including the three empty
        /// cases, returns null, so callers check for null before reading Result.
        /// </summary>
        public virtual UpLoadFiles QueryDataFromWeb(SBQueryModel query)
        {
            UpLoadFiles upLoad = null;
            switch (query.SBType)
            {

                case SBQueryType.城乡居民医疗保险费申报基本信息查询: //城乡居民医疗保险费申报明细查询
                    upLoad = QUERY_CXJMSBMX(query);
                    break;

                case SBQueryType.医疗保险费申报基本信息查询: //医疗保险费申报汇总查询
                    upLoad = QUERY_XNHHZSBXX(query);
                    break;

                case SBQueryType.医疗保险费申报明细查询: //医疗保险费申报明细查询
                     
                    break;


                case SBQueryType.核定基数: //核定基数
                     
                    break;
                case SBQueryType.缴费记录: //缴费记录
                     
                    break;
            }

            return upLoad;
        }

        /// <summary>
        /// Builds a ROOT node from the taxpayer id, item code and NDQ/NDZ range of the query, and
        /// attaches it to the upload through SetReport. The server is contacted only if SetReport
        /// left Result true. The upload is returned either way, so callers read Result and the
        /// response from it.
        /// </summary>
        private UpLoadFiles QUERY_CXJMSBMX(SBQueryModel query)
        {

            UpLoadFiles upload = UpLoadFactory.CreateQUERY_CXJMSBMXModel();
            XmlTreeNode root = new XmlTreeNode("ROOT");
            root.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            root.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", query.ZSXM_DM));
            root.ChildrenNode.Add(new XmlTreeNode("NDQ", query.NDQ));
            root.ChildrenNode.Add(new XmlTreeNode("NDZ", query.NDZ));
            HttpCommon.SetReport(upload, root);

            if (upload.Result)
            {

                using (HttpHelper httphelper = new HttpHelper("", upload))
                {
                    httphelper.GetFromServer();
                }
            }

            return upload;
        }

        /// <summary>
        /// Same steps as QUERY_CXJMSBMX; only the factory call that creates the upload differs.
        /// </summary>
        private UpLoadFiles QUERY_XNHHZSBXX(SBQueryModel query)
        {

            UpLoadFiles upload = UpLoadFactory.CreateQUERY_XNHHZSBXXModel();
            XmlTreeNode root = new XmlTreeNode("ROOT");
            root.ChildrenNode.Add(new XmlTreeNode("NSRSBH", query.Nsrsbh));
            root.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", query.ZSXM_DM));
            root.ChildrenNode.Add(new XmlTreeNode("NDQ", query.NDQ));
            root.ChildrenNode.Add(new XmlTreeNode("NDZ", query.NDZ));
            HttpCommon.SetReport(upload, root);

            if (upload.Result)
            {
                using (HttpHelper httphelper = new HttpHelper("", upload))
                {
                    httphelper.GetFromServer();
                }
            }

            return upload;
        }

        #endregion


        /// <summary>
        /// Returns null unless a sheet subclass overrides it; HTSBQueryPage.ReadData passes the
        /// result straight back.
        /// </summary>
        public virtual object ReadData(SBQueryModel query, string httpdata)
        {
            return null;
        }
    }
}
