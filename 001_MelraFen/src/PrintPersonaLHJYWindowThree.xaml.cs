/*
 * Builds a window that fills two printable notices from one request and prints the window's flow
 * document when asked. The constructor does all the filling: it splits the request's PZXXLIST
 * items by comparing each JFNY month with TZYF, sums a rounded JFJS × JFBL amount for each group,
 * writes each notice's header text blocks, and inserts one table row per item into tbMain or
 * tbMain2. Clicking the print text block copies pzxhs into PaginatorHeaderFooter, asks for a
 * printer, and queues the print for idle time, after which the window closes. CreateQRCode is a
 * separate helper that turns a string into a bitmap.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.lhjyModel;
using QRCoder;
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Windows;
using System.Printing;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using ThoughtWorks.QRCode.Codec;
using System.Linq;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonaLHJYWindowThree.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonaLHJYWindowThree : Window
    {
        /// <summary>
        /// Loads only the XAML layout, so no notice content is filled and pzxhs stays empty.
        /// </summary>
        public PrintPersonaLHJYWindowThree()
        {

            InitializeComponent();

        }

        /// <summary>
        /// Every lookup on request happens here, so a JFNY shorter than six characters, a
        /// non-numeric TZYF, or a badly formed date throws before the window is shown.
        /// </summary>
        public PrintPersonaLHJYWindowThree(LHJY_SB_SAVE_Request request, List<PZXXLIST> pxzzList, DateTime operTime,string pzxh1,string sbjkyh)
        {
            InitializeComponent();

            // Kept for the print handler, which passes it to PaginatorHeaderFooter before building
            // pages.
            pzxhs = pzxh1;
            List<dynamic> qyptkkPZ = new List<dynamic>();
            List<dynamic> qtptkkPZ = new List<dynamic>();
            // Each Insert uses the running count, so it acts as an append and the second list
            // keeps request order.
            int insertIndex = 0;
            for (int i = 0; i < request.PZXXLIST.Length; i++)
            {
                // Compares only the month digits of JFNY (yyyyMM) with TZYF, ignoring the year.
                // Example: JFNY 202303 with TZYF 5 gives 3 < 5, so the item goes to the first
                // notice, while 202305 goes to the second.
                if (Convert.ToInt32(request.PZXXLIST[i].JFNY.Substring(4, 2)) < Convert.ToInt32(request.TZYF))
                {
                    qyptkkPZ.Add(request.PZXXLIST[i]);
                }
                else
                {
                    qtptkkPZ.Insert(insertIndex, request.PZXXLIST[i]);
                    insertIndex++;
                }
            }


            // Starts as int 0 and becomes a decimal once an amount is added. With no counted items
            // it stays int 0, which still formats as 0.00 below.
            dynamic wjse = 0;

            for (int i = 0; i < qyptkkPZ.Count; i++)
            {
                // Items with this code add nothing to the total and are later shown with amount
                // 0.00.
                if (qyptkkPZ[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    continue;
                }
                // Each item adds JFJS × JFBL rounded to two places, e.g. 3000 × 0.16 = 480.00.
                // Math.Round uses banker's rounding, so 0.125 becomes 0.12. A JFJS that is not an
                // integer string makes int.Parse throw.
                int appro = int.Parse(qyptkkPZ[i].JFJS.ToString());
                decimal jfbl = decimal.Parse(qyptkkPZ[i].JFBL.ToString());
                decimal appamt = (appro * jfbl);
                appamt = Math.Round(appamt, 2);
                wjse = wjse + appamt;
            }

            // Total for the second notice, built the same way from qtptkkPZ.
            dynamic yjse = 0;

            for (int i = 0; i < qtptkkPZ.Count; i++)
            {
                if (qtptkkPZ[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    continue;
                }
                int appro = int.Parse(qtptkkPZ[i].JFJS.ToString());
                decimal jfbl = decimal.Parse(qtptkkPZ[i].JFBL.ToString());
                decimal appamt = (appro * jfbl);
                appamt = Math.Round(appamt, 2);
                yjse = yjse + appamt;
            }

            xm.Text = request.NSRMC;
            zjhm.Text = request.SFZJHM;
            sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            sbjbjg.Text = request.SBJBJG_MC;
            sbbm.Text = request.LHJYSBBH;
            zgswjgdm.Text = request.ZGSWJG_DM;
            zgswjgmc.Text = request.ZGSWJG_MC;
            // Appends to the text already in the control, so its label stays in front of the
            // number.
            jehj.Text = jehj.Text + Convert.ToDecimal(wjse).ToString("0.00");
            // The uppercase amount is built from the total's string form.
            jehjdx.Text = jehjdx.Text + MelraFen.Common.CommonFun.MoneyToUpper(wjse.ToString());
            jbr.Text = jbr.Text + CommonParam.UserInfo.XM;
            dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            // XJRQ must be exactly yyyyMMdd, or ParseExact throws.
            xjrq.Text = "限缴日期：" + DateTime.ParseExact(request.XJRQ, "yyyyMMdd", new System.Globalization.CultureInfo("zh-CN", true)).ToString("yyyy年MM月dd日");
            zhu.Text = sbjkyh;

            if (qyptkkPZ.Count > 0)
            {
                // When every item's ZSZM_DM matches dbzczszmDM, the computed totals are
                // overwritten with zero.
                if (qyptkkPZ.All(p => p.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    jehj.Text = "金额合计（小写）：￥0.00";
                    jehjdx.Text = "金额合计（大写）：零圆整";
                }
            }

            // k counts the rows inserted so far, separators included, so each row lands right
            // after the previous one starting at index 5. The row group needs at least five rows
            // already, or Insert throws.
            for (int i = 0, k = 0; i < qyptkkPZ.Count; i++, k++)
            {
                TableRow trRow = new TableRow();
                TableCell tc1 = new TableCell(new Paragraph(new Run(qyptkkPZ[i].ZSXM_MC)) { FontSize = 15 });
                trRow.Cells.Add(tc1);
                TableCell tc2 = new TableCell(new Paragraph(new Run(qyptkkPZ[i].ZSPM_MC)) { FontSize = 15 });
                trRow.Cells.Add(tc2);
                TableCell tc3 = new TableCell(new Paragraph(new Run(qyptkkPZ[i].ZSZM_MC)) { FontSize = 15 });
                trRow.Cells.Add(tc3);
                TableCell tc4 = new TableCell(new Paragraph(new Run(DateTime.ParseExact(qyptkkPZ[i].JFNY, "yyyyMM", new System.Globalization.CultureInfo("zh-CN", true)).ToString("yyyy年MM月"))) { FontSize = 15 });
                trRow.Cells.Add(tc4);
                TableCell tc5 = new TableCell(new Paragraph(new Run(qyptkkPZ[i].JFJS)) { FontSize = 15 });
                trRow.Cells.Add(tc5);
                // The row shows YJFE as stored, not the JFJS × JFBL product that went into the
                // total.
                string je = Convert.ToDecimal(qyptkkPZ[i].YJFE).ToString("0.00");
                if (qyptkkPZ[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    je = "0.00";
                }
                TableCell tc6 = new TableCell(new Paragraph(new Run(je)) { FontSize = 15 });
                trRow.Cells.Add(tc6);

                // Trace for months 202301, 202301, 202302: the items go to indexes 5 and 6, a
                // separator goes to 7, and the last item goes to 8.
                this.tbMain.RowGroups[0].Rows.Insert(5 + k, trRow);
                if (i + 1 < qyptkkPZ.Count)
                {
                    // A separator goes only between neighbours with different JFNY, so grouping
                    // follows the order the items arrived in.
                    if (qyptkkPZ[i].JFNY != qyptkkPZ[i + 1].JFNY)
                    {
                        TableRow trRow1 = new TableRow();
                        Paragraph pg = new Paragraph(new Run(" "));
                        TableCell tcBlank = new TableCell(pg);
                        pg.FontSize = 15;
                        trRow1.Cells.Add(tcBlank);
                        tcBlank.ColumnSpan = 6;
                        // ++k steps past the separator, and the loop's k++ then places the next
                        // item after it.
                        this.tbMain.RowGroups[0].Rows.Insert(5 + (++k), trRow1);
                    }
                }
            }

            // The second notice repeats the header filling, using yjse and the controls whose
            // names end in 2.
            xm2.Text = request.NSRMC;
            zjhm2.Text = request.SFZJHM;
            sfzjlx2.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            sbjbjg2.Text = request.SBJBJG_MC;
            sbbm2.Text = request.LHJYSBBH;
            zgswjgdm2.Text = request.ZGSWJG_DM;
            zgswjgmc2.Text = request.ZGSWJG_MC;
            jehj2.Text = jehj2.Text + Convert.ToDecimal(yjse).ToString("0.00");
            jehjdx2.Text = jehjdx2.Text + MelraFen.Common.CommonFun.MoneyToUpper(yjse.ToString());
            jbr2.Text = jbr2.Text + CommonParam.UserInfo.XM;
            dyrq2.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            xjrq2.Text = "限缴日期：" + DateTime.ParseExact(request.XJRQ, "yyyyMMdd", new System.Globalization.CultureInfo("zh-CN", true)).ToString("yyyy年MM月dd日");
            zhu2.Text = sbjkyh;

            // Same zeroing rule as the first notice, applied to the second notice's own items.
            if (qtptkkPZ.Count > 0)
            {
                if (qtptkkPZ.All(p => p.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    jehj2.Text = "金额合计（小写）：￥0.00";
                    jehjdx2.Text = "金额合计（大写）：零圆整";
                }
            }

            // Same row and separator logic as the first table, inserted into tbMain2.
            for (int i = 0, k = 0; i < qtptkkPZ.Count; i++, k++)
            {
                TableRow trRow2 = new TableRow();
                TableCell tc1 = new TableCell(new Paragraph(new Run(qtptkkPZ[i].ZSXM_MC)) { FontSize = 15 });
                trRow2.Cells.Add(tc1);
                TableCell tc2 = new TableCell(new Paragraph(new Run(qtptkkPZ[i].ZSPM_MC)) { FontSize = 15 });
                trRow2.Cells.Add(tc2);
                TableCell tc3 = new TableCell(new Paragraph(new Run(qtptkkPZ[i].ZSZM_MC)) { FontSize = 15 });
                trRow2.Cells.Add(tc3);
                TableCell tc4 = new TableCell(new Paragraph(new Run(DateTime.ParseExact(qtptkkPZ[i].JFNY, "yyyyMM", new System.Globalization.CultureInfo("zh-CN", true)).ToString("yyyy年MM月"))) { FontSize = 15 });
                trRow2.Cells.Add(tc4);
                TableCell tc5 = new TableCell(new Paragraph(new Run(qtptkkPZ[i].JFJS)) { FontSize = 15 });
                trRow2.Cells.Add(tc5);
                string je = Convert.ToDecimal(qtptkkPZ[i].YJFE).ToString("0.00");
                if (qtptkkPZ[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    je = "0.00";
                }
                TableCell tc6 = new TableCell(new Paragraph(new Run(je)) { FontSize = 15 });
                trRow2.Cells.Add(tc6);
                this.tbMain2.RowGroups[0].Rows.Insert(5 + k, trRow2);
                if (i + 1 < qtptkkPZ.Count)
                {
                    if (qtptkkPZ[i].JFNY != qtptkkPZ[i + 1].JFNY)
                    {
                        TableRow trRow1 = new TableRow();
                        Paragraph pg = new Paragraph(new Run(" "));
                        TableCell tcBlank = new TableCell(pg);
                        pg.FontSize = 15;
                        trRow1.Cells.Add(tcBlank);
                        tcBlank.ColumnSpan = 6;
                        this.tbMain2.RowGroups[0].Rows.Insert(5 + (++k), trRow1);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a QR version from the string's character count, not its UTF-8 byte count. For
        /// example, 400 characters gives version 18, and more than 1000 gives 0.
        /// </summary>
        public System.Drawing.Bitmap CreateQRCode(string content)
        {
            int version = 12;
            if (content.Length <= 290)
            {
                version = 12;
            }
            else if (content.Length <= 563)
            {
                version = 18;
            }
            else if (content.Length <= 1000)
            {
                version = 25;
            }
            else
            {
                version = 0;
            }
            QRCodeEncoder encoder = new QRCodeEncoder();
            encoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;
            // Module size in pixels comes from shared settings, so the bitmap size depends on both
            // this and the version.
            encoder.QRCodeScale = CommonParam.QRCode.Pixel;
            encoder.QRCodeVersion = version;
            encoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            // On any failure the user is told, the exception is logged, and a blank 100×100 bitmap
            // is returned, so callers always get an image.
            try
            {
                System.Drawing.Bitmap image = encoder.Encode(content, System.Text.Encoding.UTF8);
                return image;
            }
            catch (IndexOutOfRangeException ex)
            {
                MessageBox.Show("二维码生成失败，请重试。", MessageBoxStyle.HTOrange);
                MelraFen.Common.CommonFun.Log("二维码生成失败", ex.ToString());
                return new System.Drawing.Bitmap(100, 100);
            }
            catch (Exception ex)
            {
                MessageBox.Show("二维码生成失败，请重试。", MessageBoxStyle.HTOrange);
                MelraFen.Common.CommonFun.Log("二维码生成失败", ex.ToString());
                return new System.Drawing.Bitmap(100, 100);
            }
        }

        /// <summary>
        /// Runs from the dispatcher queue. It sends the pages to the chosen printer, then closes
        /// this window and reports that the request was sent.
        /// </summary>
        private void DoPrint(PrintDialog pdlg, DocumentPaginator paginator)
        {
            pdlg.PrintDocument(paginator, "Order Document");
            this.Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }

        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // This is a static value, set here before the paginator is created from the document.
            PaginatorHeaderFooter.pzxh = pzxhs;
            PrintDialog pageSetup = new PrintDialog();
            bool? printDialogResult = pageSetup.ShowDialog();
            // Cancelling or closing the dialog gives false, so nothing prints.
            if (printDialogResult.HasValue && printDialogResult.Value)
            {
                // fd is fdMain itself, so the page settings also change the document shown in the
                // window.
                FlowDocument fd = fdMain;
                fd.PageHeight = 1000;
                fd.PageWidth = 790;
                // A ColumnWidth equal to PageWidth keeps one column per page. Sizes are in units
                // of 1/96 inch, so 790 × 1000 is about 8.2 × 10.4 inches.
                fd.ColumnWidth = 790;
                // The paginator is built now, but printing is queued at ApplicationIdle so it runs
                // after pending dispatcher work such as layout.
                Dispatcher.BeginInvoke(new DoPrintMethod(DoPrint), DispatcherPriority.ApplicationIdle, pageSetup, PrintPreviewWindow.GetPaginator(fd));
            }
        }

        /// <summary>
        /// Matches DoPrint's signature so it can be passed to Dispatcher.BeginInvoke.
        /// </summary>
        private delegate void DoPrintMethod(PrintDialog pdlg, DocumentPaginator paginator);

        /// <summary>
        /// Set by the full constructor. It stays empty when the parameterless one is used.
        /// </summary>
        public string pzxhs = string.Empty;
    }
}
