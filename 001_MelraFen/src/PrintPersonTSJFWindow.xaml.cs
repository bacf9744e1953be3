/*
 * Builds a printable table of payment entries for one person and prints it. The constructor copies
 * identity fields from the request into header text blocks and inserts one eleven-cell row per
 * PZXXLIST entry into tbMain inside the flow document fdMain. Clicking the print text block copies
 * pzxhs into the static PaginatorHeaderFooter settings and asks for a printer in landscape. It
 * then fixes the page size and queues DoPrint, which prints, closes the window and confirms.
 */
using MelraFen.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonTSJFWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonTSJFWindow : Window
    {
        public string pzxhs = string.Empty;
        public PrintPersonTSJFWindow()
        {
            this.InitializeComponent();
        }
        /// <summary>
        /// If request.PZXXLIST is null this throws. DateTime.ParseExact throws FormatException when
        /// fkssqq or fkssqz is not exactly yyyy-MM, or when a non-empty zjyxrq is not yyyy-MM-dd,
        /// so one bad entry stops the window from being built.
        /// </summary>
        public PrintPersonTSJFWindow(Model.TSJFModel.TSJF_SB_SAVE_Request request, List<Model.TSJFModel.PZXXLIST> pxzzList, DateTime operTime, string pzxh1,string sbkjkyh)
        {
            this.InitializeComponent();
            pzxhs = pzxh1;
            // 插入行
            this.xm.Text = request.NSRMC;
            this.zjhm.Text = request.SFZJHM;
            // Appends to the text set in markup, so that label stays as a prefix.
            this.jbr.Text = this.jbr.Text + CommonParam.UserInfo.XM;
            this.dyrq.Text = "打印日期："+ operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            
            this.zjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            IFormatProvider ifp = new CultureInfo("zh-CN", true);
            this.zhu.Text = sbkjkyh;
            for (int i = 0, j = 0; i < request.PZXXLIST.Length; i++, j++)
            {
                TableRow tr = new TableRow();

                Paragraph colpp10 = new Paragraph(new Run(request.PZXXLIST[i].zjtzlsh));
                TableCell tc10 = new TableCell(colpp10);
                colpp10.FontSize = 8;
                tr.Cells.Add(tc10);

                Paragraph colpp1 = new Paragraph(new Run(request.PZXXLIST[i].sbjbjgMc));
                TableCell tc1 = new TableCell(colpp1);
                colpp1.FontSize = 8;
                tr.Cells.Add(tc1);

                Paragraph colpp2 = new Paragraph(new Run(request.PZXXLIST[i].cxjmsbbm));
                TableCell tc2 = new TableCell(colpp2);
                colpp2.FontSize = 15;
                tr.Cells.Add(tc2);
                

                Paragraph colpp3 = new Paragraph(new Run(request.PZXXLIST[i].tcqMc));
                TableCell tc3 = new TableCell(colpp3);
                colpp3.FontSize = 15;
                tr.Cells.Add(tc3);

                // Parsing yyyy-MM gives the first day of that month, and only year and month are
                // written back, in the yyyy年MM月 pattern.
                Paragraph colpp4 = new Paragraph(new Run(DateTime.ParseExact(request.PZXXLIST[i].fkssqq, "yyyy-MM", ifp).ToString("yyyy年MM月")));
                TableCell tc4 = new TableCell(colpp4);
                colpp4.FontSize = 15;
                tr.Cells.Add(tc4);

                Paragraph colpp5 = new Paragraph(new Run(DateTime.ParseExact(request.PZXXLIST[i].fkssqz, "yyyy-MM", ifp).ToString("yyyy年MM月")));
                TableCell tc5 = new TableCell(colpp5);
                colpp4.FontSize = 15;
                tr.Cells.Add(tc5);

                Paragraph colpp6 = new Paragraph(new Run(request.PZXXLIST[i].zsxmMc));
                TableCell tc6 = new TableCell(colpp6);
                colpp5.FontSize = 15;
                tr.Cells.Add(tc6);

                Paragraph colpp11 = new Paragraph(new Run(request.PZXXLIST[i].zspmMc));
                TableCell tc11 = new TableCell(colpp11);
                colpp5.FontSize = 15;
                tr.Cells.Add(tc11);

                Paragraph colpp8 = new Paragraph(new Run(request.PZXXLIST[i].zszmMc));
                TableCell tc8 = new TableCell(colpp8);
                colpp8.FontSize = 15;
                tr.Cells.Add(tc8);

                Paragraph colpp7 = new Paragraph(new Run(request.PZXXLIST[i].yjfe));
                TableCell tc7 = new TableCell(colpp7);
                colpp7.FontSize = 15;
                tr.Cells.Add(tc7);

                // The empty-cell branch keeps every row at the same cell count, so later columns
                // never shift left.
                if (!string.IsNullOrEmpty(request.PZXXLIST[i].zjyxrq))
                {
                    Paragraph colpp9 = new Paragraph(new Run(DateTime.ParseExact(request.PZXXLIST[i].zjyxrq, "yyyy-MM-dd", ifp).ToString("yyyy年MM月dd日")));
                    TableCell tc9 = new TableCell(colpp9);
                    colpp5.FontSize = 15;
                    tr.Cells.Add(tc9);
                }
                else
                {
                    Paragraph colpp9 = new Paragraph(new Run(""));
                    TableCell tc9 = new TableCell(colpp9);
                    colpp5.FontSize = 15;
                    tr.Cells.Add(tc9);
                }
                // i and j always move together. Inserting at 2 + j keeps list order after the
                // group's first two rows, so three entries land at positions 2, 3 and 4.
                this.tbMain.RowGroups[0].Rows.Insert(2 + j, tr);
            }
        }

        private delegate void DoPrintMethod(PrintDialog pdlg, System.Windows.Documents.DocumentPaginator paginator);

        /// <summary>
        /// Runs later from the dispatcher queue. The window closes only after the print call
        /// returns.
        /// </summary>
        private void DoPrint(PrintDialog pdlg, System.Windows.Documents.DocumentPaginator paginator)
        {
            pdlg.PrintDocument(paginator, "Order Document");
            this.Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // These static fields are shared, so they are set on every click just before
            // pagination to carry this window's value.
            PaginatorHeaderFooter.pzxh = pzxhs;//打印凭证小号
            PaginatorHeaderFooter.isLHJY = false;//打印凭证小号不显示彩印
            PrintDialog pdlg = new PrintDialog();
            pdlg.PrintTicket.PageOrientation = System.Printing.PageOrientation.Landscape;
            if (pdlg.ShowDialog() == true)
            {
                System.Windows.Documents.FlowDocument doc = this.fdMain;
                // Units are 1/96 inch: the page is 1100 wide by 768 high, matching the landscape
                // ticket, and the 1000 column width keeps one column.
                doc.PageHeight = 768;
                doc.PageWidth = 1100;
                doc.ColumnWidth = 1000;
                // The paginator is built now as an argument. Printing waits at ApplicationIdle
                // priority until higher-priority dispatcher work, such as layout and rendering,
                // has finished.
                this.Dispatcher.BeginInvoke(new DoPrintMethod(this.DoPrint), System.Windows.Threading.DispatcherPriority.ApplicationIdle, pdlg, PrintPreviewWindow.GetPaginator(doc));
            }
        }
    }
}
