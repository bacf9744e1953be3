using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using MelraFen.Common;
using MelraFen.Model;
using System.Data.OleDb;
using unvell.ReoGrid.Events;
using unvell.ReoGrid;

namespace MelraFen
{
    /// <summary>
    /// CommonPage.xaml 的交互逻辑
    /// </summary>
    public partial class CommonPage : HTBasePage
    {
        private void SCYLEWMBW(UpLoadFiles upload)
        {
            try
            {
                // Only a successful upload is parsed; a failed one keeps its own Result and Error.
                if (upload.Result)
                {
                    XmlDocument xml = new XmlDocument();
                    xml.LoadXml(upload.ResponseStr);
                    string result = xml.GetElementsByTagName("RESULT")[0].InnerText;
                    bool resul = false;
                    // Result takes the parsed value, and the QR payload is stored even when that
                    // value is false.
                    if (bool.TryParse(result, out resul))
                    {
                        upload.Result = resul;
                        _erweima = xml.GetElementsByTagName("YL_EWMBW")[0].InnerText;
                    }
                    else
                    {
                        // A RESULT that is not "true" or "false" counts as a failure.
                        upload.Result = false;
                        upload.Error = "生成二维码返回的RESULT解析失败";
                    }
                }
            }
            catch (Exception e)
            {
                // A missing RESULT or YL_EWMBW element throws here, and it is reported as a failed
                // upload.
                upload.Result = false;
                upload.Error = "返回的RESULT解析失败";
                CommonFun.Log("登录页面分析返回报文", e.ToString());
            }
        }
        /// <summary>
        /// 是否为闰年
        /// </summary>
        private bool isRuInian(int year)
        {
            bool isr = false;
            isr = DateTime.IsLeapYear(year);
            return isr;
        }


        private void btnQRCOde_Click(object sender, RoutedEventArgs e)
        {

        }

        private void rbNSRSBH_Click(object sender, RoutedEventArgs e)
        {
            // isCheck is false for taxpayer-number search and true for document search.
            isCheck = false;
            if (rbNSRSBH.IsChecked == true)
            {
                txtNSRSBH.Visibility = Visibility.Visible;
                txtSFZHM.Visibility = Visibility.Collapsed;
                btnIDCard.Visibility = Visibility.Collapsed;
            }
        }

        private void rbSFZJHM_Click(object sender, RoutedEventArgs e)
        {
            isCheck = true;
            if (rbSFZJHM.IsChecked == true)
            {
                txtNSRSBH.Visibility = Visibility.Collapsed;
                txtSFZHM.Visibility = Visibility.Visible;
                // The ID card button is shown only when document type code "201" is selected.
                if (txtSFZJLX.cbxJG.SelectedValue != null && txtSFZJLX.cbxJG.SelectedValue.ToString() == "201")
                {
                    btnIDCard.Visibility = Visibility.Visible;
                }
                else
                {
                    btnIDCard.Visibility = Visibility.Collapsed;
                }
            }
        }

        private void btnSelectMonth_Click(object sender, RoutedEventArgs e)
        {
            LhjyRyRcSbWindow win = new LhjyRyRcSbWindow();
            if (win.ShowDialog() == true)
            {

            }
        }
        /// <summary>
        /// 查询登记信息
        /// </summary>
        private void btnSearchLHJY_Click(object sender, RoutedEventArgs e)
        {
            // Clear every value from the previous lookup first, so an early return or failed load
            // cannot show or save the last person's data.
            isYlbz = false;
            _sfzjlx_dm = "";
            _sfzjhm = "";
            _xm = "";
            _zsxm_dm = "";
            _erweima = "";
            SheetName = "";
            try
            {

                // Reload must run before the sheet name is read, because the name comes from the
                // reloaded page.
                _geoPage.Reload();
                SheetName = _geoPage._sheetName;

                QueryModel query = new QueryModel();
                if (rbNSRSBH.IsChecked == true)
                {
                    if (String.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
                    {
                        MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                        return;
                    }
                    else
                    {
                        query.Nsrsbh = txtNSRSBH.Text.Trim();
                        query.Sfzjhm = "";
                        query.Sfzjlx_dm = "";
                        // Only one criterion is sent: the unused inputs are cleared so the form
                        // matches the query that was run.
                        txtSFZJLX.cbxJG.SelectedIndex = -1;
                        txtSFZHM.Text = "";
                    }
                }
                else if (rbSFZJHM.IsChecked == true)
                {
                    if (txtSFZJLX.cbxJG.SelectedValue == null)
                    {
                        MessageBox.Show("请先选择身份证件类型", MessageBoxStyle.HTOrange);
                        return;
                    }
                    else if (String.IsNullOrEmpty(txtSFZHM.Text.Trim()))
                    {
                        MessageBox.Show("请先输入身份证件号码", MessageBoxStyle.HTOrange);
                        return;
                    }
                    else
                    {
                        query.Nsrsbh = "";
                        query.Sfzjlx_dm = txtSFZJLX.cbxJG.SelectedValue.ToString();
                        query.Sfzjhm = txtSFZHM.Text.Trim();
                        txtNSRSBH.Text = "";
                    }
                }
                else
                {
                    MessageBox.Show("请先选择查询类型", MessageBoxStyle.HTOrange);
                    return;
                }
                object data = null;
                UpLoadFiles upload = null;
                visited = true; MyProgress mp = new MyProgress("正在读取数据,请等待...",
                    (obj) =>
                    {
                        try
                        {
                            ((BackgroundWorker)obj).ReportProgress(0, "正在读取数据，请等待...");
                            // Local storage is checked first; the online service is called only
                            // when it returns null, and its response is read only when the upload
                            // reports success.
                            data = _geoPage.GetDataFromDB(query);
                            if (data == null)
                            {
                                ((BackgroundWorker)obj).ReportProgress(30, "正在请求数据，请等待...");
                                upload = _geoPage.GetDataFromWeb(query);
                                if (upload.Result)
                                {
                                    ((BackgroundWorker)obj).ReportProgress(60, "正在解析数据，请等待...");
                                    data = _geoPage.ReadData(query, upload.ResponseStr);
                                }
                                else
                                {
                                    // A failed request leaves data null and stores the error on
                                    // the query, so the completion step shows the error instead of
                                    // filling the grid.
                                    query.Message = upload.Error;
                                }
                            }
                            ((BackgroundWorker)obj).ReportProgress(100, "完成读取数据...");
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("CommonPage页面登记信息数据请求", ex.ToString());
                        }
                    }, (obj) =>
                    {
                        try
                        {
                            // Any message set during the lookup replaces the grid fill and the
                            // control changes below.
                            if (query.Message != "")
                            {
                                MessageBox.Show(query.Message, MessageBoxStyle.HTOrange);
                            }
                            else
                            {
                                FillData();
                                if (isYlbz)
                                {
                                    AutoSelectPattern(_zsxm_dm);
                                }
                                if (visited)
                                {
                                    ShowLog(_sfzjlx_dm, _sfzjhm, _xm, _zsxm_dm, txtNSRSBH.Text.Trim(), _nsrmc, _erweima);
                                    // Each successful lookup gets a new sequential GUID.
                                    yljyguid = MelraFen.Common.GuidHelper.GetSequentialGuid();
                                    // After a load, editing and saving are enabled and every
                                    // search input is locked, so the criteria cannot change under
                                    // the data shown.
                                    btnSave.IsEnabled = true;
                                    btnParam.IsEnabled = true;
                                    btnAdd.IsEnabled = true;
                                    btnDelete.IsEnabled = true;
                                    btnSearch.IsEnabled = false;

                                    rbNSRSBH.IsEnabled = false;
                                    rbSFZJHM.IsEnabled = false;
                                    txtNSRSBH.IsEnabled = false;
                                    txtSFZJLX.IsEnabled = false;
                                    txtSFZHM.IsEnabled = false;
                                    dpEnd.IsEnabled = false;
                                    dpStart.IsEnabled = false;
                                    btnIDCard.IsEnabled = false;
                                    btnData.IsEnabled = false;
                                    spButton.IsEnabled = true;
                                    ChangeCellStyle();

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            CommonFun.Log("CommonPage页面登记信息", ex.ToString());
                        }
                    }, false);
                mp.Start();


            }
            catch (Exception ex)
            {
                CommonFun.Log("CommonPage页面登记信息", ex.ToString());
            }

        }
    }
}
