/*
 * Shows a bank-side payment voucher built from a SBF_JK_YHDJKPZ_Response and prints fpage1 when
 * its text is clicked. The constructor copies each PZXXLIST entry into named text blocks; a later
 * entry overwrites an earlier one, except jehjdx, which is appended to. Any exception while
 * filling, such as a date in the wrong format, is swallowed and leaves the remaining fields
 * unchanged. CreateTable appends a table built from a DataTable to fdMain.
 */
using MelraFen.Common;
using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using unvell.ReoGrid;
using MelraFen.Model.MoneyModel;

namespace MelraFen
{
    /// <summary>
    /// printbankwindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrintBankWindow : Window
    {
        public PrintBankWindow(SBF_JK_YHDJKPZ_Response response)
        {
            InitializeComponent();
            try
            {
                foreach (var item in response.PZXXLIST)
                {
                    yzpzxh.Text = item.DZSPHM;
                    string s1 = response.DYSJ;
                    IFormatProvider provider1 = new System.Globalization.CultureInfo("zh-CN", true);
                    // DYSJ must be exactly fourteen digits in yyyyMMddHHmmss form; otherwise
                    // ParseExact throws and filling stops.
                    DateTime dateTime1 = DateTime.ParseExact(s1, "yyyyMMddHHmmss", provider1);
                    dysj.Text = dateTime1.ToString("yyyy年MM月dd日 ");//2015年10月20日

                    // A non-empty social credit code takes priority over the taxpayer id, and the
                    // caption beside the value changes to match.
                    if ( !string.IsNullOrEmpty(item.SHXYDM))
                    {
                        nsrsbh.Text = item.SHXYDM;
                        nsrsbhshxydm.Text = "社会信用代码";
                    }
                    else { 
                        nsrsbh.Text = item.NSRSBH;
                        nsrsbhshxydm.Text = "纳税人识别号";
                    }
                   
                    nsrmc.Text = item.NSRMC;
                    zsjg_dm.Text = item.ZSJG_DM;
                    zsjg_mc.Text = item.ZSJG_MC;
                    fkrmc.Text = item.NSRMC;

                    string shijian = item.JKQX;
                    // JKQX must be an eight-digit yyyyMMdd string; it is redisplayed with dashes.
                    DateTime dt = DateTime.ParseExact(shijian, "yyyyMMdd", provider1);
                    jkqx.Text = dt.ToString("yyyy-MM-dd");
                    zsxm_mc.Text = item.ZSXM_MC;
                    zspm_mc.Text = item.ZSPM_MC;
                    sjfe.Text = item.SJFE;
                    // SJFE must parse as a decimal; for example 12.5 is shown as ￥12.50.
                    jehj.Text = "金额合计（小写）：￥" + Convert.ToDecimal(item.SJFE).ToString("0.00");
                    // += appends, so with several entries each uppercase amount follows the
                    // previous ones; 圆 in the converted text is replaced by 元.
                    jehjdx.Text += CommonFun.MoneyToUpper(item.SJFE).ToString().Replace("圆", "元");
                }
            }
            catch (Exception)
            {
            }
        }


        #region 创建表格 填充DataTable数据
        public void CreateTable(DataTable dt, bool isjf)
        {
            Table table = new Table();
            TableRowGroup rowGroup = new TableRowGroup();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The i == 0 condition adds the columns once, during the first row; an empty
                // DataTable yields a table with no columns or rows.
                for (int columni = 0; i == 0 && columni < dt.Columns.Count; columni++)
                {
                    var tc = new TableColumn();
                    if (!isjf)
                    {
                        // Unless isjf is set, widths alternate 1* and 2*: columns 0, 1, 2 get 1*,
                        // 2*, 1*.
                        tc.Width = new GridLength(columni % 2 + 1,GridUnitType.Star);
                    }
                    table.Columns.Add(tc);
                }
                TableRow tr = new TableRow();
                for (int columni = 0; columni < dt.Columns.Count; columni++)
                {
                    var paragraph = new Paragraph(new Run(dt.Rows[i][columni].ToString()));
                    paragraph.FontFamily = new FontFamily("微软雅黑");
                    var tableCell = new TableCell(paragraph);
                    tr.Cells.Add(tableCell);
                }
                rowGroup.Rows.Add(tr);
            }
            table.Margin = new Thickness(3);
            table.RowGroups.Add(rowGroup);
            // Each call appends another table to fdMain rather than replacing one.
            fdMain.Blocks.Add(table);
        }
        #endregion
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            fpage1.Print();
        }
    }
}
