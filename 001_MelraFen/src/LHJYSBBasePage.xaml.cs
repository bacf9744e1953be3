/*
 * A page where an operator declares contributions for a flexibly employed person. The user picks
 * months in LhjyRyRcSbWindow and identifies the person by taxpayer number, or by ID type and
 * number. Searching reloads the inner HTPersonalLHRC page, hands the months to its sheet, fetches
 * the registration on a background worker, and fills the sheet. Saving asks the sheet for a
 * request, sends it, and on success opens one of eight print windows chosen by declaration type,
 * month split and row count. The save button is enabled only between a successful fill and a
 * successful save.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.lhjyModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MelraFen
{
    /// <summary>
    /// 灵活就业人员申报页（日常、补缴及两者的2022年缓缴专用四页共用，四页只差申报类型SBLX）：
    /// 查询登记信息（QUERY_SBF_LHJY_DJXX），按所选月份在申报表中列出各险种明细，勾选行保存申报并打印缴费凭证
    /// </summary>
    public partial class LHJYSBBasePage : HTBasePage
    {
        /// <summary>
        /// 明细不超过此行数时用带温馨提示的凭证，多于此用紧凑凭证
        /// </summary>
        private const int PrintRowsWithTips = 12;
        /// <summary>
        /// The inner page that owns the ReoGrid sheet and the query, read, fill and upload calls
        /// this page drives.
        /// </summary>
        private HTPersonalLHRC _geoPage = new HTPersonalLHRC();
        /// <summary>
        /// 申报类型：1日常申报 2补缴申报 3日常申报（缓缴） 4补缴申报（缓缴）
        /// </summary>
        private readonly string _sblx;
        /// <summary>
        /// Holds the months chosen in the dialog; an empty list blocks searching.
        /// </summary>
        private List<DateTime> _months = new List<DateTime>();
        /// <summary>
        /// Remembers which query mode was last clicked, so Loaded sets the same radio button.
        /// </summary>
        private bool isCheck = true;

        public LHJYSBBasePage(string sblx)
        {
            InitializeComponent();
            _sblx = sblx;
            txtSFZJLX.cbxJG.ItemsSource = CommonParam.GetSFZJLXList();
            txtSFZJLX.cbxJG.DisplayMemberPath = "Name";
            txtSFZJLX.cbxJG.SelectedValuePath = "Code";
            txtSFZJLX.cbxJG.SelectionChanged += cbxJG_SelectionChanged;
        }

        private HTPersonalLHRCSheet Sheet
        {
            // The sheet is looked up by an empty name and cast. Any other type stored there makes
            // the cast throw InvalidCastException.
            get { return (HTPersonalLHRCSheet)_geoPage.GetHTMultSheet(""); }
        }

        public override void Initial()
        {
            // The grid control, owner window and date-picker parts are handed over before Init is
            // called. The declaration type is copied onto the sheet afterwards.
            _geoPage.RgControl = rgCell;
            _geoPage.MainWindow = this.MainWindow;
            _geoPage.DatePickerCell.SetGrid(gdPop);
            _geoPage.DatePickerCell.SetPopup(popCale);
            _geoPage.Init();
            Sheet.Sblx = _sblx;
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            rbSFZJHM.IsChecked = isCheck;
            rbNSRSBH.IsChecked = !isCheck;
        }

        void cbxJG_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // 只有居民身份证(201)可以读卡
            btnIDCard.Visibility = (txtSFZJLX.cbxJG.SelectedValue != null && txtSFZJLX.cbxJG.SelectedValue.ToString() == "201") ? Visibility.Visible : Visibility.Collapsed;
        }

        private void rbNSRSBH_Click(object sender, RoutedEventArgs e)
        {
            isCheck = false;
            txtNSRSBH.Visibility = Visibility.Visible;
            txtSFZHM.Visibility = Visibility.Collapsed;
            btnIDCard.Visibility = Visibility.Collapsed;
        }

        private void rbSFZJHM_Click(object sender, RoutedEventArgs e)
        {
            isCheck = true;
            txtNSRSBH.Visibility = Visibility.Collapsed;
            txtSFZHM.Visibility = Visibility.Visible;
            // Re-runs the ID-type check with null arguments, which the handler ignores, so the
            // card-reader button comes back only for the matching type.
            cbxJG_SelectionChanged(null, null);
        }

        private void btnIDCard_Click(object sender, RoutedEventArgs e)
        {
            ReadIDCard(txtSFZHM, "灵活就业申报页面读取IDCard");
        }

        /// <summary>
        /// 选择申报月份
        /// </summary>
        private void btnData_Click(object sender, RoutedEventArgs e)
        {
            LhjyRyRcSbWindow win = new LhjyRyRcSbWindow();
            win.Owner = MainWindow;
            if (win.ShowDialog() == true)
            {
                _months = win.SelectedMonths;
                // Months are shown joined with 、 in the dialog's order. The sheet sorts them
                // itself when building rows.
                txtMonths.Text = string.Join("、", _months.Select(m => m.ToString("yyyy年MM月")));
            }
        }

        /// <summary>
        /// 查询登记信息并填表
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                QueryModel query = new QueryModel();
                // Only the chosen identifier is sent. The other mode's fields are cleared in both
                // the query and the form.
                if (rbNSRSBH.IsChecked == true)
                {
                    if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
                    {
                        MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                        return;
                    }
                    query.Nsrsbh = txtNSRSBH.Text.Trim();
                    query.Sfzjhm = "";
                    query.Sfzjlx_dm = "";
                    txtSFZJLX.cbxJG.SelectedIndex = -1;
                    txtSFZHM.Text = "";
                }
                else if (rbSFZJHM.IsChecked == true)
                {
                    if (txtSFZJLX.cbxJG.SelectedValue == null)
                    {
                        MessageBox.Show("请先选择身份证件类型", MessageBoxStyle.HTOrange);
                        return;
                    }
                    if (string.IsNullOrEmpty(txtSFZHM.Text.Trim()))
                    {
                        MessageBox.Show("请先输入身份证件号码", MessageBoxStyle.HTOrange);
                        return;
                    }
                    query.Nsrsbh = "";
                    query.Sfzjlx_dm = txtSFZJLX.cbxJG.SelectedValue.ToString();
                    query.Sfzjhm = txtSFZHM.Text.Trim();
                    txtNSRSBH.Text = "";
                }
                else
                {
                    MessageBox.Show("请先选择查询类型", MessageBoxStyle.HTOrange);
                    return;
                }
                // Months are checked after the identifiers, so both must be present before any
                // request is made.
                if (_months.Count == 0)
                {
                    MessageBox.Show("请先选择申报月份", MessageBoxStyle.HTOrange);
                    return;
                }

                // Saving stays off while a new query runs, and it is re-enabled only when the new
                // data has filled the sheet.
                btnSave.IsEnabled = false;
                _geoPage.Reload();
                // Months are assigned after Reload and before the fill, so GetLHJYItems sees this
                // search's months.
                Sheet.Months = _months;
                // Written by the worker and read by the completion callback. It stays null when
                // the request fails or throws.
                object data = null;
                MyProgress mp = new MyProgress("正在读取数据,请等待...",
                    (obj) =>
                    {
                        try
                        {
                            ((BackgroundWorker)obj).ReportProgress(0, "正在读取数据，请等待...");
                            _geoPage.GetDataFromDB(query);
                            UpLoadFiles upload = _geoPage.GetDataFromWeb(query);
                            if (upload.Result)
                            {
                                data = _geoPage.ReadData(query, upload.ResponseStr);
                            }
                            else
                            {
                                // A failed request stores its error in query.Message, and the
                                // completion callback shows that message instead of filling the
                                // sheet.
                                query.Message = upload.Error;
                            }
                            ((BackgroundWorker)obj).ReportProgress(100, "完成读取数据...");
                        }
                        catch (Exception ex)
                        {
                            // A worker exception is only logged. data then stays null, and the
                            // user sees the no-data message unless a message was already set.
                            CommonFun.Log("灵活就业申报页面登记信息数据请求", ex.ToString());
                        }
                    },
                    (obj) =>
                    {
                        try
                        {
                            // 回执有错误（ReadData带回的信息）时只提示，不填表
                            if (!string.IsNullOrEmpty(query.Message))
                            {
                                MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                            }
                            else if (data == null)
                            {
                                MessageBox.Show("无有效信息", MessageBoxStyle.HTOrange);
                            }
                            else
                            {
                                _geoPage.SetDataToSheet(data);
                                btnSave.IsEnabled = true;
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("灵活就业申报页面登记信息", ex.ToString());
                            MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                        }
                    }, false);
                mp.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("灵活就业申报页面登记信息", ex.ToString());
            }
        }

        /// <summary>
        /// 保存申报（SBF_LHJY_YJFKPZBC）并打印缴费凭证
        /// </summary>
        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The request is built and validated on the UI thread before the worker starts, so
                // sheet errors appear without any network call.
                UpLoadFiles upload = _geoPage.GetReportData(UpLoadFactory.CreateSBF_LHJY_YJFKPZBC());
                if (!upload.Result)
                {
                    MessageBox.Show(upload.Error, MessageBoxStyle.HTOrange);
                    return;
                }
                MyProgress mp = new MyProgress("正在保存申报,请等待...",
                    (obj) =>
                    {
                        try
                        {
                            ((BackgroundWorker)obj).ReportProgress(0, "正在保存申报，请等待...");
                            HttpCommon.SetReport(upload);
                            if (upload.Result)
                            {
                                // UpLoad runs only after SetReport leaves Result true. An
                                // exception anywhere in this block marks the result failed.
                                _geoPage.UpLoad(upload);
                            }
                            ((BackgroundWorker)obj).ReportProgress(100, "保存完成...");
                        }
                        catch (Exception ex)
                        {
                            upload.Result = false;
                            CommonFun.Log("灵活就业申报页面保存请求", ex.ToString());
                        }
                    },
                    (obj) =>
                    {
                        try
                        {
                            if (!upload.Result)
                            {
                                MessageBox.Show("保存失败 " + upload.Error, MessageBoxStyle.HTOrange);
                                return;
                            }
                            // 已保存的申报不再重复保存，须重新查询
                            btnSave.IsEnabled = false;
                            // upload.Tag holds the request built by GetReportData. OperTime, PZXH
                            // and SBJKYH go to the voucher unchanged.
                            ShowPrintWindow((LHJY_SB_SAVE_Request)upload.Tag, upload.OperTime, upload.PZXH, upload.SBJKYH);
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("灵活就业申报打印异常", ex.ToString());
                            MessageBox.Show("打印未完成时，请勿对软件进行操作。如未成功打印，请重试", MessageBoxStyle.HTOrange);
                        }
                    }, true);
                mp.Start();
            }
            catch (Exception ex)
            {
                CommonFun.Log("灵活就业申报页面保存", ex.ToString());
            }
        }

        /// <summary>
        /// 缴费凭证：缓缴（SBLX 3、4）用HJ凭证；所报月份跨调整月份TZYF时按TZYF拆成两张（OneTwo、Three），否则一张；
        /// 明细不超过PrintRowsWithTips行时用带温馨提示的凭证（Window、Three），否则用紧凑凭证（One、OneTwo）
        /// </summary>
        private void ShowPrintWindow(LHJY_SB_SAVE_Request request, DateTime operTime, string pzxh, string sbjkyh)
        {
            List<PZXXLIST> list = request.PZXXLIST.ToList();
            int tzyf;
            // JFNY is yyyyMM, so characters 4-5 are the month and the year is ignored. A split
            // needs a parsable TZYF and rows on both sides of it. With TZYF "7", months 5 and 8
            // split, but months 8 and 9 don't.
            bool split = int.TryParse(request.TZYF, out tzyf)
                && list.Any(p => int.Parse(p.JFNY.Substring(4, 2)) < tzyf) && list.Any(p => int.Parse(p.JFNY.Substring(4, 2)) >= tzyf);
            // For example, 12 rows use the layout with tips, and 13 rows use the compact one.
            bool tips = list.Count <= PrintRowsWithTips;
            Window win;
            // Types 3 and 4 use the HJ windows and every other type uses the regular ones. Within
            // each group, split selects the two-voucher layouts.
            if (_sblx == "3" || _sblx == "4")
            {
                if (split)
                    win = tips ? (Window)new PrintPersonaLHJYHJWindowThree(request, list, operTime, pzxh, sbjkyh) : new PrintPersonaLHJYHJWindowOneTwo(request, list, operTime, pzxh, sbjkyh);
                else
                    win = tips ? (Window)new PrintPersonaLHJYHJWindow(request, list, operTime, pzxh, sbjkyh) : new PrintPersonaLHJYHJWindowOne(request, list, operTime, pzxh, sbjkyh);
            }
            else
            {
                if (split)
                    win = tips ? (Window)new PrintPersonaLHJYWindowThree(request, list, operTime, pzxh, sbjkyh) : new PrintPersonaLHJYWindowOneTwo(request, list, operTime, pzxh, sbjkyh);
                else
                    win = tips ? (Window)new PrintPersonaLHJYWindow(request, list, operTime, pzxh, sbjkyh) : new PrintPersonaLHJYWindowOne(request, list, operTime, pzxh, sbjkyh);
            }
            // The window is shown modally with the main window as owner, so this call returns only
            // after the voucher window closes.
            win.Owner = MainWindow;
            win.ShowDialog();
        }
    }
}
