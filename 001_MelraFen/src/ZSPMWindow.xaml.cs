/*
 * A dialog for choosing one ZSPMDMBCode from a grid filled from the local database. A caller may
 * set SelectedZSPM before showing it, and the matching row is then pre-checked on load and after
 * each search. Confirm stores the checked row's item in SelectedZSPM and closes with DialogResult
 * true; cancel closes without setting it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MelraFen.Common;
using MelraFen.Model;

namespace MelraFen
{
    /// <summary>
    /// ZSPMWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ZSPMWindow : Window
    {
        public ZSPMWindow()
        {
            InitializeComponent();
        }

        private ZSPMDMBCode _selectedZSPM;

        public ZSPMDMBCode SelectedZSPM
        {
            get
            {
                return _selectedZSPM;
            }
            set
            {
                _selectedZSPM = value;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Only rows with a generated container are examined. ContainerFromIndex returns null
            // for rows that are not realised, and those rows are skipped.
            for (int i = 0; i < this.dgZSPM.Items.Count; i++)
            {
                DataGridRow dataRow = (DataGridRow)this.dgZSPM.ItemContainerGenerator.ContainerFromIndex(i);
                if (dataRow != null)
                {
                    FrameworkElement cellContent = this.dgZSPM.Columns[0].GetCellContent(dataRow);
                    RadioButton rb = ControlFactory.GetVisualChild<RadioButton>(cellContent);
                    if (rb.IsChecked == true)
                    {
                        // The radio button's Tag holds the row's ZSPMDMBCode item.
                        _selectedZSPM = rb.Tag as ZSPMDMBCode;
                        break;
                    }
                }
            }
            // If no checked row is found, a value set before the dialog opened still counts, so
            // DialogResult becomes true with that preset item.
            if (_selectedZSPM != null)
            {
                // Setting DialogResult closes a window shown with ShowDialog.
                this.DialogResult = true;
            }
            else
            {
                MessageBox.Show("请选择征收品目", MessageBoxStyle.HTOrange);
            }
        }

        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var container= DBHelper.GetDBS();
            List<ZSPMDMBCode> list = container.Query<ZSPMDMBCode>().ToList<ZSPMDMBCode>();
            // The container is closed once ToList has materialised the results.
            container.Close();
            if (_selectedZSPM != null)
            {
                // The match uses both code fields, so the preset does not have to be the same
                // object as any item in the list.
                var info = list.Find(c => c.ZSXM_DM == _selectedZSPM.ZSXM_DM && c.ZSPM_DM == _selectedZSPM.ZSPM_DM);
                if (info != null)
                {
                    info.IsCheck = true;
                }
            }
            this.dgZSPM.ItemsSource = list;
        }

        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // Lets the user drag the window by pressing the left button on any part that does
                // not handle the event itself.
                this.DragMove();
            }
        }

        private void dgZSPM_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void RadioButton_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Button_Click_2(object sender, RoutedEventArgs e)
        {
            var container = DBHelper.GetDBS();
            // Reloads the grid with items whose ZSPMMC contains the trimmed text from txtName,
            // then repeats the same pre-check that runs on load.
            List<ZSPMDMBCode> list = container.Query<ZSPMDMBCode>(c => c.ZSPMMC.Contains(txtName.Text.Trim())).ToList<ZSPMDMBCode>();
            container.Close();
            if (_selectedZSPM != null)
            {
                var info = list.Find(c => c.ZSXM_DM == _selectedZSPM.ZSXM_DM && c.ZSPM_DM == _selectedZSPM.ZSPM_DM);
                if (info != null)
                {
                    info.IsCheck = true;
                }
            }
            this.dgZSPM.ItemsSource = list;
        }
    }
}
