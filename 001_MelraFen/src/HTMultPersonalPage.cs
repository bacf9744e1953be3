/*
 * Builds a page of five worksheets, each paired with a helper held in a list. Index 0 is also kept
 * in searchSheet. Init loads the first template into the control's current worksheet as "登记信息". It
 * then creates the other four named sheets from their helpers' templates, but only when no sheet
 * of that name exists yet. The totals helper receives a delegate that switches the control to
 * "明细申报". GetHTMultSheet maps sheet names to helpers and falls back to the totals helper. It
 * indexes the list, so it needs Init to have run.
 */
using unvell.ReoGrid;
using unvell.ReoGrid.Events;
using System.Windows.Controls;
using System.Collections.Generic;
using System.Windows;
using MelraFen.Common;
using unvell.ReoGrid.Actions;

namespace MelraFen
{
    /// <summary>
    /// 多人参保人员参保信息
    /// </summary>
    public class HTMultPersonalPage:HTGeoPage
    {
        /// <summary>
        /// Filled in Init, whose Add order fixes the indexes used everywhere else.
        /// </summary>
        private List<HTMultSheet> htsheet = null;

        /// <summary>
        /// Refers to the same object as htsheet[0] after Init. If AddSearchSheet runs while it is
        /// null, the new instance it creates is not in the list.
        /// </summary>
        private HTVirtualSearchSheet searchSheet = null;

        /// <summary>
        /// Indexes follow the Add order in Init: 0 lookup, 1 totals, 2 detail, 3 import query, 4
        /// school detail.
        /// </summary>
        public override HTMultSheet GetHTMultSheet(string name)
        {
            if (name == "登记信息")
            {
                return searchSheet;
            }
            else if (name == "导入查询")
            {
                return htsheet[3];
            }
            else if (name == "明细申报")
            {
                return htsheet[2];
            }
            else if (name == "明细申报院校")
            {
                return htsheet[4];
            }
            else
            {
                return htsheet[1];
            }
        }

        /// <summary>
        /// The argument is ignored. If "明细申报" has not been created yet, the lookup yields null, and
        /// that null becomes the current worksheet.
        /// </summary>
        public void JumpSheet(object obj)
        {
            Worksheet ws = RgControl.GetWorksheetByName("明细申报");
            RgControl.CurrentWorksheet = ws;
        }

        public override void Init()
        {
            htsheet = new List<HTMultSheet>();
            searchSheet = new HTVirtualSearchSheet();
            htsheet.Add(searchSheet);
            HTTotalMultSheet htTotalSheet = new HTTotalMultSheet();
            // Gives the totals helper a way to move the control to the detail sheet without
            // holding a reference to this page.
            htTotalSheet.JumpSheet = new JumpSheet(JumpSheet);
            htsheet.Add(htTotalSheet);
            htsheet.Add(new HTDetailMultSheet());
            htsheet.Add(new HTVirtualCXSearchSheet());
            htsheet.Add(new HTDetailSchoolMultSheet());
            // The first template fills the control's existing current worksheet, not a new one.
            // That sheet is then renamed to the lookup name.
            RgControl.LoadFromFile = htsheet[0].GetFileName();
            htsheet[0].Load(RgControl.CurrentWorksheet);
            RgControl.CurrentWorksheet.Name = "登记信息";
            RgControl.CurrentWorksheet.CellMouseUp += this.DatePickerCell.sheet_CellMouseUp;
            // Each name check keeps a repeated Init from adding a second sheet with the same name.
            // Each block loads the template, names the sheet, binds the helper, then adds the
            // sheet to the control.
            if (RgControl.GetWorksheetByName("汇总查询") == null)
            {
                Worksheet dws = RgControl.CreateWorksheet();
                dws.Load(htsheet[1].GetFileName());
                dws.Name = "汇总查询";
                dws.CellMouseUp += DatePickerCell.sheet_CellMouseUp;
                htsheet[1].Load(dws);
                RgControl.AddWorksheet(dws);
            }
            if (RgControl.GetWorksheetByName("明细申报") == null)
            {
                Worksheet dws = RgControl.CreateWorksheet();
                dws.Load(htsheet[2].GetFileName());
                dws.Name = "明细申报";
                dws.CellMouseUp += DatePickerCell.sheet_CellMouseUp;
                htsheet[2].Load(dws);
                RgControl.AddWorksheet(dws);
            }
            if (RgControl.GetWorksheetByName("导入查询") == null)
            {
                // Unlike the other three sheets, this one gets no CellMouseUp handler, so the date
                // picker is not wired here.
                Worksheet dws = RgControl.CreateWorksheet();
                dws.Load(htsheet[3].GetFileName());
                dws.Name = "导入查询";
                htsheet[3].Load(dws);
                RgControl.AddWorksheet(dws);
            }
            if (RgControl.GetWorksheetByName("明细申报院校") == null)
            {
                Worksheet dws = RgControl.CreateWorksheet();
                dws.Load(htsheet[4].GetFileName());
                dws.Name = "明细申报院校";
                dws.CellMouseUp += DatePickerCell.sheet_CellMouseUp;
                htsheet[4].Load(dws);
                RgControl.AddWorksheet(dws);
            }
        }

        /// <summary>
        /// Every sheet prints with 1 as the second argument and the last row, Rows - 1, as the end.
        /// No branch is taken on the sheet name, unlike HTFreePage.
        /// </summary>
        public override void Print(Window ower)
        {
            Worksheet ws = RgControl.CurrentWorksheet;
            PrintWindow pw = new PrintWindow(ws, 1, ws.Rows - 1);
            pw.Owner = ower;
            pw.ShowDialog();
        }
        /// <summary>
        /// Same flow as in HTFreePage, using HTVirtualSearchSheet. An existing sheet is only
        /// reloaded from its template, and the helper's Load is not called again.
        /// </summary>
        public override void AddSearchSheet()
        {
            Worksheet ws = RgControl.GetWorksheetByName("登记信息");
            if (ws == null)
            {
                if (searchSheet == null)
                    searchSheet = new HTVirtualSearchSheet();
                ws = RgControl.CreateWorksheet();
                ws.Name = "登记信息";
                RgControl.AddWorksheet(ws);
                ws.Load(searchSheet.GetFileName());
                searchSheet.Load(ws);
            }
            else
            {
                ws.Load(searchSheet.GetFileName());
            }
            RgControl.CurrentWorksheet = ws;
        }
    }
}
