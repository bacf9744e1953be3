/*
 * Sets up a page with one worksheet, as a single handler loads and configures it. Unlike the
 * personal page, no main window is passed to the handler, and printing starts at row 0.
 */
using System;
using System.Windows;
using unvell.ReoGrid.Events;
using unvell.ReoGrid;

namespace MelraFen
{
    public class HTSpecialPage : HTGeoPage
    {
        private HTMultSheet htsheet = null;
        public override HTMultSheet GetHTMultSheet(string name)
        {
            // The name is ignored; the result is null until Init runs.
            return htsheet;
        }
        public override void Init()
        {
            htsheet = new HTSpecialMultSheet();
            RgControl.LoadFromFile = htsheet.GetFileName();
            htsheet.Load(RgControl.CurrentWorksheet);
            RgControl.CurrentWorksheet.Name = "特殊申报";
            RgControl.CurrentWorksheet.CellMouseUp += new EventHandler<CellMouseEventArgs>(DatePickerCell.sheet_CellMouseUp);
        }

        /// <summary>
        /// 打印
        /// </summary>
        public override void Print(Window ower)
        {
            unvell.ReoGrid.Worksheet sheet = RgControl.CurrentWorksheet;
            // Prints every row from 0 through the last row in a modal window owned by the given
            // window.
            new PrintWindow(sheet,0,sheet.Rows -1) { Owner = ower }.ShowDialog();
        }
    }
}
