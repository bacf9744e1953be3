/*
 * Runs the main shell of the application: a left TreeView menu, a TabControl that hosts each
 * opened page once inside a Frame, and a status bar with a progress overlay. Menu click handlers
 * never touch tcMain directly; each builds a page, copies the clicked item's Header and Tag onto
 * it, and calls ControlFactory.GetControl("AddPage", ...), which reaches AddPage after
 * Window_Loaded has registered it by name along with SetStatus, ShowStatus and HidStatus. The Tag
 * string is the shared key: AddPage uses it to refuse duplicate tabs, each tab's close glyph uses
 * it to find its tab, and tcMain_SelectionChanged uses it to highlight the matching menu item.
 * Window_Loaded also filters the menu using the permission list and role of CommonParam.UserInfo.
 * The window keeps its own maximize state in stat and the saved bounds in mtop, mleft, mwidth and
 * mheith.
 */
using MelraFen;
using MelraFen.Common;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Xml.Serialization;
using Update;

namespace MelraFen
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Login window passed to the second constructor; Window_Loaded hides it and removes it
        /// from the taskbar instead of closing it.
        /// </summary>
        LoginWindow _login = null;
        /// <summary>
        /// These four fields hold the window bounds saved just before the custom maximize in
        /// TextBlock_MouseLeftButtonDown_2, and are written back when the window returns to normal
        /// size.
        /// </summary>
        double mtop = 0;
        double mleft = 0;
        double mwidth = 0;
        double mheith = 0;

        /// <summary>
        /// Role read by the parameterless constructor. It keeps its empty initial value when the
        /// LoginWindow constructor is used, so every role comparison in Window_Loaded then takes
        /// the branch for roles other than SA, A, U and YH.
        /// </summary>
        string _role = "";

        //服务器时间
        public string _fwqsj = string.Empty;

        /// <summary>
        /// Reads the role from CAHelper first, because the ID rewrite below depends on it.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            _role = MelraFen.Common.CAHelper.getUserRole();

            // An empty role only writes a message into the status text; the constructor still goes
            // on to the role comparison.
            if (string.IsNullOrEmpty(_role))
            {
                tbStatus.Text = "读取角色失败，数据为空";
            }


            if (_role.ToUpper() == "SA" || _role.ToUpper() == "A" || _role.ToUpper() == "U" || _role.ToUpper() == "YH")
            {
            }
            else
            {
                // For any role other than SA, A, U or YH the user's ID is overwritten with NSRSBH,
                // so later text built from UserInfo.ID, such as the login message in
                // Window_Loaded, shows that value.
                MelraFen.Common.CommonParam.UserInfo.ID = MelraFen.Common.CommonParam.UserInfo.NSRSBH;
            }
        }

        /// <summary>
        /// Stores the login window so Window_Loaded can hide it. This path does not call CAHelper,
        /// so _role stays empty.
        /// </summary>
        public MainWindow(LoginWindow lw)
        {
            InitializeComponent();
            _login = lw;



        }
        /// <summary>
        /// Runs when the window loads, in this order: version label, name registrations, hiding the
        /// login window, status message, initial maximize, user labels, menu filtering by
        /// permission, then the time-based notice.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            txtShowVersion.Text = "版本号：" + CommonParam.ShowVersion;

            //控件
            ControlFactory.AddControl("AddPage", AddPage);
            // These registrations, with AddPage just above, must come before the SetStatus call
            // below and before any menu click, since the pages and handlers reach these methods
            // only by name through ControlFactory.
            ControlFactory.AddControl("SetStatus", SetStatus);
            ControlFactory.AddControl("ShowStatus", ShowStatus);
            ControlFactory.AddControl("HidStatus", HidStatus);

            if (_login != null)
            {
                _login.ShowInTaskbar = false;
                _login.Visibility = Visibility.Hidden;
            }

            // The current menu width is published in CommonParam; the collapse and expand handlers
            // keep it up to date.
            CommonParam.LeftWidth = leftwidth.Width.Value;
            // The third element "true" makes SetStatus show the first element as plain text, with
            // no percentage and no change to the progress bar.
            ControlFactory.GetControl("SetStatus", new object[] { "登录成功，当前用户：" + CommonParam.UserInfo.ID, "true", "true" });

            // Calls the maximize handler with null arguments, so the window opens filling
            // SystemParameters.WorkArea. Because stat starts as Normal, the current bounds are
            // saved first and the next click restores them.
            TextBlock_MouseLeftButtonDown_2(null, null);




            // These four roles get the agency and operator labels. Every other role gets labels
            // built from NSRMC and NSRSBH.
            if (_role.ToUpper() == "SA" || _role.ToUpper() == "A" || _role.ToUpper() == "U" || _role.ToUpper() == "YH")
            {

                txtJBJG.Text = "经办机构：" + CommonParam.UserInfo.SBJBJG_MC;
                txtOper.Text = string.Format("操作员：{0}（{1}）", CommonParam.UserInfo.UserName, CommonParam.UserInfo.XM);
            }
            else
            {
                txtJBJG.Text = "虚拟户名称：" + CommonParam.UserInfo.NSRMC;
                txtOper.Text = string.Format("虚拟户识别号：" + CommonParam.UserInfo.NSRSBH);
            }


            //国土版不可见内容：
            CXJM_GRSB.Visibility = Visibility.Collapsed;
            // The items listed here start collapsed whatever the XAML sets. The permission loop
            // below makes visible again only those the user holds, and the role check after it can
            // reopen CXJFJG_XNH_XX.
            BHCXJM_GRSB.Visibility = Visibility.Collapsed;

            CXJM_JFCX.Visibility = Visibility.Collapsed;
            CXJM_GRSB_YL.Visibility = Visibility.Collapsed;
            BHCXJM_GRSB_YL.Visibility = Visibility.Collapsed;
            CXJM_JFCX_ALL.Visibility = Visibility.Collapsed;
            CXJM_XNSB_YL.Visibility = Visibility.Collapsed;
            CXJM_XNJFCX.Visibility = Visibility.Collapsed;
            CXJM_XNSB_YL_SBCX.Visibility = Visibility.Collapsed;
            CXJM_XXXNSB_YL.Visibility = Visibility.Collapsed;
            CXJM_XXXNSB_YL_SBCX.Visibility = Visibility.Collapsed;
            CXJM_XNJFCX_XX.Visibility = Visibility.Collapsed;
            CXJM_LSBCX.Visibility = Visibility.Collapsed;
            YH_CXJF.Visibility = Visibility.Collapsed;
            SFXY_JF.Visibility = Visibility.Collapsed;
            YHGL.Visibility = Visibility.Collapsed;
            CXJFJG_XNH_XX.Visibility = Visibility.Collapsed;

            CXJM_LSB_LDH_RETURN.Visibility = Visibility.Collapsed;
            CXJM_LSB_LDH.Visibility = Visibility.Collapsed;
            CXJM_LSBCX_LDH.Visibility = Visibility.Collapsed;
            CXJM_XNLSB_YL.Visibility = Visibility.Collapsed;
            CXJM_XXXNLSB_YL.Visibility = Visibility.Collapsed;
            LHJYRY_RCSB.Visibility = Visibility.Collapsed;
            LHJYRY_BJSB.Visibility = Visibility.Collapsed;
            LHJYRY_RCSB_HJ.Visibility = Visibility.Collapsed;
            LHJYRY_BJSB_HJ.Visibility = Visibility.Collapsed;
            LHJYRY_SBCX.Visibility = Visibility.Collapsed;
            CXSLQKJG_XNH.Visibility = Visibility.Collapsed;
            CXSLQKJG_DWXNH.Visibility = Visibility.Collapsed;
            CXJM_GRSB.Visibility = Visibility.Collapsed;
            BHCXJM_GRSB.Visibility = Visibility.Collapsed;

            CXJM_GRSB_YL.Visibility = Visibility.Collapsed;
            BHCXJM_GRSB_YL.Visibility = Visibility.Collapsed;
            CXJM_JFCX_ALL.Visibility = Visibility.Collapsed;
            CXJM_XNSB_YL.Visibility = Visibility.Collapsed;
            CXJM_XNSB_YL_SBCX.Visibility = Visibility.Collapsed;
            CXJM_XNJFCX.Visibility = Visibility.Collapsed;
            CXJFJG_XNH.Visibility = Visibility.Collapsed;
            CXJM_XXXNSB_YL.Visibility = Visibility.Collapsed;
            CXJM_XXXNSB_YL_SBCX.Visibility = Visibility.Collapsed;
            CXJM_XNJFCX_XX.Visibility = Visibility.Collapsed;
            CXJM_LSBCX.Visibility = Visibility.Collapsed;
            CXJM_LSB_LDH.Visibility = Visibility.Collapsed;
            CXJM_LSBCX_LDH.Visibility = Visibility.Collapsed;
            YH_CXJF.Visibility = Visibility.Collapsed;
            SFXY_JF.Visibility = Visibility.Collapsed;
            YHGL.Visibility = Visibility.Collapsed;

            // ZH_QX is a '|'-separated list of element names. Each name goes through FindName, and
            // only names that resolve to a TreeViewItem are made visible; the rest are skipped.
            // Example: "CXJM_LSBCX|NOPE" shows CXJM_LSBCX and ignores NOPE. Repeated names just
            // set Visible again.
            string zh_qx = CommonParam.UserInfo.ZH_QX;
            foreach (string qx in zh_qx.Split('|'))
            {
                TreeViewItem menu = this.FindName(qx) as TreeViewItem;
                if (menu != null)
                {
                    menu.Visibility = Visibility.Visible;
                }
            }
            // Hides a top-level menu group once none of its children remain visible after the
            // permission pass.
            foreach (var item in tvMenu.Items)
            {
                TreeViewItem pItem = item as TreeViewItem;
                if (pItem != null)
                {
                    // Despite its name, this counts collapsed children. Example: a group with
                    // three TreeViewItem children, all collapsed, gives 3 == 3 and the group is
                    // hidden; with one child visible it gives 2 != 3 and the group stays. Items
                    // that are not TreeViewItems are never counted, so a group holding one stays
                    // visible, while a group with no items gives 0 == 0 and is hidden.
                    int visibleCount = 0;

                    foreach (var subItem in pItem.Items)
                    {
                        TreeViewItem child = subItem as TreeViewItem;
                        if (child != null && child.Visibility == Visibility.Collapsed)
                        {
                            visibleCount++;
                        }
                    }
                    if (pItem.Items.Count == visibleCount)
                    {
                        pItem.Visibility = Visibility.Collapsed;
                    }
                }
            }

            // This check leaves out YH, so YH and every role other than SA, A and U see
            // CXJFJG_XNH_XX even when ZH_QX does not list it. It runs after the group-hiding pass,
            // so that pass does not reconsider its parent group.
            if (_role.ToUpper() != "SA" && _role.ToUpper() != "A" && _role.ToUpper() != "U")
            {
                CXJFJG_XNH_XX.Visibility = Visibility.Visible;
            }

            // _fwqsj must hold a yyyyMMddHHmmss string by the time the window loads, because it is
            // parsed with that exact format and the zh-CN culture. The notice below is shown only
            // while that server time is earlier than the fixed cutoff parsed on the next line.
            System.Globalization.CultureInfo culture = new CultureInfo("zh-CN", true); //指定地区
            DateTime endTime = DateTime.ParseExact("20200101000000", "yyyyMMddHHmmss", culture);//同时对时间进行格式转换
            DateTime serverTime = DateTime.ParseExact(this._fwqsj, "yyyyMMddHHmmss", culture);
            if (serverTime < endTime)
            {
                // The notice is built from lines separated by \n and shown once, in the HTBlue
                // message box style.
                StringBuilder showMsg = new StringBuilder();

                showMsg.Append("为了做好2019年年终各项收入缴库封库工作，部分系统和缴费渠道将在指定时段暂时关闭，现将时间和事项通知如下：\n");
                showMsg.Append("1、代办系统将于12月30日18时至12月31日9时暂停登录服务，其余时间正常运行。\n");
                showMsg.Append("2、代办系统虚拟户申报模块，12月30日18时统一作废已打印但尚未缴费的银行端查询缴税凭证，12月30日18时至1月1日0时之间，可以进行申报，但是不能缴费，缴费业务需到各税务局大厅开票后至银行办理缴费。\n");
                showMsg.Append("3、代办系统个人申报缴费相关功能均不受影响。\n");
                showMsg.Append("4、12月29日19时至12月31日9时，银联渠道（包括天津税务APP、银联云闪付、缴费单二维码）停止服务，不能缴费。 其他银行、支付宝、微信等渠道均不受影响。\n");

                MessageBox.Show(showMsg.ToString(), MessageBoxStyle.HTBlue);
            }
        }

        /// <summary>
        /// Expects obj[0] to be an HTBasePage whose Tag is set, because the Tag string is the key
        /// for duplicate detection. It is called through ControlFactory by every menu handler in
        /// this class.
        /// </summary>
        public void AddPage(object[] obj)
        {
            // An empty argument array returns without doing anything.
            if (obj.Length <= 0)
                return;

            HTBasePage htp = obj[0] as HTBasePage;

            bool canAdd = true;

            // Tags are compared as strings. If a tab with the same key is already open, that tab
            // is selected and the new page object is dropped without Initial being called.
            // Example: clicking the same menu item twice leaves one tab.
            foreach (TabItem ti in tcMain.Items)
            {
                if (ti.Tag.ToString() == htp.Tag.ToString())
                {
                    ti.IsSelected = true;
                    canAdd = false;
                    break;
                }
            }

            if (canAdd)
            {
                // The back-reference to this window is set only on pages that are actually added.
                htp.MainWindow = this;

                Frame frame = new Frame();
                // Hides the Frame's navigation bar so the page fills the tab with no back or
                // forward controls.
                frame.NavigationUIVisibility = System.Windows.Navigation.NavigationUIVisibility.Hidden;
                frame.Content = htp;
                // The two titles that contain a line break are rewritten on the page itself into
                // single-line text before they become the tab header. All other titles pass
                // through unchanged.
                if (htp.Title == "灵活就业人员日常申报\n（2022年缓缴专用）")
                {
                    htp.Title = "灵活就业人员日常申报（2022年缓缴专用）";
                }
                if (htp.Title == "灵活就业人员补缴申报\n（2022年缓缴专用）")
                {
                    htp.Title = "灵活就业人员补缴申报（2022年缓缴专用）";
                }

                TabItem tbi = CreateTabItem(htp.Tag, htp.Title);
                tbi.Content = frame;

                // The tab is added and selected before Initial runs, so the page is already hosted
                // in the TabControl when it initializes.
                tcMain.Items.Add(tbi);
                tbi.IsSelected = true;
                htp.Initial();
            }


        }

        /// <summary>
        /// Builds a tab whose header is a StackPanel with the title and a close glyph, each styled
        /// by resource key. FindResource throws if a key is missing from the resources.
        /// </summary>
        private TabItem CreateTabItem(object tag, string title)
        {
            TabItem item = new TabItem();
            item.Tag = tag;
            item.Style = this.FindResource("tbcItemCommon") as Style;
            StackPanel sp = new StackPanel();
            sp.Style = this.FindResource("tiStackPanel") as Style;

            TextBlock txtTitle = new TextBlock();
            txtTitle.Style = this.FindResource("txtTcTitle") as Style;
            txtTitle.Text = title;

            TextBlock txtClose = new TextBlock();
            txtClose.Style = this.FindResource("txtTcClose") as Style;
            txtClose.MouseLeftButtonDown += new MouseButtonEventHandler(txtClose_MouseLeftButtonDown);
            // The close glyph carries the same tag as the tab, which is how
            // txtClose_MouseLeftButtonDown finds the tab it belongs to.
            txtClose.Tag = tag;

            sp.Children.Add(txtTitle);
            sp.Children.Add(txtClose);

            item.Header = sp;
            return item;
        }

        /// <summary>
        /// After a Yes/No confirmation, removes the first tab whose Tag string matches the glyph's
        /// Tag. Answering No, or a glyph without a Tag, leaves every tab open.
        /// </summary>
        void txtClose_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock txtClose = sender as TextBlock;

            if (MessageBox.Show(this, "是否关闭", "提示", string.Empty, MessageBoxButton.YesNo, MessageBoxStyle.HTBlue, MessageBoxIco.ICON_WARNING) == MessageBoxResult.Yes)
            {
                if (txtClose != null && txtClose.Tag != null)
                {
                    foreach (TabItem item in tcMain.Items)
                    {
                        if (item.Tag.ToString() == txtClose.Tag.ToString())
                        {
                            tcMain.Items.Remove(item);
                            // Leaves the loop right after Remove, so the enumeration never
                            // continues over the changed Items collection.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the menu highlight in step with the selected tab by selecting the second-level
        /// menu item whose Tag string equals the tab's. The break exits only the inner loop, so
        /// later groups are still scanned. Both foreach loops cast, so every top-level and
        /// second-level menu entry must be a TreeViewItem.
        /// </summary>
        private void tcMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tcMain.SelectedItem != null)
            {
                TabItem t = tcMain.SelectedItem as TabItem;
                foreach (TreeViewItem item in tvMenu.Items)
                {
                    foreach (TreeViewItem childItem in item.Items)
                    {
                        if (childItem.Tag != null && childItem.Tag.ToString() == t.Tag.ToString())
                        {
                            childItem.IsSelected = true;
                            break;
                        }
                    }
                }
            }
        }

        public void ShowStatus(object[] obj)
        {
            bdStatus.Visibility = Visibility.Visible;
            gdMinMenu.Visibility = Visibility.Visible;
            // gdMinMenu is reused here as a faint overlay at 0.1 opacity. Together with disabling
            // tcMain and tvMenu, it blocks clicks until HidStatus is called.
            gdMinMenu.Opacity = 0.1;
            tcMain.IsEnabled = false;
            tvMenu.IsEnabled = false;

            // A null or empty argument still shows the overlay and leaves Bar as it was.
            if (obj != null && obj.Length > 0)
            {
                try
                {
                    // "true" hides the progress bar for a message that needs no progress; "false"
                    // shows it. Text that bool.Parse rejects is caught, leaving Bar unchanged.
                    if (bool.Parse(obj[0].ToString()))
                    {
                        //确认
                        Bar.Visibility = Visibility.Hidden;
                    }
                    else
                    {
                        //提示
                        Bar.Visibility = Visibility.Visible;
                    }
                }
                catch (Exception ex)
                {

                }

            }
        }

        /// <summary>
        /// Ignores its argument and undoes ShowStatus. Opacity ends at 0.01, not 0.1, and
        /// TextBlock_MouseEnter later shows gdMinMenu without resetting it.
        /// </summary>
        public void HidStatus(object[] obj)
        {
            bdStatus.Visibility = Visibility.Hidden;
            gdMinMenu.Visibility = Visibility.Hidden;
            gdMinMenu.Opacity = 0.01;

            tcMain.IsEnabled = true;

            tvMenu.IsEnabled = true;
        }


        /// <summary>
        /// Argument layout: [0] message, [1] percent as an integer string, [2] "true" for plain
        /// text or "false" for progress mode. A missing element or a parse failure raises an
        /// exception that is caught and ignored.
        /// </summary>
        public void SetStatus(object[] obj)
        {
            try
            {
                if (bool.Parse(obj[2].ToString()))
                {
                    tbStatus.Text = obj[0].ToString();
                }
                else
                {

                    // In progress mode, a '|' splits the message into a prefix and a suffix around
                    // the percentage, and only the first two pieces are used. Example: {"A|B",
                    // "40", "false"} gives "A40%，B" and Bar 40.
                    if (obj[0].ToString().Contains("|"))
                    {

                        //共用导出状态对象给电子缴款书模块使用，避免启动两个独立的状态对象
                        tbStatus.Text = obj[0].ToString().Split('|')[0] + obj[1].ToString() + "%，" + obj[0].ToString().Split('|')[1];

                        // The text is set before int.Parse, so a percent that is not an integer
                        // still updates the text but leaves Bar at its old value.
                        Bar.Value = int.Parse(obj[1].ToString());
                    }
                    else
                    {
                        // Without '|', the percentage comes first. Example: {"done", "100",
                        // "false"} gives "100%done" and Bar 100.
                        tbStatus.Text = obj[1].ToString() + "%" + obj[0].ToString();
                        Bar.Value = int.Parse(obj[1].ToString());
                    }

                }
            }
            catch (Exception ex)
            {


            }
        }

        #region 换页面
        /// <summary>
        /// The menu item's Tag is both the CommonPage constructor argument and the tab key, and
        /// Header.ToString() becomes the tab title, so the Header must be plain text.
        /// </summary>
        private void TreeViewItem_MouseLeftButtonUp_Common(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;

                CommonPage cp = new CommonPage(titem.Tag.ToString());
                //社会保险类型，单位为170，个人为130
                cp.SbType = "170";
                cp.Title = titem.Header.ToString();
                cp.Tag = titem.Tag;

                ControlFactory.GetControl("AddPage", new object[] { cp });
            }
        }

        /// <summary>
        /// Identical to TreeViewItem_MouseLeftButtonUp_Common except for the SbType passed to
        /// CommonPage.
        /// </summary>
        private void TreeViewItem_MouseLeftButtonUp_Common_YL(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;

                CommonPage cp = new CommonPage(titem.Tag.ToString());
                //社会保险类型，个人原来是130，国土代办合一后修改为390
                cp.SbType = "390";
                cp.Title = titem.Header.ToString();
                cp.Tag = titem.Tag;

                ControlFactory.GetControl("AddPage", new object[] { cp });
            }
        }


        /// <summary>
        /// Passes the Tag to the QueryPage constructor, but unlike the common handlers sets only
        /// Title here.
        /// </summary>
        private void TreeViewItem_MouseLeftButtonUp_Query(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;

                QueryPage qp = new QueryPage(titem.Tag.ToString());
                qp.Title = titem.Header.ToString();
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }

        private void TreeViewItem_MouseLeftButtonUp_Cancel(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;
                // Same pattern as the query handler, for CancelPage.
                CancelPage qp = new CancelPage(titem.Tag.ToString());
                qp.Title = titem.Header.ToString();
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }

        //虚拟户-养老-申报-批量申报
        private void XN_XNPLSB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // VirtualSBPage is also opened by XN_XNXXSB_MouseLeftButtonUp. The two handlers differ
            // only in the Tag they copy, so each menu item gets its own tab.
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;
                VirtualSBPage qp = new VirtualSBPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }
        /// <summary>
        /// 虚拟户-养老-申报-批量申报查询
        /// </summary>
        private void XN_XNPLSBCX_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // VirtualSBCXPage is shared in the same way with XN_XXXNPLSBCX_MouseLeftButtonUp;
            // separate Tags keep separate tabs.
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;
                VirtualSBCXPage qp = new VirtualSBCXPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }

        //虚拟户-养老-批量申报
        private void XN_XNXXSB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;
                VirtualSBPage qp = new VirtualSBPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }

        //虚拟户-养老-批量申报-批量申报查询
        private void XN_XXXNPLSBCX_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;
                VirtualSBCXPage qp = new VirtualSBCXPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }


        private void Window_Closed(object sender, EventArgs e)
        {
            // Closing the main window shuts down the whole application with exit code -1, which
            // also ends the hidden login window.
            System.Windows.Application.Current.Shutdown(-1);
        }
        //人员权限管理
        private void TreeViewItem_MouseLeftButtonUp_UserManager(object sender, MouseButtonEventArgs e)
        {
            // Casts sender directly, so this handler assumes it is attached to a TreeViewItem; the
            // page takes no Title here.
            UserManagerPage qp = new UserManagerPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }
        #endregion

        #region 控件事件
        //收起
        private void TextBlock_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Collapses the menu column to 40 and swaps the full panel for the narrow one.
            // CommonParam.LeftWidth is updated so it still matches.
            leftwidth.Width = new GridLength(40);
            CommonParam.LeftWidth = leftwidth.Width.Value;
            spLeftAll.Visibility = Visibility.Hidden;
            spLeftClose.Visibility = Visibility.Visible;
        }
        //展开
        private void TextBlock_MouseLeftButtonUp_1(object sender, MouseButtonEventArgs e)
        {
            // Expands the menu column back to 220 and keeps CommonParam.LeftWidth in sync.
            leftwidth.Width = new GridLength(220); ;
            CommonParam.LeftWidth = leftwidth.Width.Value;
            spLeftAll.Visibility = Visibility.Visible;
            spLeftClose.Visibility = Visibility.Hidden;
        }
        //最小化
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = WindowState.Minimized;
        }
        //关闭
        private void TextBlock_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            // Exits with code -1 only after the user confirms.
            if (MessageBox.Show(this, "是否退出程序", "提示", string.Empty, MessageBoxButton.YesNo, MessageBoxStyle.HTBlue, MessageBoxIco.ICON_WARNING) == MessageBoxResult.Yes)
            {
                Application.Current.Shutdown(-1);
            }
        }

        /// <summary>
        /// Tracks this window's own maximize state, apart from the WindowState property, which is
        /// never set to Maximized here. The maximize handler and Grid_MouseDown both read it.
        /// </summary>
        WindowState stat = System.Windows.WindowState.Normal;
        //最大化
        private void TextBlock_MouseLeftButtonDown_2(object sender, MouseButtonEventArgs e)
        {
            // Maximizes by hand to SystemParameters.WorkArea, which excludes the taskbar, after
            // saving the current bounds; the other branch restores them. The maxmin glyph text is
            // switched on each change.
            if (stat == WindowState.Normal)
            {
                stat = WindowState.Maximized;
                maxmin.Text = "\uE6D9";
                mtop = this.Top;
                mleft = this.Left;
                this.mwidth = this.Width;
                this.mheith = this.Height;
                this.Left = 0;
                this.Top = 0;
                this.Width = SystemParameters.WorkArea.Width;//desktopWorkingArea.Width;
                this.Height = SystemParameters.WorkArea.Height;// desktopWorkingArea.Height;
                ResizeMode = ResizeMode.NoResize;
            }
            else if (stat == WindowState.Maximized)
            {
                stat = WindowState.Normal;
                maxmin.Text = "\uE6DB";
                this.Top = mtop;
                this.Left = mleft;
                this.Width = mwidth;
                this.Height = mheith;
                // Both branches leave ResizeMode at NoResize, so window size changes only through
                // this handler.
                ResizeMode = ResizeMode.NoResize;
            }
        }

        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Dragging is allowed only while stat is Normal, so a maximized window stays at 0,0.
            if (stat == WindowState.Normal)
            {
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    DragMove();
                }
            }
        }

        private void TextBlock_MouseEnter(object sender, MouseEventArgs e)
        {
            // Hovering shows the drop-down menu bdMenu1 with gdMinMenu behind it; clicking
            // gdMinMenu hides both again.
            gdMinMenu.Visibility = Visibility.Visible;
            bdMenu1.Visibility = Visibility.Visible;
        }

        private void gdMinMenu_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            gdMinMenu.Visibility = Visibility.Hidden;
            bdMenu1.Visibility = Visibility.Hidden;
        }

        private void TreeViewItem_MouseLeftButtonUp_Money(object sender, MouseButtonEventArgs e)
        {
            // MoneyPage gets its Title and Tag from the clicked menu item, like the other page
            // handlers.
            MoneyPage qp = new MoneyPage();
            qp.Title = (sender as TreeViewItem).Header.ToString();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // Answering No increments count, which Button_Click uses.
            if (MessageBox.Show(this, "是否退出程序", "提示", string.Empty, MessageBoxButton.YesNo, MessageBoxStyle.HTBlue, MessageBoxIco.ICON_WARNING) == MessageBoxResult.Yes)
            {
                Application.Current.Shutdown(-1);
            }
            else
            {
                //进入测试界面
                count++;
            }
        }

        int count = 0;
        /// <summary>
        /// Opens DBTools only after the exit prompt from btnClose_Click has been declined at least
        /// twice, then resets the counter. Example: decline twice, click this button, and the
        /// window opens; a third click needs two more declines.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (count >= 2)
            {
                //进入测试界面
                DBTools win = new DBTools();
                win.Show();

                count = 0;
            }
        }

        /// <summary>
        /// 升级配置
        /// </summary>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Sets the shared UpdateCommon.IsClick flag before starting GCUpdata with true and
            // this window's Dispatcher.
            UpdateCommon.IsClick = true;
            GCUpdata gc = new GCUpdata();
            gc.Start(true, this.Dispatcher);
        }

        //协议书
        private void TreeViewItem_MouseLeftButtonUp_Protocol(object sender, MouseButtonEventArgs e)
        {
            ProtocolPage qp = new ProtocolPage();
            qp.Title = (sender as TreeViewItem).Header.ToString();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void YL_JLCX_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // This handler and those below it follow the same pattern: build the page, copy Tag
            // and sometimes Title from the sender, and hand it to AddPage. Pages without a Title
            // set here keep whatever Title they already have.
            PrintRecordPage qp = new PrintRecordPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }
        private void LSB_TJCX_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PrintLSBPage qp = new PrintLSBPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }


        private void YL_JLCX_ALL_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PrintRecordAllPage qp = new PrintRecordAllPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void YL_JLCXXN_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PrintRecordCXXNPage qp = new PrintRecordCXXNPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        //虚拟户参数一次性结果点击查询实现

        private void CXSLJGClick(object sender, MouseButtonEventArgs e)
        {
            // CXSLJGClick and CXSLJGClick2 are identical; the Tag of the clicked item decides
            // which tab each one opens or reuses.
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                XnhSbJgCxPage qp = new XnhSbJgCxPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }

        //虚拟户参数一次性结果点击查询实现

        private void CXSLJGClick2(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                XnhSbJgCxPage qp = new XnhSbJgCxPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }

        }

        private void YL_JLXXXN_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                PrintRecordXXXNPage qp = new PrintRecordXXXNPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }

        //个人医疗二维码查询虚拟户
        private void YL_YHCXXN_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PrintRecordYHCXXNPage qp = new PrintRecordYHCXXNPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void LDH_LSB_TJCX_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            PrintLDHLSBPage qp = new PrintLDHLSBPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void SFXY_MONEY_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            SFXYMoneyPage qp = new SFXYMoneyPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void CXJG_XNH_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Uses the parameterless QueryResultMoney. CXJFJG_XNH_XX_MouseLeftButtonUp passes the
            // current NSRSBH instead.
            QueryResultMoney qp = new QueryResultMoney();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void LDH_LSB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LdhLSBPage qp = new LdhLSBPage();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void CXJFJG_XNH_XX_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Builds the page with the logged-in user's NSRSBH, for the menu item that the role
            // check in Window_Loaded reopens.
            QueryResultMoney qp = new QueryResultMoney(CommonParam.UserInfo.NSRSBH);
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        private void LDH_LSB_RETURN_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LdhLSBPageReturn qp = new LdhLSBPageReturn();
            qp.Tag = (sender as TreeViewItem).Tag;
            ControlFactory.GetControl("AddPage", new object[] { qp });
        }

        //虚拟户-养老-申报-批量申报
        private void XN_XNPLLSB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;

                // VirtualLSBPage is shared with XN_XNXXLSB_MouseLeftButtonUp; separate Tags keep
                // separate tabs.
                VirtualLSBPage qp = new VirtualLSBPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }

        //虚拟户-养老-批量申报
        private void XN_XNXXLSB_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            TreeViewItem titem = sender as TreeViewItem;
            if (titem != null)
            {
                TreeViewItem pitem = titem.Parent as TreeViewItem;

                VirtualLSBPage qp = new VirtualLSBPage();
                qp.Title = titem.Header.ToString();
                qp.Tag = titem.Tag;
                ControlFactory.GetControl("AddPage", new object[] { qp });
            }
        }

        //灵活就业日常申报
        private void TreeViewItem_MouseLeftButtonUp_Common_YL1(object sender, MouseButtonEventArgs e)
        {
            // Any exception from building or adding the page is logged through CommonFun.Log with
            // a fixed label instead of propagating; the handlers below use the same pattern with
            // their own labels.
            try
            {
                TreeViewItem titem = sender as TreeViewItem;
                if (titem != null)
                {
                    TreeViewItem pitem = titem.Parent as TreeViewItem;
                    LHJYRCSBWindows qp = new LHJYRCSBWindows();
                    qp.Title = titem.Header.ToString();
                    qp.Tag = titem.Tag;
                    ControlFactory.GetControl("AddPage", new object[] { qp });
                }
            }
            catch (Exception err)
            {
                CommonFun.Log("灵活就业日常申报页面异常", err.ToString());
            }
        }

        //灵活就业补缴申报
        private void YL_JLCX_ALL_MouseLeftButtonUp1(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TreeViewItem titem = sender as TreeViewItem;
                if (titem != null)
                {
                    TreeViewItem pitem = titem.Parent as TreeViewItem;
                    LHJYBTSBWindows qp = new LHJYBTSBWindows();
                    qp.Title = titem.Header.ToString();
                    qp.Tag = titem.Tag;
                    ControlFactory.GetControl("AddPage", new object[] { qp });
                }
            }
            catch (Exception err)
            {
                CommonFun.Log("灵活就业补缴申报页面异常", err.ToString());
            }

        }

        //灵活就业申报查询
        private void YL_JLCX_ALL_MouseLeftButtonUp2(object sender, MouseButtonEventArgs e)
        {

            try
            {
                TreeViewItem titem = sender as TreeViewItem;
                if (titem != null)
                {
                    TreeViewItem pitem = titem.Parent as TreeViewItem;
                    LhjyRySbcxPage qp = new LhjyRySbcxPage();
                    qp.Title = titem.Header.ToString();
                    qp.Tag = titem.Tag;
                    ControlFactory.GetControl("AddPage", new object[] { qp });
                }
            }
            catch (Exception err)
            {
                CommonFun.Log("灵活就业申报查询页面异常", err.ToString());
            }
        }

        //养老特殊缴费
        private void YL_CXJMT_SJF_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TreeViewItem titem = sender as TreeViewItem;
                if (titem != null)
                {
                    TreeViewItem pitem = titem.Parent as TreeViewItem;
                    YangLaoTsjfWindows qp = new YangLaoTsjfWindows();
                    qp.Title = titem.Header.ToString();
                    qp.Tag = titem.Tag;
                    ControlFactory.GetControl("AddPage", new object[] { qp });
                }
            }
            catch (Exception err)
            {
                CommonFun.Log("养老特殊缴费页面异常", err.ToString());
            }
        }

        //灵活就业医疗特殊缴费
        private void LHJYRY_TSJF_MouseLeftButton(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TreeViewItem titem = sender as TreeViewItem;
                if (titem != null)
                {
                    TreeViewItem pitem = titem.Parent as TreeViewItem;
                    YiLiaoTsjfWIindows qp = new YiLiaoTsjfWIindows();
                    qp.Title = titem.Header.ToString();
                    qp.Tag = titem.Tag;
                    ControlFactory.GetControl("AddPage", new object[] { qp });
                }
            }
            catch (Exception err)
            {
                CommonFun.Log("灵活就业医疗特殊缴费页面异常", err.ToString());
            }
        }
        //灵活就业日常申报缓缴专用页面
        private void TreeViewItem_MouseLeftButtonUp_LHJYRY_RCSBHJ(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TreeViewItem titem = sender as TreeViewItem;
                if (titem != null)
                {
                    TreeViewItem pitem = titem.Parent as TreeViewItem;
                    // The title from this menu item is one of the two that AddPage flattens to a
                    // single line.
                    LHJYRCSBHJWindows qp = new LHJYRCSBHJWindows();
                    qp.Title = titem.Header.ToString();
                    qp.Tag = titem.Tag;
                    ControlFactory.GetControl("AddPage", new object[] { qp });
                }
            }
            catch (Exception err)
            {
                CommonFun.Log("灵活就业日常申报缓缴页面异常", err.ToString());
            }
        }
        //灵活就业补缴申报
        private void YL_JLCX_ALL_MouseLeftButtonUp_LHJYRY_BJSBHJ(object sender, MouseButtonEventArgs e)
        {

            try{
             TreeViewItem titem = sender as TreeViewItem;
                
             if (titem != null)
             {
                 TreeViewItem pitem = titem.Parent as TreeViewItem;
              
                 // Same pattern as the handler above, for the matching back-payment page, whose
                 // multi-line title AddPage also flattens.
                 LHJYBTSBHJWindows qp = new LHJYBTSBHJWindows();
                 qp.Title = titem.Header.ToString();
                 qp.Tag = titem.Tag;
                 ControlFactory.GetControl("AddPage", new object[] { qp });
             }
            }
            catch (Exception err)
            {
                CommonFun.Log("灵活就业补缴申报缓缴页面异常", err.ToString());
            }
        }
        #endregion


    }
}
