/*
 * Lays out one payment request as a printable WPF flow document and prints it when the user asks.
 * The constructor fills named text blocks from request fields, totals FEHJ minus the YJFE of items
 * coded CommonParam.dbzczszmDM, and inserts one row per item into tbMain, adding a blank
 * full-width row whenever JFNY differs from the next item. The print handler stores pzxhs in
 * PaginatorHeaderFooter.pzxh, asks for a printer, sets the page size and defers DoPrint, which
 * sends the job and closes the window. CreateQRCode encodes text into a bitmap, choosing the QR
 * version from the text length.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using MelraFen.Model.lhjyModel;
using System.Globalization;
using MelraFen.Common;
using ThoughtWorks.QRCode.Codec;
using System.Drawing;
using System.Windows.Threading;
using QRCoder;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonaLHJYHJWindowOne.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonaLHJYHJWindowOne : Window
    {
        /// <summary>
        /// Copied into the static PaginatorHeaderFooter.pzxh when printing starts, so the paginator
        /// can read it.
        /// </summary>
        public string pzxhs = string.Empty;
        public PrintPersonaLHJYHJWindowOne()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rows are inserted from index 5 of tbMain's first row group, which assumes the XAML
        /// already holds five rows there.
        /// </summary>
        public PrintPersonaLHJYHJWindowOne(LHJY_SB_SAVE_Request request, List<PZXXLIST> pxzzList,
            DateTime operTime, string pzxh1, string sbjkyh)
        {
            InitializeComponent();
            this.pzxhs = pzxh1;

            //主表
            xm.Text = request.NSRMC;
            zjhm.Text = request.SFZJHM;
            sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            sbjbjg.Text = request.SBJBJG_MC;
            sbbm.Text = request.LHJYSBBH;
            zgswjgdm.Text = request.ZGSWJG_DM;
            zgswjgmc.Text = request.ZGSWJG_MC;
            // Example: FEHJ 500 with items of 150 (code dbzczszmDM) and 350 (other code) yields
            // fehj 350.00.
            decimal fehj = Convert.ToDecimal(request.FEHJ) - request.PZXXLIST.Where(p => p.ZSZM_DM == CommonParam.dbzczszmDM).Sum(p => Convert.ToDecimal(p.YJFE));
            // Adds to the control's starting text instead of replacing it; the all-zero branch
            // further down replaces everything.
            jehj.Text = jehj.Text + fehj.ToString("0.00"); ;
            // fehj.ToString() uses the current culture, so its form may differ from the "0.00"
            // text above.
            jehjdx.Text = jehjdx.Text + CommonFun.MoneyToUpper(fehj.ToString());
            jbr.Text = jbr.Text + CommonParam.UserInfo.XM;
            dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            CultureInfo provider = new CultureInfo("zh-CN", true);
            // ParseExact needs XJRQ as eight digits yyyyMMdd and throws otherwise, aborting
            // construction.
            string strDate = DateTime.ParseExact(request.XJRQ, "yyyyMMdd", provider).ToString("yyyy年MM月dd日");
            xjrq.Text = "限缴日期：" + strDate;
            zhu.Text = sbjkyh;
            // Only when every item's code is dbzczszmDM are both totals forced to zero.
            if (request.PZXXLIST.Length > 0)
            {
                if (request.PZXXLIST.All(p => p.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    jehj.Text = "金额合计（小写）：￥0.00";
                    jehjdx.Text = "金额合计（大写）：零圆整";
                }
            }

            //插 明细
            int j = 0;
            // j counts inserted rows: it rises with i and takes one extra step for each spacer.
            // Example: items with months X, Y, Y put item 0 at 5, spacer at 6, item 1 at 7, item 2
            // at 8.
            for (int i = 0; i < request.PZXXLIST.Length; i++, j++)
            {

                TableRow tabRow1 = new TableRow();
                Paragraph pgh1 = new Paragraph(new Run(request.PZXXLIST[i].ZSXM_MC));
                TableCell cell1 = new TableCell(pgh1); pgh1.FontSize = 15; tabRow1.Cells.Add(cell1);

                Paragraph pgh2 = new Paragraph(new Run(request.PZXXLIST[i].ZSPM_MC));
                TableCell cell2 = new TableCell(pgh2); pgh2.FontSize = 15; tabRow1.Cells.Add(cell2);

                Paragraph pgh3 = new Paragraph(new Run(request.PZXXLIST[i].ZSZM_MC));
                TableCell cell3 = new TableCell(pgh3); pgh3.FontSize = 15; tabRow1.Cells.Add(cell3);

                // JFNY must be six digits yyyyMM, or ParseExact throws.
                Paragraph pgh4 = new Paragraph(new Run(DateTime.ParseExact(request.PZXXLIST[i].JFNY, "yyyyMM", provider).ToString("yyyy年MM月")));
                TableCell cell4 = new TableCell(pgh4); pgh4.FontSize = 15; tabRow1.Cells.Add(cell4);

                Paragraph pgh5 = new Paragraph(new Run(request.PZXXLIST[i].JFJS));
                TableCell cell5 = new TableCell(pgh5); pgh5.FontSize = 15; tabRow1.Cells.Add(cell5);

                string JE = Convert.ToDecimal(request.PZXXLIST[i].YJFE).ToString("0.00");
                // Matches the total: these amounts were subtracted from fehj, so the row prints
                // 0.00.
                if (request.PZXXLIST[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    JE = "0.00";
                }
                Paragraph pgh6 = new Paragraph(new Run(JE));
                TableCell cell6 = new TableCell(pgh6); pgh6.FontSize = 15; tabRow1.Cells.Add(cell6);

                tbMain.RowGroups[0].Rows.Insert(5 + j, tabRow1);
                if (i + 1 < request.PZXXLIST.Length)
                {
                    // The i + 1 bound stops a spacer after the last item; repeated months
                    // separated by others form separate groups.
                    if (request.PZXXLIST[i].JFNY != request.PZXXLIST[i + 1].JFNY)
                    {
                        TableRow tabRow11 = new TableRow();
                        Paragraph pgh11 = new Paragraph(new Run(" "));
                        TableCell cell11 = new TableCell(pgh11); pgh11.FontSize = 15; tabRow11.Cells.Add(cell11);
                        // Spans all six columns so the blank row reaches across the table.
                        cell11.ColumnSpan = 6;
                        tbMain.RowGroups[0].Rows.Insert(5 + (++j), tabRow11);
                    }
                }
            }
        }

        /// <summary>
        /// 生成二维码
        /// </summary>
        public System.Drawing.Bitmap CreateQRCode(string content)
        {
            int a = 12;
            // Version by character count: at most 290 gives 12, 291 to 563 gives 18, 564 to 1000
            // gives 25, above that 0. The text is encoded as UTF-8 bytes, so non-ASCII characters
            // use more capacity than Length shows.
            if (content.Length <= 290)
            {
                a = 12;
            }
            else if (content.Length > 290 && content.Length <= 563)
            {
                a = 18;
            }
            else if (content.Length > 563 && content.Length <= 1000)
            {
                a = 25;
            }
            else
            {
                a = 0;
            }
            QRCodeEncoder encoder = new QRCodeEncoder();
            encoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            encoder.QRCodeScale = CommonParam.QRCode.Pixel;
            encoder.QRCodeVersion = a;// 二维码大小（12：65，18：89，25：117）
            encoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            // Every failure shows a message, logs the exception and returns an empty 100×100
            // bitmap, never null.
            try
            {
                System.Drawing.Bitmap img = encoder.Encode(content, Encoding.UTF8);
                return img;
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

        //打印
        delegate void DoPrintMethod(PrintDialog pdlg, DocumentPaginator paginator);
        /// <summary>
        /// Runs from the dispatcher queue; the window closes only once PrintDocument returns, then
        /// a message confirms the request.
        /// </summary>
        void DoPrint(PrintDialog pdlg, DocumentPaginator paginator)
        {
            pdlg.PrintDocument(paginator, "Order Document");
            this.Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Static, so it must be set before printing; the window that prints last decides the
            // value.
            PaginatorHeaderFooter.pzxh = this.pzxhs;

            PrintDialog dialog = new PrintDialog();
            Nullable<bool> dlgResult = dialog.ShowDialog();

           
            // Only an explicit true result prints; cancel or null does nothing.
            if (dlgResult == true)
            {
                // Uses the displayed document itself, so the page settings below also change what
                // the window shows.
                FlowDocument flowDoc = fdMain;
                //这两行为了适应A4大小而设置的
                flowDoc.PageHeight = 1000;
                flowDoc.PageWidth = 790;
                // ColumnWidth equal to PageWidth keeps a single column.
                flowDoc.ColumnWidth = 790;
                //开始打印
                this.Dispatcher.BeginInvoke(new DoPrintMethod(DoPrint), DispatcherPriority.ApplicationIdle, dialog, PrintPreviewWindow.GetPaginator(flowDoc));
            }
        }
    }
}
