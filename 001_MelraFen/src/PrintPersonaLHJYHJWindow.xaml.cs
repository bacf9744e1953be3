/*
 * Builds a printable WPF flow document from one payment request and prints it on demand. The
 * constructor copies request fields into named text blocks and computes the payable total as FEHJ
 * minus the YJFE of every item whose ZSZM_DM equals CommonParam.dbzczszmDM. It then inserts one
 * six-cell row per item into tbMain, with a blank spacer row wherever JFNY changes between
 * neighbouring items. Clicking the print text block copies pzxhs into PaginatorHeaderFooter.pzxh,
 * shows a print dialog, resizes the page and queues DoPrint, which prints and then closes the
 * window. CreateQRCode turns text into a bitmap whose QR version is chosen by text length.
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
using MelraFen.Model.lhjyModel;
using System.Windows.Threading;
using System.Globalization;
using QRCoder;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonaLHJYHJ.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonaLHJYHJWindow : Window
    {
        /// <summary>
        /// Filled from the constructor's pzxh1 and copied into the static
        /// PaginatorHeaderFooter.pzxh just before printing.
        /// </summary>
        public string pzxhs = string.Empty;
        public PrintPersonaLHJYHJWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Detail rows are inserted from row index 5 of tbMain's first row group, so the XAML must
        /// already hold at least five rows there.
        /// </summary>
        public PrintPersonaLHJYHJWindow(LHJY_SB_SAVE_Request request, List<PZXXLIST> pxzzList, 
            DateTime operTime,string pzxh1,string sbjkyh)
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
            // Example: FEHJ 300 with a 100 item of code dbzczszmDM and a 200 item of another code
            // gives fehj 200.00.
            decimal fehj = Convert.ToDecimal(request.FEHJ) - request.PZXXLIST.Where(p => p.ZSZM_DM == CommonParam.dbzczszmDM).Sum(p => Convert.ToDecimal(p.YJFE));
            // Appends to the control's existing text rather than replacing it; the all-zero branch
            // below overwrites the whole text instead.
            jehj.Text = jehj.Text + fehj.ToString("0.00");
            // MoneyToUpper receives fehj.ToString() in the current culture's format, not the fixed
            // "0.00" form shown above.
            jehjdx.Text = jehjdx.Text + CommonFun.MoneyToUpper(fehj.ToString());
            jbr.Text = jbr.Text + CommonParam.UserInfo.XM;
            dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            CultureInfo provider = new CultureInfo("zh-CN", true);
            // XJRQ must be exactly eight digits in yyyyMMdd form, or ParseExact throws and the
            // window is not built.
            string strDate = DateTime.ParseExact(request.XJRQ, "yyyyMMdd", provider).ToString("yyyy年MM月dd日");
            xjrq.Text = "限缴日期：" + strDate;
            zhu.Text = sbjkyh;

            // Only when every item carries the dbzczszmDM item code are both totals forced to
            // zero.
            if (request.PZXXLIST.Length>0)
            {
                if (request.PZXXLIST.All(p => p.ZSZM_DM==CommonParam.dbzczszmDM))
                {
                    jehj.Text = "金额合计（小写）：￥0.00";
                    jehjdx.Text = "金额合计（大写）：零圆整";
                }
            }
           

            //插 明细
            int j = 0;
            // j is the insertion offset: it moves with i each pass and gains one extra step per
            // spacer row. Example: three items with months A, A, B give item 0 at 5, item 1 at 6,
            // spacer at 7, item 2 at 8.
            for (int i = 0; i < request.PZXXLIST.Length; i++, j++)
            {

                TableRow tabRow1 = new TableRow();
                Paragraph pgh1 = new Paragraph(new Run(request.PZXXLIST[i].ZSXM_MC));
                TableCell cell1 = new TableCell(pgh1); pgh1.FontSize = 15; tabRow1.Cells.Add(cell1);

                Paragraph pgh2 = new Paragraph(new Run(request.PZXXLIST[i].ZSPM_MC));
                TableCell cell2 = new TableCell(pgh2); pgh2.FontSize = 15; tabRow1.Cells.Add(cell2);

                Paragraph pgh3 = new Paragraph(new Run(request.PZXXLIST[i].ZSZM_MC));
                TableCell cell3 = new TableCell(pgh3); pgh3.FontSize = 15; tabRow1.Cells.Add(cell3);

                // JFNY must be six digits in yyyyMM form, or ParseExact throws.
                Paragraph pgh4 = new Paragraph(new Run(DateTime.ParseExact(request.PZXXLIST[i].JFNY, "yyyyMM", provider).ToString("yyyy年MM月")));
                TableCell cell4 = new TableCell(pgh4); pgh4.FontSize = 15; tabRow1.Cells.Add(cell4);

                Paragraph pgh5 = new Paragraph(new Run(request.PZXXLIST[i].JFJS));
                TableCell cell5 = new TableCell(pgh5); pgh5.FontSize = 15; tabRow1.Cells.Add(cell5);

                string JE = Convert.ToDecimal(request.PZXXLIST[i].YJFE).ToString("0.00");
                // Keeps the row consistent with the total: amounts of this code were subtracted
                // from fehj, so the row shows 0.00.
                if (request.PZXXLIST[i].ZSZM_DM==CommonParam.dbzczszmDM)
                {
                    JE = "0.00";
                }
                Paragraph pgh6 = new Paragraph(new Run(JE));
                TableCell cell6 = new TableCell(pgh6); pgh6.FontSize = 15; tabRow1.Cells.Add(cell6);

                tbMain.RowGroups[0].Rows.Insert(5 + j, tabRow1);
                if (i + 1 < request.PZXXLIST.Length)
                {
                    // Spacers go only between items, never after the last one; equal months that
                    // are not adjacent still get separate groups.
                    if (request.PZXXLIST[i].JFNY != request.PZXXLIST[i + 1].JFNY)
                    {
                        TableRow tabRow11 = new TableRow();
                        Paragraph pgh11 = new Paragraph(new Run(" "));
                        TableCell cell11 = new TableCell(pgh11); pgh11.FontSize = 15; tabRow11.Cells.Add(cell11);
                        // The single cell spans all six columns so the blank row crosses the full
                        // table.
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
            // Chooses the version by character count: up to 290 gives 12, 291 to 563 gives 18, 564
            // to 1000 gives 25, longer gives 0. The count is in UTF-16 characters, while encoding
            // uses UTF-8 bytes, so non-ASCII text needs more capacity than its length suggests.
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
            // Any failure shows a message, logs the exception and returns a blank 100×100 bitmap,
            // so callers get an image, never null.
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
        /// Called through the dispatcher; the window closes only after PrintDocument returns, then
        /// the completion message appears.
        /// </summary>
        void DoPrint(PrintDialog pdlg, DocumentPaginator paginator)
        {
            pdlg.PrintDocument(paginator, "Order Document");
            // 关闭窗口
            this.Close();
            MessageBox.Show("打印请求完成", MessageBoxStyle.HTBlue);
        }
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Set before the paginator is created because it is static; whichever window prints
            // last decides the value.
            PaginatorHeaderFooter.pzxh = this.pzxhs;

            PrintDialog dialog = new PrintDialog();
            Nullable<bool> dlgResult = dialog.ShowDialog();

          
            // ShowDialog returns a nullable bool; cancel or null skips printing.
            if (dlgResult == true)
            {
                // The page size set below changes the displayed fdMain itself.
                FlowDocument flowDoc = fdMain;
                //这两行为了适应A4大小而设置的
                flowDoc.PageHeight = 1000;
                flowDoc.PageWidth = 790;
                // Matching ColumnWidth to PageWidth keeps the text in a single column.
                flowDoc.ColumnWidth = 790;
                //开始打印
                this.Dispatcher.BeginInvoke(new DoPrintMethod(DoPrint), DispatcherPriority.ApplicationIdle, dialog, PrintPreviewWindow.GetPaginator(flowDoc));
            }
          
        }
    }
}
