/*
 * Hosts a single worksheet for "城乡居民个人医疗(滨海新区)", backed by one HTPersonalBHYiLSheet that
 * GetHTMultSheet returns for any name. Init loads and names that worksheet and subscribes the date
 * picker handler. Print sends the current worksheet to PrintWindow.
 */
using System;
using unvell.ReoGrid;
using System.Windows;
using MelraFen.Model;

namespace MelraFen
{
    public class HTPersonalBHYiLPage : HTGeoPage
    {
        private HTPersonalBHYiLSheet htYLsheet = null;
        public HTPersonalBHYiLPage()
        {
        }

        public override HTMultSheet GetHTMultSheet(string name)
        {
            return htYLsheet;
        }

        public override void Init()
        {
            htYLsheet = new HTPersonalBHYiLSheet();
            // MainWindow is copied onto the sheet object here, so the page's MainWindow must
            // already be assigned when Init runs.
            htYLsheet.MainWindow = MainWindow;
            RgControl.LoadFromFile = htYLsheet.GetFileName();
            htYLsheet.Load(RgControl.CurrentWorksheet);
            // SelectSheet in the base class looks the worksheet up by this stored name.
            _sheetName = "城乡居民个人医疗(滨海新区)";
            RgControl.CurrentWorksheet.Name = "城乡居民个人医疗(滨海新区)";
            RgControl.CurrentWorksheet.CellMouseUp += new System.EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
        }

        public override void Print(Window ower)
        {
            Worksheet sheet = RgControl.CurrentWorksheet;
            // Either branch passes 2 and the row count minus one to PrintWindow, whatever the
            // sheet is named.
            if (sheet.Name == "登记信息")
            {
                PrintWindow win = new PrintWindow(sheet, 2, sheet.Rows - 1);
                win.Owner = ower;
                win.ShowDialog();
            }
            else
            {
                PrintWindow win = new PrintWindow(sheet, 2, sheet.Rows - 1);
                win.Owner = ower;
                win.ShowDialog();
            }
        }
    }
}
