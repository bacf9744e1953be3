/*
 * Hosts a single worksheet for "城乡居民学校虚拟医疗", backed by one HTVirtualSchoolSheet that
 * GetHTMultSheet returns for any name. Init loads the template into the grid's current worksheet,
 * names it and subscribes the date picker handler. Print sends that worksheet to PrintWindow.
 */
using System;
using unvell.ReoGrid;
using System.Windows;

namespace MelraFen
{
    public class HTVirtualSchoolPage : HTGeoPage
    {
        private HTVirtualSchoolSheet htXNXXsheet = null;
        public HTVirtualSchoolPage()
        {
        }

        public override HTMultSheet GetHTMultSheet(string name)
        {
            return htXNXXsheet;
        }

        public override void Init()
        {
            // Unlike the personal pages, this page does not pass MainWindow to its sheet object.
            htXNXXsheet = new HTVirtualSchoolSheet();
            RgControl.LoadFromFile = htXNXXsheet.GetFileName();
            htXNXXsheet.Load(RgControl.CurrentWorksheet);
            // The base SelectSheet uses this stored name to find the worksheet again.
            _sheetName = "城乡居民学校虚拟医疗";
            RgControl.CurrentWorksheet.Name = "城乡居民学校虚拟医疗";
            RgControl.CurrentWorksheet.CellMouseUp += new System.EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
        }

        public override void Print(Window ower)
        {
            Worksheet sheet = RgControl.CurrentWorksheet;
            // Either branch passes 2 and the row count minus one to PrintWindow.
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
