/*
 * Turns the zero-return page into its LdhLSBPage variant and adds a processing-result query that
 * only this variant shows. LdhLSBPage sets the shared isLSB flag and removes buttons once the base
 * constructor has built the controls. btnSDBS_Click sends xnhdjxh and the fee year through
 * HTQueryHelper.Send and reports the processing date and result in a message box.
 */
using System;
using System.Windows;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.DeclareModel;

namespace MelraFen
{
    /// <summary>
    /// 六大户零申报：与零申报退回共用 LdhLSBPageReturn 的界面与代码。查询只接受 CBRYXZ 为 6 的虚拟户
    /// （btnSearch_Click1），预处理、继续申报同退回页，另有 SDBS_CXJM_LDH_LSB 处理结果查询；不含退回的模板、导入与申报。
    /// </summary>
    public class LdhLSBPage : LdhLSBPageReturn
    {
        public LdhLSBPage()
        {
            // The base constructor runs first, so the buttons already sit in spButton when they
            // are removed, and isLSB is set before any click handler can read it.
            isLSB = true;
            spButton.Children.Remove(btnOutputExcel);
            spButton.Children.Remove(btnInput_ryxx);
            spButton.Children.Remove(btnSave);
            btnSDBS.Visibility = Visibility.Visible;
        }
    }

    public partial class LdhLSBPageReturn
    {
        /// <summary>
        /// 为 true 时本页作六大户零申报（LdhLSBPage）。
        /// </summary>
        protected bool isLSB = false;

        /// <summary>
        /// 按虚拟户登记序号与缴费年度查询六大户零申报处理结果。
        /// </summary>
        private void btnSDBS_Click(object sender, RoutedEventArgs e)
        {
            // The message asks the user to fetch the basic information first. The query requires
            // _nsrsbh and _djxh, but the request itself carries xnhdjxh.
            if (string.IsNullOrEmpty(_nsrsbh) || string.IsNullOrEmpty(_djxh))
            {
                MessageBox.Show("请先获取基础信息", MessageBoxStyle.HTOrange);
                return;
            }
            if (!dpStart.SelectedDate.HasValue)
            {
                MessageBox.Show("必须选择缴费年度", MessageBoxStyle.HTOrange);
                return;
            }
            UpLoadFiles upload = UpLoadFactory.CreateSDBS_CXJM_LDH_LSBModel();
            XmlTreeNode xmlTreeNode = new XmlTreeNode("ROOT");
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("XNHDJXH", xnhdjxh));
            // Only the year of the chosen date is sent, so any day within one year gives the same
            // JFND.
            xmlTreeNode.ChildrenNode.Add(new XmlTreeNode("JFND", dpStart.SelectedDate.Value.Year.ToString()));
            HTQueryHelper.Send("六大户零申报处理结果查询", upload, xmlTreeNode, obj =>
            {
                // A failed request or an unparsable reply gives null, and the message shows
                // upload.Error when it is present.
                SDBS_CXJM_LDH_LSB_Respnose response = upload.Result ? CommonFun.GetModelFromXML<SDBS_CXJM_LDH_LSB_Respnose>(upload.ResponseStr) : null;
                if (response == null)
                {
                    MessageBox.Show(string.IsNullOrEmpty(upload.Error) ? "请求失败，请重试" : upload.Error, MessageBoxStyle.HTOrange);
                    return;
                }
                MessageBox.Show("处理日期：" + response.CLRQ + "\n处理结果：" + response.CLJG, MessageBoxStyle.HTBlue);
            });
        }
    }
}
