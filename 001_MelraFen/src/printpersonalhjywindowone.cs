/*
 * Builds a printable payment voucher from an LHJY save request. The constructor copies taxpayer
 * and office fields into named XAML text blocks, adjusts the money totals and inserts one table
 * row per voucher item into the flow document's main table. Clicking the print text block stores
 * pzxhs in the static PaginatorHeaderFooter.pzxh, asks for a printer and sizes the flow document.
 * It then queues DoPrint on the dispatcher, which prints and closes the window. CreateQRCode turns
 * a string into a QR bitmap and falls back to an empty 100×100 bitmap when encoding throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ThoughtWorks.QRCode.Codec;
using MelraFen.Common;
using MelraFen.Model.lhjyModel;
using System.Globalization;
using QRCoder;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonaLHJYWindowOne.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonaLHJYWindowOne : Window
    {
        /// <summary>
        /// Signature matching DoPrint, so it can be queued through Dispatcher.BeginInvoke with the
        /// dialog and paginator as its arguments.
        /// </summary>
        private delegate void DoPrintMethod(PrintDialog pdlg, DocumentPaginator paginator);
        /// <summary>
        /// Voucher number taken from the constructor; the click handler copies it into
        /// PaginatorHeaderFooter.pzxh, so it stays empty when the parameterless constructor was
        /// used.
        /// </summary>
        public string pzxhs = string.Empty;
        public PrintPersonaLHJYWindowOne()
        {
            InitializeComponent();
        }
        public PrintPersonaLHJYWindowOne(LHJY_SB_SAVE_Request request, List<PZXXLIST> pxzzList, DateTime operTime, string pzxh1, string sbjkyh)
        {
            InitializeComponent();
            pzxhs = pzxh1;
            this.xm.Text = request.NSRMC;
            this.zjhm.Text = request.SFZJHM;
            this.sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            this.sbjbjg.Text = request.SBJBJG_MC;
            this.sbbm.Text = request.LHJYSBBH;
            this.zgswjgdm.Text = request.ZGSWJG_DM;
            this.zgswjgmc.Text = request.ZGSWJG_MC;
            // Items whose ZSZM_DM equals dbzczszmDM are taken out of the total: with FEHJ "300"
            // and items of 100 (with that code) and 200, fehj is 200 and prints as "200.00".
            decimal fehj = Convert.ToDecimal(request.FEHJ) - request.PZXXLIST.Where(p => p.ZSZM_DM == CommonParam.dbzczszmDM).Sum(p => Convert.ToDecimal(p.YJFE));
            // Appends to the XAML text "金额合计（小写）：￥", so the constructor must run only once per
            // window; the total is FEHJ less the items printed as 0.00.
            this.jehj.Text = jehj.Text + fehj.ToString("0.00");
            this.jehjdx.Text = jehjdx.Text + CommonFun.MoneyToUpper(fehj.ToString());
            this.jbr.Text = jbr.Text + CommonParam.UserInfo.XM;
            this.dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");

            IFormatProvider ifp = new CultureInfo("zh-CN", true);
            // XJRQ must be exactly eight digits in yyyyMMdd form; anything else makes ParseExact
            // throw a FormatException and the window is not built.
            string xg=DateTime.ParseExact(request.XJRQ, "yyyyMMdd", ifp).ToString("yyyy年MM月dd日");
            xjrq.Text = "限缴日期："+xg;

            this.zhu.Text = sbjkyh;

            // When every item's sub-item code equals dbzczszmDM, both totals are overwritten
            // with zero.
            if(request.PZXXLIST.Length>0)
            {
                if (request.PZXXLIST.All(p => p.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    this.jehj.Text = "金额合计（小写）：￥0.00";
                    this.jehjdx.Text =  "金额合计（大写）：零圆整";
                }
            }
            // j is the row offset: it advances once per item and once more for every blank
            // separator row, so items with months A, A, B land at rows 5, 6 and 8 with a blank row
            // at 7. Insertion starts at index 5, so the XAML row group must already hold at least
            // five rows.
            int j = 0;
            for (int i = 0; i < request.PZXXLIST.Length; i++, j++)
            {


                TableRow tblrTemp = new TableRow();
                Paragraph pgTemp1 = new Paragraph(new Run(request.PZXXLIST[i].ZSXM_MC)); TableCell tbcTemp1 = new TableCell(pgTemp1);
                pgTemp1.FontSize = 15;
                tblrTemp.Cells.Add(tbcTemp1);
                Paragraph pgTemp2 = new Paragraph(new Run(request.PZXXLIST[i].ZSPM_MC)); TableCell tbcTemp2 = new TableCell(pgTemp2);
                pgTemp2.FontSize = 15;
                tblrTemp.Cells.Add(tbcTemp2);
                Paragraph pgTemp3 = new Paragraph(new Run(request.PZXXLIST[i].ZSZM_MC)); TableCell tbcTemp3 = new TableCell(pgTemp3);
                pgTemp3.FontSize = 15;
                tblrTemp.Cells.Add(tbcTemp3);
                // JFNY must be a six-digit yyyyMM value or ParseExact throws; it is shown as year
                // and month only.
                Paragraph pgTemp4 = new Paragraph(new Run(DateTime.ParseExact(request.PZXXLIST[i].JFNY, "yyyyMM", ifp).ToString("yyyy年MM月"))); TableCell tbcTemp4 = new TableCell(pgTemp4);
                pgTemp4.FontSize = 15;
                tblrTemp.Cells.Add(tbcTemp4);                
                Paragraph pgTemp5 = new Paragraph(new Run(request.PZXXLIST[i].JFJS));
                TableCell tbcTemp5 = new TableCell(pgTemp5);
                pgTemp5.FontSize = 15;
                tblrTemp.Cells.Add(tbcTemp5);
                string strYJFE = Convert.ToDecimal(request.PZXXLIST[i].YJFE).ToString("0.00");
                // The same zero rule as the total: such an item prints 0.00 whatever its YJFE is,
                // matching the amount left out of fehj.
                if (request.PZXXLIST[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    strYJFE = "0.00";
                }
                Paragraph pgTemp6 = new Paragraph(new Run(strYJFE));
                TableCell tbcTemp6 = new TableCell(pgTemp6);
                pgTemp6.FontSize = 15;
                tblrTemp.Cells.Add(tbcTemp6);
                tbMain.RowGroups[0].Rows.Insert(5 + j, tblrTemp);
                // A separator is added only between neighbouring items whose JFNY differs, so
                // months that are not grouped together produce a separator at every change.
                if (i + 1 < request.PZXXLIST.Length)
                {
                    if (request.PZXXLIST[i].JFNY != request.PZXXLIST[i + 1].JFNY)
                    {

                        TableRow tblrTemp1 = new TableRow();
                        Paragraph pgTemp7 = new Paragraph(new Run(" "));
                        TableCell tbcTemp7 = new TableCell(pgTemp7);
                        pgTemp7.FontSize = 15;
                        tblrTemp1.Cells.Add(tbcTemp7);
                        // Spans all six item columns so the blank row crosses the whole table.
                        tbcTemp7.ColumnSpan = 6;
                        // j += 1 moves j onto the separator and keeps that value, so the loop's
                        // own j++ then places the next item directly after this separator.
                        tbMain.RowGroups[0].Rows.Insert(5 + (j += 1), tblrTemp1);
                    }
                }
                
            }
        }
        /// <summary>
        /// 二维码生成生成
        /// </summary>
        /// <param name="content">生成二维码的字符串</param>
        /// <returns></returns>
        public Bitmap CreateQRCode(string content)
        {
            // The QR version grows with the string length: 290 characters or fewer use 12, up to
            // 563 use 18, up to 1000 use 25, and longer strings set 0.
            int level = 12;
            if (content.Length <= 290) { level = 12; }
            else if (content.Length <= 563) { level = 18; }
            else if (content.Length <= 1000) { level = 25; }
            else { level = 0; }

            QRCodeEncoder en = new QRCodeEncoder();
            en.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            en.QRCodeScale = CommonParam.QRCode.Pixel;
            en.QRCodeVersion = level;
            en.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            // An encoding failure is shown to the user, logged and replaced by a blank 100×100
            // bitmap, so callers get a bitmap rather than an exception.
            try
            {
                Bitmap bit = en.Encode(content, Encoding.UTF8);
                return bit;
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
        /// <summary>
        /// 打印对象方法
        /// </summary>
        /// <param name="pdlg"></param>
        /// <param name="paginator"></param>
        private void DoPrint(PrintDialog pdlg, DocumentPaginator paginator)
        {
            // Runs on the UI thread; the window closes only after PrintDocument returns, and the
            // confirmation box appears after the close.
            pdlg.PrintDocument(paginator, "Order Document");
            Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }
        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // PaginatorHeaderFooter.pzxh is static, so this window's number is written there
            // before the paginator is built and stays there after the window closes.
            PaginatorHeaderFooter.pzxh = pzxhs;
            PrintDialog printDlg = new PrintDialog();
            // Cancelling or closing the dialog returns false or null, and nothing is printed.
            if (printDlg.ShowDialog() == true)
            {
                FlowDocument doc = this.fdMain;

                ///设置每一页纸张的大小 210mm=21cm=7res 297mm=29.7cm=9.9res
                doc.PageHeight = 1000;
                // WPF sizes are in 1/96 inch, so 790 is about 209 mm wide and 1000 about 265 mm
                // high; setting ColumnWidth to the page width keeps the flow document in a single
                // column.
                doc.PageWidth = 790;
                doc.ColumnWidth = 790;
                // Queued at ApplicationIdle, so printing starts only after the dispatcher has
                // finished its higher-priority work such as layout and rendering.
                this.Dispatcher.BeginInvoke(new DoPrintMethod(DoPrint), System.Windows.Threading.DispatcherPriority.ApplicationIdle, new object[] { printDlg, PrintPreviewWindow.GetPaginator(doc) });
            }
        }
    }
}
