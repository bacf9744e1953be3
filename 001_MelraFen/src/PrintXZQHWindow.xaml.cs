/*
 * Window that shows the given message in the prXZQH text block, after a run of leading spaces, and
 * prints fpage2 when a text block reports a left-button release.
 */
using MelraFen.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace MelraFen
{
    /// <summary>
    /// PrintXZQHWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrintXZQHWindow : Window
    {
        public PrintXZQHWindow()
        {
            InitializeComponent();   
        }

        public PrintXZQHWindow(string message)
        {
            InitializeComponent();
            this.prXZQH.Text ="         "+message;
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            fpage2.Print();
        }
    }
}
