/*
 * Builds a two-page printable payment voucher in a WPF window from a saved declaration request.
 * Pay periods whose month is before TZYF are listed and totalled on the first page (tbMain and its
 * labels), and the rest go on the second page (tbMain2 and the labels ending in 2). The
 * constructor does all the filling at once: it computes each page's total from base times rate,
 * sets the header fields, and inserts one table row per period, with blank separator rows between
 * months. Clicking the print text stores pzxhs for PaginatorHeaderFooter, shows a print dialog,
 * and queues DoPrint at idle priority, which prints and closes the window. CreateQRCode separately
 * turns a string into a bitmap.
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
using MelraFen.Common;
using ThoughtWorks.QRCode.Codec;
using System.Drawing;
using System.Globalization;
using MelraFen.Model.lhjyModel;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonaLHJYWindowOneTwo.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonaLHJYWindowOneTwo : Window
    {
        /// <summary>
        /// Voucher number taken from the constructor and handed to PaginatorHeaderFooter when
        /// printing; it stays empty if the parameterless constructor is used.
        /// </summary>
        public string pzxhs = string.Empty;
        public PrintPersonaLHJYWindowOneTwo()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Puts each entry of request.PZXXLIST on exactly one of the two pages. operTime is printed
        /// as the print date on both pages, and sbjkyh fills zhu and zhu2.
        /// </summary>
        public PrintPersonaLHJYWindowOneTwo(LHJY_SB_SAVE_Request request, List<PZXXLIST> pxzzList, DateTime operTime, string pzxh1,string sbjkyh)
        {
            InitializeComponent();
            pzxhs = pzxh1;

            List<PZXXLIST> jf_list1 = new List<PZXXLIST>();
            List<PZXXLIST> jf_list2 = new List<PZXXLIST>();
            int list1_index = 0;
            for (int i = 0; i < request.PZXXLIST.Length; i++)
            {
                // Characters 4–5 of a yyyyMM JFNY are the month, so "202403" gives 3. With TZYF
                // "05" that entry goes to jf_list2 (first page), while "202406" goes to jf_list1.
                // Only the month is compared; the year is ignored.
                var jfny = Convert.ToInt32(request.PZXXLIST[i].JFNY.Substring(4, 2));
                var tzyf = Convert.ToInt32(request.TZYF);
                if (jfny < tzyf)
                {
                    jf_list2.Add(request.PZXXLIST[i]);
                }
                else
                {
                    // Inserting at a running index that starts at 0 is the same as appending, so
                    // both lists keep the request's order.
                    jf_list1.Insert(list1_index, request.PZXXLIST[i]);
                    list1_index++;
                }
            }
            // jfrs1 totals the first page (jf_list2) and jfrs2 the second page (jf_list1).
            decimal jfrs1 = 0;
            for (int i = 0; i < jf_list2.Count; i++)
            {
                // JFJS must parse as a whole int and JFBL as a decimal, or the constructor throws
                // FormatException. Example: base 4000 × rate 0.16 = 640.00.
                var dwjfjs = int.Parse(jf_list2[i].JFJS.ToString());
                var dwjfbl = decimal.Parse(jf_list2[i].JFBL.ToString());
                var dwjferje = (decimal)dwjfjs * dwjfbl;
                // Each period is rounded to cents before summing, with Math.Round's default
                // banker's rounding, so 0.125 becomes 0.12.
                dwjferje = Math.Round(dwjferje, 2);
                // Periods with this subitem code add 0 to the total; the same test shows 0.00 in
                // the row amount below.
                if (jf_list2[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    dwjferje = 0;
                }
                jfrs1 += dwjferje;
            }
            decimal jfrs2 = 0;
            for (int i = 0; i < jf_list1.Count; i++)
            {
                var dwjfjs = int.Parse(jf_list1[i].JFJS.ToString());
                var dwjfbl = decimal.Parse(jf_list1[i].JFBL.ToString());
                var dwjferje = (decimal)dwjfjs * dwjfbl;
                dwjferje = Math.Round(dwjferje, 2);
                if (jf_list1[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    dwjferje = 0;
                }
                jfrs2 += dwjferje;
            }

            xm.Text = request.NSRMC;
            zjhm.Text = request.SFZJHM;
            sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            sbjbjg.Text = request.SBJBJG_MC;
            sbbm.Text = request.LHJYSBBH;
            zgswjgdm.Text = request.ZGSWJG_DM;
            zgswjgmc.Text = request.ZGSWJG_MC;
            // The XAML text of these labels is a prefix and the amount is appended, so the labels
            // show the right value only if they are filled once, right after InitializeComponent.
            jehj.Text = jehj.Text + Convert.ToDecimal(jfrs1).ToString("0.00");
            jehjdx.Text = jehjdx.Text + CommonFun.MoneyToUpper(jfrs1.ToString());
            jbr.Text = jbr.Text + CommonParam.UserInfo.XM;
            dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            CultureInfo cif = new CultureInfo("zh-CN", true);//设置时间格式区域信息.         
            // XJRQ must be exactly yyyyMMdd, for example "20240315" → "2024年03月15日"; anything else
            // makes ParseExact throw. The result is reused on the second page.
            string xjrqString = DateTime.ParseExact(request.XJRQ, "yyyyMMdd", cif).ToString("yyyy年MM月dd日");
            xjrq.Text = "限缴日期：" + xjrqString;  
            zhu.Text = sbjkyh;

            // Only when every period of the page carries the dbzczszmDM subitem are both total
            // lines replaced with zero.
            if (jf_list2.Count > 0)
            {
                if (jf_list2.All(x => x.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    jehj.Text = "金额合计（小写）：￥0.00";
                    jehjdx.Text = "金额合计（大写）：零圆整";
                }                
            }
            // The first five rows of RowGroups[0] are left as they are, and data rows go in from
            // index 5 in list order.
            int zjcnt = 0;//准确插入行的index位置
            for (var i = 0; i < jf_list2.Count; i++, zjcnt++)
            {
                TableRow TR = new TableRow();
                Paragraph ZSXM_MC = new Paragraph(new Run(jf_list2[i].ZSXM_MC));
                TableCell ZSXM_TC = new TableCell(ZSXM_MC);
                ZSXM_MC.FontSize = 15;
                TR.Cells.Add(ZSXM_TC);

                Paragraph ZSPM_MC = new Paragraph(new Run(jf_list2[i].ZSPM_MC));
                TableCell ZSPM_TC = new TableCell(ZSPM_MC);
                ZSPM_MC.FontSize = 15;
                TR.Cells.Add(ZSPM_TC);

                Paragraph ZSZM_MC = new Paragraph(new Run(jf_list2[i].ZSZM_MC));
                TableCell ZSZM_MC_TC = new TableCell(ZSZM_MC);
                ZSZM_MC.FontSize = 15;
                TR.Cells.Add(ZSZM_MC_TC);

                // JFNY must be exactly yyyyMM or ParseExact throws here.
                Paragraph JFNY = new Paragraph(new Run(DateTime.ParseExact(jf_list2[i].JFNY, "yyyyMM", cif).ToString("yyyy年MM月")));
                TableCell JFNY_TC = new TableCell(JFNY);
                JFNY.FontSize = 15;
                TR.Cells.Add(JFNY_TC);

                Paragraph JFJS = new Paragraph(new Run(jf_list2[i].JFJS));
                TableCell JFJS_TC = new TableCell(JFJS);
                JFJS.FontSize = 15;
                TR.Cells.Add(JFJS_TC);

                // The row shows the entry's YJFE to two decimals, not the base × rate figure
                // summed into the total above.
                var DWFE = Convert.ToDecimal(jf_list2[i].YJFE).ToString("0.00");
                if (jf_list2[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    DWFE = "0.00";
                }
                Paragraph DWFE1 = new Paragraph(new Run(DWFE));
                TableCell DWFE_TC = new TableCell(DWFE1);
                DWFE1.FontSize = 15;
                TR.Cells.Add(DWFE_TC);

                // Inserting at 5 + zjcnt instead of appending puts the rows ahead of any rows that
                // follow the header in the XAML table.
                tbMain.RowGroups[0].Rows.Insert(5 + zjcnt, TR);

                if (i + 1 < jf_list2.Count)
                {
                    // A separator goes only between neighbouring entries whose JFNY differs, so
                    // month grouping follows the input order; a month that appears in two separate
                    // runs gets two blocks, and the last entry is never followed by one.
                    if (jf_list2[i].JFNY != jf_list2[i + 1].JFNY)
                    {
                        //缴费年月不同时插入空行
                        TableRow TR1 = new TableRow();//初始化行
                        Paragraph p = new Paragraph(new Run(" "));
                        TableCell TC = new TableCell(p);
                        p.FontSize = 15;
                        TR1.Cells.Add(TC);
                        // A span of 6 matches the six cells of a data row, so the blank line
                        // covers the full width.
                        TC.ColumnSpan = 6;
                        // The pre-increment steps past the data row just placed, and the loop's
                        // own increment then steps past the separator. Example: two periods in
                        // different months give a data row at 5, a blank row at 6 and the next
                        // data row at 7.
                        tbMain.RowGroups[0].Rows.Insert(5 + ++zjcnt, TR1);
                    }
                }
            }

            // The second page repeats the first page's steps with jf_list1, jfrs2, tbMain2 and the
            // controls ending in 2; a change to one half has to be made to the other as well.
            xm2.Text = request.NSRMC;
            zjhm2.Text = request.SFZJHM;
            sfzjlx2.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            sbjbjg2.Text = request.SBJBJG_MC;
            sbbm2.Text = request.LHJYSBBH;
            zgswjgdm2.Text = request.ZGSWJG_DM;
            zgswjgmc2.Text = request.ZGSWJG_MC;
            jehj2.Text = jehj2.Text + Convert.ToDecimal(jfrs2).ToString("0.00");
            jehjdx2.Text = jehjdx2.Text + CommonFun.MoneyToUpper(jfrs2.ToString());
            jbr2.Text = jbr2.Text + CommonParam.UserInfo.XM;
            dyrq2.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            xjrq2.Text = "限缴日期：" + xjrqString;
            zhu2.Text = sbjkyh;

            // Same all-codes-match rule as the first page, applied to jf_list1 and the second
            // total.
            if (jf_list1.Count > 0)
            {
                if (jf_list1.All(x => x.ZSZM_DM == CommonParam.dbzczszmDM))
                {
                    jehj2.Text = "金额合计（小写）：￥0.00";
                    jehjdx2.Text = "金额合计（大写）：零圆整";
                }                
            }
            var zjcnt1 = 0;//准确插入行的index位置
            for (var i = 0; i < jf_list1.Count; i++, zjcnt1++)
            {
                TableRow TR = new TableRow();
                Paragraph ZSXM_MC = new Paragraph(new Run(jf_list1[i].ZSXM_MC));
                TableCell ZSXM_TC = new TableCell(ZSXM_MC);
                ZSXM_MC.FontSize = 15;
                TR.Cells.Add(ZSXM_TC);

                Paragraph ZSPM_MC = new Paragraph(new Run(jf_list1[i].ZSPM_MC));
                TableCell ZSPM_TC = new TableCell(ZSPM_MC);
                ZSPM_MC.FontSize = 15;
                TR.Cells.Add(ZSPM_TC);

                Paragraph ZSZM_MC = new Paragraph(new Run(jf_list1[i].ZSZM_MC));
                TableCell ZSZM_MC_TC = new TableCell(ZSZM_MC);
                ZSZM_MC.FontSize = 15;
                TR.Cells.Add(ZSZM_MC_TC);

                Paragraph JFNY = new Paragraph(new Run(DateTime.ParseExact(jf_list1[i].JFNY, "yyyyMM", cif).ToString("yyyy年MM月")));
                TableCell JFNY_TC = new TableCell(JFNY);
                JFNY.FontSize = 15;
                TR.Cells.Add(JFNY_TC);

                Paragraph JFJS = new Paragraph(new Run(jf_list1[i].JFJS));
                TableCell JFJS_TC = new TableCell(JFJS);
                JFJS.FontSize = 15;
                TR.Cells.Add(JFJS_TC);

                var DWFE = Convert.ToDecimal(jf_list1[i].YJFE).ToString("0.00");
                if (jf_list1[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    DWFE = "0.00";
                }
                Paragraph DWFE1 = new Paragraph(new Run(DWFE));
                TableCell DWFE_TC = new TableCell(DWFE1);
                DWFE1.FontSize = 15;
                TR.Cells.Add(DWFE_TC);

                tbMain2.RowGroups[0].Rows.Insert(5 + zjcnt1, TR);

                if (i + 1 < jf_list1.Count)
                {
                    if (jf_list1[i].JFNY != jf_list1[i + 1].JFNY)
                    {
                        //缴费年月不同时插入空行
                        TableRow TR1 = new TableRow();//初始化行
                        Paragraph p = new Paragraph(new Run(" "));
                        TableCell TC = new TableCell(p);
                        p.FontSize = 15;
                        TR1.Cells.Add(TC);
                        TC.ColumnSpan = 6;
                        tbMain2.RowGroups[0].Rows.Insert(5 + ++zjcnt1, TR1);
                    }
                }
            }
        }
        /// <summary>
        /// 生成二维码
        /// </summary>
        public System.Drawing.Bitmap CreateQRCode(string content)
        {
            // The version is picked from content.Length, a count of characters: up to 290 gives
            // 12, up to 563 gives 18, up to 1000 gives 25.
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
                // Content longer than 1000 characters gets version 0.
                version = 0;
            }
            QRCodeEncoder qrCodeEncoder = new QRCodeEncoder();
            qrCodeEncoder.QRCodeEncodeMode = QRCodeEncoder.ENCODE_MODE.BYTE;//编码方式
            // The pixel scale comes from shared settings in CommonParam.QRCode.
            qrCodeEncoder.QRCodeScale = CommonParam.QRCode.Pixel;//像素
            qrCodeEncoder.QRCodeVersion = version;//版本
            qrCodeEncoder.QRCodeErrorCorrect = QRCodeEncoder.ERROR_CORRECTION.M;
            try
            {
                System.Drawing.Bitmap bitmap = qrCodeEncoder.Encode(content, System.Text.Encoding.UTF8);
                return bitmap;
            }
            catch (System.IndexOutOfRangeException ex)
            {
                MessageBox.Show("二维码生成失败，请重试。", MessageBoxStyle.HTOrange);
                CommonFun.Log("二维码生成失败", ex.ToString());
                return new System.Drawing.Bitmap(100, 100);
            }
            catch (Exception ex)
            {
                MessageBox.Show("二维码生成失败，请重试。", MessageBoxStyle.HTOrange);
                CommonFun.Log("二维码生成失败", ex.ToString());
                return new System.Drawing.Bitmap(100, 100);
            }
        }

        /// <summary>
        /// Matches DoPrint's signature so it can be queued through Dispatcher.BeginInvoke with an
        /// object array of arguments.
        /// </summary>
        private delegate void DoPrintMethod(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator);
        private void DoPrint(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator)
        {
            // The window is closed only after PrintDocument returns, and the confirmation is shown
            // after that.
            pdlg.PrintDocument(paginator, "Order Document");//开始打印
            this.Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }

        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Set before the paginator is built so the voucher number is in place when the
            // document is paginated.
            PaginatorHeaderFooter.pzxh = pzxhs;

            PrintDialog pdlg = new PrintDialog();
            // A dismissed dialog returns null, which GetValueOrDefault turns into false, so
            // nothing is printed.
            if ((bool)pdlg.ShowDialog().GetValueOrDefault())
            {
                // doc1 is the displayed document itself, so the page settings below also change
                // what the window shows.
                FlowDocument doc1 = fdMain;

                // Sizes are in WPF device-independent units (1/96 inch). Making ColumnWidth equal
                // to PageWidth keeps the flow document in a single column instead of splitting a
                // wide page into several.
                doc1.PageHeight = 1000;  
                doc1.PageWidth = 790;
                doc1.ColumnWidth = 790; 
                // Queued at ApplicationIdle, so printing starts after the dispatcher has done its
                // higher-priority work, such as laying out the document at its new page size, and
                // after this click handler returns.
                this.Dispatcher.BeginInvoke(new DoPrintMethod(this.DoPrint), System.Windows.Threading.DispatcherPriority.ApplicationIdle, new object[] { pdlg, PrintPreviewWindow.GetPaginator(doc1) });
            }             
        }
    }
}
