/*
 * Drives two paged grids and a spreadsheet export. The list grid dgUserList shows slices of
 * _dtUserList, and the detail grid dgDetail shows slices of _dtDetail. Each navigation handler
 * recomputes the page count from the full table, moves its own page index (pageIndex or
 * pageIndexMX), and asks GetPagedTable for that slice. It then refreshes the matching "page X of
 * Y, Z rows" label. The export handler works on doutput, a copy of the last detail result: it
 * renames and drops columns in place, then writes the table to CSV or Excel depending on its row
 * count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MelraFen
{
    public partial class PrintRecordXXXNPage : HTBasePage
    {
        /// <summary>
        /// Holds a copy of _dtDetail, set when a detail query completes. Export renames and removes
        /// columns on this copy, so the table shown in dgDetail keeps its original columns.
        /// </summary>
        System.Data.DataTable doutput;

        /// <summary>
        /// Jumps the list grid to page 1. The page count is recomputed on every call, so it always
        /// matches the current _dtUserList.
        /// </summary>
        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            // The query step sets pageIndex to 0 when a search returned no rows, so every list
            // handler stops here when there is nothing to page.
            if (pageIndex == 0)
            {
                return;
            }
            // Ceiling division: 23 rows with pageSize 10 gives 23 % 10 = 3, so 23 / 10 + 1 = 3
            // pages; 20 rows gives exactly 2.
            int _pageCount = 0;
            if (this._dtUserList.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize + 1;
            }
            pageIndex = 1;
            // The slice holds the rows for pageIndex; GetPagedTable returns the whole table when
            // one page can hold every row.
            System.Data.DataTable dt = GetPagedTable(this._dtUserList, pageIndex, pageSize);
            this.dgUserList.ItemsSource = dt.DefaultView;
            // The label reads page pageIndex of _pageCount pages and the total row count of the
            // unsliced table.
            txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtUserList.Rows.Count.ToString() + "条";
        }

        /// <summary>
        /// Steps the list grid back one page.
        /// </summary>
        private void btnNext1_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndex == 0)
            {
                return;
            }
            int _pageCount = 0;
            if (this._dtUserList.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize + 1;
            }
            // The index is decremented first and clamped afterwards. From page 1 it drops to 0, is
            // reset to 1, and the grid and label are left untouched apart from a message.
            pageIndex--;

            if (pageIndex < 1)
            {
                pageIndex = 1;
                MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
            }
            else
            {
                System.Data.DataTable dt = GetPagedTable(this._dtUserList, pageIndex, pageSize);
                this.dgUserList.ItemsSource = dt.DefaultView;
                txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtUserList.Rows.Count.ToString() + "条";
            }
        }

        /// <summary>
        /// Steps the list grid forward one page.
        /// </summary>
        private void btnNext2_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndex == 0)
            {
                return;
            }
            int _pageCount = 0;
            if (this._dtUserList.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize + 1;
            }
            // Incrementing past the last page (for example, to 4 of 3) resets the index to 3 and
            // shows only the last-page message, so the grid keeps its current slice.
            pageIndex++;
            if (pageIndex > _pageCount)
            {
                pageIndex = _pageCount;
                MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
            }
            else
            {
                System.Data.DataTable dt = GetPagedTable(this._dtUserList, pageIndex, pageSize);
                this.dgUserList.ItemsSource = dt.DefaultView;
                txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtUserList.Rows.Count.ToString() + "条";
            }
        }

        /// <summary>
        /// Jumps to the last page. With 23 rows that is page 3, and the slice holds rows 20 to 22.
        /// </summary>
        public void btnLast_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndex == 0)
            {
                return;
            }
            int _pageCount = 0;
            if (this._dtUserList.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize + 1;
            }
            pageIndex = _pageCount;
            System.Data.DataTable dt = GetPagedTable(this._dtUserList, pageIndex, pageSize);
            this.dgUserList.ItemsSource = dt.DefaultView;
            txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtUserList.Rows.Count.ToString() + "条";
        }

        /// <summary>
        /// Jumps the list grid to the page number typed in txtPages.
        /// </summary>
        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndex == 0)
            {
                return;
            }
            int _pageCount = 0;
            if (this._dtUserList.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtUserList.Rows.Count / pageSize + 1;
            }
            // The text is not trimmed here. int.TryParse with default settings still accepts
            // leading and trailing whitespace around the digits.
            string _pageIndextxt = txtPages.Text;

            int _pageIndex = 0;
            bool _result = int.TryParse(_pageIndextxt, out _pageIndex);
            if (_result == false)
            {
                MessageBox.Show("请正确输入页码", MessageBoxStyle.HTOrange);
                return;
            }
            // The parsed number is stored before any range check. Each out-of-range branch below
            // overwrites it with 1 or with the page count.
            pageIndex = _pageIndex;

            // Zero or a negative number shows a message, then shows page 1 and returns.
            if (_pageIndex < 1)
            {
                MessageBox.Show("输入页码不能小于1,请重新输入。", MessageBoxStyle.HTOrange);
                pageIndex = 1;
                System.Data.DataTable dt = GetPagedTable(this._dtUserList, pageIndex, pageSize);
                this.dgUserList.ItemsSource = dt.DefaultView;

                txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtUserList.Rows.Count.ToString() + "条";

                return;
            }

            // For a number above the page count, GetPagedTable starts past the last row and
            // returns an empty table. The branch below then replaces it with the last page.
            System.Data.DataTable dt1 = GetPagedTable(this._dtUserList, pageIndex, pageSize);
            this.dgUserList.ItemsSource = dt1.DefaultView;
            txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtUserList.Rows.Count.ToString() + "条";
            // For example, typing 9 with 3 pages ends with pageIndex = 3, the last slice shown,
            // and a message.
            if (_pageIndex > _pageCount)
            {
                MessageBox.Show("输入超过最大页数，请重新输入。", MessageBoxStyle.HTOrange);
                pageIndex = _pageCount;
                System.Data.DataTable dt2 = GetPagedTable(this._dtUserList, pageIndex, pageSize);
                this.dgUserList.ItemsSource = dt2.DefaultView;
                txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtUserList.Rows.Count.ToString() + "条";
            }
            else
            {
                System.Data.DataTable dt3 = GetPagedTable(this._dtUserList, pageIndex, pageSize);
                this.dgUserList.ItemsSource = dt3.DefaultView;
                if (pageIndex == 0)
                {
                    return;
                }
                txtPage.Text = "第" + pageIndex.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtUserList.Rows.Count.ToString() + "条";
            }
        }

        /// <summary>
        /// Leaves the detail view and shows the list view again. The page indexes and tables are
        /// kept, so the list stays on its current page.
        /// </summary>
        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            gridAll.Visibility = System.Windows.Visibility.Visible;
            gridDetail.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Steps the detail grid back one page. It follows the same rules as the list handler, but
        /// on _dtDetail and pageIndexMX.
        /// </summary>
        private void btnNext1MX_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndexMX == 0)
            {
                return;
            }
            int _pageCount = 0;
            // The detail page count is computed from pageSize while the slice below uses
            // pageSizeMX; both fields start at 10.
            if (this._dtDetail.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize + 1;
            }
            pageIndexMX--;

            if (pageIndexMX < 1)
            {
                pageIndexMX = 1;
                MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
            }
            else
            {
                System.Data.DataTable dt = GetPagedTable(this._dtDetail, pageIndexMX, pageSizeMX);
                this.dgDetail.ItemsSource = dt.DefaultView;
                txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtDetail.Rows.Count.ToString() + "条";
            }
        }

        /// <summary>
        /// Steps the detail grid forward one page. Going past the last page clamps to it and shows
        /// a message without reloading the grid.
        /// </summary>
        private void btnNext2MX_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndexMX == 0)
            {
                return;
            }
            int _pageCount = 0;
            if (this._dtDetail.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize + 1;
            }
            pageIndexMX++;
            if (pageIndexMX > _pageCount)
            {
                pageIndexMX = _pageCount;
                MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
            }
            else
            {
                System.Data.DataTable dt = GetPagedTable(this._dtDetail, pageIndexMX, pageSizeMX);
                this.dgDetail.ItemsSource = dt.DefaultView;
                txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtDetail.Rows.Count.ToString() + "条";
            }
        }

        /// <summary>
        /// Jumps the detail grid to its last page, computed by the same ceiling division used for
        /// the list.
        /// </summary>
        public void btnLastMX_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndexMX == 0)
            {
                return;
            }
            int _pageCount = 0;
            if (this._dtDetail.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize + 1;
            }
            pageIndexMX = _pageCount;
            System.Data.DataTable dt = GetPagedTable(this._dtDetail, pageIndexMX, pageSizeMX);
            this.dgDetail.ItemsSource = dt.DefaultView;
            txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtDetail.Rows.Count.ToString() + "条";
        }

        /// <summary>
        /// Jumps the detail grid to the page typed in txtMXPages, applying the same clamping to 1
        /// or to the last page as btnConfirm_Click.
        /// </summary>
        private void btnConfirmMX_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndexMX == 0)
            {
                return;
            }
            int _pageCount = 0;
            if (this._dtDetail.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize + 1;
            }
            // The input is trimmed before parsing.
            string _pageIndextxt = txtMXPages.Text.Trim();

            int _pageIndex = 0;
            bool _result = int.TryParse(_pageIndextxt, out _pageIndex);
            if (_result == false)
            {
                MessageBox.Show("请正确输入页码", MessageBoxStyle.HTOrange);
                return;
            }
            pageIndexMX = _pageIndex;

            if (_pageIndex < 1)
            {
                MessageBox.Show("输入页码不能小于1,请重新输入。", MessageBoxStyle.HTOrange);
                pageIndexMX = 1;
                System.Data.DataTable dt = GetPagedTable(this._dtDetail, pageIndexMX, pageSizeMX);
                this.dgDetail.ItemsSource = dt.DefaultView;

                txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtDetail.Rows.Count.ToString() + "条";

                return;
            }

            // A number above the detail page count yields an empty slice first; the branch below
            // then replaces it with the last page.
            System.Data.DataTable dt1 = GetPagedTable(this._dtDetail, pageIndexMX, pageSizeMX);
            this.dgDetail.ItemsSource = dt1.DefaultView;
            txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtDetail.Rows.Count.ToString() + "条";
            if (_pageIndex > _pageCount)
            {
                MessageBox.Show("输入超过最大页数，请重新输入。", MessageBoxStyle.HTOrange);
                pageIndexMX = _pageCount;
                System.Data.DataTable dt2 = GetPagedTable(this._dtDetail, pageIndexMX, pageSizeMX);
                this.dgDetail.ItemsSource = dt2.DefaultView;
                txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtDetail.Rows.Count.ToString() + "条";
            }
            else
            {
                System.Data.DataTable dt3 = GetPagedTable(this._dtDetail, pageIndexMX, pageSizeMX);
                this.dgDetail.ItemsSource = dt3.DefaultView;
                if (pageIndexMX == 0)
                {
                    return;
                }
                txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtDetail.Rows.Count.ToString() + "条";
            }
        }

        /// <summary>
        /// Jumps the detail grid to page 1 and refreshes txtMXPage.
        /// </summary>
        private void btnFirstMX_Click(object sender, RoutedEventArgs e)
        {
            if (pageIndexMX == 0)
            {
                return;
            }
            int _pageCount = 0;
            if (this._dtDetail.Rows.Count % pageSize == 0)
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize;
            }
            else
            {
                _pageCount = this._dtDetail.Rows.Count / pageSize + 1;
            }
            pageIndexMX = 1;
            System.Data.DataTable dt = GetPagedTable(this._dtDetail, pageIndexMX, pageSizeMX);
            this.dgDetail.ItemsSource = dt.DefaultView;
            txtMXPage.Text = "第" + pageIndexMX.ToString() + "页 ,共" + _pageCount.ToString() + "页 ,总共" + this._dtDetail.Rows.Count.ToString() + "条";
        }

        /// <summary>
        /// Exports doutput. If no detail query has filled it yet, the first column lookup throws,
        /// and the catch below shows the failure message.
        /// </summary>
        private void btnOutPut_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // DataColumnCollection's string indexer returns null for a missing name, so each
                // rename runs only when that column exists. Because renaming changes doutput in
                // place, a second export finds the old names gone and skips every rename.
                if (doutput.Columns["JFRSBH"] != null)
                {
                    doutput.Columns["JFRSBH"].ColumnName = "缴费人识别号";
                }

                if (doutput.Columns["JFRSBH"] != null)
                {
                    doutput.Columns["JFRSBH"].ColumnName = "缴费人识别号";
                }

                if (doutput.Columns["XNHMC"] != null)
                {
                    doutput.Columns["XNHMC"].ColumnName = "虚拟户名称";
                }

                if (doutput.Columns["SBJBJGMC"] != null)
                {
                    doutput.Columns["SBJBJGMC"].ColumnName = "社保经办机构";
                }

                if (doutput.Columns["RYBH"] != null)
                {
                    doutput.Columns["RYBH"].ColumnName = "人员编号";
                }

                if (doutput.Columns["XM"] != null)
                {
                    doutput.Columns["XM"].ColumnName = "姓名";
                }

                if (doutput.Columns["SFZJLXMC"] != null)
                {
                    doutput.Columns["SFZJLXMC"].ColumnName = "身份证件类型";
                }

                if (doutput.Columns["SFZJHM"] != null)
                {
                    doutput.Columns["SFZJHM"].ColumnName = "身份证件号码";
                }

                if (doutput.Columns["SBXZ"] != null)
                {
                    doutput.Columns["SBXZ"].ColumnName = "申报性质";
                }

                if (doutput.Columns["ZSXMMC"] != null)
                {
                    doutput.Columns["ZSXMMC"].ColumnName = "征收项目";
                }

                if (doutput.Columns["ZSPMMC"] != null)
                {
                    doutput.Columns["ZSPMMC"].ColumnName = "征收品目";
                }

                if (doutput.Columns["ZSZMMC"] != null)
                {
                    doutput.Columns["ZSZMMC"].ColumnName = "征收子目";
                }

                if (doutput.Columns["FKSSQQ"] != null)
                {
                    doutput.Columns["FKSSQQ"].ColumnName = "费款所属期起";
                }

                if (doutput.Columns["FKSSQZ"] != null)
                {
                    doutput.Columns["FKSSQZ"].ColumnName = "费款所属期止";
                }

                if (doutput.Columns["JFJS"] != null)
                {
                    doutput.Columns["JFJS"].ColumnName = "缴费基数";
                }

                if (doutput.Columns["FL"] != null)
                {
                    doutput.Columns["FL"].ColumnName = "费率";
                }

                if (doutput.Columns["JFDC"] != null)
                {
                    doutput.Columns["JFDC"].ColumnName = "缴费档次";
                }

                if (doutput.Columns["BQYJFE"] != null)
                {
                    doutput.Columns["BQYJFE"].ColumnName = "本期应缴费额";
                }

                if (doutput.Columns["BZJE"] != null)
                {
                    doutput.Columns["BZJE"].ColumnName = "补助金额";
                }

                if (doutput.Columns["SJJE"] != null)
                {
                    doutput.Columns["SJJE"].ColumnName = "实缴金额";
                }

                if (doutput.Columns["SLSWJG"] != null)
                {
                    doutput.Columns["SLSWJG"].ColumnName = "受理税务机关";
                }

                if (doutput.Columns["SLR"] != null)
                {
                    doutput.Columns["SLR"].ColumnName = "受理人";
                }

                if (doutput.Columns["SLRQ"] != null)
                {
                    doutput.Columns["SLRQ"].ColumnName = "受理日期";
                }

                // Removal happens after renaming, so it looks up the new header names. Contains
                // guards each Remove, which would otherwise throw on a missing column.
                if (doutput.Columns.Contains("申报性质"))
                    doutput.Columns.Remove("申报性质");
                if (doutput.Columns.Contains("缴费档次"))
                    doutput.Columns.Remove("缴费档次");
                if (doutput.Columns.Contains("补助金额"))
                    doutput.Columns.Remove("补助金额");
                if (doutput.Columns.Contains("实缴金额"))
                    doutput.Columns.Remove("实缴金额");

                // Tables over 65536 rows are saved as CSV. Smaller tables go to an Excel file,
                // with the format chosen in the dialog.
                if (doutput.Rows.Count > 65536)
                {
                    Microsoft.Win32.SaveFileDialog sfdDialog = new Microsoft.Win32.SaveFileDialog();
                    sfdDialog.FileName = "查看明细信息";
                    sfdDialog.DefaultExt = ".csv";
                    sfdDialog.Filter = "CSV文件|*.csv";
                    bool? outresult = sfdDialog.ShowDialog();
                    // ShowDialog returns a nullable bool, and only an explicit true (the user
                    // confirmed a file name) writes the file; cancelling does nothing.
                    if (outresult == true)
                    {
                        ExcelHelper.OutputCSV(this.doutput, sfdDialog.FileName, true);

                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }
                }
                else
                {
                    Microsoft.Win32.SaveFileDialog sfdDialog = new Microsoft.Win32.SaveFileDialog();
                    sfdDialog.FileName = "查看明细信息";
                    sfdDialog.DefaultExt = ".xls|.xlsx";
                    // The filter offers two entries, .xls and .xlsx, and the file name returned
                    // carries the extension the user picked.
                    sfdDialog.Filter = "Excel 97-2003工作薄|*.xls|Excel 工作薄|*.xlsx";
                    bool? outresult = sfdDialog.ShowDialog();
                    if (outresult == true)
                    {
                        ExcelHelper.TableToExcel(this.doutput, sfdDialog.FileName, true);

                        MessageBox.Show("导出成功", MessageBoxStyle.HTBlue);
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in renaming, removing or writing ends here with the same message,
                // and the exception itself is not logged.
                MessageBox.Show("导出失败请关闭页面重试。", MessageBoxStyle.HTOrange);
            }
        }
    }
}
