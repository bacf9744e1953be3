/*
 * Lists a payer's bank-side payment vouchers and prints one. btnSearch_Click binds the PZXXLIST
 * array from the reply to the grid. Each row's hyperlink carries its PZXXLIST, whose YZPZXH is
 * sent to the print-info service, and that reply is passed whole to PrintBankWindow. A taxpayer ID
 * left in CommonParam._nsrsbh by another window triggers an automatic search on load.
 */
using System.Windows;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.MoneyModel;

namespace MelraFen
{
    /// <summary>
    /// 银行端查询缴费：SBF_JK_YHDJKPZ 列出银行端缴款凭证，SBF_JK_YHDJKPZ_DY 取打印信息经 PrintBankWindow 打印。
    /// </summary>
    public partial class PrintRecordYHCXXNPage : HTBasePage
    {
        public PrintRecordYHCXXNPage()
        {
            InitializeComponent();
            HTQueryHelper.LockNsrsbh(txtNSRSBH);
        }

        private void HTBasePage_Loaded(object sender, RoutedEventArgs e)
        {
            // 从申报结果窗口转来时带入纳税人识别号并立即查询，只用一次。
            if (!string.IsNullOrEmpty(CommonParam._nsrsbh))
            {
                // Loaded runs after the constructor's LockNsrsbh, so the handed-over ID replaces
                // whatever the lock put into the box.
                txtNSRSBH.Text = CommonParam._nsrsbh;
                // The value is cleared before the search, so a later Loaded, which WPF raises
                // again when the page re-enters the visual tree, does not repeat it.
                CommonParam._nsrsbh = "";
                btnSearch_Click(btnSearch, new RoutedEventArgs());
            }
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
            {
                MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                return;
            }
            UpLoadFiles upload = UpLoadFactory.CreateSBF_JK_YHDJKPZModel();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
            HTQueryHelper.Send("获取银行端缴款凭证打印信息接口", upload, xmlTreeNode, obj =>
            {
                SBF_JK_YHDJKPZ_Response response = upload.Result ? CommonFun.GetModelFromXML<SBF_JK_YHDJKPZ_Response>(upload.ResponseStr) : null;
                // A failed request, an unparsable reply and an empty list all end in the no-data
                // label.
                bool has = response != null && response.PZXXLIST != null && response.PZXXLIST.Length > 0;
                dgList.ItemsSource = has ? response.PZXXLIST : null;
                lblNoOne.Visibility = has ? Visibility.Collapsed : Visibility.Visible;
            });
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            PZXXLIST item = (sender as System.Windows.Documents.Hyperlink).Tag as PZXXLIST;
            if (item == null)
            {
                return;
            }
            UpLoadFiles upload = UpLoadFactory.CreateSBF_JK_YHDJKPZDyModel();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("YZPZXH", item.YZPZXH));
            HTQueryHelper.Send("获取银行端缴款凭证打印信息接口", upload, xmlTreeNode, obj =>
            {
                // The print reply is parsed with the same response type as the list, and only a
                // missing PZXXLIST is treated as failure.
                SBF_JK_YHDJKPZ_Response response = upload.Result ? CommonFun.GetModelFromXML<SBF_JK_YHDJKPZ_Response>(upload.ResponseStr) : null;
                if (response == null || response.PZXXLIST == null)
                {
                    MessageBox.Show(string.IsNullOrEmpty(upload.Error) ? "获取打印信息失败" : upload.Error, MessageBoxStyle.HTOrange);
                    return;
                }
                // ShowDialog keeps the page blocked until the print window closes.
                PrintBankWindow win = new PrintBankWindow(response);
                win.Owner = MainWindow;
                win.ShowDialog();
            });
        }
    }
}
