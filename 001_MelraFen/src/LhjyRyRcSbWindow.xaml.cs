/*
 * Dialog for picking months within one year. The constructor fills the year list and twelve month
 * check boxes. OK turns the ticked boxes into first-of-month dates in SelectedMonths and closes
 * only when at least one month is ticked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace MelraFen
{
    /// <summary>
    /// 灵活就业人员申报：选择申报月份（一个缴费年度内勾选月份）
    /// </summary>
    public partial class LhjyRyRcSbWindow : Window
    {
        /// <summary>
        /// 确定后所选月份（每月1日）
        /// </summary>
        public List<DateTime> SelectedMonths = new List<DateTime>();

        public LhjyRyRcSbWindow()
        {
            InitializeComponent();
            // 补缴可到以前年度：近十年至下一年
            for (int year = DateTime.Now.Year + 1; year >= DateTime.Now.Year - 10; year--)
            {
                cbxYear.Items.Add(year);
            }
            cbxYear.SelectedItem = DateTime.Now.Year;
            for (int month = 1; month <= 12; month++)
            {
                // Tag holds the month as an int, which btnOK_Click unboxes back into the date.
                ugMonth.Children.Add(new CheckBox { Content = month + "月", Tag = month, Margin = new Thickness(5) });
            }
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            SelectedMonths = ugMonth.Children.OfType<CheckBox>().Where(c => c.IsChecked == true)
                .Select(c => new DateTime((int)cbxYear.SelectedItem, (int)c.Tag, 1)).ToList();
            // With nothing ticked, DialogResult stays unset, so the dialog stays open, but
            // SelectedMonths has already been replaced by the empty list.
            if (SelectedMonths.Count == 0)
            {
                MessageBox.Show("请选择申报月份", MessageBoxStyle.HTOrange);
                return;
            }
            this.DialogResult = true;
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }
    }
}
