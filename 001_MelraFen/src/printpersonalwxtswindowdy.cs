/*
 * Builds a printable contribution voucher from an SBF_CXJM_YJFKPZBC request. The constructor fills
 * the XAML text blocks, sets the contribution period to the whole JFND year and inserts one
 * four-column row per item into the main table. The grand total comes straight from FEHJ and is
 * zeroed only when the first item carries the dbzczszmDM code. The constructor also encodes
 * _erweima through CreateQRCode, and clicking the print text block hands printing to fpage1.
 */
using System;
using System.Drawing;
using System.Printing;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ThoughtWorks.QRCode.Codec;
using MelraFen.Common;
using MelraFen.Model.PersonalModel;
using System.Globalization;
using QRCoder;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonalWXTSWindowDY.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonalWXTSWindowDY : Window
    {
        public PrintPersonalWXTSWindowDY()
        {
            InitializeComponent();
        }
        public PrintPersonalWXTSWindowDY(SBF_CXJM_YJFKPZBC_Request request, DateTime operTime, string SBJKYH, string _erweima)
        {
            InitializeComponent();
            this.xm.Text = request.NSRMC;
            this.zjhm.Text = request.SFZJHM;
            this.sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            this.sbjbjg.Text = request.SBJBJG_MC;
            this.sbbm.Text = request.SBBH;
            this.zgswjgdm.Text = request.ZGSWJG_DM;
            this.zgswjgmc.Text = request.ZGSWJG_MC;
            // jehj and jehjdx keep their XAML label text and get the amount appended, so FEHJ must
            // be a decimal string; MoneyToUpper receives the raw FEHJ string rather than the
            // formatted one.
            this.jehj.Text =jehj.Text+ Convert.ToDecimal(request.FEHJ).ToString("0.00");
            this.jehjdx.Text = jehjdx.Text + CommonFun.MoneyToUpper(request.FEHJ);
            // The period is built from JFND alone, so it always runs from 1 January to 31 December
            // of that year, and JFND is not checked.
            this.ssqqr.Text = request.JFND + "年01月01日";
            this.ssqzr.Text = request.JFND + "年12月31日";
            this.jbr.Text = jbr.Text + CommonParam.UserInfo.XM;
            this.dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            this.pzxh.Text = request.PZXH;
            string x = request.XJRQ;
            IFormatProvider ifp = new CultureInfo("zh-CN", true);
            // XJRQ must be exactly yyyyMMdd or ParseExact throws a FormatException and the window
            // is not built.
            DateTime DT =DateTime.ParseExact(x, "yyyyMMdd", ifp);
            this.xjrq.Text = "限缴日期：" + DT.ToString("yyyy年MM月dd日");


            // Four leading spaces indent the SBJKYH text inside its text block.
            zhu.Text = "    "+SBJKYH;
            if (request.PZXXLIST.Length>0)
            {
                // Only the first item decides: if its ZSZM_DM equals dbzczszmDM, both totals are
                // replaced by zero whatever the later items hold; an empty list keeps the FEHJ
                // totals.
                if (request.PZXXLIST[0].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    this.jehj.Text = "金额合计（小写）：￥0.00";
                    this.jehjdx.Text = "金额合计（大写）：零圆整";
                }
            }
            for (int i = 0; i < request.PZXXLIST.Length; i++)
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
                string strYJFE = Convert.ToDecimal(request.PZXXLIST[i].YJFE).ToString("0.00");
                // Each item with that code prints 0.00 on its own row, even when the totals above
                // were not zeroed.
                if (request.PZXXLIST[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    strYJFE = "0.00";
                }
                Paragraph pgTemp4 = new Paragraph(new Run(strYJFE));
                TableCell tbcTemp4 = new TableCell(pgTemp4);
                pgTemp4.FontSize = 15;
                tblrTemp.Cells.Add(tbcTemp4);
                // Rows go in from index 6 in list order, so the XAML row group needs at least six
                // rows; three items fill indices 6, 7 and 8.
                tbMain.RowGroups[0].Rows.Insert(6 + i, tblrTemp);               
            }
            // A failed encoding shows its message box during construction, before the window is
            // displayed.
            System.Drawing.Bitmap hsj2 = CreateQRCode(_erweima);
        }
        /// <summary>
        /// 二维码生成生成
        /// </summary>
        /// <param name="content">生成二维码的字符串</param>
        /// <returns></returns>
        public Bitmap CreateQRCode(string content)
        {
            // Uses the same length-to-version table as the LHJY voucher window: 12 up to 290
            // characters, 18 up to 563, 25 up to 1000, otherwise 0.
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
        /// 打印方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // No print dialog or page size is set here; printing depends entirely on fpage1's
            // Print method.
            fpage1.Print();
        }
    }
}
