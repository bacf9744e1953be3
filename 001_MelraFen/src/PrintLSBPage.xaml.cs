/*
 * Zero-return query page and its LDH variant, both paging through the server's batches. The base
 * class keeps the current batch in pcxh and the total in pageCount. GetTable sends NSRSBH and
 * PC_XH through HTQueryHelper.Send, binds the ROW array, and updates both counters only on a
 * non-empty reply. The four paging buttons call GetTable with numbers derived from those counters.
 * btnResult_Click swaps to a second grid for processing results, and export follows whichever grid
 * is visible. PrintLDHLSBPage changes only the request factory, labels and title, and hides the
 * result button.
 */
using System;
using System.Windows;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.DeclareModel;
using MelraFen.Model.PeopleModel;

namespace MelraFen
{
    /// <summary>
    /// 六大户零申报统计查询：QUERY_CXJM_LDH_LSB_FY，回复与 QUERY_CXJM_LSB_FY 同形，同样按批次分页；没有处理结果查询。
    /// </summary>
    public class PrintLDHLSBPage : PrintLSBPage
    {
        public PrintLDHLSBPage()
        {
            // The derived constructor body runs after the base field initializers and constructor,
            // so these overrides are in place before any button can send a request.
            createQuery = UpLoadFactory.CreateQUERY_CXJM_LDH_LSB_FYModel;
            queryLabel = "六大户零申报统计查询";
            outputName = "零申报统计查询";
            txtTitle.Text = outputName;
            btnResult.Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// 零申报查询：QUERY_CXJM_LSB_FY 分页查询象征计缴历史明细，SDBS_CXJM_LSB 查询处理结果。
    /// </summary>
    public partial class PrintLSBPage : HTBasePage
    {
        private int pcxh = 1;//当前批次
        private int pageCount = 0;//总批次
        /// <summary>
        /// This is a factory, not an instance, so each query gets a fresh UpLoadFiles that only its
        /// own callback reads.
        /// </summary>
        protected Func<UpLoadFiles> createQuery = UpLoadFactory.CreateQUERY_CXJM_LSB_FYModel;
        protected string queryLabel = "分页查询象征计缴历史明细";
        protected string outputName = "零申报查询";

        public PrintLSBPage()
        {
            InitializeComponent();
            HTQueryHelper.LockNsrsbh(txtNSRSBH);
        }

        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            GetTable(1);
        }

        /// <summary>
        /// 按批次序号 PC_XH 查询一页。
        /// </summary>
        private void GetTable(int pc)
        {
            if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
            {
                MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                return;
            }
            UpLoadFiles upload = createQuery();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("PC_XH", pc.ToString()));
            HTQueryHelper.Send(queryLabel, upload, xmlTreeNode, obj =>
            {
                QUERY_CXJM_LSB_FY_Response response = upload.Result ? CommonFun.GetModelFromXML<QUERY_CXJM_LSB_FY_Response>(upload.ResponseStr) : null;
                // pageCount is reset first, so a failed or empty reply disables First and Last and
                // hides the pager; pcxh keeps the last batch that returned rows.
                pageCount = 0;
                if (response != null && response.ROW != null && response.ROW.Length > 0)
                {
                    int total = int.Parse(response.TOTAL);
                    int number = int.Parse(response.PC_NUMBER);
                    // This is ceiling division: TOTAL 45 with PC_NUMBER 20 gives (45 + 19) / 20 =
                    // 3 batches, and a PC_NUMBER of zero counts as one batch. A non-numeric TOTAL
                    // makes int.Parse throw into Send's generic failure message.
                    pageCount = number > 0 ? (total + number - 1) / number : 1;
                    // pcxh changes only here, after the reply confirms that the batch has rows.
                    pcxh = pc;
                    txtPage.Text = "第" + pcxh + "页 ,共" + pageCount + "页 ,总共" + total + "条";
                }
                // A null source clears the grid when the request failed.
                dgList.ItemsSource = response != null ? response.ROW : null;
                dgList.Visibility = Visibility.Visible;
                dgResult.Visibility = Visibility.Collapsed;
                txtPage3.Visibility = pageCount > 0 ? Visibility.Visible : Visibility.Collapsed;
                lblNoOne.Visibility = pageCount > 0 ? Visibility.Collapsed : Visibility.Visible;
            });
        }

        private void btnResult_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(txtNSRSBH.Text.Trim()))
            {
                MessageBox.Show("请先输入纳税人识别号", MessageBoxStyle.HTOrange);
                return;
            }
            UpLoadFiles upload = UpLoadFactory.CreateSDBS_CXJM_LSBModel();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtNSRSBH.Text.Trim()));
            HTQueryHelper.Send("零申报处理结果查询", upload, xmlTreeNode, obj =>
            {
                SDBS_CXJM_LSB_Respnose response = upload.Result ? CommonFun.GetModelFromXML<SDBS_CXJM_LSB_Respnose>(upload.ResponseStr) : null;
                bool has = response != null && response.ROW != null && response.ROW.Length > 0;
                dgResult.ItemsSource = has ? response.ROW : null;
                dgResult.Visibility = Visibility.Visible;
                dgList.Visibility = Visibility.Collapsed;
                // The result list is not paged, so the pager is hidden whatever pageCount holds.
                txtPage3.Visibility = Visibility.Collapsed;
                lblNoOne.Visibility = has ? Visibility.Collapsed : Visibility.Visible;
            });
        }

        private void btnFirst_Click(object sender, RoutedEventArgs e)
        {
            // pageCount stays 0 until a query returns rows, so First and Last do nothing before
            // that.
            if (pageCount > 0) GetTable(1);
        }

        private void btnNext1_Click(object sender, RoutedEventArgs e)
        {
            // Moves back one batch; at pcxh 1 the user is told the first page has been reached.
            if (pcxh > 1) GetTable(pcxh - 1);
            else MessageBox.Show("已到达首页", MessageBoxStyle.HTOrange);
        }

        private void btnNext2_Click(object sender, RoutedEventArgs e)
        {
            // Moves forward while pcxh < pageCount, for example from 2 to 3 of 3 and no further.
            if (pcxh < pageCount) GetTable(pcxh + 1);
            else MessageBox.Show("已到达末页", MessageBoxStyle.HTOrange);
        }

        private void btnLast_Click(object sender, RoutedEventArgs e)
        {
            if (pageCount > 0) GetTable(pageCount);
        }

        private void btnOutput_Click(object sender, RoutedEventArgs e)
        {
            // Exports the list grid when it is showing, otherwise the result grid, under the name
            // set for the variant.
            HTQueryHelper.Output(dgList.Visibility == Visibility.Visible ? dgList : dgResult, outputName);
        }
    }
}
