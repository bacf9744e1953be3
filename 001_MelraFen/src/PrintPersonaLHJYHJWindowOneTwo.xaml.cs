/*
 * Splits the payment rows of a flexible-employment request into two printable tables and fills
 * them. Rows whose payment month is earlier than the request's TZYF month go to tbMain, and the
 * rest go to tbMain2. Each table gets its own header fields, its own total and its own detail
 * rows. The constructor does all of this once, up front. A left click on a text block later asks
 * for a printer, builds a paginator for fdMain, and queues DoPrint on the dispatcher. DoPrint
 * sends the job and closes the window. CreateQRCode is a separate helper that turns a string into
 * a bitmap.
 */
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.lhjyModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ThoughtWorks.QRCode.Codec;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonaLHJYHJWindowOneTwo.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonaLHJYHJWindowOneTwo : Window
    {
        /// <summary>
        /// Voucher number handed in by the second constructor and published to the page
        /// header/footer when printing starts; the parameterless constructor leaves it empty.
        /// </summary>
        public string pzxhs = string.Empty;
        public PrintPersonaLHJYHJWindowOneTwo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Everything the window shows is derived here from request. The document tables must
        /// already contain at least five rows in their first row group, because detail rows are
        /// inserted starting at index 5.
        /// </summary>
        public PrintPersonaLHJYHJWindowOneTwo(LHJY_SB_SAVE_Request request, List<PZXXLIST> pxzzList, DateTime operTime, string pzxh1, string sbjkyh)
        {
            InitializeComponent();
            pzxhs = pzxh1;

            List<dynamic> booklist = new List<dynamic>();
            List<dynamic> bookNOlist = new List<dynamic>();
            int t = 0, q = 0;
            // Inserting at a counter that always equals the list's current count is an append, so
            // both lists keep the request's row order.
            for (int i = 0; i < request.PZXXLIST.Length; i++)
            {
                // Only the two month digits are compared, and the year is ignored. JFNY must be at
                // least six characters. For example, JFNY "202403" with TZYF "5" gives 3 < 5, so
                // the row goes to the first table.
                int jfny = Convert.ToInt32(request.PZXXLIST[i].JFNY.Substring(4, 2));
                int tzyf = Convert.ToInt32(request.TZYF);
                if (jfny < tzyf)
                {
                    //表（非）负数据
                    bookNOlist.Insert(q, request.PZXXLIST[i]);
                    q++;
                }
                else
                {
                    //表（负）正数据
                    booklist.Insert(t, request.PZXXLIST[i]);
                    t++;
                }
            }
            dynamic heji = 0;
            // Totals skip rows whose ZSZM_DM equals CommonParam.dbzczszmDM, so those rows add
            // nothing to heji. heji starts as an int 0 and becomes a decimal after the first
            // addition.
            for (int i = 0; i < bookNOlist.Count; i++)
            {
                if (bookNOlist[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    continue;
                }
                // The base goes through int.Parse, so a value written with a decimal point, such
                // as "3000.00", throws FormatException here.
                int jfjs = int.Parse(bookNOlist[i].JFJS.ToString());
                decimal jfbl = decimal.Parse(bookNOlist[i].JFBL.ToString());
                decimal je = jfjs * jfbl;
                // Each row is rounded to cents before it is added. For example, a base of 3000 at
                // rate 0.08 gives 240.00, and 1.234 becomes 1.23. The total is therefore the sum
                // of rounded row amounts.
                je = Math.Round(je, 2);
                heji += je;
            }
            dynamic heji2 = 0;
            for (int i = 0; i < booklist.Count; i++)
            {
                if (booklist[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    continue;
                }
                int jfjs = int.Parse(booklist[i].JFJS.ToString());
                decimal jfbl = decimal.Parse(booklist[i].JFBL.ToString());
                decimal je = jfjs * jfbl;
                je = Math.Round(je, 2);
                heji2 += je;
            }

            //缴费金额=缴费基数*缴费比例 四舍五入

            this.xm.Text = request.NSRMC;
            this.zjhm.Text = request.SFZJHM;
            this.sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            this.sbjbjg.Text = request.SBJBJG_MC;
            this.sbbm.Text = request.LHJYSBBH;
            this.zgswjgdm.Text = request.ZGSWJG_DM;
            this.zgswjgmc.Text = request.ZGSWJG_MC;
            // The amount is appended to whatever text the element already holds. Setting Text
            // twice would duplicate the number.
            this.jehj.Text = this.jehj.Text + Convert.ToDecimal(heji).ToString("0.00");
            this.jehjdx.Text = this.jehjdx.Text + CommonFun.MoneyToUpper(heji.ToString());
            this.jbr.Text = this.jbr.Text + CommonParam.UserInfo.XM;
            this.dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");

            IFormatProvider culture = new System.Globalization.CultureInfo("zh-CN", true);
            // ParseExact throws FormatException unless XJRQ is exactly eight digits in yyyyMMdd
            // form. The formatted text is reused for both tables.
            string xjrqText = DateTime.ParseExact(request.XJRQ, "yyyyMMdd", culture).ToString("yyyy年MM月dd日");

            this.xjrq.Text = "限缴日期：" + xjrqText;

            this.zhu.Text = sbjkyh;


            if (bookNOlist.Count > 0)
            {
                // Only when every row's ZSZM_DM matches is the whole total text, prefix
                // included, replaced with zero.
                if (bookNOlist.TrueForAll(x => x.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    this.jehj.Text = "金额合计（小写）：￥0.00";
                    this.jehjdx.Text = "金额合计（大写）：零圆整";
                }
            }
            // i indexes data rows, and bg counts every row inserted so far, separators included.
            // For JFNY 202301, 202301, 202302, the data rows land at 5 and 6, a separator at 7,
            // and the third data row at 8.
            for (int i = 0, bg = 0; i < bookNOlist.Count; i++, bg++)
            {
                TableRow tr = new TableRow();
                this.tbMain.RowGroups[0].Rows.Insert(5 + bg, tr);

                //1.征收项目明细
                TableCell tc1 = new TableCell(new Paragraph(new Run(bookNOlist[i].ZSXM_MC)));
                tc1.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc1);
                TableCell tc2 = new TableCell(new Paragraph(new Run(bookNOlist[i].ZSPM_MC)));
                tc2.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc2);
                TableCell tc3 = new TableCell(new Paragraph(new Run(bookNOlist[i].ZSZM_MC)));
                tc3.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc3);
                TableCell tc4 = new TableCell(new Paragraph(new Run(DateTime.ParseExact(bookNOlist[i].JFNY, "yyyyMM", culture).ToString("yyyy年MM月"))));
                tc4.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc4);
                TableCell tc5 = new TableCell(new Paragraph(new Run(bookNOlist[i].JFJS)));
                tc5.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc5);

                // The displayed amount comes from the row's YJFE, not from the base-times-rate
                // figure summed above. Rows with the excluded collection code are shown as 0.00.
                string yjfe = Convert.ToDecimal(bookNOlist[i].YJFE).ToString("0.00");
                if (bookNOlist[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    yjfe = "0.00";
                }

                TableCell tc6 = new TableCell(new Paragraph(new Run(yjfe)));
                tc6.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc6);

                if (i + 1 < bookNOlist.Count)
                {
                    // A blank separator row is added only where two adjacent rows differ in month.
                    // Equal months that are not next to each other stay in separate runs, since
                    // the input is not sorted.
                    if (bookNOlist[i].JFNY != bookNOlist[i + 1].JFNY)
                    {
                        TableRow tc8 = new TableRow();
                        var qas = new TableCell(new Paragraph(new Run(" ")));
                        qas.Blocks.FirstBlock.FontSize = 15;
                        tc8.Cells.Add(qas);
                        tc8.Cells[0].ColumnSpan = 6;
                        // bg is advanced inside the index expression so the separator takes the
                        // next slot. The loop's own bg++ then places the following data row after
                        // it.
                        this.tbMain.RowGroups[0].Rows.Insert(5 + (bg = bg + 1), tc8);
                    }
                }
            }


            // The second table repeats the same header, zero-total override and row-building steps
            // for booklist, using heji2 and tbMain2.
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

            this.xjrq2.Text = "限缴日期：" + xjrqText;

            this.zhu2.Text = sbjkyh;


            if (booklist.Count > 0)
            {
                if (booklist.TrueForAll(x => x.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    this.jehj2.Text = "金额合计（小写）：￥0.00";
                    this.jehjdx2.Text = "金额合计（大写）：零圆整";
                }
            }
            // Same insertion scheme as the first table: data rows start at index 5, and bg also
            // counts the month separators.
            for (int i = 0, bg = 0; i < booklist.Count; i++, bg++)
            {
                TableRow tr = new TableRow();
                this.tbMain2.RowGroups[0].Rows.Insert(5 + bg, tr);

                //1.征收项目明细
                TableCell tc1 = new TableCell(new Paragraph(new Run(booklist[i].ZSXM_MC)));
                tc1.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc1);
                TableCell tc2 = new TableCell(new Paragraph(new Run(booklist[i].ZSPM_MC)));
                tc2.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc2);
                TableCell tc3 = new TableCell(new Paragraph(new Run(booklist[i].ZSZM_MC)));
                tc3.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc3);
                TableCell tc4 = new TableCell(new Paragraph(new Run(DateTime.ParseExact(booklist[i].JFNY, "yyyyMM", culture).ToString("yyyy年MM月"))));
                tc4.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc4);
                TableCell tc5 = new TableCell(new Paragraph(new Run(booklist[i].JFJS)));
                tc5.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc5);

                string yjfe = Convert.ToDecimal(booklist[i].YJFE).ToString("0.00");
                if (booklist[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    yjfe = "0.00";
                }

                TableCell tc6 = new TableCell(new Paragraph(new Run(yjfe)));
                tc6.Blocks.FirstBlock.FontSize = 15;
                tr.Cells.Add(tc6);

                if (i + 1 < booklist.Count)
                {
                    if (booklist[i].JFNY != booklist[i + 1].JFNY)
                    {
                        TableRow tc8 = new TableRow();
                        var qas = new TableCell(new Paragraph(new Run(" ")));
                        qas.Blocks.FirstBlock.FontSize = 15;
                        tc8.Cells.Add(qas);
                        tc8.Cells[0].ColumnSpan = 6;
                        this.tbMain2.RowGroups[0].Rows.Insert(5 + (bg = bg + 1), tc8);
                    }
                }
            }
        }



        /// <summary>
        /// 生成二维码
        /// </summary>
        public System.Drawing.Bitmap CreateQRCode(string content)
        {
            // The QR version is chosen from the content length, with breakpoints at 290, 563 and
            // 1000. For example, 400 characters selects version 18, and anything over 1000 selects
            // version 0.
            int qrVersion = 12;
            // Length counts UTF-16 characters, but the content is encoded as UTF-8. Chinese text
            // therefore uses about three bytes per character against these thresholds. A null
            // content throws here, before the try block.
            if (content.Length <= 290)
            {
                qrVersion = 12;
            }
            else
            if (content.Length <= 563)
            {
                qrVersion = 18;
            }
            else
            if (content.Length <= 1000)
            {
                qrVersion = 25;
            }
            else
            {
                qrVersion = 0;
            }


            QRCodeEncoder qRCodeEncoder = new QRCodeEncoder
            {
                //设置编码测量
                QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE,
                QRCodeScale = CommonParam.QRCode.Pixel,
                QRCodeVersion = qrVersion,
                QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M
            };
            // Any encoding failure shows a message, logs it and returns a blank 100×100 bitmap, so
            // callers always receive an image rather than an exception.
            try
            {
                //生成二维码
                System.Drawing.Bitmap img = qRCodeEncoder.Encode(content, System.Text.Encoding.UTF8);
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

        /// <summary>
        /// 打印文档信息设置
        /// </summary>
        /// <param name="pdlg">打印对话框</param>
        /// <param name="paginator">文档分页器</param>
        private void DoPrint(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator)
        {
            //DocumentPaginator是打印文档的抽象，传递给PrintDialog.PrintDocument(DocumentPaginator, String)方法。
            pdlg.PrintDocument(paginator, "Order Document");
            // The window closes right after the job is handed to the printer. The confirmation box
            // appears only after that.
            this.Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }

        /// <summary>
        /// Delegate shape that lets DoPrint be passed to Dispatcher.BeginInvoke together with its
        /// two arguments.
        /// </summary>
        private delegate void DoPrintMethod(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator);

        /// <summary>
        /// The voucher number is copied into PaginatorHeaderFooter's static pzxh field before the
        /// paginator is built. The value is shared, so whichever window prints last sets it.
        /// Nothing happens if the dialog is cancelled.
        /// </summary>
        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //打印预览页脚页眉取得对应凭证号
            PaginatorHeaderFooter.pzxh = pzxhs;
            System.Windows.Controls.PrintDialog pdlg = new System.Windows.Controls.PrintDialog();
            //创建一个打印会话对话框
            if (pdlg.ShowDialog() == true)
            //如果用户点“确定”按钮
            {
                System.Windows.Documents.FlowDocument fd = this.fdMain;
                // FlowDocument sizes are in device-independent units of 1/96 inch, so the page is
                // about 8.2 by 10.4 inches. A column width equal to the page width keeps the
                // content in a single column.
                fd.PageHeight = 1000;
                fd.PageWidth = 790;
                fd.ColumnWidth = 790;
                //在空闲时另起调度来打印
                DoPrintMethod method = new DoPrintMethod(DoPrint);
                // GetPaginator runs now, while the arguments are evaluated. Only the actual
                // PrintDocument call is deferred until the dispatcher is idle and the dialog has
                // closed.
                Dispatcher.BeginInvoke(method, System.Windows.Threading.DispatcherPriority.ApplicationIdle, pdlg, PrintPreviewWindow.GetPaginator(fd));
            }
        }
    }
}
