/*
 * Hosts a single worksheet for "灵活就业人员日常申报", backed by one HTPersonalLHRCSheet that GetHTMultSheet
 * returns for any name. Init loads that worksheet from the sheet object's file, names it and
 * subscribes the date picker. Print sends the current worksheet to PrintWindow.
 */
using System;
using unvell.ReoGrid;
using System.Windows;
using MelraFen.Model;

namespace MelraFen
{
    public class HTPersonalLHRC : HTGeoPage
    {
        private HTPersonalLHRCSheet htYLsheet = null;
        #region 子类函数
        public HTPersonalLHRC()
        {
        }

        public override HTMultSheet GetHTMultSheet(string name)
        {
            return htYLsheet;
        }

        public override void Init()
        {
            htYLsheet = new HTPersonalLHRCSheet();
            // The page's MainWindow is passed to the sheet object only at this point, so it has to
            // be set before Init is called.
            htYLsheet.MainWindow = MainWindow;
            RgControl.LoadFromFile = htYLsheet.GetFileName();
            htYLsheet.Load(RgControl.CurrentWorksheet);
            // This is the name the base SelectSheet looks up to make the worksheet current again.
            _sheetName = "灵活就业人员日常申报";
            RgControl.CurrentWorksheet.Name = "灵活就业人员日常申报";
            RgControl.CurrentWorksheet.CellMouseUp += new System.EventHandler<unvell.ReoGrid.Events.CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
        }

        public override void Print(Window ower)
        {
            Worksheet sheet = RgControl.CurrentWorksheet;
            // The two branches are the same, and each passes 2 and the row count minus one to
            // PrintWindow.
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
