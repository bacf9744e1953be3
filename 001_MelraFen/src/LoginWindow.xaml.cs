/*
 * Drives the login dialog. The constructor fills the organisation and user boxes from CAHelper,
 * using either its dedicated getters or the certificate subject name depending on the role. It
 * also registers the install path in the registry. Clicking login builds an XML request and runs
 * it on a BackgroundWorker, which starts the CA session and sends the request through HttpHelper.
 * AnalysisLoginMessage parses the reply into CommonParam.UserInfo. A one-shot timer, armed at the
 * click, warns if StartCA has not returned within 50 seconds. On success the completion handler
 * hides this window and opens MainWindow modally.
 */
using System;
using System.Windows;
using MelraFen.Common;
using MelraFen.Model;
using MelraFen.Model.PeopleModel;
using System.Reflection;
using Db4objects.Db4o;
using System.Windows.Controls;
using unvell.ReoGrid.Demo.Data;
using System.ComponentModel;
using Microsoft.Win32;
using System.Xml;

namespace MelraFen
{
    /// <summary>
    /// LoginWindow.xaml 的交互逻辑
    /// </summary>
    public partial class LoginWindow : Window
    {
        /// <summary>
        /// Role read from the CA key at construction. Upper-cased, it picks the account kind in
        /// three places: field filling, request building and response parsing.
        /// </summary>
        private String _role = "";
        /// <summary>
        /// Created disabled (due time -1). It is armed only by the login click and disarmed again
        /// at the start of its own callback, so it fires at most once per arming.
        /// </summary>
        private System.Threading.Timer threadTimer;
        /// <summary>
        /// Cleared by the worker as soon as HttpCommon.StartCA returns. TimerUp shows its warning
        /// only while this is still true.
        /// </summary>
        bool Times = true;
        public LoginWindow()
        {
            InitializeComponent();


            // Roles SA, A, U and YH read the organisation code and user ID directly. Any other
            // role takes them from the certificate subject name.
            try
            {
                _role = CAHelper.getUserRole();
                if (string.IsNullOrEmpty(_role))
                {
                    tbStatus.Text = "读取角色失败，数据为空";
                }
                else
                {
                    if (_role.ToUpper() == "SA" || _role.ToUpper() == "A" || _role.ToUpper() == "U" || _role.ToUpper() == "YH")
                    {
                        txtJG.Text = CAHelper.getSBJBJGDM();
                        txtUser.Text = CAHelper.getUserID();
                        if (string.IsNullOrEmpty(txtJG.Text.Trim()) && string.IsNullOrEmpty(txtUser.Text.Trim()))
                        {
                            tbStatus.Text = "无法从UKey中读取机构信息和用户信息";
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(txtJG.Text.Trim())) txtJG.IsReadOnly = true;
                            else
                            {
                                tbStatus.Text = "无法从UKey中读取机构信息";
                            }
                            if (!string.IsNullOrEmpty(txtUser.Text.Trim()))
                            {
                                txtUser.IsReadOnly = true;
                            }
                            else
                            {
                                tbStatus.Text = "无法从UKey中读取用户信息";
                            }
                        }
                    }
                    else
                    {
                        string subjectCN = CAHelper.getSubjectCN();
                        if (string.IsNullOrEmpty(subjectCN))
                        {
                            tbStatus.Text = "无法从UKey中读取信息";
                        }
                        else
                        {
                            // The subject name must hold at least three '@'-separated parts,
                            // otherwise both boxes are left as they are. For "p@123@X456" the
                            // organisation becomes "123" and the user becomes "456", because the
                            // first character of the third part is dropped.
                            string[] mas = subjectCN.Split('@');
                            if (mas.Length >= 3)
                            {
                                txtJG.Text = mas[1];
                                txtUser.Text = mas[2].Substring(1); //userid多一个央
                            }
                        }
                    }
                }
                // Whatever the CA key returned, both boxes are locked once this point is reached.
                // Only an exception above leaves them editable, and then the config switch in
                // finally can still lock them.
                txtJG.IsReadOnly = true;
                txtUser.IsReadOnly = true;
                // Period 1000 is irrelevant while the due time is -1. The timer does not run until
                // ButtonLogin_Click calls Change.
                threadTimer = new System.Threading.Timer(TimerUp, null, -1, 1000);
            }
            catch (Exception ex)
            {
                CommonFun.Log("登录页面初始化Ukey信息失败", ex.ToString());
            }
            finally
            {
                string cfg = CommonParam.GetConfigPath;
                // Reads IsReadonly from the [System] section of the config INI. Only the exact
                // string "1" forces both boxes read-only, and this runs even after a failed UKey
                // read.
                string AllowRead = CommonFun.IniReadValue(cfg, "System", "IsReadonly");
                if (AllowRead == "1")
                {
                    txtUser.IsReadOnly = true;
                    txtJG.IsReadOnly = true;
                }
            }
            // Runs after the try/finally, so it runs even when reading the UKey failed.
            AddLocation();
        }
        private void ButtonLogin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (string.IsNullOrEmpty(txtUser.Text.Trim()))
                {
                    MessageBox.Show("请输入用户ID", MessageBoxStyle.HTOrange);
                    return;
                }
                if (string.IsNullOrEmpty(txtJG.Text.Trim()))
                {
                    MessageBox.Show("请输入机构ID", MessageBoxStyle.HTOrange);
                    return;
                }

                //版本获取
                string Ver = CommonParam.ShowVersion;

                string cfg = CommonParam.GetConfigPath;
                string str_ver = CommonFun.IniReadValue(cfg, "Update", "Ver");

                // Inputs stay disabled for the whole request and are re-enabled only on the
                // failure paths.
                gdLogin.IsEnabled = false;
                tbSetting.IsEnabled = false;

                // UserInfo is set from the boxes before the request, so the db4o lookup below can
                // use the organisation code. AnalysisLoginMessage may later overwrite these fields
                // with server values.
                CommonParam.UserInfo.ID = txtUser.Text;
                CommonParam.UserInfo.SBJBJG_DM = txtJG.Text;
                // db4o query-by-example matches stored JGCode objects whose Code equals this one;
                // unset fields are ignored. If nothing matches, JGModel keeps its previous value.
                JGCode jgc = new JGCode() { Code = CommonParam.UserInfo.SBJBJG_DM };
                IObjectContainer cont = DBHelper.GetDBS();
                var found = cont.QueryByExample(jgc);
                if (found.HasNext())
                {
                    CommonParam.UserInfo.JGModel = found.Next() as JGCode;
                }
                cont.Close();

                // IsAdmin is true for exactly one fixed user ID and false for every other ID.
                if (CommonParam.UserInfo.ID == "12030000001")
                {
                    CommonParam.UserInfo.IsAdmin = true;
                }
                else
                {
                    CommonParam.UserInfo.IsAdmin = false;
                }

                UpLoadFiles upload = UpLoadFactory.CreateLoginModel();
                string[] mas = Assembly.GetExecutingAssembly().GetName().Version.ToString().Split('.');
                upload.Version = string.Format("{0:00}.{1:00}.{2:00}{3:00}", Convert.ToInt32(mas[0]), Convert.ToInt32(mas[1]), Convert.ToInt32(mas[2]), Convert.ToInt32(mas[3]));
                CommonParam.version = upload.Version;

                XmlTreeNode xn = new XmlTreeNode("ROOT");
                // Service accounts send ZH_ID/ZH_JG from the text boxes. Other roles send NSRSBH
                // from the user box and DJXH read again from CAHelper rather than from the
                // organisation box.
                if (_role.ToUpper() == "SA" || _role.ToUpper() == "A" || _role.ToUpper() == "U" || _role.ToUpper() == "YH")
                {
                    xn.ChildrenNode.Add(new XmlTreeNode("ZH_ID", txtUser.Text));
                    xn.ChildrenNode.Add(new XmlTreeNode("ZH_JG", txtJG.Text));
                }
                else
                {
                    string jgdm = CAHelper.getSBJBJGDM();
                    xn.ChildrenNode.Add(new XmlTreeNode("NSRSBH", txtUser.Text));
                    xn.ChildrenNode.Add(new XmlTreeNode("DJXH", jgdm));
                }
                // VERSION carries CommonParam.ShowVersion, while upload.Version carries the
                // assembly-derived string above.
                xn.ChildrenNode.Add(new XmlTreeNode("VERSION", Ver));

                BackgroundWorker worker = new BackgroundWorker();
                worker.WorkerReportsProgress = true;
                worker.WorkerSupportsCancellation = true;
                worker.DoWork += new DoWorkEventHandler(worker_DoWork);
                worker.ProgressChanged += new ProgressChangedEventHandler(worker_ProgressChanged);
                worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
                // The request travels as a two-element array, upload then xn. worker_DoWork
                // unpacks it in that order.
                worker.RunWorkerAsync(new object[] { upload, xn });
                // Starts the 50-second CA watchdog for this attempt.
                threadTimer.Change(50000, 1000);

            }
            catch (Exception ex)
            {
                CommonFun.Log("登录报错", ex.Message);
                MessageBox.Show("登录失败", MessageBoxStyle.HTOrange);
                gdLogin.IsEnabled = true;
                tbSetting.IsEnabled = true;
            }
        }
        private void TimerUp(object value)
        {
            // Disarms the timer first so the warning cannot repeat every second. The message is
            // marshalled through Dispatcher.Invoke because this callback runs on a thread-pool
            // thread.
            threadTimer.Change(-1, 1000);
            if (Times == true)
            {
                Dispatcher.Invoke(new Action(() =>
                {
                    MessageBox.Show("CA连接失败，请关闭本系统 ，重新插拔CA后再登录", MessageBoxStyle.HTOrange);
                }), new object[0]);
            }
        }
        /// <summary>
        /// Runs off the UI thread, so all status text goes through ReportProgress. e.Result stays
        /// null if anything throws, which tells the completion handler to simply re-enable the
        /// inputs.
        /// </summary>
        private void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = sender as BackgroundWorker;
            try
            {
                worker.ReportProgress(0, string.Format("开始CA，请等待..."));
                HttpCommon.StartCA();
                // Reached only if StartCA returns without throwing, which keeps the watchdog
                // warning from appearing.
                Times = false;
                worker.ReportProgress(10, string.Format("正在收集登录信息，请等待..."));
                object[] arr = (object[])e.Argument;
                UpLoadFiles upload = arr[0] as UpLoadFiles;
                XmlTreeNode xn = arr[1] as XmlTreeNode;
                // SetReport prepares the upload from the XML tree and sets upload.Result. The
                // server call is made only when that preparation succeeds.
                HttpCommon.SetReport(upload, xn);
                if (upload.Result)
                {
                    worker.ReportProgress(30, string.Format("正在请求登录信息，请等待..."));
                    using (HttpHelper http = new HttpHelper("用户登录接口", upload))
                    {
                        // HttpHelper invokes this callback with the reply, so AnalysisLoginMessage
                        // runs on this worker thread and decides upload.Result before the
                        // completion handler reads it.
                        http.analysisInterfaceUpload = AnalysisLoginMessage;
                        http.GetFromServer();
                    }
                    worker.ReportProgress(50, string.Format("登录信息请求完成"));
                    worker.ReportProgress(100, string.Format("登录成功"));
                }
                // The upload is returned even when Result is false, so the completion handler can
                // show upload.Error.
                e.Result = upload;
            }
            catch (Exception ex)
            {
                CommonFun.Log("登录页面登录请求", ex.ToString());
                worker.ReportProgress(100, string.Format("登录失败"));
            }
        }
        private void worker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Formats status text such as "30%，..." from the percentage and the message passed to
            // ReportProgress.
            tbStatus.Text = string.Format("{0}%，{1}", e.ProgressPercentage, e.UserState);
        }
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            try
            {
                //是否登录成功
                if (e.Result == null)
                {
                    gdLogin.IsEnabled = true;
                    tbSetting.IsEnabled = true;
                    return;
                }
                UpLoadFiles upload = e.Result as UpLoadFiles;
                if (upload == null) return;
                if (!upload.Result)
                {
                    MessageBox.Show("登录失败 " + upload.Error, MessageBoxStyle.HTOrange);
                    tbStatus.Text = "";
                    gdLogin.IsEnabled = true;
                    tbSetting.IsEnabled = true;
                }
                else
                {
                    // On success the login window is collapsed rather than closed, and ShowDialog
                    // below blocks this handler until MainWindow closes.
                    Visibility = Visibility.Collapsed;
                    // Writes the box values back into UserInfo, overwriting the ID and
                    // organisation code that AnalysisLoginMessage may have set from the reply.
                    CommonParam.UserInfo.ID = txtUser.Text;
                    CommonParam.UserInfo.SBJBJG_DM = txtJG.Text;

                    MainWindow mw = new MainWindow();

                    //最后赋值
                    XmlDocument xd = new XmlDocument();
                    // A null XmlResolver stops the parser from fetching external DTDs or entities
                    // referenced by the response.
                    xd.XmlResolver = null;
                    xd.LoadXml(upload.ResponseStr);
                    // Takes the first FWQSJ element of the reply and hands it to both MainWindow
                    // and CommonParam.fwqtime. A missing element throws here and is caught and
                    // logged below.
                    string fwqsj = xd.GetElementsByTagName("FWQSJ")[0].InnerText;

                    mw._fwqsj = fwqsj;
                    CommonParam.fwqtime = fwqsj;

                    mw.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                CommonFun.Log("登录页面登录完成", ex.ToString());
            }
        }

        private void AnalysisParamMessage(UpLoadFiles upload)
        {
            if (upload.Result)
            {
                QUERY_SBF_XTCS_Response response = CommonFun.GetModelFromXML<QUERY_SBF_XTCS_Response>(upload.ResponseStr);

                QUERY_SBF_XTCS_Request request = new QUERY_SBF_XTCS_Request();
                request.SBJBJG_DM = CommonParam.UserInfo.SBJBJG_DM;
                request.ZGSWJG_DM = CommonParam.UserInfo.JGModel.SWJGDM;
                request.ND = DateTime.Now.Year.ToString();
                IObjectContainer db = DBHelper.GetDBM();
                var result = db.QueryByExample(request);
                if (result.HasNext())
                {
                    QUERY_SBF_XTCS_Request stored = result.Next() as QUERY_SBF_XTCS_Request;
                    stored.Response = response;
                    db.Store(stored);
                }
                else
                {
                    request.Response = response;
                    db.Store(request);
                }
                db.Close();
            }
        }

        /// <summary>
        /// Returns the inner text of the first element with the tag, or an empty string when it is
        /// absent, because the XmlNodeList indexer yields null past the end.
        /// </summary>
        private static string GetNodeText(XmlDocument xd, string tagName)
        {
            XmlNode node = xd.GetElementsByTagName(tagName)[0];
            return node != null ? node.InnerText : string.Empty;
        }

        /// <summary>
        /// Converts the reply into UserInfo fields and a final upload.Result. Any exception, such
        /// as malformed XML or a missing RESULT in the first branch, sets Result to false with a
        /// generic error.
        /// </summary>
        private void AnalysisLoginMessage(UpLoadFiles upload)
        {
            try
            {
                if (upload.Result)
                {
                    XmlDocument xd = new XmlDocument();
                    xd.XmlResolver = null;
                    xd.LoadXml(upload.ResponseStr);
                    bool v;
                    if (_role.ToUpper() == "SA" || _role.ToUpper() == "A" || _role.ToUpper() == "U" || _role.ToUpper() == "YH")
                    {
                        // Unlike the fields below, RESULT is read without GetNodeText. If it is
                        // missing, the resulting exception is handled by the catch block.
                        string result = xd.GetElementsByTagName("RESULT")[0].InnerText;
                        string zhqx = GetNodeText(xd, "ZH_QX");
                        string sbjbjgdm = GetNodeText(xd, "SBJBJG_DM");
                        string sbjbjgmc = GetNodeText(xd, "SBJBJG_MC");
                        string userName = GetNodeText(xd, "USER_NAME");
                        string xm = GetNodeText(xd, "XM");
                        string userRole = GetNodeText(xd, "USER_ROLE");
                        string zgswjgdm = GetNodeText(xd, "ZGSWJG_DM");
                        string zgswjgmc = GetNodeText(xd, "ZGSWJG_MC");
                        string message = GetNodeText(xd, "MESSAGE");
                        if (!string.IsNullOrEmpty(message))
                        {
                            upload.Error = message;
                        }
                        // bool.TryParse accepts only "true" or "false", in any letter case. A
                        // reply such as "1" or "" sets Result to false with the parse error. A
                        // server "false" still copies the returned fields into UserInfo.
                        if (bool.TryParse(result, out v))
                        {
                            upload.Result = v;
                            CommonParam.UserInfo.ZH_QX = zhqx;
                            CommonParam.UserInfo.SBJBJG_DM = sbjbjgdm;
                            CommonParam.UserInfo.SBJBJG_MC = sbjbjgmc;
                            CommonParam.UserInfo.ZGSWJG_DM = zgswjgdm;
                            CommonParam.UserInfo.ZGSWJG_MC = zgswjgmc;
                            CommonParam.UserInfo.UserName = userName;
                            CommonParam.UserInfo.XM = xm;
                            CommonParam.UserInfo.USER_ROLE = userRole;
                        }
                        else
                        {
                            upload.Result = false;
                            upload.Error = "返回虚拟户RESULT解析失败";
                        }
                        // MESSAGE, when present, replaces the parse error text, so the server's
                        // own message is what the user sees.
                        if (!string.IsNullOrEmpty(message))
                        {
                            upload.Error = message;
                        }
                    }
                    else
                    {
                        // Other roles read every field, RESULT included, through GetNodeText. A
                        // missing RESULT becomes "" and fails TryParse instead of throwing.
                        string result = GetNodeText(xd, "RESULT");
                        string zhqx = GetNodeText(xd, "ZH_QX");
                        string zgswjgdm = GetNodeText(xd, "ZGSWJG_DM");
                        string zgswjgmc = GetNodeText(xd, "ZGSWJG_MC");
                        string nsrsbh = GetNodeText(xd, "NSRSBH");
                        string nsrmc = GetNodeText(xd, "NSRMC");
                        string message = GetNodeText(xd, "MESSAGE");
                        if (bool.TryParse(result, out v))
                        {
                            upload.Result = v;
                            CommonParam.UserInfo.ZH_QX = zhqx;
                            CommonParam.UserInfo.ZGSWJG_DM = zgswjgdm;
                            CommonParam.UserInfo.ZGSWJG_MC = zgswjgmc;
                            CommonParam.UserInfo.NSRSBH = nsrsbh;
                            CommonParam.UserInfo.NSRMC = nsrmc;
                            // For these roles the ID is replaced with the NSRSBH from the reply.
                            CommonParam.UserInfo.ID = nsrsbh;
                        }
                        else
                        {
                            upload.Result = false;
                            upload.Error = "返回学校的RESULT解析失败";
                        }
                        if (!string.IsNullOrEmpty(message))
                        {
                            upload.Error = message;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                upload.Result = false;
                upload.Error = "返回的RESULT解析失败";
                CommonFun.Log("登录页面分析返回报文", ex.ToString());
            }
        }

        private void Image_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove is called only while the left button is down, since WPF's DragMove requires
            // a pressed primary button.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
            }
        }

        private void TextBlock_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Shutting down the application with exit code -1 also closes any other open window.
            App.Current.Shutdown(-1);
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void TextBlock_MouseLeftButtonDown_1(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Opens the proxy settings modally, owned by this window so it stays on top and
            // centres over it.
            new SetProxyWindow() { Owner = this }.ShowDialog();
        }

        private void AddLocation()
        {
            try
            {
                // Chooses the registry view matching the OS bitness, so on 64-bit systems the
                // native SOFTWARE hive is written rather than the redirected one.
                RegistryKey hklm;
                if (Environment.Is64BitOperatingSystem)
                    hklm = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64);
                else
                    hklm = RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32);
                // Records the application's base directory as the "path" value under
                // SOFTWARE\MelraFen. CreateSubKey leaves an existing key in place, and the key is
                // reopened writable before the value is set.
                RegistryKey software = hklm.OpenSubKey("SOFTWARE", true);
                software.CreateSubKey("MelraFen");
                software = hklm.OpenSubKey(@"SOFTWARE\MelraFen", true);
                software.SetValue("path", AppDomain.CurrentDomain.BaseDirectory, RegistryValueKind.String);
                if (Environment.Is64BitOperatingSystem)
                {
                    // On 64-bit systems the same value is also written under WOW6432Node, where
                    // 32-bit programs look for it.
                    software = hklm.OpenSubKey(@"SOFTWARE\WOW6432Node", true);
                    software.CreateSubKey("MelraFen");
                    software = hklm.OpenSubKey(@"SOFTWARE\WOW6432Node\MelraFen", true);
                    software.SetValue("path", AppDomain.CurrentDomain.BaseDirectory, RegistryValueKind.String);
                }
            }
            catch { }
        }
    }
}
