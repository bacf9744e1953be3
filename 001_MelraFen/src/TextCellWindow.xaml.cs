/*
 * Only OK sets a result; closing any other way makes ShowDialog return false, so callers should
 * read the text only after true.
 */
using System.Windows;

namespace MelraFen
{
    /// <summary>
    /// 单元格文本编辑窗口：确定时DialogResult为true，文本在txtCell中
    /// </summary>
    public partial class TextCellWindow : Window
    {
        public TextCellWindow()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
