/*
 * Looks up a taxpayer's outstanding payment details by the id typed into txtSFZHM and lists them
 * in dgList. Radio buttons choose one of three ways to act on them: pay all listed rows in one
 * request, pay a row by QR code, or print a bank voucher. Every action builds a request model from
 * UpLoadFactory and prepares it with HttpCommon.SetReport. It then starts a MyProgress whose first
 * delegate sends the request through HttpHelper and whose second delegate reads item.Result and
 * item.ResponseStr to update the screen. The model object captured by both delegates is the only
 * thing passing data between them. A value left in CommonParam._nsrsbh starts a search as soon as
 * this page loads.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.MoneyModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Threading;
using System.Xml;
using unvell.ReoGrid;
using unvell.ReoGrid.DataFormat;
using unvell.ReoGrid.Events;
using unvell.ReoGrid.CellTypes;

namespace MelraFen
{
    /// <summary>
    /// moneypage.xaml 的交互逻辑
    /// </summary>
    public partial class MoneyPage : HTBasePage
    {
        private string _sfxyh = string.Empty;

        public MoneyPage()
        {
            InitializeComponent();

        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            // The worker delegate reads Nsrsbh, not the text box, when it builds the request body
            // as a ROOT node holding a single NSRSBH child.
            Nsrsbh = txtSFZHM.Text;
            var item = UpLoadFactory.CreateSBF_JK_01Model();
            MyProgress dialog = new MyProgress("正在读取数据,请等待...", delegate(object obj)
            {
                //更新进度条
                (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");

                XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
                xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", Nsrsbh));
                HttpCommon.SetReport(item, xmlTreeNode);

                // The using block disposes the helper right after the call; the outcome is read
                // later from item, not from the helper.
                using (HttpHelper help = new HttpHelper("用户登录接口", item))
                {
                    help.GetFromServer();
                }

                //关闭进度条
                (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
            }
            , delegate(object obj)
            {
                // On a failed request nothing is shown and the grid keeps whatever it held before.
                if (item.Result)
                {
                    // Rows come from the JKXXMX elements of the response; binding the DefaultView
                    // makes each grid item a DataRowView, which btnMoney_Click relies on.
                    DataTable dt = CommonFun.GetDTFromXml(item.ResponseStr, "JKXXMX");
                    dgList.ItemsSource = dt.DefaultView;
                }
            });
            dialog.Start();
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            // CommonParam._nsrsbh acts as a one-shot handoff: it is cleared before the search so a
            // later load of this page does not repeat it.
            if (!string.IsNullOrEmpty(CommonParam._nsrsbh))
            {
                txtSFZHM.Text = CommonParam._nsrsbh;
                CommonParam._nsrsbh = "";
                btnSearch_Click(btnSearch, new RoutedEventArgs());
            }
        }
      

        private void btnMoney_Click(object sender, RoutedEventArgs e)
        {
            Nsrsbh = txtSFZHM.Text;
            // Pays every row currently in the grid in one request; with two rows YZMX gets two
            // entries, and an empty grid sends an empty array.
            var reqeust = new SBF_JK_02_Reqeust();
            reqeust.NSRSBH = Nsrsbh;
            reqeust.YZMX = new YZMX[dgList.Items.Count];
            for (int i = 0; i < dgList.Items.Count; i++)
            {
                // Each item must be a DataRowView with YZPZXH and QFJE columns, as produced by the
                // search; the indexer throws if a column is missing.
                var dr = dgList.Items[i] as DataRowView;
                reqeust.YZMX[i] = new YZMX();
                reqeust.YZMX[i].YZPZXH = dr["YZPZXH"].ToString();
                reqeust.YZMX[i].QFJE = dr["QFJE"].ToString();
            }

            var item = UpLoadFactory.CreateSBF_JK_02Model();
            // Unlike the search, the request is serialized to a file under the application base
            // directory, that same path is passed to SetXmlFile, and SetReport is then called
            // without a tree node.
            CommonFun.CreateXMLFile(reqeust, AppDomain.CurrentDomain.BaseDirectory + item.DirName + item.Filename);
            CommonFun.SetXmlFile(AppDomain.CurrentDomain.BaseDirectory + item.DirName + item.Filename);
            HttpCommon.SetReport(item);
            MyProgress dialog = new MyProgress("正在读取数据,请等待...", delegate(object obj)
                {
                    //更新进度条
                    (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");

                    using (HttpHelper help = new HttpHelper("用户登录接口", item))
                    {
                        help.GetFromServer();
                    }

                    //关闭进度条
                    (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
                }
                , delegate(object obj)
                {
                    try
                    {
                        if (item.Result)
                        {
                            // 同 SFXYMoneyPage：每条 JKJGMX 一个结果，JKJG 为 N 的按序取 TSXX，其余为交款成功
                            XmlDocument xmlDoc = new XmlDocument();
                            // A null XmlResolver stops the parser from fetching external resources
                            // referenced by the response.
                            xmlDoc.XmlResolver = null;
                            xmlDoc.LoadXml(item.ResponseStr);
                            XmlNodeList list = xmlDoc.GetElementsByTagName("JKJGMX");
                            // Without any JKJGMX result element the response is treated as
                            // malformed and only a warning is shown.
                            if (list.Count == 0)
                            {
                                MessageBox.Show("缺少节点", MessageBoxStyle.HTOrange);
                                return;
                            }
                            string text = "";
                            int tsxxIndex = 0;
                            for (int i = 0; i < list.Count; i++)
                            {
                                XmlNode jkjg = list[i]["JKJG"];
                                // TSXX is searched across the whole response, not inside the
                                // current JKJGMX, and is consumed in order only by failed entries.
                                // Example: results Y, N, N give entry 1 success, entry 2 the first
                                // TSXX text and entry 3 the second; a missing JKJG counts as
                                // success.
                                text += "第" + (i + 1) + "条：" + (jkjg != null && jkjg.InnerText == "N" ? xmlDoc.GetElementsByTagName("TSXX")[tsxxIndex++].InnerText : "交款成功") + "\r\n";
                            }
                            MessageBox.Show(text, MessageBoxStyle.HTOrange);
                        }
                        else
                        {
                            MessageBox.Show(item.Error, MessageBoxStyle.HTOrange);
                            CommonFun.Log("缴款失败", item.Error);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception while parsing the response or building the message ends
                        // here with a generic retry prompt; the details go only to the log.
                        MessageBox.Show("请求失败，请重试", MessageBoxStyle.HTOrange);
                        CommonFun.Log("MoneyPage页面缴款结果发生异常", ex.ToString());
                    }
                });
            dialog.Start();
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            var hyperlink = sender as Hyperlink;
            var dr = hyperlink.Tag as DataRowView;
            // Sends a request with an empty ROOT node for the QR payment report.
            var item = UpLoadFactory.CreateSBF_JK_EWMBWModel();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            HttpCommon.SetReport(item, xmlTreeNode);
            MyProgress dialog = new MyProgress("正在读取数据,请等待...", delegate(object obj)
            {
                //更新进度条
                (obj as BackgroundWorker).ReportProgress(0, "正在读取数据，请等待...");

                using (HttpHelper help = new HttpHelper("获取二维码缴款接口", item))
                {
                    help.GetFromServer();
                }

                //关闭进度条
                (obj as BackgroundWorker).ReportProgress(100, "数据读取完成，请等待...");
            }
                , delegate(object obj)
                {
                    // The window is opened with these two fixed strings whatever item.Result
                    // holds; the first is encoded into img1 and the second into img2.
                    string msg =
                       @"$01MTIwMjIzMTk4NTA5MjIyMDk5PC8+6LW15ZOI5ZOIPC8+MzIwMTYwODI2MDAwMDAwMDA1PC8+MTEyNDQwMDAwMDA8Lz7lm73lrrbnqI7liqHmgLvlsYDlpKnmtKXluILljZflvIDljLrnqI7liqHlsYA8Lz4wLjAwPC8+OTM5OA==$";
                    string url = @"https://qr.95516.com/00010009/bc=S0_9800_0000&bn=110105199001011234&bq=eyJicWZhIjoiMTEyNDQwMDAwMDAiLCJicXR1IjogIjMyMDE2MDgyNjAwMDAwMDAwNSIsImJxdWgiOiAiMDEifQ%3D%3D";

                    QRCodeWindow win = new QRCodeWindow(msg, url);
                    bool? dialogResult = win.ShowDialog();
                    if (dialogResult == true)
                    {
                    }
                });
            dialog.Start();
        }

        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            var rb = sender as RadioButton;
            // Checked can fire while InitializeComponent is still building the page, before these
            // named controls exist, so the handler does nothing until all three are set.
            if (btnMoney == null)
                return;
            if (dgColMoney == null)
                return;
            if (btnPrint == null)
                return;
            // All three payment controls are hidden first and then at most one is shown, matched
            // on the radio button's text; any other text leaves all of them hidden.
            btnMoney.Visibility = System.Windows.Visibility.Hidden;
            dgColMoney.Visibility = System.Windows.Visibility.Hidden;
            btnPrint.Visibility = System.Windows.Visibility.Hidden;
            switch (rb.Content.ToString())
            { 
                
                case "三方协议缴款":
                    btnMoney.Visibility = System.Windows.Visibility.Visible;
                    break;
                case "二维码缴款":
                    // The QR mode reveals the dgColMoney grid column instead of a button.
                    dgColMoney.Visibility = System.Windows.Visibility.Visible;
                    break;
                case "银行端打印凭证":
                    btnPrint.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        private void btnPrint_Click(object sender, RoutedEventArgs e)
        {
            Nsrsbh = txtSFZHM.Text;
            var item = UpLoadFactory.CreateSBF_JK_YHDJKPZModel();
            var xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", Nsrsbh));
            // Here SetReport runs inside the worker delegate and no progress is reported, unlike
            // the other handlers.
            MyProgress dialog = new MyProgress("正在读取数据,请等待...", delegate(object obj)
            {
                HttpCommon.SetReport(item, xmlTreeNode);
                using (HttpHelper help = new HttpHelper("获取银行端缴款凭证打印信息接口", item))
                {
                    help.GetFromServer();
                }
            }
                , delegate(object obj)
                {
                    // On success the response is deserialized into SBF_JK_YHDJKPZ_Response and
                    // shown modally over MainWindow; on failure nothing is shown.
                    if (item.Result)
                    {
                        //显示银行端缴款凭证
                        PrintBankWindow win = new PrintBankWindow(CommonFun.GetModelFromXML<SBF_JK_YHDJKPZ_Response>(item.ResponseStr));
                        win.Owner = this.MainWindow;
                        win.ShowDialog();
                    }
                });
            dialog.Start();
        }
    }
}
