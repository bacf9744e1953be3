/*
 * A UserControl whose only code loads its XAML. All of its behavior comes from the inner cbxJG.
 */
using System.Windows.Controls;

namespace MelraFen
{
    /// <summary>
    /// 下拉框控件，调用方直接填充、绑定和读取内部的cbxJG
    /// </summary>
    public partial class HTComobox : UserControl
    {
        public HTComobox()
        {
            InitializeComponent();
        }
    }
}
