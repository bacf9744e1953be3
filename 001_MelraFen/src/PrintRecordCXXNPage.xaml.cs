/*
 * Staff query of virtual-household payments: a summary list, then paged details for one summary
 * row. btnSearch_Click checks the year range and the ID, then fills dgUserList through
 * HTQueryHelper.ShowRows. A row's hyperlink stores its DataRowView in _row and calls GetDetail.
 * GetDetail builds the detail request from _row's fields, reads the paging totals from the raw
 * reply, and switches from gridAll to gridDetail. The paging buttons reuse _row, pcxh and
 * pageCount, so they act on the summary row last opened until another one is chosen.
 */
using System;
using System.Data;
using System.Windows;
using System.Xml;
using MelraFen.Common;
using MelraFen.Model;

namespace MelraFen
{
    /// <summary>
    /// 虚拟户缴费查询（工作人员）：汇总 QUERY_XNHHZSBXX，明细分页 QUERY_XNHMXSBXX_FY。
    /// </summary>
    public partial class PrintRecordCXXNPage : HTBasePage
    {
        /// <summary>
        /// GetDetail reads this without a null check; Hyperlink_Click sets it before the first
        /// GetDetail call, and it is kept after btnReturn_Click.
        /// </summary>
        private DataRowView _row = null;//当前查看明细的汇总行
        private int pcxh = 1;//当前批次
        private int pageCount = 0;//总批次

        public PrintRecordCXXNPage()
        {
            InitializeComponent();
            HTQueryHelper.LockNsrsbh(txtNSRSBH);
        }

        public override void Initial()
        {
            // Both year lists come from the same source, so either end of the range can take any
            // listed year.
            dpStart.cbxJG.ItemsSource = CommonParam.GetSSNDList();
            dpEnd.cbxJG.ItemsSource = CommonParam.GetSSNDList();
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            if (dpStart.cbxJG.SelectedItem == null || dpEnd.cbxJG.SelectedItem == null)
            {
                MessageBox.Show("必须选择所属年度范围", MessageBoxStyle.HTOrange);
                return;
            }
            // Years are compared as numbers: a start year later than the end year is rejected, and
            // equal years are allowed.
            if (int.Parse(dpStart.cbxJG.SelectedItem.ToString()) > int.Parse(dpEnd.cbxJG.SelectedItem.ToString()))
            {
                MessageBox.Show("请正确选择所属年度范围", MessageBoxStyle.HTOrange);
                return;
            }
            if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
            {
                MessageBox.Show("必须输入缴费人识别号", MessageBoxStyle.HTOrange);
                return;
            }
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_XNHHZSBXXModel();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDQ", dpStart.cbxJG.SelectedItem.ToString()));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDZ", dpEnd.cbxJG.SelectedItem.ToString()));
            // ZSXM_DM is fixed, and GetDetail sends the same value, so summary and detail use the
            // same code.
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", "10212"));
            HTQueryHelper.Send("查询虚拟户汇总申报信息", upload, xmlTreeNode, obj => HTQueryHelper.ShowRows(upload, dgUserList, lblNoOne));
        }

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            // The hyperlink's Tag carries the summary row; a missing Tag or one that is not a
            // DataRowView is ignored.
            _row = (sender as System.Windows.Documents.Hyperlink).Tag as DataRowView;
            if (_row != null)
            {
                GetDetail(1);
            }
        }

        /// <summary>
        /// 按批次序号 PC_XH 查询所选汇总行的明细。
        /// </summary>
        private void GetDetail(int pc)
        {
            UpLoadFiles upload = UpLoadFactory.CreateQUERY_XNHMXSBXXModelFY();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            // The taxpayer ID is read from the text box on each call, not saved with _row.
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("RYBH", ""));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XM", ""));
            // YZPZXH is sent only when the summary reply had that column; otherwise the value is
            // empty.
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("YZPZXH", _row.Row.Table.Columns.Contains("YZPZXH") ? _row["YZPZXH"].ToString() : ""));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("ZSXM_DM", "10212"));
            // 费款所属期为 yyyy-MM，取前四位为年度。
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDQ", _row["FKSSQQ"].ToString().Substring(0, 4)));
            // Values shorter than four characters make Substring throw, which ends in Send's
            // generic failure message.
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NDZ", _row["FKSSQZ"].ToString().Substring(0, 4)));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("PC_XH", pc.ToString()));
            HTQueryHelper.Send("查询虚拟户明细申报信息", upload, xmlTreeNode, obj =>
            {
                DataTable dt = new DataTable();
                pageCount = 0;
                if (upload.Result)
                {
                    dt = CommonFun.GetDTFromXml(upload.ResponseStr, "ROW");
                    // With XmlResolver set to null, the reply is parsed without resolving any
                    // external entity or DTD.
                    XmlDocument doc = new XmlDocument { XmlResolver = null };
                    doc.LoadXml(upload.ResponseStr);
                    // TOTAL and PC_NUMBER must both be in the reply; a missing element leaves [0]
                    // null and throws into the generic failure message. The page count uses
                    // ceiling division, so 101 rows in batches of 50 gives 3 batches.
                    int total = int.Parse(doc.GetElementsByTagName("TOTAL")[0].InnerText);
                    int number = int.Parse(doc.GetElementsByTagName("PC_NUMBER")[0].InnerText);
                    pageCount = number > 0 ? (total + number - 1) / number : 1;
                    pcxh = pc;
                    txtPage.Text = "第" + pcxh + "页 ,共" + pageCount + "页 ,总共" + total + "条";
                }
                dgDetail.ItemsSource = dt.DefaultView;
                lblDetailNoOne.Visibility = dt.Rows.Count > 0 ? Visibility.Collapsed : Visibility.Visible;
                // The detail grid is shown even after a failure, with the no-data label visible
                // and the pager text left over from the previous success.
                gridAll.Visibility = Visibility.Collapsed;
                gridDetail.Visibility = Visibility.Visible;
            });
        }

        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            if (pageCount > 0) GetDetail(1);
        }

        private void btnNext1_Click(object sender, RoutedEventArgs e)
        {
            if (pcxh > 1) GetDetail(pcxh - 1);
            else MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
        }

        private void btnNext2_Click(object sender, RoutedEventArgs e)
        {
            if (pcxh < pageCount) GetDetail(pcxh + 1);
            else MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
        }

        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            if (pageCount > 0) GetDetail(pageCount);
        }

        private void btnReturn_Click(object sender, RoutedEventArgs e)
        {
            // Only the visible grid changes. _row and the paging state stay, and reopening a row
            // starts again at batch 1 through Hyperlink_Click.
            gridDetail.Visibility = Visibility.Collapsed;
            gridAll.Visibility = Visibility.Visible;
        }

        private void btnOutPut_Click(object sender, RoutedEventArgs e)
        {
            // Exports only the detail grid's current batch.
            HTQueryHelper.Output(dgDetail, "查看明细信息");
        }
    }
}
