using System.Windows.Controls;
using System.Windows;


namespace MelraFen
{
    /// <summary>
    /// Page classes are tagged with this attribute, here with empty values and false.
    /// </summary>
    [PanelRecord("", "", false)]
    /// <summary>
    /// 页面接口类。
    /// </summary>
   public class HTBasePage:Page
    {
        private Window _mainWindow;
        private string _nsrsbh;

        /// <summary>
        /// The hosting window is assigned from outside; the page does not set it.
        /// </summary>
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
    }
}
