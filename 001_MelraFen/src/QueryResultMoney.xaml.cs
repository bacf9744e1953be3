/*
 * Lists virtual-household payment results for one taxpayer ID and exports them to Excel. Both
 * constructors lead to the same search and export handlers, which go through HTQueryHelper.Send,
 * ShowRows and Output.
 */
using System.Windows;
using MelraFen.Common;
using MelraFen.Model;

namespace MelraFen
{
    /// <summary>
    /// 虚拟户缴费结果查询：SBF_XNH_JFJG_QUERY，返回的 ROW 原样列出。
    /// </summary>
    public partial class QueryResultMoney : HTBasePage
    {
        /// <summary>
        /// 虚拟户养老：按角色锁定纳税人识别号。
        /// </summary>
        public QueryResultMoney()
        {
            InitializeComponent();
            HTQueryHelper.LockNsrsbh(txtNSRSBH);
        }

        /// <summary>
        /// 单位虚拟户养老：只查该纳税人识别号。
        /// </summary>
        public QueryResultMoney(string nsrsbh)
        {
            // This overload skips LockNsrsbh, so the box is always locked to the given ID whatever
            // the role. An empty ID makes every search stop at the prompt.
            InitializeComponent();
            txtNSRSBH.IsEnabled = false;
            txtNSRSBH.Text = nsrsbh;
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
            {
                MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                return;
            }
            UpLoadFiles upload = UpLoadFactory.CreateSBF_XNH_JFJG_QUERY_Model();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
            // The ROW elements of the reply are bound as they come, with no page-side model.
            HTQueryHelper.Send("虚拟户缴费结果查询", upload, xmlTreeNode, obj => HTQueryHelper.ShowRows(upload, dgList, lblNoOne));
        }

        private void btnOutput_Click(object sender, RoutedEventArgs e)
        {
            HTQueryHelper.Output(dgList, "缴费结果");
        }
    }
}
