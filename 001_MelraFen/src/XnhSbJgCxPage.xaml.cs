/*
 * Lists the acceptance records for a virtual-household taxpayer ID and opens the declaration
 * result of a chosen record in DeclareInfoWindow. The list arrives through HTQueryHelper.Send and
 * ShowRows as DataRowView rows. The hyperlink passes the row's TRANS_SEQ and the ID, and also
 * hands the ID over briefly through CommonParam._nsrsbh.
 */
using System;
using System.Data;
using System.Windows;
using MelraFen.Common;
using MelraFen.Model;

namespace MelraFen
{
    /// <summary>
    /// 虚拟户申报结果查询：SBF_XNH_SLJGCX 列出受理记录，按 TRANS_SEQ 经 DeclareInfoWindow 查看申报结果（SBF_XNH_SBJGCX）。
    /// </summary>
    public partial class XnhSbJgCxPage : HTBasePage
    {
        public XnhSbJgCxPage()
        {
            InitializeComponent();
            HTQueryHelper.LockNsrsbh(txtNSRSBH);
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
            {
                MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                return;
            }
            UpLoadFiles upload = UpLoadFactory.CreateSBF_XNH_SLJGCX();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
            HTQueryHelper.Send("虚拟户受理结果查询", upload, xmlTreeNode, obj => HTQueryHelper.ShowRows(upload, dgList, lblNoOne));
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            DataRowView row = (sender as System.Windows.Documents.Hyperlink).Tag as DataRowView;
            // The columns come from the reply, so a reply without TRANS_SEQ makes the link do
            // nothing.
            if (row == null || !row.Row.Table.Columns.Contains("TRANS_SEQ"))
            {
                return;
            }
            // The value is set before btnNextCaseClick and cleared right after it, so it is
            // present only while that call runs.
            CommonParam._nsrsbh = txtNSRSBH.Text.Trim();
            DeclareInfoWindow win = new DeclareInfoWindow();
            win.Owner = MainWindow;
            win.btnNextCaseClick(txtNSRSBH.Text.Trim(), row["TRANS_SEQ"].ToString());
            // 窗口已取走纳税人识别号；缴费按钮会再次设置。
            CommonParam._nsrsbh = "";
            // WPF's ShowDialog throws InvalidOperationException on a window that has already been
            // closed; only that exception is swallowed here.
            try
            {
                win.ShowDialog();
            }
            catch (InvalidOperationException)
            {
                // 查询失败时 btnNextCaseClick 已提示并关闭窗口。
            }
        }

        private void btnOutput_Click(object sender, RoutedEventArgs e)
        {
            HTQueryHelper.Output(dgList, "申报结果");
        }
    }
}
