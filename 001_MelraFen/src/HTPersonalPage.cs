/*
 * Sets up a page with a single worksheet. Init creates the sheet handler, passes it the main
 * window, points the grid control at the handler's template file, lets the handler configure the
 * worksheet, names it and hooks the date-picker mouse handler.
 */
using System;
using System.Windows;
using unvell.ReoGrid.Events;
using unvell.ReoGrid;

namespace MelraFen
{
    public class HTPersonalPage : HTGeoPage
    {
        private HTPersonalMultSheet htsheet = null;

        /// <summary>
        /// The name is ignored: the same handler is always returned, and it is null until Init
        /// runs.
        /// </summary>
        public override HTMultSheet GetHTMultSheet(string name)
        {
            return htsheet;
        }
        public override void Init()
        {
            htsheet = new HTPersonalMultSheet();
            htsheet.MainWindow = MainWindow;
            RgControl.LoadFromFile = htsheet.GetFileName();
            htsheet.Load(RgControl.CurrentWorksheet);
            // _sheetName and the worksheet name are set to the same text.
            _sheetName = "城乡居民个人养老";
            RgControl.CurrentWorksheet.Name = "城乡居民个人养老";
            RgControl.CurrentWorksheet.CellMouseUp += new EventHandler<CellMouseEventArgs>(DatePickerCell.sheet_CellMouseUp);
        }

        /// <summary>
        /// 打印
        /// </summary>
        public override void Print(Window ower)
        {
            // Either branch opens a modal print window for the current sheet, from row 2 to its
            // last row, owned by the given window.
            unvell.ReoGrid.Worksheet sheet = RgControl.CurrentWorksheet;
            if (sheet.Name == "登记信息")
            {
                PrintWindow printWindow = new PrintWindow(sheet, 2, sheet.Rows - 1);
                printWindow.Owner = ower;
                printWindow.ShowDialog();
            }
            else
            {
                PrintWindow printWindow = new PrintWindow(sheet, 2, sheet.Rows - 1);
                printWindow.Owner = ower;
                printWindow.ShowDialog();
            }
        }
    }
}
