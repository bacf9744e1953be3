/*
 * Hosts a single worksheet for "城乡居民个人医疗", backed by one HTPersonalYiLMultSheet that
 * GetHTMultSheet returns for every name. Init loads the template into the current worksheet, names
 * it and subscribes the date picker handler. Print sends the current worksheet to PrintWindow.
 */
using System;
using unvell.ReoGrid;
using System.Windows;
using MelraFen.Model;

namespace MelraFen
{
    public class HTPersonalYiLPage : HTGeoPage
    {
        private HTPersonalYiLMultSheet htYLsheet = null;
        #region 子类函数
        public HTPersonalYiLPage()
        {
        }

        public override HTMultSheet GetHTMultSheet(string name)
        {
            return htYLsheet;
        }

        public override void Init()
        {
            htYLsheet = new HTPersonalYiLMultSheet();
            // The sheet object takes the page's MainWindow here, so MainWindow must be set before
            // Init; a later assignment does not reach the sheet.
            htYLsheet.MainWindow = MainWindow;
            RgControl.LoadFromFile = htYLsheet.GetFileName();
            htYLsheet.Load(RgControl.CurrentWorksheet);
            // Stored for the base SelectSheet, which finds the worksheet by this name.
            _sheetName = "城乡居民个人医疗";
            RgControl.CurrentWorksheet.Name = "城乡居民个人医疗";
            RgControl.CurrentWorksheet.CellMouseUp += new System.EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
        }

        public override void Print(Window ower)
        {
            Worksheet sheet = RgControl.CurrentWorksheet;
            // Both branches pass 2 and the row count minus one to PrintWindow, whatever the
            // worksheet is named.
            if (sheet.Name == "登记信息")
            {
                PrintWindow win = new PrintWindow(sheet,2, sheet.Rows - 1);
                win.Owner = ower;
                win.ShowDialog();
            }
            else
            {
                PrintWindow win = new PrintWindow(sheet,2,sheet.Rows-1);
                win.Owner = ower;
                win.ShowDialog();
            }
        }
        #endregion
    }
}
