/*
 * Fills a printable payment voucher from an LHJY_SB_SAVE_Request and prints it on click. The data
 * constructor copies request fields into named text elements and computes the totals. It then
 * inserts one row per PZXXLIST item into tbMain's first row group, and adds a blank full-width row
 * wherever JFNY changes between neighbouring items. Clicking the TextBlock resizes fdMain, passes
 * pzxhs to PaginatorHeaderFooter and queues DoPrint at idle priority; DoPrint prints, then closes
 * the window.
 */
using MelraFen.Common;
using MelraFen.Model.lhjyModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using ThoughtWorks.QRCode.Codec;
using System.Windows.Threading;
using System.Globalization;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonaLHJYWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonaLHJYWindow : Window
    {
        /// <summary>
        /// Holds the pzxh1 constructor argument and stays empty with the parameterless constructor;
        /// it is copied to PaginatorHeaderFooter.pzxh each time printing starts.
        /// </summary>
        public string pzxhs = string.Empty;
        public PrintPersonaLHJYWindow()
        {
            InitializeComponent();
        }

        public PrintPersonaLHJYWindow(LHJY_SB_SAVE_Request request, List<PZXXLIST> pxzzList,DateTime operTime, string pzxh1, string sbjkyh)
        {
            InitializeComponent();
            pzxhs = pzxh1;
            xm.Text = request.NSRMC;
            zjhm.Text = request.SFZJHM;
            sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            sbjbjg.Text = request.SBJBJG_MC;
            sbbm.Text = request.LHJYSBBH;
            zgswjgdm.Text = request.ZGSWJG_DM;
            zgswjgmc.Text = request.ZGSWJG_MC;

            // Subtracts the YJFE of every item whose ZSZM_DM equals dbzczszmDM, matching the 0.00
            // those rows show below; e.g. FEHJ "300" with one such item of YJFE "100" gives
            // 200.00. A non-numeric FEHJ or YJFE makes Convert.ToDecimal throw.
            decimal fehj = Convert.ToDecimal(request.FEHJ) - request.PZXXLIST.Where(p => p.ZSZM_DM == CommonParam.dbzczszmDM).Sum(p => Convert.ToDecimal(p.YJFE));
            // The amount is appended to the label's existing text rather than replacing it.
            jehj.Text = jehj.Text + fehj.ToString("0.00");
            jehjdx.Text = jehjdx.Text + CommonFun.MoneyToUpper(fehj.ToString());
            jbr.Text = jbr.Text + CommonParam.UserInfo.XM;

            dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");


            IFormatProvider gegionInfo = new CultureInfo("zh-CN", true);
            // XJRQ must be exactly eight digits in yyyyMMdd form and is shown as yyyy年MM月dd日; any
            // other shape makes ParseExact throw.
            string date = Convert.ToDateTime(DateTime.ParseExact(request.XJRQ, "yyyyMMdd", gegionInfo)).ToString("yyyy年MM月dd日");

            xjrq.Text = "限缴日期：" + date;

            zhu.Text = sbjkyh;

            // When every item carries the dbzczszmDM code, both totals are forced to zero.
            if (request.PZXXLIST.Length > 0)
            {
                // For an empty list All would return true, so the surrounding length check is what
                // stops the totals being zeroed in that case.
                if (request.PZXXLIST.All(p => p.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    jehj.Text = "金额合计（小写）：￥0.00";
                    jehjdx.Text = "金额合计（大写）：零圆整";
                }
            }

            // i indexes items while z counts every inserted row, spacers included, and rows start
            // after the group's first five rows; e.g. JFNY values A, A, B put the items at 5 and
            // 6, a spacer at 7 and the third item at 8.
            int i = 0;
            int z = 0;
            for (; i < request.PZXXLIST.Length; i++, z++)
            {
                TableRow tableRow = new TableRow();
                Paragraph pgRate = new Paragraph(new Run(request.PZXXLIST[i].ZSXM_MC));
                TableCell cell = new TableCell(pgRate);
                pgRate.FontSize = 15;

                tableRow.Cells.Add(cell);
                Paragraph pgCGRQ = new Paragraph(new Run(request.PZXXLIST[i].ZSPM_MC));
                TableCell TabCell = new TableCell(pgCGRQ);
                pgCGRQ.FontSize = 15;

                tableRow.Cells.Add(TabCell);
                Paragraph pgOperator = new Paragraph(new Run(request.PZXXLIST[i].ZSZM_MC));
                TableCell cell2 = new TableCell(pgOperator);
                pgOperator.FontSize = 15;

                tableRow.Cells.Add(cell2);
                // JFNY must be six digits in yyyyMM form and is shown as yyyy年MM月; other input
                // throws.
                Paragraph pgNote = new Paragraph(new Run(DateTime.ParseExact(request.PZXXLIST[i].JFNY, "yyyyMM", gegionInfo).ToString("yyyy年MM月")));
                TableCell cell3 = new TableCell(pgNote);
                pgNote.FontSize = 15;

                tableRow.Cells.Add(cell3);
                Paragraph pgJFJS = new Paragraph(new Run(request.PZXXLIST[i].JFJS));
                TableCell cell4 = new TableCell(pgJFJS);
                pgJFJS.FontSize = 15;

                tableRow.Cells.Add(cell4);

                string yjfe = Convert.ToDecimal(request.PZXXLIST[i].YJFE).ToString("0.00");
                // Rows with this code show 0.00 whatever their YJFE, which matches their exclusion
                // from the total.
                if (request.PZXXLIST[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    yjfe = "0.00";
                }

                Paragraph pgYJFE = new Paragraph(new Run(yjfe));
                TableCell cell5 = new TableCell(pgYJFE);
                pgYJFE.FontSize = 15;

                tableRow.Cells.Add(cell5);
                tbMain.RowGroups[0].Rows.Insert(5 + z, tableRow);

                // Only neighbouring items are compared, so a month that appears in two separate
                // runs gets a spacer at each change.
                if (i + 1 < request.PZXXLIST.Length)
                {
                    if (request.PZXXLIST[i].JFNY != request.PZXXLIST[i + 1].JFNY)
                    {
                        TableRow tableRowSpan = new TableRow();
                        Paragraph pgSpanValue = new Paragraph(new Run(" "));
                        TableCell cellSpanValue = new TableCell(pgSpanValue);
                        pgSpanValue.FontSize = 15;

                        tableRowSpan.Cells.Add(cellSpanValue);
                        cellSpanValue.ColumnSpan = 6;

                        // z is incremented before the insert so the spacer lands right after the
                        // current item, and the loop's z++ then moves the next item past it.
                        tbMain.RowGroups[0].Rows.Insert(5 + (z = z + 1), tableRowSpan);
                    }
                }
            }
        }
        public System.Drawing.Bitmap CreateQRCode(string content)
        {
            // The version is picked from content's character count: up to 290 gives 12, up to 563
            // gives 18 and up to 1000 gives 25.
            int qrcodeVersion = 12;
            if (content.Length <= 290)
            {
                qrcodeVersion = 12;
            }
            else if (content.Length <= 563)
            {
                qrcodeVersion = 18;
            }
            else if (content.Length <= 1000)
            {
                qrcodeVersion = 25;
            }
            else
            {
                qrcodeVersion = 0; //超过1000字符，自动设置二维码的版本
            }

            QRCodeEncoder qRCodeEncoder = new QRCodeEncoder();

            qRCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;            
            qRCodeEncoder.QRCodeScale = CommonParam.QRCode.Pixel;
            qRCodeEncoder.QRCodeVersion = qrcodeVersion;
            qRCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            // Both catch blocks show the same message, log the exception and return a blank 100 by
            // 100 bitmap, so the caller always receives a Bitmap.
            try
            {
                System.Drawing.Bitmap bmp = qRCodeEncoder.Encode(content, Encoding.UTF8);
                return bmp;
            }
            catch (IndexOutOfRangeException ex)
            {
                MessageBox.Show("二维码生成失败，请重试。", MessageBoxStyle.HTOrange);
                CommonFun.Log("二维码生成失败", ex.ToString());
                return new Bitmap(100, 100);
            }
            catch (Exception ex)
            {
                MessageBox.Show("二维码生成失败，请重试。", MessageBoxStyle.HTOrange);
                CommonFun.Log("二维码生成失败", ex.ToString());
                return new Bitmap(100, 100);
            }
        }
        private delegate void DoPrintMethod(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator);
        private void DoPrint(PrintDialog pdlg, DocumentPaginator paginator)
        {
            // The window closes only after PrintDocument returns, and the completion message
            // follows.
            pdlg.PrintDocument(paginator, "Order Document");
            this.Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PaginatorHeaderFooter.pzxh = pzxhs;
            PrintDialog pdlg = new PrintDialog();
            if (pdlg.ShowDialog() == true) 
            {
                // The window's own document is resized and printed.
                FlowDocument document = fdMain;
                // The page is fixed at 790 by 1000 device-independent units, and a ColumnWidth
                // equal to PageWidth keeps the content in one column.
                document.PageHeight = 1000;
                document.PageWidth = 790;
                document.ColumnWidth = 790;
             
                // ApplicationIdle priority defers printing until the dispatcher has finished
                // higher-priority work, such as layout of the resized document.
                this.Dispatcher.BeginInvoke(new DoPrintMethod(DoPrint), DispatcherPriority.ApplicationIdle, pdlg, PrintPreviewWindow.GetPaginator(document));
            } 
        }
    }
}
