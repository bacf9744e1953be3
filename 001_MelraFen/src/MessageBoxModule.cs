/*
 * Creates a borderless, topmost WPF window styled by a resource dictionary and a control template,
 * fills it with text and buttons, shows it modally and turns how it closed into a
 * MessageBoxResult. Each Show creates a new instance: the constructor loads the button styles into
 * static fields, and Show then sets text, icon, colors and the shared custom brushes, adds buttons
 * whose Click handlers set DialogResult and opt, and calls ShowDialog. On Loaded the window wires
 * its template's close button and title layout and marks itself a tool window through user32.
 * Custom brushes live in static state and apply to every window built afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;

namespace MelraFen
{
    internal sealed class MessageBoxModule : Window
    {
        #region static members
        /// <summary>
        /// Filled from the resource dictionary by the instance constructor. Because they are
        /// static, every new window reassigns them, and Show reads them only after constructing its
        /// window, so they are loaded by then.
        /// </summary>
        private static Style btnStyle1 ;
        private static Style btnStyle2 ;
        private static Style btnStyle3 ;
        private static Style btnStyle4 ;
        private static Style btnStyle5 ;
   
        #endregion

        /// <summary>
        /// White brush used as the default for the message foreground, title foreground and title
        /// background properties.
        /// </summary>
        private static readonly Brush DefaultTitleForeground = new SolidColorBrush(Color.FromArgb(255, 255, 255, 255));

        /// <summary>
        /// Changed only together with MB_CUSTOMINFO. While it is false, MB_CUSTOMINFO may still be
        /// null, so IsUseCustomInfoDefine checks this flag before reading it.
        /// </summary>
        private static bool B_USED_CUSTOM_BRUSHES = false;
        private static MessageBoxCustomInfo MB_CUSTOMINFO;

        #region define proper
        public static readonly DependencyProperty IconProperty =
          DependencyProperty.Register("Icon", typeof(string), typeof(MessageBoxModule),
          new PropertyMetadata(""));
        public static readonly DependencyProperty TitleProperty =
          DependencyProperty.Register("Title", typeof(string), typeof(MessageBoxModule),
          new PropertyMetadata("标题"));
        public static readonly DependencyProperty MessageTitleProperty =
            DependencyProperty.Register("MessageTitle", typeof(string), typeof(MessageBoxModule), 
            new PropertyMetadata(""));
        public static readonly DependencyProperty msgForegroundProperty =
         DependencyProperty.Register("msgForeground", typeof(Brush), typeof(MessageBoxModule),
         new PropertyMetadata(DefaultTitleForeground));
        public static readonly DependencyProperty MessageProperty =
         DependencyProperty.Register("Message", typeof(string), typeof(MessageBoxModule),
         new PropertyMetadata(""));
        public static readonly DependencyProperty TitleForegroundProperty =
         DependencyProperty.Register("TitleForeground", typeof(Brush), typeof(MessageBoxModule),
         new PropertyMetadata(DefaultTitleForeground));
        public static readonly DependencyProperty TitleBackgroundProperty =
         DependencyProperty.Register("TitleBackground", typeof(Brush), typeof(MessageBoxModule),
         new PropertyMetadata(DefaultTitleForeground));
          
        /// <summary>
        /// The default value is a single List created with the metadata. Show clears it before
        /// adding buttons, and OnClosed clears it after the window closes.
        /// </summary>
        public static readonly DependencyProperty CtrlButtonCollectionProperty =
            DependencyProperty.Register("CtrlButtonCollection", typeof(IList<Button>), typeof(MessageBoxModule),
            new PropertyMetadata(new List<Button>()));

        #endregion

        #region Properties
        public string Icon
        {
            get { return (string)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }
        public string MessageTitle
        {
            get { return (string)GetValue(MessageTitleProperty); }
            set { SetValue(MessageTitleProperty, value); }
        }
        public string Message
        {
            get { return (string)GetValue(MessageProperty); }
            set { SetValue(MessageProperty, value); }
        }
        public Brush msgForeground
        {
            get { return (Brush)GetValue(msgForegroundProperty); }
            set { SetValue(msgForegroundProperty, value); }
        }
        public Brush TitleForeground
        {
            get { return (Brush)GetValue(TitleForegroundProperty); }
            set { SetValue(TitleForegroundProperty, value); }
        }
        public Brush TitleBackground
        {
            get { return (Brush)GetValue(TitleBackgroundProperty); }
            set { SetValue(TitleBackgroundProperty, value); }
        }
        public IList<Button> CtrlButtonCollection
        {
            get { return (IList<Button>)GetValue(CtrlButtonCollectionProperty); }
            set { SetValue(CtrlButtonCollectionProperty, value); }
        }

        #endregion

        #region construction
        static MessageBoxModule()
        {
            // Makes WPF look up this window's default style by its own type, which supplies the
            // template holding the btnClose, msg and mtitle parts used in InitializeEvent.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(
                typeof(MessageBoxModule), new FrameworkPropertyMetadata(typeof(MessageBoxModule)));
        }

        /// <summary>
        /// Records which built-in button closed the dialog: 1 for a true button, 0 for a false
        /// button, 2 for a cancel button. It starts at 2, so btnClose, which never sets it, leaves
        /// 2. Only the YesNoCancel mapping reads it.
        /// </summary>
        public int opt=2;

        public MessageBoxModule()
        {
            try
            {
                this.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterScreen;
                // Transparency with no window chrome leaves all drawing to the template; there is
                // no system title bar or taskbar entry.
                this.AllowsTransparency = true;
                WindowStyle = WindowStyle.None;
                ShowInTaskbar = false;
                Topmost = true;

                #region Evt

                // With no title bar, pressing the left button anywhere on the window drags it.
                this.MouseLeftButtonDown += (o, e) => 
                {
                    this.DragMove();
                };

                // Deferred to Loaded because InitializeEvent looks up template parts, and these
                // exist only once the template has been applied.
                Loaded += (param0, param1) =>
                {
                    InitializeEvent();
                };


                #endregion

                #region
                // Loads the dictionary that holds the ButtonStyl1 to ButtonStyl5 styles. A missing
                // key gives a null style through the as casts, and an exception here is caught, so
                // the window is still created.
                Resources.Source = new Uri("/MelraFen;component/MessageWindow/MessageBoxStyle.xaml", UriKind.Relative);

                btnStyle1 = Resources["ButtonStyl1"] as Style;
                btnStyle2 = this.Resources["ButtonStyl2"] as Style;
                btnStyle3 = this.Resources["ButtonStyl3"] as Style;
                btnStyle4 = this.Resources["ButtonStyl4"] as Style;
                btnStyle5 = this.Resources["ButtonStyl5"] as Style;
                #endregion
            }
            catch (Exception e)
            {
                string sErrMsg = e.Message;
            }
        }
        #endregion

        #region static methods
        /// <summary>
        /// Binds to SetWindowLongPtr; the SetWindowLong wrapper below uses it only in 64-bit
        /// processes.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtr", SetLastError = true)]
        static extern IntPtr IntSetWindowLongPtr(IntPtr hWnd, int nIndex, IntPtr dwNewLong);

        [DllImport("user32.dll", EntryPoint = "SetWindowLong", SetLastError = true)]
        static extern int IntSetWindowLong(IntPtr hWnd, int nIndex, int dwNewLong);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowLong(
            IntPtr hWnd,
            int nIndex
            );



        /// <summary>
        /// Compares the argument with a default-constructed MessageBoxCustomInfo. An equal argument
        /// resets the stored info and clears the flag. Any other value is stored and turns on the
        /// custom brushes for every later Show. Windows that are already open are not changed.
        /// </summary>
        public static void SetMessageBoxCustomDefine(MessageBoxCustomInfo mbCustomIf)
        {
            if(!(new MessageBoxCustomInfo()).Equals(mbCustomIf))
            {
                MB_CUSTOMINFO = mbCustomIf;
                B_USED_CUSTOM_BRUSHES = true;
            }
            else  //恢复初始状态
            {
                MB_CUSTOMINFO = new MessageBoxCustomInfo();
                B_USED_CUSTOM_BRUSHES = false;
            }
        }

        /// <summary>
        /// Same result as passing a default MessageBoxCustomInfo to SetMessageBoxCustomDefine.
        /// </summary>
        public static void ResetMessageBoxCustomDefine()
        {
            MB_CUSTOMINFO = new MessageBoxCustomInfo();
            B_USED_CUSTOM_BRUSHES = false;
        }

        #region standard 
        /// <summary>
        /// These overloads pass a null owner, so the window stays centered on the screen, and they
        /// pass an OK button and no icon.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText, MessageBoxStyle style)
        {
            return Show(null, messageBoxText, "", "", MessageBoxButton.OK, style, MessageBoxIco.NONE);
        }
        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxStyle style)
        {
            return Show(null, messageBoxText, caption, "", MessageBoxButton.OK, style, MessageBoxIco.NONE);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, string messageTitle, MessageBoxButton button, MessageBoxStyle style, MessageBoxIco icon)
        {
            return Show(null, messageBoxText, caption, messageTitle, button, style, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxStyle style)
        {
            return Show(owner, messageBoxText, "", "", MessageBoxButton.OK, style, MessageBoxIco.NONE);
        }

        /// <summary>
        /// Builds the window, applies text, icon, style colors and custom brushes, places it, adds
        /// buttons for the requested set, blocks in ShowDialog and then maps the bool? result, plus
        /// opt for YesNoCancel, to a MessageBoxResult.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, string messageTitle, MessageBoxButton? button, MessageBoxStyle style, MessageBoxIco icon)
        {
            MessageBoxModule msMod = new MessageBoxModule();
            msMod.Message = messageBoxText;
            msMod.Title = caption;
            msMod.Owner = owner;
            msMod.MessageTitle = messageTitle;
            // Empties the button list so that only the buttons added below appear.
            msMod.CtrlButtonCollection.Clear();

            // Attach to the Loaded event to call the native  
            // Win API in order to remove the icon from the dialog  
            msMod.Loaded += new RoutedEventHandler(Window_Loaded);

            // An icon value that matches no case leaves Icon at its empty default.
            switch(icon)
            {
                case MessageBoxIco.ICON_PROBLEM:
                    msMod.Icon = "\uE6A0";
                    break;
                case MessageBoxIco.ICON_SUCCE:
                    msMod.Icon = "\uE69E";
                    break;
                case MessageBoxIco.ICON_WARNING:
                    msMod.Icon = "\uE69D";
                    break;
                case MessageBoxIco.ICON_WRONG:
                    msMod.Icon = "\uE69F";
                    break;
                case MessageBoxIco.NONE:
                    msMod.Icon = "";
                    break;
            }

            // Define the Style Color to Background/Border Color
            switch(style)
            {
                // Any style other than these two keeps the white default TitleBackground.
                case MessageBoxStyle.HTBlue:
                    msMod.TitleBackground = new SolidColorBrush( 
                        (Color)ColorConverter.ConvertFromString("#ff0066cc"));
                    break;
                case MessageBoxStyle.HTOrange:
                    msMod.TitleBackground = new SolidColorBrush(
                        (Color)ColorConverter.ConvertFromString("#ffFF7E0C"));
                    break;
            }
            // Runs after the style colors. It may override Background, BorderBrush,
            // BorderThickness, Foreground and TitleForeground, but never TitleBackground, so the
            // style's title color remains.
            IsUseCustomInfoDefine(ref msMod);

            // CenterOwner replaces the CenterScreen set in the constructor only when an owner is
            // given.
            if (owner != null)
            {
                msMod.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            // With a null button no buttons are added, and the result below is None however the
            // window closes.
            if (button != null)
            {
                switch (button)
                {
                    // OKCancel, YesNo and the default case add buttons only for HTBlue and
                    // HTOrange; with any other style only the template's btnClose can close the
                    // window.
                    case MessageBoxButton.OKCancel:
                        switch(style)
                        {
                            case MessageBoxStyle.HTBlue:
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultTrue(msMod, "确定", btnStyle1));
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultFalse(msMod, "取消", btnStyle5));
                                break;
                            case MessageBoxStyle.HTOrange:
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultTrue(msMod, "确定", btnStyle3));
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultFalse(msMod, "取消", btnStyle5));
                                break;
                        }
                        
                        break;
                    case MessageBoxButton.YesNo:
                        switch (style)
                        {
                            case MessageBoxStyle.HTBlue:
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultTrue(msMod, "是", btnStyle1));
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultFalse(msMod, "否", btnStyle5));
                                break;
                            case MessageBoxStyle.HTOrange:
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultTrue(msMod, "是", btnStyle3));
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultFalse(msMod, "否", btnStyle5));
                                break;
                        }
                        break;
                    // YesNoCancel ignores the style and adds three buttons whose handlers set opt
                    // to 1, 0 and 2, so the two false results can be told apart afterwards.
                    case MessageBoxButton.YesNoCancel:
                        msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultTrue(msMod, "是", btnStyle1));
                        msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultFalse(msMod, "否", btnStyle2));
                        msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultCancel(msMod, "取消", btnStyle5));

                        break;
                    // Covers OK and any other button value.
                    default:
                        switch (style)
                        {
                            case MessageBoxStyle.HTBlue:
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultTrue(msMod, "确定", btnStyle1));
                                break;
                            case MessageBoxStyle.HTOrange:
                                msMod.CtrlButtonCollection.Add(CreateCtrlButton_ResultTrue(msMod, "确定", btnStyle3));
                                break;
                        }      
                        break;
                }
            }
            #region evt
            // Blocks until the window closes. The value is the DialogResult set by a button's
            // Click handler, or false from btnClose.
            bool? showDialog = msMod.ShowDialog();
            #endregion

            if (button != null)
            {
                switch (button)
                {
                    case MessageBoxButton.OK:
                        return (showDialog == true) ? MessageBoxResult.OK : MessageBoxResult.None;
                    case MessageBoxButton.OKCancel:
                        // True gives OK, false from the cancel button or btnClose gives Cancel,
                        // and null gives None.
                        return showDialog == true ? MessageBoxResult.OK : (showDialog == false) ? MessageBoxResult.Cancel : MessageBoxResult.None;
                    case MessageBoxButton.YesNo:
                        // Anything but true maps to No, so closing through btnClose also gives No.
                        return (showDialog == true) ? MessageBoxResult.Yes : MessageBoxResult.No;
                    case MessageBoxButton.YesNoCancel:
                        // Worked cases: the Yes button sets true and 1, giving Yes; No sets false
                        // and 0, giving No; Cancel, or btnClose with opt still at 2, gives false
                        // and 2, giving Cancel; any other combination keeps OK.
                        MessageBoxResult objResult = MessageBoxResult.OK;
                        if (showDialog == true && msMod.opt == 1)
                            objResult = MessageBoxResult.Yes;
                        else if (showDialog == false && msMod.opt == 0)
                            objResult = MessageBoxResult.No;
                        else if (showDialog == false && msMod.opt == 2)
                            objResult = MessageBoxResult.Cancel;
                        return objResult;
                    default:
                        return showDialog == true ? MessageBoxResult.OK : MessageBoxResult.None;
                }
            }
            return MessageBoxResult.None;
        }

        /// <summary>
        /// Clears the thread's last error first because zero is also a valid previous value. The
        /// call therefore throws Win32Exception only when it returns zero and the error is nonzero;
        /// otherwise it returns the previous value.
        /// </summary>
        public static IntPtr SetWindowLong(IntPtr hWnd, int nIndex, IntPtr dwNewLong)
        {
            // Win32 SetWindowLong doesn't clear error on success
            int lError = 0;
            IntPtr result = IntPtr.Zero;
            SetLastError(0);

            // Four-byte pointers mean a 32-bit process, where user32 exports SetWindowLong but not
            // SetWindowLongPtr.
            if (IntPtr.Size == 4)
            {
                // use SetWindowLong
                Int32 tempResult = IntSetWindowLong(hWnd, nIndex, IntPtrToInt32(dwNewLong));
                lError = Marshal.GetLastWin32Error();
                result = new IntPtr(tempResult);
            }
            else
            {
                // use SetWindowLongPtr
                result = IntSetWindowLongPtr(hWnd, nIndex, dwNewLong);
                lError = Marshal.GetLastWin32Error();
            }

            if ((result == IntPtr.Zero) && (lError != 0))
            {
                throw new System.ComponentModel.Win32Exception(lError);
            }

            return result;
        }

        private static int IntPtrToInt32(IntPtr intPtr)
        {
            // Keeps the low 32 bits with no overflow check; for example, 0x1_0000_0080 becomes
            // 0x80.
            return unchecked((int)intPtr.ToInt64());
        }

        [DllImport("kernel32.dll")]
        public static extern void SetLastError(int dwErrorCode);


        /// <summary>
        /// Names the index of the extended window style read and written in Window_Loaded.
        /// </summary>
        public enum GetWindowLongFields
        {
            GWL_EXSTYLE = (-20),
        }

        [Flags]
        public enum ExtendedWindowStyles
        {
            WS_EX_TOOLWINDOW = 0x00000080,
        }


        /// <summary>
        /// Runs on Loaded, when the window handle exists. WS_EX_TOOLWINDOW is OR-ed into the
        /// current extended style, so every other style bit is kept.
        /// </summary>
        private static void Window_Loaded(object sender, RoutedEventArgs e)
        {

            // to hide the icon, adjust the styles of the window
            var hwnd = new WindowInteropHelper(sender as Window).Handle;
            int extendedStyle = (int)GetWindowLong(hwnd, (int)GetWindowLongFields.GWL_EXSTYLE);
            extendedStyle |= (int)ExtendedWindowStyles.WS_EX_TOOLWINDOW;
            SetWindowLong(hwnd, (int)GetWindowLongFields.GWL_EXSTYLE, (IntPtr)extendedStyle);
        }
        #endregion

        #region custom
        /// <summary>
        /// Each MessageBoxButtonInfo becomes a button chosen by its Result. Cancel or No makes a
        /// false button with btnStyle5, None makes a null-result button with btnStyle2, and any
        /// other result makes a true button with btnStyle1.
        /// </summary>
        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, IList<MessageBoxButtonInfo> ctrlButtons)
        {
            MessageBoxModule msMod = new MessageBoxModule();

            msMod.Message = messageBoxText;
            msMod.Title = caption;
            msMod.Owner = owner;
            msMod.Loaded += new RoutedEventHandler(Window_Loaded);

            #region define proper

            IsUseCustomInfoDefine(ref msMod);

            if (owner != null)
            {
                msMod.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            #endregion

            if (ctrlButtons != null && ctrlButtons.Count > 0)
            {
                foreach (var ctrlButtonInfo in ctrlButtons)
                {
                    #region match

                    switch (ctrlButtonInfo.Result)
                    {
                        case MessageBoxResult.Cancel:
                        case MessageBoxResult.No:
                            Button ctrlBtn = CreateCtrlButton_ResultFalse(msMod, ctrlButtonInfo.ContentText, btnStyle5);

                            // A click runs the Click handler that sets DialogResult and then this
                            // command, which calls Action with a null parameter because no
                            // CommandParameter is set.
                            ctrlBtn.Command = new MessageBoxCommand(ctrlButtonInfo.Action);

                            msMod.CtrlButtonCollection.Add(ctrlBtn);
                            break;
                        case MessageBoxResult.None:
                            ctrlBtn = CreateCtrlButton_ResultNull(msMod, ctrlButtonInfo.ContentText, btnStyle2);


                            ctrlBtn.Command = new MessageBoxCommand(ctrlButtonInfo.Action);

                            msMod.CtrlButtonCollection.Add(ctrlBtn);
                            break;
                        default:
                            ctrlBtn = CreateCtrlButton_ResultTrue(msMod, ctrlButtonInfo.ContentText, btnStyle1);


                            ctrlBtn.Command = new MessageBoxCommand(ctrlButtonInfo.Action);

                            msMod.CtrlButtonCollection.Add(ctrlBtn);

                            break;
                    }
                    #endregion
                }

                #region evt
                bool? showDialog = msMod.ShowDialog();
                #endregion

                // The caller learns the outcome only through the buttons' Actions; this path
                // always returns None.
                return MessageBoxResult.None;
            }
            else
            {
                // A null or empty list falls back to the standard path with one OK button in the
                // HTBlue style.
                return Show(owner, messageBoxText, caption, "", MessageBoxButton.OK , MessageBoxStyle.HTBlue, MessageBoxIco.NONE);
            }
        }
        #endregion

        #region util

        /// <summary>
        /// Shared button factory: it applies a padding of 20 horizontally and 3 vertically, and the
        /// style may be null if the resource lookup found nothing.
        /// </summary>
        private static Button CreateCtrlButton(string content, RoutedEventHandler clickHandler, Style buttonStyle)
        {
            Button ctrl_Btn = new Button();
            ctrl_Btn.Padding = new Thickness(20, 3, 20, 3);
            ctrl_Btn.Content = content;
            ctrl_Btn.Style = buttonStyle;
            ctrl_Btn.Click += clickHandler;
            return ctrl_Btn;
        }

        private static Button CreateCtrlButton_ResultTrue(MessageBoxModule mbox , string content, Style buttonStyle)
        {
            return CreateCtrlButton(content, (o, e) =>
            {
                try
                {
                    // Setting DialogResult on a window shown with ShowDialog closes it, and the
                    // catch ignores any exception from the assignment. opt is set in the same
                    // handler, before ShowDialog returns to Show.
                    mbox.DialogResult = true;
                    mbox.opt = 1;
                }
                catch
                {
                }
            }, buttonStyle);
        }

        private static Button CreateCtrlButton_ResultFalse(MessageBoxModule mbox, string content, Style buttonStyle)
        {
            Button  obj = CreateCtrlButton(content, (o, e) =>
            {
                try
                {
                    mbox.DialogResult = false;
                    mbox.opt = 0;
                }
                catch
                {
                }
            }, buttonStyle);
            // A left margin of 10 spaces this button from the button to its left.
            obj.Margin = new Thickness(10, 0, 0, 0);
            return obj;
        }


        private static Button CreateCtrlButton_ResultCancel(MessageBoxModule mbox , string content, Style buttonStyle)
        {
            Button obj = CreateCtrlButton(content, (o, e) =>
            {
                try
                {
                    mbox.DialogResult = false;
                    mbox.opt = 2;
                }
                catch
                {
                }
            }, buttonStyle);
            obj.Margin = new Thickness(10, 0, 0, 0);
            return obj;
        }


        /// <summary>
        /// Used only for custom buttons whose Result is None; it sets DialogResult to null and
        /// leaves opt unchanged.
        /// </summary>
        private static Button CreateCtrlButton_ResultNull(MessageBoxModule mbox, string content, Style buttonStyle)
        {
            return CreateCtrlButton(content, (o, e) =>
            {
                try
                {
                   mbox.DialogResult = null;
                }
                catch
                {
                }
            }, buttonStyle);
        }

        /// <summary>
        /// Copies only the values whose Is...Changed flag is true, so every other property keeps
        /// its template or style value. It does nothing while custom brushes are off.
        /// </summary>
        private static void IsUseCustomInfoDefine( ref MessageBoxModule mbox)
        {
            if (B_USED_CUSTOM_BRUSHES)
            {
                if(null != mbox)
                {
                    if(MB_CUSTOMINFO.IsBackgroundChanged)
                    {
                        mbox.Background = MB_CUSTOMINFO.MB_Background;
                    }
                    if(MB_CUSTOMINFO.IsBorderBrushChanged)
                    {
                        mbox.BorderBrush = MB_CUSTOMINFO.MB_Borderbrush;
                    }
                    if(MB_CUSTOMINFO.IsBorderThicknessChanged)
                    {
                        mbox.BorderThickness = MB_CUSTOMINFO.MB_BorderThickness;
                    }
                    if(MB_CUSTOMINFO.IsForegroundChanged)
                    {
                        mbox.Foreground = MB_CUSTOMINFO.MB_Foreground;
                    }
                    if(MB_CUSTOMINFO.IsTitleForegroundChanged)
                    {
                        mbox.TitleForeground = MB_CUSTOMINFO.MB_Title_Foreground;
                    }
                }
            }
        }

        /// <summary>
        /// Empties the button list once the window has closed; Show clears it again before filling
        /// it.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            CtrlButtonCollection.Clear();
            base.OnClosed(e);
        }
        #endregion
        #endregion

        /// <summary>
        /// Requires the template to contain a Button named btnClose and TextBlocks named msg and
        /// mtitle, because the casts and member accesses below assume all three exist.
        /// </summary>
        private  void InitializeEvent()
        {
            Button loginBtn = (Button)this.Template.FindName("btnClose", this);
            // btnClose answers false and leaves opt unchanged, so YesNoCancel reports Cancel while
            // opt is still 2.
            loginBtn.Click += (param0, param1) =>
            {
                this.DialogResult = false;
                this.Close();
            };

            //标题 显示

            TextBlock message = (TextBlock)this.Template.FindName("msg", this);
            TextBlock messageTitle = (TextBlock)this.Template.FindName("mtitle", this);
            // With an empty message title the title is hidden and the message is drawn darker with
            // no top margin. Otherwise the message is drawn lighter and placed 15 units below the
            // title.
            if(string.IsNullOrEmpty(messageTitle.Text))
            {
                messageTitle.Visibility = Visibility.Collapsed;
           
                this.msgForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff333333")); 
                message.Margin = new Thickness(0, 0, 0, 0);
            }
            else
            {
                messageTitle.Visibility = Visibility.Visible;
                this.msgForeground = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#ff999999"));
                message.Margin = new Thickness(0, 15, 0, 0);
            }
        }

    }
}
