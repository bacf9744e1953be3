/*
 * Manages a school page made of four worksheets: "登记信息", "汇总查询", "明细申报" and "导入查询". Init builds
 * the sheet objects in a fixed list order, loads the first one into the grid's current worksheet,
 * and creates each of the other three only when no worksheet of that name exists yet.
 * GetHTMultSheet maps the current worksheet's name to one of these objects for the base page's
 * forwarding methods. The summary sheet object gets a delegate back to JumpSheet so it can switch
 * the grid to the detail sheet. AddSearchSheet recreates or reloads the registration worksheet and
 * makes it current.
 */
using System;
using System.Collections.Generic;
using unvell.ReoGrid;
using System.Windows;
using MelraFen.Model;

namespace MelraFen
{
    public class HTMultSchoolPage : HTGeoPage
    {
        private List<HTMultSheet> htsheet = null;
        /// <summary>
        /// After Init, this is the same object as htsheet[0].
        /// </summary>
        private HTVirtualSchoolSheet searchSheet = null;
        #region 子类函数
        public HTMultSchoolPage()
        {
        }
        public override HTMultSheet GetHTMultSheet(string name)
        {
            // Only two names are matched explicitly; any other name, including "汇总查询" and "导入查询",
            // resolves to htsheet[1].
            if (name == "登记信息")
            {
                return searchSheet;
            }
            else if (name == "明细申报")
            {
                return htsheet[2];
            }
            else
            {
                return htsheet[1];
            }
        }

        /// <summary>
        /// The argument is ignored, and the call always switches to "明细申报".
        /// </summary>
        public void JumpSheet(object obj)
        {
            Worksheet searchwork = RgControl.GetWorksheetByName("明细申报");
            RgControl.CurrentWorksheet = searchwork;
        }

        /// <summary>
        /// The list order matters: index 0 is the registration sheet, 1 the summary, 2 the detail
        /// and 3 the import query, and GetHTMultSheet reads by those indexes.
        /// </summary>
        public override void Init()
        {
            htsheet = new List<HTMultSheet>();
            searchSheet = new HTVirtualSchoolSheet();
            htsheet.Add(searchSheet );
            HTTotalMultSheet totalsheet = new HTTotalMultSheet();
            // The summary sheet object calls back through this delegate to make the page switch
            // worksheets.
            totalsheet.JumpSheet = new JumpSheet(this.JumpSheet);
            htsheet.Add(totalsheet);
            htsheet.Add(new HTDetailSchoolMultSheet());
            htsheet.Add(new HTVirtualCXSearchSheet());
            // Index 0 fills the grid's existing current worksheet, while indexes 1 to 3 each get a
            // newly created worksheet below.
            RgControl.LoadFromFile = htsheet[0].GetFileName();
            htsheet[0].Load(RgControl.CurrentWorksheet);//默认
            RgControl.CurrentWorksheet.Name = "登记信息";
            RgControl.CurrentWorksheet.CellMouseUp += new EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);

            Worksheet work;
            // An existing worksheet with this name is kept as it is and is not loaded into the new
            // sheet object. Calling Init again therefore rebuilds the list without rebinding those
            // worksheets.
            if (RgControl.GetWorksheetByName("汇总查询") == null)
            {
                work = RgControl.CreateWorksheet();
                // The template is loaded and the worksheet named before the sheet object binds to
                // it and before it is added to the control.
                work.Load(htsheet[1].GetFileName());
                work.Name = "汇总查询";
                work.CellMouseUp += new EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
                htsheet[1].Load(work);
                RgControl.AddWorksheet(work);
            }

            if (RgControl.GetWorksheetByName("明细申报") == null)
            {
                work = RgControl.CreateWorksheet();
                work.Load(htsheet[2].GetFileName());
                work.Name = "明细申报";
                work.CellMouseUp += new EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
                htsheet[2].Load(work);
                RgControl.AddWorksheet(work);
            }

            if (RgControl.GetWorksheetByName("导入查询") == null)
            {
                work = RgControl.CreateWorksheet();
                work.Load(htsheet[3].GetFileName());
                work.Name = "导入查询";
                work.CellMouseUp += new EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
                htsheet[3].Load(work);
                RgControl.AddWorksheet(work);
            }
        }

        public override void Print(Window ower)
        {
            Worksheet sheet = RgControl.CurrentWorksheet;
            // Passes 1 and the row count minus one to PrintWindow.
            PrintWindow win = new PrintWindow(sheet, 1, sheet.Rows - 1);
            win.Owner = ower;
            win.ShowDialog();
        }
        public override void AddSearchSheet()
        {
            Worksheet serachwork = RgControl.GetWorksheetByName("登记信息");
            if (serachwork == null)
            {
                // searchSheet is recreated only if it is null, so an existing object keeps its
                // state.
                if (searchSheet == null)
                    searchSheet = new HTVirtualSchoolSheet();
                serachwork = RgControl.CreateWorksheet();
                serachwork.Name = "登记信息";
                // Here the worksheet is added to the control before its template is loaded, which
                // is the reverse of the order used in Init.
                RgControl.AddWorksheet(serachwork);
                serachwork.Load(searchSheet.GetFileName());
                searchSheet.Load(serachwork);
            }
            else
            {
                // The template is reloaded into the existing worksheet, but searchSheet.Load is
                // not called again for it.
                serachwork.Load(searchSheet.GetFileName());
            }
            RgControl.CurrentWorksheet = serachwork;
        }
        #endregion
    }
}
