/*
 * Fills a printable voucher from an SBF_CXJM_YJFKPZBC_Request and prints it on click. The
 * constructor copies request fields and arguments into named text elements and derives the payment
 * period from JFND. It then inserts one four-column row per PZXXLIST item into tbMain's first row
 * group. Clicking the TextBlock prints through fpage1, and CreateQRCode turns a string into a
 * bitmap, returning a blank image on failure.
 */
using MelraFen.Common;
using MelraFen.Model.PersonalModel;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ThoughtWorks.QRCode.Codec;
using System.Windows.Documents;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonalYLWXTSWindowDY.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonalYLWXTSWindowDY : Window
    {
        public PrintPersonalYLWXTSWindowDY()
        {
            InitializeComponent();
        }

        public PrintPersonalYLWXTSWindowDY(SBF_CXJM_YJFKPZBC_Request request, DateTime operTime,string SBJKYH, string _erweima,string _sqcz_mc,DateTime _ylxjrq)
        {
            InitializeComponent();

            xm.Text = request.NSRMC;
            zjhm.Text = request.SFZJHM;
            sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            sbjbjg.Text = request.SBJBJG_MC;
            sqczmc.Text = _sqcz_mc;
            sbbm.Text = request.SBBH;
            zgswjgdm.Text = request.ZGSWJG_DM;
            zgswjgmc.Text = request.ZGSWJG_MC;


            // FEHJ is shown unchanged, and Convert.ToDecimal throws if it is not numeric.
            // MoneyToUpper receives the raw string, not the formatted one.
            jehj.Text = jehj.Text + Convert.ToDecimal(request.FEHJ).ToString("0.00");
            jehjdx.Text = jehjdx.Text + CommonFun.MoneyToUpper(request.FEHJ);
            // JFND is treated as a year, so a value Y yields the period Y年01月01日 to Y年12月31日.
            ssqqr.Text = request.JFND + "年01月01日";
            ssqzr.Text = request.JFND + "年12月31日";
            jbr.Text = jbr.Text + CommonParam.UserInfo.XM;

            dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            pzxh.Text = request.PZXH;
            // The deadline comes from the _ylxjrq argument, not from the request.
            xjrq.Text = "限缴日期：" + _ylxjrq.ToString("yyyy年MM月dd日");
            zhu.Text ="    "+SBJKYH;

            if (request.PZXXLIST.Length > 0)
            {
                // Only the first item's ZSZM_DM is checked: if it equals dbzczszmDM, both totals
                // are replaced by zero text whatever the other items hold.
                if (request.PZXXLIST[0].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    jehj.Text = "金额合计（小写）：￥0.00";
                    jehjdx.Text = "金额合计（大写）：零圆整";
                }    
            }


            for (int i = 0; i < request.PZXXLIST.Length; i++)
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

                // A non-numeric YJFE throws here even for items whose amount is then replaced by
                // 0.00, because the conversion runs first.
                string yjfe = Convert.ToDecimal(request.PZXXLIST[i].YJFE).ToString("0.00");
                if (request.PZXXLIST[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    yjfe = "0.00";
                }

                Paragraph pgYJFE = new Paragraph(new Run(yjfe));
                TableCell cell5 = new TableCell(pgYJFE);
                pgYJFE.FontSize = 15;

                tableRow.Cells.Add(cell5);
                // Rows follow the group's first six rows in list order with no spacer rows, so
                // item i lands at position 6 + i.
                tbMain.RowGroups[0].Rows.Insert(6 + i, tableRow);
            }
        }
        public System.Drawing.Bitmap CreateQRCode(string content)
        {
            // The version is chosen by character count: up to 290 gives 12, up to 563 gives 18 and
            // up to 1000 gives 25.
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

            // Either catch shows a message, logs the exception and returns a blank 100 by 100
            // bitmap instead of throwing.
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
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Printing is left entirely to fpage1; this handler sets no page size or header value.
            fpage1.Print();
        }
    }
}
