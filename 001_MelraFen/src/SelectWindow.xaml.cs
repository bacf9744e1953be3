/*
 * Shows a dialog listing project, item and sub-item code combinations as radio buttons and returns
 * the one the user confirms. The constructor looks up display names in the local db4o database by
 * example and writes them back onto the caller's objects. Confirming stores the checked object in
 * ZSZMDMBCode and sets DialogResult.
 */
using MelraFen.Common;
using MelraFen.Model;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Update;

namespace MelraFen
{
    /// <summary>
    /// SelectWindow.xaml 的交互逻辑
    /// </summary>
    public partial class SelectWindow : Window
    {
        private ZSPMDMBCode _zSZMDMBCode = null;

        public SelectWindow()
        {
            InitializeComponent();
        }

        public SelectWindow(List<ZSPMDMBCode> codes)
            : this()
        {
            foreach (var c in codes)
            {
                // The probe copies only the three codes, so the query by example matches on those
                // codes alone.
                var codeP = new ZSPMDMBCode();
                codeP.ZSXM_DM = c.ZSXM_DM;
                codeP.ZSPM_DM = c.ZSPM_DM;
                codeP.ZSZM_DM = c.ZSZM_DM;
                Db4objects.Db4o.IObjectContainer db = DBHelper.GetDBS();
                var objs = db.QueryByExample(codeP);
                if (objs.HasNext())
                {
                    codeP = objs.Next() as ZSPMDMBCode;
                    // Writes the names onto the caller's own object. When there is no match, the
                    // existing names stay.
                    c.ZSXMMC = codeP.ZSXMMC;
                    c.ZSPMMC = codeP.ZSPMMC;
                    c.ZSZMMC = codeP.ZSZMMC;
                }
                db.Close();
                RadioButton rb = new RadioButton();
                rb.Margin = new Thickness(5);
                rb.GroupName = "rb";
                rb.Content = string.Format("征收项目：{0} 征收品目：{1} 征收子目：{2}", c.ZSXMMC, c.ZSPMMC, c.ZSZMMC);
                // Tag keeps the caller's object, so the selection returns that same instance.
                rb.Tag = c;
                this.spMain.Children.Add(rb);

            }
        }

        public ZSPMDMBCode ZSZMDMBCode
        {
            get { return _zSZMDMBCode; }
            set { _zSZMDMBCode = value; }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The shared GroupName allows only one checked button at a time.
            foreach (var item in this.spMain.Children)
            {
                if (item is RadioButton)
                {
                    var rb = (item as RadioButton);
                    if (rb.IsChecked == true)
                    {
                        this.ZSZMDMBCode = (rb.Tag as ZSPMDMBCode);
                    }
                }
            }
            if (this.ZSZMDMBCode != null)
            {
                // Setting DialogResult to true closes the dialog and makes ShowDialog return true.
                this.DialogResult = true;
            }
            else
                MessageBox.Show("请选择征收项目", MessageBoxStyle.HTOrange);
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Closes without setting DialogResult, so ShowDialog returns false.
            this.Close();
        }
    }
}
