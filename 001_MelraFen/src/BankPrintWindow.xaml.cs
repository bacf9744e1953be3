/*
 * A WPF window whose code-behind calls Print on its fpage1 element when the user releases the left
 * mouse button over a text block in the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace MelraFen
{
    public partial class BankPrintWindow : Window
    {
        public BankPrintWindow()
        {
            InitializeComponent();
        }

        public BankPrintWindow(string xml)
        {
            InitializeComponent();
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            fpage1.Print();
        }
    }
}
