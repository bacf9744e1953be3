/*
 * Fills a printable notice window for a medical insurance contribution request and renders a QR
 * code for payment. The constructor copies request fields, an extra name and an already-parsed
 * deadline into the window's text elements. It adds one table row per payment entry and zeroes the
 * amounts for entries whose code equals CommonParam.dbzczszmDM. CreateQRCode builds the QR bitmap,
 * which is turned into a WPF image source, and the GDI handle is freed straight away. Releasing
 * the mouse button on the print text block prints fpage1. DoPrint sends a given paginator to a
 * print dialog under the job name "Order Document".
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Controls;
using MelraFen.Model;
using Length = System.Windows.Documents.Table;//打印
using MelraFen.Common;

namespace MelraFen
{
    /// <summary>
    /// PrintPersonalYLWXTSWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PrintPersonalYLWXTSWindow
    {
        #region- 方法  -

        /// <summary>
        /// 初始化
        /// </summary>
        public PrintPersonalYLWXTSWindow()
        {
            InitializeComponent();
        }


        /// <summary>
        /// Unlike the pension window, the deadline arrives as a DateTime, so no string parsing can
        /// fail here. The request's PZXXLIST still must not be null.
        /// </summary>
        public PrintPersonalYLWXTSWindow(Model.PersonalModel.SBF_CXJM_YJFKPZBC_Request request, DateTime operTime,
         string SBJKYH, string _erweima, string _sqcz_mc, DateTime _ylxjrq)
        {
            this.InitializeComponent();

            xm.Text = request.NSRMC;
            zjhm.Text = request.SFZJHM;
            sfzjlx.Text = CommonParam.GetSFZJLX(request.SFZJLX_DM);
            sbjbjg.Text = request.SBJBJG_MC;
            sqczmc.Text = _sqcz_mc; //20160512 请款人不空
            sbbm.Text = request.SBBH;
            zgswjgdm.Text = request.ZGSWJG_DM;
            zgswjgmc.Text = request.ZGSWJG_MC;  
            // The amount is appended to the prefix text from the layout; "0.00" formatting turns
            // 88 into "88.00", and a FEHJ that cannot be converted throws.
            jehj.Text = jehj.Text + Convert.ToDecimal(request.FEHJ).ToString("0.00");
            jehjdx.Text = jehjdx.Text + CommonFun.MoneyToUpper(request.FEHJ);
            // The period shown always spans the whole of year JFND, 1 January to 31 December.
            ssqqr.Text = request.JFND + "年01月01日";
            ssqzr.Text = request.JFND + "年12月31日";           
            jbr.Text = jbr.Text + CommonParam.UserInfo.XM;
            dyrq.Text = "打印日期：" + operTime.ToString("yyyy年MM月dd日 HH:mm:ss");
            // PZXH is assigned as is, with no conversion.
            pzxh.Text = request.PZXH;
            // Only the date part of _ylxjrq is shown; the time of day is dropped by the format.
            xjrq.Text = "限缴日期：" + _ylxjrq.ToString("yyyy年MM月dd日");
            zhu.Text = "    " + SBJKYH;
            xx9.Text = "    注：此二维码仅限于缴纳" + request.NSRMC + "本人的城乡居民基本医疗保险费。";
            xxx9.Text = "    注：此二维码用于缴纳城乡居民基本医疗保险费。院校学生不可在本程序缴费。新生儿只可在本程序缴纳当年费用。";
            //20150806增加对垫补账户的判断
            if (request.PZXXLIST.Length > 0)
            {
                // Only the first entry decides whether the totals are replaced with zero text; the
                // loop below zeroes each matching row separately.
                if (request.PZXXLIST[0].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    jehj.Text = "金额合计（小写）：￥0.00";
                    jehjdx.Text = "金额合计（大写）：零圆整";
                }
            }
            //往表格中添加数据
            for (int i = 0; i < request.PZXXLIST.Length; i++)
            {
                // Each entry becomes a four-cell row in font size 15. It is inserted at index 6 +
                // i, after the first six rows of the table, keeping request order, so entries 0
                // and 1 go to rows 6 and 7.
                TableRow row = new TableRow();
                Paragraph txt1 = new Paragraph(new Run(request.PZXXLIST[i].ZSXM_MC));
                var c1 = new TableCell(txt1);
                txt1.FontSize = 15;
                row.Cells.Add(c1);
                Paragraph txt2 = new Paragraph(new Run(request.PZXXLIST[i].ZSPM_MC));
                var c2 = new TableCell(txt2);
                txt2.FontSize = 15;
                row.Cells.Add(c2);
                Paragraph txt3 = new Paragraph(new Run(request.PZXXLIST[i].ZSZM_MC));
                var c3 = new TableCell(txt3);
                txt3.FontSize = 15;
                row.Cells.Add(c3);
                // YJFE goes through Convert.ToDecimal, so a value that is not numeric aborts the
                // constructor with an exception.
                string fedy = Convert.ToDecimal(request.PZXXLIST[i].YJFE).ToString("0.00");
                //20150806增加对垫补账户的判断
                if (request.PZXXLIST[i].ZSZM_DM == CommonParam.dbzczszmDM)
                {
                    fedy = "0.00";
                }
                Paragraph txt4 = new Paragraph(new Run(fedy));
                var c4 = new TableCell(txt4);
                txt4.FontSize = 15;
                row.Cells.Add(c4);
                //往指定行定位插入数据行
                this.tbMain.RowGroups[0].Rows.Insert(6 + i, row);
            }

            

            // GetHbitmap creates a GDI handle outside the garbage collector's reach. The finally
            // block deletes it and disposes the Bitmap whether or not creating the image source
            // succeeds.
            System.Drawing.Bitmap image = CreateQRCode(_erweima);
            IntPtr hBitmap = image.GetHbitmap();
            try
            {
                this.img2.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap,
                IntPtr.Zero, System.Windows.Int32Rect.Empty,
                System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
                image.Dispose();
            }

        }

        /// <summary>
        /// Win32 call that frees the GDI bitmap handle returned by GetHbitmap.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

       
        
        
        /// <summary>
        /// The version follows content length: up to 290 characters gives 12, up to 563 gives 18,
        /// up to 1000 gives 25, and beyond that 0. So 700 characters use version 25. Null content
        /// throws at content.Length, outside the try.
        /// </summary>
        public System.Drawing.Bitmap CreateQRCode(string content)
        {
            int ratio = 12;
            //根据二维码字符串长度确定二维码的版本，越长版本号越大，其尺寸也越大
            //1 6-32字节 2像素格子
            //2 41-84字节 2.5像素格子
            //3 128-177字节 3像素格子
            if (content.Length <=290)
            {
                ratio = 12;
            }
            else if (content.Length <= 563)
            {
                ratio = 18;
            }
            else if (content.Length <= 1000)
            {
                ratio = 25;
            }      
            else 
            {
                ratio = 0;// 0 自动确定
            }
            ThoughtWorks.QRCode.Codec.QRCodeEncoder encoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            // Byte mode with UTF-8 encoding covers Chinese text; module size comes from
            // CommonParam.QRCode.Pixel and error correction is level M.
            encoder.QRCodeEncodeMode = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ENCODE_MODE.BYTE;//指定编码模式：数字，字母，二进制，汉字
            encoder.QRCodeScale = CommonParam.QRCode.Pixel;//尺寸 像素
            encoder.QRCodeVersion = ratio;//版本 0 - 40
            encoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;//纠错级别 L，M，Q，H
            try
            {
                System.Drawing.Bitmap image = encoder.Encode(content, System.Text.Encoding.UTF8);
                return image;
            }
            catch (System.IndexOutOfRangeException ex)
            {
                // Either failure path shows a retry message, logs the exception and returns an
                // empty 100×100 bitmap in place of a QR code.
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
        /// 打印对话框
        /// </summary>
        /// <param name="pdlg">打印对话框对象</param>
        /// <param name="paginator">DocumentPaginator 对象</param>
        void DoPrint(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator)
        {
            // The paginator is printed through the given dialog's PrintDocument with "Order
            // Document" as the job description.
            pdlg.PrintDocument(paginator, "Order Document");
        }

        /// <summary>
        /// Delegate type with the same signature as DoPrint.
        /// </summary>
        private delegate void DoPrintMethod(System.Windows.Controls.PrintDialog pdlg, DocumentPaginator paginator);
        #endregion
        #region- 内部窗口事件  -
        /// <summary>
        /// 点击打印文档
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBlock_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Printing starts when the left mouse button is released over the text block.
            fpage1.Print();
        }
        #endregion
    }
}
