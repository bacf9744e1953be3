/*
 * Hosts a single ReoGrid worksheet for a "取消申报" sheet, bound to one HTCancelMultSheet that the
 * base page's forwarding methods use whatever the sheet name. Init loads the sheet's template into
 * the grid's current worksheet, names it, and attaches two mouse-up handlers. The page's own
 * handler opens a text dialog when any of columns 1 to 5 of one computed row is clicked, and
 * writes the confirmed text back. Print sends the current worksheet to PrintWindow.
 */
using System;
using System.Windows;
using unvell.ReoGrid;
using unvell.ReoGrid.Events;
using unvell.ReoGrid.Interaction;

namespace MelraFen
{
    public class HTCancelPage : HTGeoPage
    {
        private HTCancelMultSheet htsheet = null;
        private String _tag;
        public String Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }
        public HTCancelPage()
        {
        }

        public override HTMultSheet GetHTMultSheet(string name)
        {
            return htsheet;
        }

        public override void Init()
        {
            htsheet = new HTCancelMultSheet();
            // LoadFromFile is set before htsheet.Load so the sheet object binds to a worksheet
            // that already holds its template.
            RgControl.LoadFromFile = htsheet.GetFileName();
            htsheet.Load(RgControl.CurrentWorksheet);
            RgControl.CurrentWorksheet.Name = "取消申报";
            // The date picker handler is added before the page's own handler, so on a standard C#
            // event it runs first for each click.
            RgControl.CurrentWorksheet.CellMouseUp += new EventHandler<CellMouseEventArgs>(this.DatePickerCell.sheet_CellMouseUp);
            RgControl.CurrentWorksheet.CellMouseUp += CurrentWorksheet_CellMouseUp;
            // Tag is copied only at this point, so a Tag assigned after Init does not reach the
            // sheet.
            htsheet.Tag = Tag;
        }

        void CurrentWorksheet_CellMouseUp(object sender, CellMouseEventArgs e)
        {
            // EndAddRow is recomputed on every click so the target row follows rows added or
            // deleted since the last click.
            htsheet.SetEndAddRow(RgControl.CurrentWorksheet);
            // The editable row is 4 + (EndAddRow - StartAddRow - 1); for example, StartAddRow 3
            // and EndAddRow 6 give row 6, and clicks in columns 1 to 5 of that row open the
            // dialog.
            if (e.Cell.Column >= 1 && e.Cell.Column <= 5 && e.Cell.Row == 4 + (htsheet.EndAddRow - htsheet.StartAddRow - 1))
            {
                TextCellWindow win = new TextCellWindow();
                win.Owner = this.MainWindow;
                object value = RgControl.CurrentWorksheet.GetCellData(4 + (htsheet.EndAddRow - htsheet.StartAddRow - 1), 1);
                // The dialog is prefilled from column 1 of the target row, and an empty cell
                // becomes an empty string.
                win.txtCell.Text = value != null ? value.ToString() : "";
                bool? result = win.ShowDialog();
                if (result == true)
                {
                    // The cell is unlocked only long enough to write the confirmed text and is
                    // locked again, so users can change it only through this dialog.
                    e.Cell.IsReadOnly = false;
                    // The text always goes into column 1 and also into the clicked cell, so a
                    // click in columns 2 to 5 writes the same text in two cells.
                    RgControl.CurrentWorksheet.SetCellData(4 + (htsheet.EndAddRow - htsheet.StartAddRow - 1), 1, win.txtCell.Text);
                    e.Cell.Data = win.txtCell.Text;
                    e.Cell.IsReadOnly = true;
                }
            }
        }

        public override void Print(Window ower)
        {
            Worksheet sheet = RgControl.CurrentWorksheet;
            // Passes 0 and the row count minus two to PrintWindow.
            PrintWindow win = new PrintWindow(sheet, 0, sheet.Rows - 2);
            win.Owner = ower;
            win.ShowDialog();
        }
    }
}
