/*
 * Fetches a taxpayer's filing records into a ReoGrid sheet for a chosen date range, and sends a
 * request to cancel a filing. Almost all of the work is passed to an HTCancelPage instance. The
 * keyed constructor creates it, and Initial gives it the grid, the main window and the date popup
 * before calling its Init. Each long operation runs inside a WaitWindowBar: the first callback
 * does the blocking work and reports progress through a BackgroundWorker, and the second reads the
 * variables that callback filled to update the screen. Every handler logs its exceptions instead
 * of rethrowing them.
 */
using MelraFen.Common;
using MelraFen.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using unvell.ReoGrid;

namespace MelraFen
{
    public partial class CancelPage : HTBasePage
    {
        #region 参数定义
        /// <summary>
        /// 当前页面逻辑控制类
        /// </summary>
        private HTCancelPage _geoPage = null;
        #endregion

        public CancelPage()
        {
            InitializeComponent();

        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="key">菜单唯一Key值</param>
        public CancelPage(string key)
        {
            InitializeComponent();
            // The menu key is kept in Tag, and Initial later passes it to the helper as a string.
            this.Tag = key;

            _geoPage = new HTCancelPage();
        }

        #region 全局函数
        /// <summary>
        /// 初始化页面
        /// </summary>
        public override void Initial()
        {
            // Limits selection on the sheet to single cells.
            rgCell.CurrentWorksheet.SelectionMode = WorksheetSelectionMode.Cell;

            _geoPage.Tag = this.Tag.ToString();
            _geoPage.RgControl = rgCell;
            _geoPage.MainWindow = this.MainWindow;
            // Hands the date picker cell the page's gdPop grid and popCale popup before the
            // helper's Init runs.
            _geoPage.DatePickerCell.SetGrid(gdPop);
            _geoPage.DatePickerCell.SetPopup(popCale);
            // Init is called last, after the tag, grid, window and popup have been set on the
            // helper.
            _geoPage.Init();
        }
        #endregion

        #region 按钮事件

        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Each button handler forwards to the helper and only logs a failure, so the user sees
            // no error for these actions.
            try
            {
                _geoPage.AddRow();
            }
            catch (Exception ex)
            {
                CommonFun.Log("CancelPage页面添加行", ex.ToString());
            }
        }

        private void btnDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _geoPage.DeleteRow();
            }
            catch (Exception ex)
            {
                CommonFun.Log("CancelPage页面添加行", ex.ToString());
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _geoPage.Print(this.MainWindow);
            }
            catch (Exception ex)
            {
                CommonFun.Log("CancelPage页面添加行", ex.ToString());
            }
        }

        private void btnReset_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                _geoPage.Reload();
            }
            catch (Exception ex)
            {
                CommonFun.Log("CancelPage页面添加行", ex.ToString());
            }
        }

        private void btnSearchCancel_Click(object sender, RoutedEventArgs e)
        {
            // All three inputs are checked before the helper is reloaded, so a rejected search
            // returns before any grid or web call. The first missing input stops the search with a
            // message.
            try
            {
                //检验点，身份证号码不能为空
                if (string.IsNullOrEmpty(txtSFZHM.Text.Trim()))
                {
                    MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                    return;
                }
                //检验点，开始日期不能为空
                if (!dpStart.SelectedDate.HasValue)
                {
                    MessageBox.Show("请先选择缴费起日", MessageBoxStyle.HTOrange);
                    return;
                }
                //检验点，结束日期不能为空
                if (!dpEnd.SelectedDate.HasValue)
                {
                    MessageBox.Show("请先选择缴费止日", MessageBoxStyle.HTOrange);
                    return;
                }

                // The query uses the trimmed identifier and both dates, which are read only after
                // their HasValue checks passed.
                QueryModel query = new QueryModel();
                query.Nsrsbh = txtSFZHM.Text.Trim();
                query.StartTime = dpStart.SelectedDate.Value;
                query.EndTime = dpEnd.SelectedDate.Value;
                // data and upload are set by the background callback and read by the completion
                // callback. They start null, so the completion step can tell an exception that
                // happened before a response from a request that returned a failure.
                object data = null;
                // Reload is called before the request starts, so it runs even when the fetch later
                // fails or returns nothing.
                _geoPage.Reload();
                UpLoadFiles upload = null;
                WaitWindowBar window = new WaitWindowBar("正在读取数据,请等待...",
                            (obj) =>
                            {
                                try
                                {
                                    ((obj as System.ComponentModel.BackgroundWorker)).ReportProgress(30, "正在请求数据，请等待...");
                                    // Runs on the worker thread, and ReadData parses the response
                                    // string only when Result is true.
                                    upload = _geoPage.GetDataFromWeb(query);
                                    if (upload.Result)
                                    {
                                        ((obj as System.ComponentModel.BackgroundWorker)).ReportProgress(60, "正在解析数据，请等待...");
                                        data = _geoPage.ReadData(query, upload.ResponseStr);
                                    }
                                    ((obj as System.ComponentModel.BackgroundWorker)).ReportProgress(100, "完成读取数据...");
                                }
                                catch (Exception ex)
                                {
                                    CommonFun.Log("CancelPage页面查询申报信息", ex.ToString());
                                }
                            },
                            (obj) =>
                            {
                                try
                                {
                                    // A parsed result is written to the sheet, and a failed
                                    // request shows upload.Error. If an exception left upload
                                    // null, no message appears and only the log records it.
                                    if (data != null)
                                        _geoPage.SetDataToSheet(data);
                                    if (upload != null && !upload.Result)
                                    {
                                        MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    CommonFun.Log("CancelPage页面赋值控件", ex.ToString());
                                }
                            });

                // ShowDialog blocks this handler until the wait window closes, with the main
                // window as its owner.
                window.Owner = this.MainWindow;
                window.ShowDialog();

            }
            catch (Exception ex)
            {
                CommonFun.Log("CancelPage页面查询功能", ex.ToString());
            }
        }

        private void btnSBCancel_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                // The cancellation request object is created before the wait window, so both
                // callbacks work on the same instance.
                UpLoadFiles upload = UpLoadFactory.CreateSBCX_02Model();
                // Set when the worker throws, because upload.Result can still be true when
                // GetReportData or UpLoad raised an exception.
                bool workFailed = false;
                WaitWindowBar window = new WaitWindowBar("正在读取数据,请等待...",
                            (obj) =>
                            {
                                try
                                {
                                    ((obj as System.ComponentModel.BackgroundWorker)).ReportProgress(0, "正在获取本地数据...");
                                    _geoPage.GetReportData(upload);
                                    ((obj as System.ComponentModel.BackgroundWorker)).ReportProgress(50, "正在发送数据...");
                                    // UpLoad is attempted only if GetReportData left Result true.
                                    if (upload.Result)
                                    {
                                        _geoPage.UpLoad(upload);
                                    }
                                    ((obj as System.ComponentModel.BackgroundWorker)).ReportProgress(100, "完成读取数据...");
                                }
                                catch (Exception ex)
                                {
                                    workFailed = true;
                                    CommonFun.Log("CancelPage页面发送取消申报信息", ex.ToString());
                                }
                            },
                            (obj) =>
                            {
                                //弹出提示信息
                                if (upload.Result && !workFailed)
                                {
                                    // Success is shown only when Result is true and no exception
                                    // was caught; any other outcome shows the failure message.
                                    MessageBox.Show("取消申报成功。", MessageBoxStyle.HTBlue);
                                }
                                else
                                {
                                    MessageBox.Show("取消申报失败。", MessageBoxStyle.HTOrange);
                                }
                            });

                window.Owner = this.MainWindow;
                window.ShowDialog();

            }
            catch (Exception ex)
            {
                CommonFun.Log("CancelPage页面申报功能", ex.ToString());
            }
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                //第一列宽度
                var r = (Grid)((Panel)((Panel)rgCell).Children[0]).Children[0];
                // Reaches into the ReoGrid control's children, casting the first child panel's
                // first child to Grid, and sets its width to 300. If the layout differs, the cast
                // or index throws and the error is only logged.
                r.Width = 300;
            }
            catch (Exception ex)
            {
                CommonFun.Log("CancelPage页面Load功能", ex.ToString());
            }
        }
        #endregion

    }
}
