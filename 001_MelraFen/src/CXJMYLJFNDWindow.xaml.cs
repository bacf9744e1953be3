/*
 * A modal dialog for choosing a payment year from the radio buttons in spND. The button whose text
 * matches the given value starts checked, and OK returns that button's text in SelectedValue.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MelraFen
{
    /// <summary>
    /// 缴费年度选择（本年/次年），当前值预先选中
    /// </summary>
    public partial class CXJMYLJFNDWindow : Window
    {
        /// <summary>
        /// 确定时选中的年度
        /// </summary>
        public string SelectedValue { get; private set; }

        public CXJMYLJFNDWindow(string value)
        {
            InitializeComponent();
            foreach (RadioButton rb in spND.Children)
            {
                // A button is checked only when its text equals value exactly. An unknown or null
                // value leaves every button unchecked, and OK then refuses to close.
                rb.IsChecked = rb.Content.ToString() == value;
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            RadioButton rb = spND.Children.OfType<RadioButton>().FirstOrDefault(r => r.IsChecked == true);
            if (rb == null)
            {
                MessageBox.Show("请选择缴费年度", MessageBoxStyle.HTOrange);
                return;
            }
            SelectedValue = rb.Content.ToString();
            this.DialogResult = true;
        }
    }
}
