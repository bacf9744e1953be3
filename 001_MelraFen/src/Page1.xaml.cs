/*
 * Shows a ReoGrid worksheet loaded from a template file and treats the rows from index 5 up to,
 * but not including, the last row whose first column contains "合计" as editable detail rows.
 * Clicking column 6 or 7 inside that band opens a calendar popup, and picking a date writes it
 * into the clicked cell, whose position travels in the calendar's Tag. The add and delete buttons
 * grow or shrink the band around the selected row and never leave it empty. JK and JK1 each build
 * a ROOT/NSRSBH XML request and send it through HttpHelper.
 */
using MelraFen.Common;
using MelraFen.GetYearKJ;
using MelraFen.Model;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using unvell.ReoGrid;
using MelraFen;
using System.Windows.Automation;
using unvell.ReoGrid.Events;
using System.Windows.Input;
using System.Net.Cache;
using System.Printing;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using Window = System.Windows.Window;
using MessageBox = System.Windows.MessageBox;
using System.Windows.Threading;
using ThoughtWorks.QRCode.Codec;
using ThoughtWorks.QRCode.Codec.Data;

namespace MelraFen
{
    /// <summary>
    /// Page1.xaml 的交互逻辑
    /// </summary>
    public partial class Page1 : Page
    {
        public Page1()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            #region 报表加载
            // Assigning LoadFromFile loads the template first, so CurrentWorksheet and the
            // settings below refer to the loaded sheet.
            rgCell.LoadFromFile = AppDomain.CurrentDomain.BaseDirectory + "cellfiles/社会保险费缴费申报表（适用城乡居民个人）.rgf";
            Worksheet sheet = rgCell.CurrentWorksheet;
            sheet.SetSettings(WorksheetSettings.Edit_Readonly, false);
            sheet.SetSettings(WorksheetSettings.Edit_AllowAdjustRowHeight, false);
            sheet.Name = "社会保险费缴费申报表（适用城乡居民个人）";
            rgCell.SheetTabNewButtonVisible = false;
            sheet.CellMouseUp += sheet_CellMouseUp;
            var cell = sheet.GetCell(5, 6);

            #endregion
        }
        private void sheet_CellMouseUp(object sender, CellMouseEventArgs e)
        {
            Worksheet sheet = rgCell.CurrentWorksheet;
            object dataContext = rgCell.DataContext;
            int row = e.CellPosition.Row;
            // GetEndRow falls back to 5 when no total row exists, so the band is empty and every
            // click just closes the popup.
            int count = GetEndRow(5);
            if (row < 5 || row >= count)
            {
                popCale.IsOpen = false;
                gdPop.Visibility = Visibility.Collapsed;
                return;
            }
            // Columns are zero-based, so 6 and 7 are the seventh and eighth columns.
            if (e.CellPosition.Col == 6 || e.CellPosition.Col == 7)
            {
                popCale.IsOpen = true;
                gdPop.Visibility = Visibility.Visible;
                // The clicked position is kept on the calendar so calePanel_SelectedDatesChanged
                // knows which cell to fill.
                calePanel.Tag = e.CellPosition;
                popCale.HorizontalOffset = e.AbsolutePosition.X;
                popCale.VerticalOffset = e.AbsolutePosition.Y + calePanel.ActualHeight;
            }
            else
            {
                popCale.IsOpen = false;
                gdPop.Visibility = Visibility.Collapsed;
            }
        }

        private void sheet_CellMouseDown(object sender, CellMouseEventArgs e)
        {

        }

        private void calePanel_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            Calendar calePanel = sender as Calendar;
            // Relies on sheet_CellMouseUp having stored a CellPosition in Tag before any date is
            // picked.
            CellPosition pos = (CellPosition)calePanel.Tag;

            Worksheet sheet = rgCell.CurrentWorksheet;
            // Assumes a date is selected; it is stored as text in yyyy-MM-dd form.
            sheet.SetCellData(pos, calePanel.SelectedDate.Value.ToString("yyyy-MM-dd"));
            popCale.IsOpen = false;
            gdPop.Visibility = Visibility.Collapsed;
        }

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            Worksheet sheet = rgCell.CurrentWorksheet;
            int row = sheet.SelectionRange.Row;
            int count = GetEndRow(5);
            if (row < 5 || row >= count) return;
            // The new row goes directly below the selection, and the total row moves down by one;
            // for example, with the total at row 8 and row 6 selected, the new row is 7 and the
            // total becomes row 9.
            sheet.InsertRows(row + 1, 1);
            RangePosition position = new RangePosition(new CellPosition(row, 0), new CellPosition(row, sheet.Columns - 1));
            RangePosition position2 = new RangePosition(new CellPosition(row + 1, 0), new CellPosition(row + 1, sheet.Columns - 1));
            sheet.CopyRange(position, position2);
            // Borders of the new row take the inside-vertical border style found on the source
            // row.
            sheet.SetRangeBorders(position2, BorderPositions.All, sheet.GetRangeBorders(position,BorderPositions.All,true).InsideVertical);
            // After copying, columns 0–8 are cleared and columns 9 and 10 start at zero, so only
            // the formatting of the source row is kept.
            for (int i = 0; i <= 8; i++)
            {
                sheet[row + 1, i] = "";
            }
            sheet[row + 1, 9] = 0;
            sheet[row + 1, 10] = 0;
        }
        private int GetEndRow(int endrow)
        {
            Worksheet sheet = rgCell.CurrentWorksheet;
            // Every row is scanned and later matches overwrite earlier ones, so the last row
            // containing "合计" in column 0 wins; with no match the passed value is returned
            // unchanged.
            for (int i = 0; i < sheet.RowCount; i++)
            {
                if (sheet[i,0] != null)
                {
                    string s = sheet[i, 0].ToString();
                    if (s.Contains("合计"))
                    {
                        endrow = i;
                    }
                }
            }
            return endrow;
        }
        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            Worksheet sheet = rgCell.CurrentWorksheet;
            int row = sheet.SelectionRange.Row;
            int count = GetEndRow(5);
            if (row < 5 || row >= count) return;
            // When row 5 is the only detail row (total at row 6), it is cleared instead of deleted
            // so that at least one detail row always remains.
            if (row == 5 && (count - row == 1))
            {
                for (int i = 0; i <= 8; i++)
                {
                    sheet[row, i] = "";
                }
                sheet[row, 9] = 0;
                sheet[row, 10] = 0;
                return;
            }
            sheet.DeleteRows(row, 1);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Opens the popup without setting Tag or showing gdPop.
            popCale.IsOpen = true;
        }

        private void popCale_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            popCale.IsOpen = false;
        }

        private void gdPop_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // gdPop acts as an overlay, so clicking it dismisses both the overlay and the
            // calendar.
            popCale.IsOpen = false;
            gdPop.Visibility = Visibility.Collapsed;
        }

        public void JK()
        {
            UpLoadFiles upLoadFiles = UpLoadFactory.CreateSBF_JK_01Model();      //创建缴款信息列表上传文件对象
            XmlTreeNode node = new XmlTreeNode("ROOT");                           //创建ROOT
            node.ChildrenNode.Add(new XmlTreeNode("NSRSBH", "111"));                //社会保险登记证件号码
            HttpCommon.SetReport(upLoadFiles, node);                              //加载文件
            // The using block disposes the helper once GetFromServer returns.
            using (HttpHelper httpHelper = new HttpHelper("获取缴款信息列表", upLoadFiles))
            {
                httpHelper.GetFromServer();
            }
        }

        public void JK1()
        {
            // Builds and sends the same request as JK.
            UpLoadFiles upLoadFiles = UpLoadFactory.CreateSBF_JK_01Model();      //创建缴款信息列表上传文件对象
            XmlTreeNode node = new XmlTreeNode("ROOT");                           //创建ROOT
            node.ChildrenNode.Add(new XmlTreeNode("NSRSBH", "111"));                //社会保险登记证件号码
            HttpCommon.SetReport(upLoadFiles, node);                              //加载文件
            using (HttpHelper httpHelper = new HttpHelper("获取缴款信息列表", upLoadFiles))
            {
                httpHelper.GetFromServer();
            }
        }
    }
}
