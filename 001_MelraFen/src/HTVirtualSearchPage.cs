/*
 * Hosts a single worksheet for "城乡居民个人虚拟医疗", backed by one HTVirtualSearchSheet that
 * GetHTMultSheet returns for every name. Init loads the sheet object's template into the current
 * worksheet, names it and subscribes the date picker handler. Print sends the current worksheet to
 * PrintWindow.
 */
using System;
using unvell.ReoGrid;
using System.Windows;
using MelraFen.Model;

namespace MelraFen
{
    public class HTVirtualSearchPage : HTGeoPage
    {
        private HTVirtualSearchSheet htXNYBsheet = null;
        private HTPersonalSearchSheet searchSheet = null;

        public HTVirtualSearchPage()
        {
        }

        public override HTMultSheet GetHTMultSheet(string name)
        {
            return htXNYBsheet;
        }

        public override void Init()
        {
            // This page does not pass MainWindow to its sheet object, so the page's MainWindow
            // does not need to be set before Init.
            htXNYBsheet = new HTVirtualSearchSheet();
            RgControl.LoadFromFile = htXNYBsheet.GetFileName();
            htXNYBsheet.Load(RgControl.CurrentWorksheet);
            // The base SelectSheet finds the worksheet again through this stored name.
            _sheetName = "城乡居民个人虚拟医疗";
            RgControl.CurrentWorksheet.Name = "城乡居民个人虚拟医疗";
            RgControl.CurrentWorksheet.CellMouseUp += new System.EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
        }

        public override void Print(Window ower)
        {
            Worksheet sheet = RgControl.CurrentWorksheet;
            // The two branches are the same, and each passes 2 and the row count minus one to
            // PrintWindow.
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
