/*
 * Shows two QR codes, one in img1 and one in img2, encoded from the two strings passed to the
 * constructor. Pressing btnMoney closes the window with DialogResult true, which is what
 * ShowDialog returns to the caller. Code builds each image with QRCoder, and the constructor
 * converts it to a WPF image through a GDI bitmap handle.
 */
using MelraFen.Common;
using QRCoder;
using System;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ThoughtWorks.QRCode.Codec;
using ThoughtWorks.QRCode.Codec.Data;
using MelraFen.Model;
using System.Printing;
using System.Windows.Interop;

namespace MelraFen
{
    /// <summary>
    /// QRCodeWindow.xaml 的交互逻辑
    /// </summary>
    public partial class QRCodeWindow : Window
    {
        public QRCodeWindow()
        {
            InitializeComponent();
        }

        public QRCodeWindow(string msg1,string msg2)
        {
            InitializeComponent();

            System.Drawing.Bitmap Bitmap = Code(msg1);

            // GetHbitmap creates a GDI object the garbage collector does not free; the finally
            // block deletes it and disposes the bitmap even when the conversion throws.
            IntPtr hBitmap = Bitmap.GetHbitmap();
            try
            {
                // An empty Int32Rect converts the whole bitmap.
                img1.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero,
                new System.Windows.Int32Rect(), BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap);
                Bitmap.Dispose();
            }

             System.Drawing.Bitmap Bitmap2 = Code(msg2);

            IntPtr hBitmap2 = Bitmap2.GetHbitmap();
            try
            {
                img2.Source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hBitmap2, IntPtr.Zero,
                new System.Windows.Int32Rect(), BitmapSizeOptions.FromEmptyOptions());
            }
            finally
            {
                DeleteObject(hBitmap2);
                Bitmap2.Dispose();
            }
        }

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        public QRCodeWindow(XmlTreeNode xmlTreeNode)
        {
            InitializeComponent();
        }
        /// <summary>
            /// 生成二维码图片
            /// </summary>
            /// <param name="msg">图片内容</param>
            /// <returns></returns>
            public static System.Drawing.Bitmap Code(string msg)
            {
                QRCodeGenerator qrGenerator = new QRCodeGenerator();
                // Error correction level M, forced UTF-8 with a byte-order mark and UTF-8 ECI; the
                // version comes from CommonParam.QRCode.Version.
                QRCodeData qrCodeData = qrGenerator.CreateQrCode(msg, QRCodeGenerator.ECCLevel.M, true,true,QRCodeGenerator.EciMode.Utf8,CommonParam.QRCode.Version);
                QRCode qrCode = new QRCode(qrCodeData);
                // Modules are CommonParam.QRCode.Pixel pixels wide, black on white, with no quiet
                // zone drawn around the code.
                System.Drawing.Bitmap qrCodeImage = qrCode.GetGraphic(CommonParam.QRCode.Pixel, System.Drawing.Color.Black, System.Drawing.Color.White, false);
                return qrCodeImage;
            }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        private void btnMoney_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a window opened with ShowDialog.
            this.DialogResult = true;
        }
    }
}
