/*
 * Hosts a single worksheet for "城乡居民个人养老(滨海新区)", backed by one HTPersonalMultBHYLSheet that
 * GetHTMultSheet returns whatever name it is asked for. Init loads and names that worksheet and
 * attaches the date picker handler. Print sends the current worksheet to PrintWindow.
 */
using System;
using unvell.ReoGrid;
using System.Windows;
using MelraFen.Model;
using MelraFen.BaseSheet;

namespace MelraFen
{
    public class HTPersonalBHYLPage : HTGeoPage
    {
        private HTPersonalMultBHYLSheet htsheet = null;
        #region 子类函数
        public HTPersonalBHYLPage()
        {
        }
        public override HTMultSheet GetHTMultSheet(string name)
        {
            return htsheet;
        }

        public override void Init()
        {
            htsheet = new HTPersonalMultBHYLSheet();
            // The sheet object takes MainWindow from the page at this point, so MainWindow must be
            // set on the page before Init is called.
            htsheet.MainWindow=MainWindow;
            RgControl.LoadFromFile = htsheet.GetFileName();
            htsheet.Load(RgControl.CurrentWorksheet);
            // This sets the name that the base SelectSheet uses to find the worksheet again.
            _sheetName = "城乡居民个人养老(滨海新区)";
            RgControl.CurrentWorksheet.Name = "城乡居民个人养老(滨海新区)";
            RgControl.CurrentWorksheet.CellMouseUp += new System.EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
        }

        public override void Print(Window ower)
        {
            Worksheet sheet = RgControl.CurrentWorksheet;
            // Both branches pass 2 and the row count minus one to PrintWindow, so the sheet name
            // does not change the output.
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
