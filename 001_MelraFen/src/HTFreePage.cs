/*
 * Builds a page with a main worksheet and an optional lookup worksheet named "登记信息". Init loads
 * the main sheet from an HTFreeMultSheet template. AddSearchSheet creates the lookup sheet on
 * demand. GetHTMultSheet and Print both branch on that sheet name to pick the matching helper or
 * print settings. Each helper field stays null until its method runs.
 */
using unvell.ReoGrid;
using unvell.ReoGrid.Events;
using System.Windows.Controls;
using System.Windows;
using MelraFen.Model;
using MelraFen.Common;

namespace MelraFen
{
    /// <summary>
    /// 灵活就业人员参保信息
    /// </summary>
    public class HTFreePage : HTGeoPage
    {
        /// <summary>
        /// Any name other than the lookup name maps to the main helper, so an unknown name also
        /// gets htsheet.
        /// </summary>
        public override HTMultSheet GetHTMultSheet(string name)
        {
            if (name == "登记信息")
            {
                return searchSheet;
            }
            else
            {
                return htsheet;
            }
        }
        private HTMultSheet htsheet = null;
        private HTFreeSearchSheet searchSheet = null;
        public override void Init()
        {
            htsheet = new HTFreeMultSheet();
            // The template is loaded into the control first, so the helper's Load on the next line
            // receives the worksheet built from its own file.
            RgControl.LoadFromFile = htsheet.GetFileName();
            htsheet.Load(RgControl.CurrentWorksheet);
            _sheetName = "灵活就业人员";
            RgControl.CurrentWorksheet.Name = "灵活就业人员";
            RgControl.CurrentWorksheet.CellMouseUp += this.DatePickerCell.sheet_CellMouseUp;
        }

        /// <summary>
        /// Only the second PrintWindow argument differs, 2 for the lookup sheet and 3 for any
        /// other. Both ranges end at the last row, Rows - 1.
        /// </summary>
        public override void Print(Window ower)
        {
            Worksheet ws = RgControl.CurrentWorksheet;
            if (ws.Name == "登记信息")
            {
                PrintWindow pw = new PrintWindow(ws, 2, ws.Rows-1);
                pw.Owner = ower;
                pw.ShowDialog();
            }
            else
            {
                PrintWindow pw = new PrintWindow(ws, 3, ws.Rows-1);
                pw.Owner = ower;
                pw.ShowDialog();
            }
        }
        public override void AddSearchSheet()
        {
            Worksheet ws = RgControl.GetWorksheetByName("登记信息");
            if (ws == null)
            {
                // An existing helper is reused if the worksheet is missing but the helper was
                // already created.
                if(searchSheet==null)
                    searchSheet = new HTFreeSearchSheet();
                ws = RgControl.CreateWorksheet();
                ws.Name = "登记信息";
                RgControl.AddWorksheet(ws);
                ws.Load(searchSheet.GetFileName());
                searchSheet.Load(ws);
            }
            else
            {
                // An existing sheet is reloaded from the template without calling searchSheet.Load
                // on it again.
                ws.Load(searchSheet.GetFileName());
            }
            RgControl.CurrentWorksheet = ws;
        }
    }
}
