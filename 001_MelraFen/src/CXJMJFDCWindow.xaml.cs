/*
 * A modal dialog for picking a contribution tier. The caller supplies the rows, and the previous
 * choice is preselected by value. OK returns the selection through SelectCXJMDXCC and closes the
 * dialog with DialogResult true.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelraFen.Model.PeopleModel;

namespace MelraFen
{
    /// <summary>
    /// 城乡居民缴费档次选择。列出调用方筛好的档次，上次选中的档次（按应缴额档次和金额对应）预先选中
    /// </summary>
    public partial class CXJMJFDCWindow : Window
    {
        /// <summary>
        /// 确定时选中的档次
        /// </summary>
        public CXJM_DCXX_Row SelectCXJMDXCC { get; private set; }

        /// <param name="list">可选档次</param>
        /// <param name="before">上次选中的档次，可为null</param>
        /// <param name="zszm">征收子目代码（档次已按它筛选）</param>
        public CXJMJFDCWindow(List<CXJM_DCXX_Row> list, CXJM_DCXX_Row before, string zszm)
        {
            InitializeComponent();
            lbDC.ItemsSource = list;
            if (before != null)
            {
                // Rows are compared on YJFEDC and DCJE rather than by reference, so a row taken
                // from an earlier list still finds its equal here. If nothing matches, no row is
                // preselected.
                lbDC.SelectedItem = list.FirstOrDefault(r => r.YJFEDC == before.YJFEDC && r.DCJE == before.DCJE);
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            if (lbDC.SelectedItem == null)
            {
                MessageBox.Show("请选择缴费档次", MessageBoxStyle.HTOrange);
                return;
            }
            // This is reached only with a non-null selection, because the check above returns
            // early when nothing is selected.
            SelectCXJMDXCC = lbDC.SelectedItem as CXJM_DCXX_Row;
            this.DialogResult = true;
        }
    }
}
