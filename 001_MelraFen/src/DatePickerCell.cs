/*
 * Attaches a calendar popup to the date cells of a ReoGrid worksheet. The page forwards cell
 * mouse-up events to sheet_CellMouseUp, which asks the page for the matching HTMultSheet,
 * refreshes its date-cell list, and then either opens the popup over the clicked cell or closes
 * it. The clicked sheet and position are kept until the calendar raises SelectedDatesChanged. The
 * date is then written, and Close hides the popup and the optional overlay grid together.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using unvell.ReoGrid;
using unvell.ReoGrid.Events;

namespace MelraFen
{
    /// <summary>
    /// 表格日期单元格选日期：点中当前表（页面GetHTMultSheet按表名给出）DateCells里的单元格时，在鼠标处弹出日历，
    /// 选中的日期按yyyy-MM-dd写入该单元格；点其他单元格或遮罩层时关闭。
    /// </summary>
    public class DatePickerCell
    {
        /// <summary>
        /// Used only to look up the HTMultSheet that matches the clicked worksheet's name.
        /// </summary>
        private readonly HTGeoPage _page;
        private readonly Calendar _calendar = new Calendar();
        private Grid _grid;
        private Popup _popup;
        /// <summary>
        /// These remember the cell that opened the calendar, so the selection handler knows where
        /// to write the date.
        /// </summary>
        private Worksheet _sheet;
        private CellPosition _position;

        public DatePickerCell(HTGeoPage page)
        {
            _page = page;
            _calendar.SelectedDatesChanged += calendar_SelectedDatesChanged;
        }

        /// <summary>
        /// 遮罩层：日历打开时显示，点击即关闭日历
        /// </summary>
        public void SetGrid(Grid grid)
        {
            _grid = grid;
            // A transparent background makes the overlay receive clicks while drawing nothing; a
            // null background would let clicks pass through.
            _grid.Background = Brushes.Transparent;
            _grid.Visibility = Visibility.Collapsed;
            _grid.MouseLeftButtonUp += (s, e) => Close();
        }

        /// <summary>
        /// 放日历的弹出层；未设置时首次使用自建一个（点外面即关闭）
        /// </summary>
        public void SetPopup(Popup popup)
        {
            _popup = popup;
            _popup.Placement = PlacementMode.MousePoint;
            _popup.Child = _calendar;
        }

        public void sheet_CellMouseUp(object sender, CellMouseEventArgs e)
        {
            Worksheet sheet = sender as Worksheet;
            HTMultSheet sht = sheet == null ? null : _page.GetHTMultSheet(sheet.Name);
            if (sht != null)
            {
                // 行可能增删过，先重算结束行和日期单元格
                sht.SetEndAddRow(sheet);
                sht.SetDateCells();
            }
            // Any missing piece (no sheet, no date list, no cell, or a cell outside DateCells)
            // closes an open calendar instead of opening one.
            if (sht == null || sht.DateCells == null || e.Cell == null || !sht.DateCells.Contains(e.Cell.Address))
            {
                Close();
                return;
            }
            if (_popup == null)
            {
                // StaysOpen false lets a click outside close the self-made popup even when no
                // overlay grid was set.
                SetPopup(new Popup { StaysOpen = false });
            }
            _sheet = sheet;
            _position = e.CellPosition;
            // Clearing the date makes a repeat pick of the same date still raise
            // SelectedDatesChanged. The handler's null check ignores the change caused by this
            // reset.
            _calendar.SelectedDate = null;
            _popup.IsOpen = true;
            if (_grid != null)
            {
                _grid.Visibility = Visibility.Visible;
            }
        }

        private void calendar_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_calendar.SelectedDate == null || _sheet == null)
                return;
            // The date is stored as text in yyyy-MM-dd form, not as a DateTime.
            _sheet.SetCellData(_position, _calendar.SelectedDate.Value.ToString("yyyy-MM-dd"));
            Close();
        }

        private void Close()
        {
            if (_popup != null)
                _popup.IsOpen = false;
            if (_grid != null)
                _grid.Visibility = Visibility.Collapsed;
        }
    }
}
