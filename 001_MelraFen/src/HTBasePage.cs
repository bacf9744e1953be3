/*
 * A WPF page base class that gives derived pages the hosting window, a taxpayer identifier and an
 * empty Initial hook they can override. It also offers a shared helper that reads an ID card
 * number into a text box, reports a failed read to the user and clears the image files the reader
 * leaves in the application folder.
 */
using System;
using System.IO;
using System.Windows.Controls;
using System.Windows;
using MelraFen.Common;


namespace MelraFen
{
    [PanelRecord("", "", false)]
    /// <summary>
    /// 页面接口类。
    /// </summary>
   public class HTBasePage:Page
    {
        private Window _mainWindow;
        private string _nsrsbh;

        public Window MainWindow
        {
            get { return _mainWindow; }
            set { _mainWindow = value; }
        }

        /// <summary>
        /// 纳税人识别号
        /// </summary>
        public string Nsrsbh
        { 
            get{return _nsrsbh;}
            set{_nsrsbh=value;}
        }

        /// <summary>
        /// 当前页的一些初始化动作可以在这里做。
        /// </summary>
       public virtual void Initial()
       { 
       
       }

        /// <summary>
        /// 读取身份证号码到 txtSFZHM，并删除读卡生成的照片文件；异常按 logTitle 记日志
        /// </summary>
        protected void ReadIDCard(TextBox txtSFZHM, string logTitle)
        {
            try
            {
                string readResult = string.Empty;
                string sfzhm = "";
                // Read2 fills both ref strings. When it returns false, readResult holds the text
                // shown to the user and the text box keeps its old value.
                if (IDR210Helper.Read2(ref sfzhm, ref readResult))
                {
                    txtSFZHM.Text = sfzhm;
                }
                else
                {
                    MessageBox.Show(readResult, MessageBoxStyle.HTOrange);
                }
                // This cleanup runs after both success and failure, and its own errors are
                // swallowed so they never reach the outer log.
                try
                {
                    foreach (string f in new[] { "1.jpg", "2.jpg", "photo.bmp" })
                    {
                        if (File.Exists(AppDomain.CurrentDomain.BaseDirectory + f))
                            File.Delete(AppDomain.CurrentDomain.BaseDirectory + f);
                    }
                }
                catch
                {
                }
            }
            catch (Exception ex)
            {
                // Any other exception, such as one thrown by the reader call, is logged under the
                // caller's title instead of reaching the page.
                CommonFun.Log(logTitle, ex.ToString());
            }
        }
    }
}
