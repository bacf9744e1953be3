/*
 * Builds two printable payment vouchers in one WPF window from a single save request. Request
 * items are split by contribution month against TZYF, each group's amounts are summed into its own
 * totals, and each group's rows are inserted into its own table, tbMain or tbMain2. Both vouchers
 * share the same header fields, taken from the request. Clicking the print text block stores pzxhs
 * in PaginatorHeaderFooter, shows a print dialog, sizes fdMain and queues printing at idle
 * priority, after which the window closes. CreateQRCode picks a QR version from content length and
 * returns a blank bitmap if encoding fails.
 */
namespace MelraFen
{
    using MelraFen.Common;
    using MelraFen.Model.lhjyModel;
    using Microsoft.CSharp.RuntimeBinder;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Threading;

    public partial class PrintPersonaLHJYHJWindowThree : Window
    {
        // Fields
        public string pzxhs;

        // Methods
        public PrintPersonaLHJYHJWindowThree()
        {
            // pzxhs is set to empty so the print handler never copies a null into
            // PaginatorHeaderFooter.pzxh.
            this.pzxhs = string.Empty;
            this.InitializeComponent();
        }

        /// <summary>
        /// Fills the whole window in one pass: split the items, sum each group, fill the header
        /// fields, then insert the table rows. The total and operator text blocks are appended to,
        /// so their design-time text acts as the label in front of the value.
        /// </summary>
        public PrintPersonaLHJYHJWindowThree(LHJY_SB_SAVE_Request request, List<PZXXLIST> pxzzList, DateTime operTime, string pzxh1, string sbjkyh)
        {
            this.pzxhs = string.Empty;
            this.InitializeComponent();
            // This voucher number is only used later, when the print handler copies it into
            // PaginatorHeaderFooter before printing.
            this.pzxhs = pzxh1;
            List<PZXXLIST> booklist = new List<PZXXLIST>();
            List<PZXXLIST> bookNOlist = new List<PZXXLIST>();
            int index = 0;
            for (int i = 0; i < request.PZXXLIST.Length; i++)
            {
                // JFNY is read as yyyyMM, so characters 4–5 are its month. Items whose month is
                // before TZYF go to the first voucher (bookNOlist) and the rest go to the second
                // (booklist). Only the month digits are compared, not the year. A JFNY shorter than
                // six characters, or a non-numeric TZYF, throws here.
                if (Convert.ToInt32(request.PZXXLIST[i].JFNY.Substring(4, 2)) < Convert.ToInt32(request.TZYF))
                {
                    bookNOlist.Add(request.PZXXLIST[i]);
                }
                else
                {
                    // index always equals booklist.Count at this point, so this keeps request order
                    // just as Add would.
                    booklist.Insert(index, request.PZXXLIST[i]);
                    index++;
                }
            }
            // heji starts as an int 0 and becomes a decimal through runtime binding on the first
            // addition. If every item is skipped it stays int 0, which still formats as 0.00 and
            // reaches MoneyToUpper as "0".
            dynamic heji = 0;
            for (int i = 0; i < bookNOlist.Count; i++)
            {
                // Items with the dbzczszmDM code add nothing to the total, and their row amount is
                // also printed as 0.00 below.
                if (object.Equals(bookNOlist[i].ZSZM_DM, CommonParam.dbzczszmDM))
                {
                    continue;
                }
                int jfjs = Convert.ToInt32(bookNOlist[i].JFJS);
                decimal jfbl = Convert.ToDecimal(bookNOlist[i].JFBL);
                // The int is promoted to decimal, and each item is rounded to two places before
                // summing, so the total is a sum of rounded amounts. Math.Round defaults to
                // round-half-to-even, so 3 × 0.835 = 2.505 becomes 2.50, not 2.51.
                decimal je = jfjs * jfbl;
                je = Math.Round(je, 2);
                heji = (heji + je);
            }
            // Same summing rules as heji, here for the second voucher's items.
            dynamic heji2 = 0;
            for (int i = 0; i < booklist.Count; i++)
            {
                if (object.Equals(booklist[i].ZSZM_DM, CommonParam.dbzczszmDM))
                {
                    continue;
                }
                int jfjs = Convert.ToInt32(booklist[i].JFJS);
                decimal jfbl = Convert.ToDecimal(booklist[i].JFBL);
                decimal je = jfjs * jfbl;
                je = Math.Round(je, 2);
                heji2 = (heji2 + je);
            }
            this.xm.Text = request.NSRMC;
            this.zjhm.Text = request.SFZJHM;
            this.sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            this.sbjbjg.Text = request.SBJBJG_MC;
            this.sbbm.Text = request.LHJYSBBH;
            this.zgswjgdm.Text = request.ZGSWJG_DM;
            this.zgswjgmc.Text = request.ZGSWJG_MC;
            // The total is formatted with exactly two decimals, for example 1.02, and appended
            // after the label text.
            this.jehj.Text = this.jehj.Text + Convert.ToDecimal(heji).ToString("0.00");
            // MoneyToUpper receives the unformatted text of the total, not the two-decimal string
            // shown above.
            this.jehjdx.Text = this.jehjdx.Text + CommonFun.MoneyToUpper(heji.ToString());
            this.jbr.Text = this.jbr.Text + CommonParam.UserInfo.XM;
            // The print date comes from operTime, which the caller passes in, and not from the
            // clock at print time.
            this.dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            // The same provider serves the XJRQ parse and every JFNY parse below. ParseExact
            // throws a FormatException when XJRQ is not eight digits in yyyyMMdd form.
            System.IFormatProvider provider = new System.Globalization.CultureInfo("zh-CN", true);
            string str = DateTime.ParseExact(request.XJRQ, "yyyyMMdd", provider).ToString("yyyy年MM月dd日");
            this.xjrq.Text = "限缴日期：" + str;
            this.zhu.Text = sbjkyh;
            // When every item's ZSZM_DM matches dbzczszmDM, both total lines of this voucher
            // are rewritten to zero.
            if ((bookNOlist.Count > 0) && bookNOlist.TrueForAll(x => object.Equals(x.ZSZM_DM, CommonParam.dbzczszmDM)))
            {
                this.jehj.Text = "金额合计（小写）：￥0.00";
                this.jehjdx.Text = "金额合计（大写）：零圆整";
            }
            // bg advances separately from i because separator rows take extra slots. For JFNY
            // values A, A, B: item 0 goes to 5, item 1 to 6, the separator to 7 and item 2 to 8.
            // Separators only appear between neighbours whose JFNY differ, never after the last
            // item.
            for (int i = 0, bg = 0; i < bookNOlist.Count; i++, bg++)
            {
                TableRow row = new TableRow();
                Paragraph paragraph = new Paragraph(new Run(bookNOlist[i].ZSXM_MC));
                TableCell cell = new TableCell(paragraph);
                paragraph.FontSize = 15.0;
                row.Cells.Add(cell);
                Paragraph paragraph2 = new Paragraph(new Run(bookNOlist[i].ZSPM_MC));
                TableCell cell2 = new TableCell(paragraph2);
                paragraph2.FontSize = 15.0;
                row.Cells.Add(cell2);
                Paragraph paragraph3 = new Paragraph(new Run(bookNOlist[i].ZSZM_MC));
                TableCell cell3 = new TableCell(paragraph3);
                paragraph3.FontSize = 15.0;
                row.Cells.Add(cell3);
                // JFNY must be exactly yyyyMM here, or ParseExact throws and the window is not
                // built.
                Paragraph paragraph4 = new Paragraph(new Run(DateTime.ParseExact(bookNOlist[i].JFNY, "yyyyMM", provider).ToString("yyyy年MM月")));
                TableCell cell4 = new TableCell(paragraph4);
                paragraph4.FontSize = 15.0;
                row.Cells.Add(cell4);
                Paragraph paragraph5 = new Paragraph(new Run(bookNOlist[i].JFJS));
                TableCell cell5 = new TableCell(paragraph5);
                paragraph5.FontSize = 15.0;
                row.Cells.Add(cell5);
                // The row shows the stored YJFE, not the JFJS × JFBL product that feeds the total.
                // Convert.ToDecimal throws if YJFE is not numeric.
                string yjfe = Convert.ToDecimal(bookNOlist[i].YJFE).ToString("0.00");
                if (object.Equals(bookNOlist[i].ZSZM_DM, CommonParam.dbzczszmDM))
                {
                    yjfe = "0.00";
                }
                Paragraph paragraph7 = new Paragraph(new Run(yjfe));
                TableCell cell7 = new TableCell(paragraph7);
                paragraph7.FontSize = 15.0;
                row.Cells.Add(cell7);
                // Rows 0–4 of the group are the fixed header, so items are inserted from index 5,
                // ahead of the totals rows. bg counts every inserted row, including blank
                // separators, which keeps later inserts in order.
                this.tbMain.RowGroups[0].Rows.Insert(5 + bg, row);
                if (((i + 1) < bookNOlist.Count) && !object.Equals(bookNOlist[i].JFNY, bookNOlist[i + 1].JFNY))
                {
                    TableRow row2 = new TableRow();
                    Paragraph paragraph8 = new Paragraph(new Run(" "));
                    TableCell cell8 = new TableCell(paragraph8);
                    paragraph8.FontSize = 15.0;
                    row2.Cells.Add(cell8);
                    // A span of six makes the blank separator cross all six cells of an item row.
                    cell8.ColumnSpan = 6;
                    // The pre-increment places the separator directly after the row just inserted.
                    // The loop's bg++ then moves past the separator too.
                    this.tbMain.RowGroups[0].Rows.Insert(5 + ++bg, row2);
                }
            }
            // The second voucher's header takes the same request values, so only its totals and
            // rows differ from the first.
            this.xm2.Text = request.NSRMC;
            this.zjhm2.Text = request.SFZJHM;
            this.sfzjlx2.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            this.sbjbjg2.Text = request.SBJBJG_MC;
            this.sbbm2.Text = request.LHJYSBBH;
            this.zgswjgdm2.Text = request.ZGSWJG_DM;
            this.zgswjgmc2.Text = request.ZGSWJG_MC;
            this.jehj2.Text = this.jehj2.Text + Convert.ToDecimal(heji2).ToString("0.00");
            this.jehjdx2.Text = this.jehjdx2.Text + CommonFun.MoneyToUpper(heji2.ToString());
            this.jbr2.Text = this.jbr2.Text + CommonParam.UserInfo.XM;
            this.dyrq2.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            string str2 = DateTime.ParseExact(request.XJRQ, "yyyyMMdd", provider).ToString("yyyy年MM月dd日");
            this.xjrq2.Text = "限缴日期：" + str2;
            this.zhu2.Text = sbjkyh;
            // This applies the same all-items zero rule as the first voucher, here to the second
            // voucher's totals.
            if ((booklist.Count > 0) && booklist.TrueForAll(x => object.Equals(x.ZSZM_DM, CommonParam.dbzczszmDM)))
            {
                this.jehj2.Text = "金额合计（小写）：￥0.00";
                this.jehjdx2.Text = "金额合计（大写）：零圆整";
            }
            // Same insertion and separator scheme as the first table, applied to tbMain2 with its
            // own bg counter.
            for (int i = 0, bg = 0; i < booklist.Count; i++, bg++)
            {
                TableRow row3 = new TableRow();
                Paragraph paragraph10 = new Paragraph(new Run(booklist[i].ZSXM_MC));
                TableCell cell10 = new TableCell(paragraph10);
                paragraph10.FontSize = 15.0;
                row3.Cells.Add(cell10);
                Paragraph paragraph11 = new Paragraph(new Run(booklist[i].ZSPM_MC));
                TableCell cell11 = new TableCell(paragraph11);
                paragraph11.FontSize = 15.0;
                row3.Cells.Add(cell11);
                Paragraph paragraph12 = new Paragraph(new Run(booklist[i].ZSZM_MC));
                TableCell cell12 = new TableCell(paragraph12);
                paragraph12.FontSize = 15.0;
                row3.Cells.Add(cell12);
                Paragraph paragraph13 = new Paragraph(new Run(DateTime.ParseExact(booklist[i].JFNY, "yyyyMM", provider).ToString("yyyy年MM月")));
                TableCell cell13 = new TableCell(paragraph13);
                paragraph13.FontSize = 15.0;
                row3.Cells.Add(cell13);
                Paragraph paragraph14 = new Paragraph(new Run(booklist[i].JFJS));
                TableCell cell14 = new TableCell(paragraph14);
                paragraph14.FontSize = 15.0;
                row3.Cells.Add(cell14);
                string yjfe = Convert.ToDecimal(booklist[i].YJFE).ToString("0.00");
                if (object.Equals(booklist[i].ZSZM_DM, CommonParam.dbzczszmDM))
                {
                    yjfe = "0.00";
                }
                Paragraph paragraph16 = new Paragraph(new Run(yjfe));
                TableCell cell16 = new TableCell(paragraph16);
                paragraph16.FontSize = 15.0;
                row3.Cells.Add(cell16);
                this.tbMain2.RowGroups[0].Rows.Insert(5 + bg, row3);
                if (((i + 1) < booklist.Count) && !object.Equals(booklist[i].JFNY, booklist[i + 1].JFNY))
                {
                    TableRow row4 = new TableRow();
                    Paragraph paragraph18 = new Paragraph(new Run(" "));
                    TableCell cell18 = new TableCell(paragraph18);
                    paragraph18.FontSize = 15.0;
                    row4.Cells.Add(cell18);
                    cell18.ColumnSpan = 6;
                    this.tbMain2.RowGroups[0].Rows.Insert(5 + ++bg, row4);
                }
            }
        }

        /// <summary>
        /// Chooses the QR version from the character count: up to 290 gives 12, up to 0x233 (563)
        /// gives 0x12 (18), up to 0x3e8 (1000) gives 0x19 (25), and anything longer gives 0. For
        /// example, 300 characters uses version 18. The length is counted in characters, but
        /// encoding is UTF-8 bytes, so multibyte text fills the code faster than the count
        /// suggests.
        /// </summary>
        public System.Drawing.Bitmap CreateQRCode(string content)
        {
            // This starting value is replaced in every branch below.
            int qrCodeVersion = 12;
            if (content.Length <= 290)
            {
                qrCodeVersion = 12;
            }
            else if (content.Length <= 0x233)
            {
                qrCodeVersion = 0x12;
            }
            else if (content.Length <= 0x3e8)
            {
                qrCodeVersion = 0x19;
            }
            else
            {
                qrCodeVersion = 0;
            }
            ThoughtWorks.QRCode.Codec.QRCodeEncoder encoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            encoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;
            encoder.QRCodeScale = CommonParam.QRCode.Pixel;
            encoder.QRCodeVersion = qrCodeVersion;
            encoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;
            // Both catch blocks show the same retry message and log the exception, then fall
            // through. The caller therefore always gets a bitmap, which is a blank 100×100 one
            // after a failure.
            try
            {
                return encoder.Encode(content, System.Text.Encoding.UTF8);
            }
            catch (System.IndexOutOfRangeException exception)
            {
                MessageBox.Show("二维码生成失败，请重试。", MessageBoxStyle.HTOrange);
                CommonFun.Log("二维码生成失败", exception.ToString());
            }
            catch (System.Exception exception2)
            {
                MessageBox.Show("二维码生成失败，请重试。", MessageBoxStyle.HTOrange);
                CommonFun.Log("二维码生成失败", exception2.ToString());
            }
            return new System.Drawing.Bitmap(100, 100);
        }

        /// <summary>
        /// Runs from the dispatcher queue after the print dialog closes. It closes the window once
        /// the document has been handed to the printer, then confirms the request.
        /// </summary>
        private void DoPrint(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator)
        {
            pdlg.PrintDocument(paginator, "Order Document");
            this.Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // PaginatorHeaderFooter.pzxh is a static field shared by all windows. It must be set
            // before paginating so that headers and footers carry this voucher's number.
            MelraFen.PaginatorHeaderFooter.pzxh = this.pzxhs;
            System.Windows.Controls.PrintDialog pdlg = new System.Windows.Controls.PrintDialog();
            if (pdlg.ShowDialog() == true)
            {
                FlowDocument doc = this.fdMain;
                // Sizes are in WPF device-independent units of 1/96 inch, so 790 × 1000 is about
                // 8.2 × 10.4 inches. Setting ColumnWidth to the page width keeps the flow document
                // in a single column.
                doc.PageHeight = 1000.0;
                doc.PageWidth = 790.0;
                doc.ColumnWidth = 790.0;
                // The paginator is created right away, but printing is queued at ApplicationIdle.
                // This lets higher-priority dispatcher work, such as layout after the resize, run
                // first.
                base.Dispatcher.BeginInvoke(new DoPrintMethod(this.DoPrint), DispatcherPriority.ApplicationIdle, new object[] { pdlg, PrintPreviewWindow.GetPaginator(doc) });
            }
        }

        // Nested Types
        private delegate void DoPrintMethod(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator);

    }
}
