/*
 * Starts the WPF application. On startup it hashes the DLLs in the program folder and compares the
 * results with the table from MelraFen.Model.dllContent, checks that four required DLLs exist, and
 * takes a named mutex so a second instance exits. Any of these failures shows a message and ends
 * the process. The first instance then syncs the version from a pending update.ini, loads INI
 * settings into CommonParam, starts the update client and requires the USB key to initialise. On
 * exit it clears the PIN and, depending on flags in CommonParam, empties the temp folder and
 * launches Support.exe.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Windows;
using Update;
using MelraFen.Common;


namespace MelraFen
{
    /// <summary>
    /// App.xaml 的交互逻辑
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// 互斥类，用来判断单例运行
        /// </summary>
        private System.Threading.Mutex mutex = null;

        /// <summary>
        /// 构造
        /// </summary>
        public App()
        {
            this.Startup += new StartupEventHandler(this.App_Startup);
            this.DispatcherUnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
            this.Exit+=new ExitEventHandler(this.App_Exit);
        }

        /// <summary>
        /// Runs before GetParam on startup. If an update.ini is in the program folder, its
        /// Update/Ver value is copied into the main config and the file is deleted, so the copy
        /// happens once per update. Any exception is only logged and startup continues.
        /// </summary>
        private void Verssion()
        {
            // The displayed version is fixed in code, whatever the config holds.
            MelraFen.Common.CommonParam.ShowVersion = "1.0.2.17";
            try
            {
                string iniPath = MelraFen.Common.CommonParam.GetConfigPath;
                //打开ini配置文件
                string Ver = CommonFun.IniReadValue(iniPath, "Update", "Ver");
                string iniPath1 = AppDomain.CurrentDomain.BaseDirectory + "update.ini";
                //修改配置文件的版本为发布当前目前的版本号
                //修改配置文件的版本，删除临时目录配置文
                if (System.IO.File.Exists(iniPath1))
                {
                    string Ver1 = CommonFun.IniReadValue(iniPath1, "Update", "Ver");
                    CommonFun.IniWriteValue(iniPath, "Update", "Ver", Ver1);
                    System.IO.File.Delete(iniPath1);
                }                
            }
            catch (Exception ex)
            {
                CommonFun.Log("获取版本报错",ex.Message.ToString());
            }
        }

        /// <summary>
        /// The temp deletion and the Support.exe launch each have their own try block, so a failure
        /// in one is ignored and does not stop the other or the exit.
        /// </summary>
        private void App_Exit(object sender, ExitEventArgs e)
        {
            //退出程序时，清外CAPIN
            CAHelper.clearPIN();

            //清除本地临时文件
            if (CommonParam.IsClear)
            {
                try
                {
                    CommonFun.Delete(AppDomain.CurrentDomain.BaseDirectory + "temp\\");
                }
                catch
                { 
                    
                }
            }
            //检查更新完后，并不是强制更新，而是需要退出时才真正覆盖文件
            //检查更新后需要覆盖文件
            if (CommonParam.IsReStart)
            {
                try
                {   
                    // Starts Support.exe with the argument "reset" without waiting for it, so it
                    // keeps running after this process ends.
                    System.Diagnostics.Process.Start("Support.exe", "reset");
                }
                catch (Exception)
                {
                }
            }            
        }
        /// <summary>
        /// Only logs the exception. e.Handled stays false, so WPF's default handling of an
        /// unhandled exception still follows.
        /// </summary>
        private void App_DispatcherUnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
            MelraFen.Common.CommonFun.Log("App全局捕获异常", e.Exception.ToString());
        }


        /// <summary>
        /// 传入的字符串加密,返回加密之后的大写的MD5字符串
        /// </summary>
        /// <param name="text">需要加密的字符串</param>
        /// <returns>返回32位长度的大写的MD5加密字符串</returns>
        public static string MD5(string text)
        {
            //创建MD5对象
            MD5 md5 = new MD5CryptoServiceProvider();

            //将传入的字符串进行UTF8格式的编码,获取到字符串对应的字节数组
            byte[] bytes = Encoding.UTF8.GetBytes(text);

            //对字节数组进行加密处理
            bytes = md5.ComputeHash(bytes);

            //关闭MD5操作
            md5.Clear();

            //转换为十六进制字符串
            string ret = "";
            for (int i = 0; i < bytes.Length; i++)
            {
                // Each of the 16 hash bytes becomes two lowercase hex digits. For example, 0x0A
                // gives "a" from Convert.ToString, which is padded to "0a".
                ret += Convert.ToString(bytes[i], 16).PadLeft(2, '0');
            }

            // Sixteen bytes already give 32 characters, so this padding changes nothing.
            return ret.PadLeft(32, '0');
        }

        /// <summary>
        /// 启动加载事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void App_Startup(object sender, StartupEventArgs e)
        {
            //判断dll文件是否正确
            Dictionary<string, string> dict = new Dictionary<string, string>();
            string m_WorkPath = AppDomain.CurrentDomain.BaseDirectory;
            DirectoryInfo folderInfo = new DirectoryInfo(m_WorkPath);
            // Each DLL is read as UTF-8 text and that text is hashed, so the reference values must
            // have been made the same way. The key drops every dot, e.g. "lua5.1.dll" becomes
            // "lua51dll". Two names that differ only in dots give the same key, and Add then
            // throws.
            foreach (FileInfo file in folderInfo.GetFiles("*.dll"))
            {
                StreamReader sr = new StreamReader(file.FullName, System.Text.Encoding.UTF8);
                string text = sr.ReadToEnd();
                //MD5加密
                string md5 = MD5(text);
                dict.Add(file.Name.Replace(".", ""), md5);
                sr.Close();
            }

            //与Model比较是否一致
            bool VeriFlag = false;
            MelraFen.Model.dllContent info = new MelraFen.Model.dllContent();
            // The reference table uses the same dotless keys. The four DLLs removed from both
            // sides are left out of the hash comparison and are checked below only for existence.
            Dictionary<string, string> dictDll = info.dllList();
            dictDll.Remove("MelraFenCommondll");
            dictDll.Remove("MelraFenModeldll");
            dictDll.Remove("Updatedll");
            dictDll.Remove("lua51dll");
            dict.Remove("MelraFenCommondll");
            dict.Remove("MelraFenModeldll");
            dict.Remove("Updatedll");
            dict.Remove("lua51dll");
            VeriFlag = true;
            // Every reference entry must be present with an equal hash; DLLs in the folder that
            // the table does not list are ignored. The first missing or differing entry ends the
            // loop.
            foreach (var row in dictDll)
            {
                string mdsting = "";
                if (dict.TryGetValue(row.Key, out mdsting))
                {
                    if (mdsting != row.Value)
                    {
                        VeriFlag = false;
                        break;
                    }
                }
                else
                {
                    VeriFlag = false;
                    break;
                }
            }
            if (VeriFlag == false)
            {
                MessageBox.Show("系统文件被篡改。", MessageBoxStyle.HTOrange);
                // Environment.Exit ends the process at once, so no later startup step runs.
                Environment.Exit(0);
            }
            //校验文件的存在性
            string Model = AppDomain.CurrentDomain.BaseDirectory + "MelraFen.Model.dll";
            string Common = AppDomain.CurrentDomain.BaseDirectory + "MelraFen.Common.dll";
            string Update = AppDomain.CurrentDomain.BaseDirectory + "Update.dll";
            string lua5 = AppDomain.CurrentDomain.BaseDirectory + "lua5.1.dll";

            if (!System.IO.File.Exists(Model))
            {
                MessageBox.Show("系统文件MelraFen.Model.dll不在目录下。", MessageBoxStyle.HTOrange);
                Environment.Exit(0);
            }
            if (!System.IO.File.Exists(Common))
            {
                MessageBox.Show("系统文件MelraFen.Common.dll不在目录下。", MessageBoxStyle.HTOrange);
                Environment.Exit(0);
            }
            if (!System.IO.File.Exists(Update))
            {
                MessageBox.Show("系统文件Update.dll不在目录下。", MessageBoxStyle.HTOrange);
                Environment.Exit(0);
            }
            if (!System.IO.File.Exists(lua5))
            {
                MessageBox.Show("系统文件lua5.1.dll不在目录下。", MessageBoxStyle.HTOrange);
                Environment.Exit(0);
            }

            //判断单例运行
            bool returnValue = false;
            // The mutex is owned on creation; returnValue is false when a mutex with this name
            // already exists.
            mutex = new System.Threading.Mutex(true, "MelraFen", out returnValue);
            if (!returnValue)
            {
                MessageBox.Show("已有程序正在运行。", MessageBoxStyle.HTBlue);
                Environment.Exit(0);
            }
            else
            {
                // Configuration runs only in the first instance. Verssion runs before GetParam,
                // which starts the update client.
                Verssion();
                UpdateCommon.IsQuestion = false;
                GetParam();
            }

            DBHelper.Clear();

            return;            
        }
        /// <summary>
        /// 获取配置信息
        /// </summary>
        public void GetParam()
        {
            // The temp folder is created here and deleted on exit when IsClear is set.
            if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + "temp\\"))
            {
                Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory + "temp\\");
            }
            //获取CA参数
            CommonParam.CAParam.PubCert = CAHelper.GetPubCert();
            CommonParam.CAParam.Cert = CAHelper.GetCert();


            // Each flag read below is true only when its INI value is exactly "1"; any other value
            // counts as false.
            string path = CommonParam.GetConfigPath;
            string GUID = CommonFun.IniReadValue(path, "Update", "ID");
            string URL = CommonFun.IniReadValue(path, "Update", "URL");
            string MyUrl = CommonFun.IniReadValue(path, "Update", "MyUrl");
            bool isRumtime = CommonFun.IniReadValue(path, "Update", "Runtime") == "1";
            CommonParam.IsClear = CommonFun.IniReadValue(path, "System", "IsClear") == "1";

            CommonParam.WebTimeOut = 60000;

            //获取代理服务设置
            CommonParam.IsProxy = CommonFun.IniReadValue(path, "Proxy", "IsProxy") == "1";
            // Proxy settings are read only when the proxy is enabled; otherwise the CommonParam
            // proxy fields keep whatever values they already had.
            if (CommonParam.IsProxy)
            {
                CommonParam.ProxyAddress = CommonFun.IniReadValue(path, "Proxy", "ProxyAddress");
                CommonParam.ProxyPort = CommonFun.IniReadValue(path, "Proxy", "ProxyPort");
                CommonParam.ProxyName = CommonFun.IniReadValue(path, "Proxy", "ProxyName");
                CommonParam.ProxyPwd = CommonFun.IniReadValue(path, "Proxy", "ProxyPwd");
            }


            CommonParam.InterfaceAddress = CommonFun.IniReadValue(path, "Web", "HttpServer");
            int TimeOut = 0;
            // The 60000 default is replaced only when Web/WebServicesTimeOut parses as an integer.
            // For example, "30000" gives 30000, while "abc" keeps 60000.
            if (int.TryParse(CommonFun.IniReadValue(path, "Web", "WebServicesTimeOut"), out TimeOut))
            {
                CommonParam.WebTimeOut = TimeOut;
            }
            else
            {
                CommonParam.WebTimeOut = 60000;
            }

            //获取二维码参数
            string version = CommonFun.IniReadValue(path, "QRCode", "Version");
            // TryParse writes 0 into the field when it fails, so the default has to be written
            // back afterwards: an unparsable Version gives 12 and an unparsable Pixel gives 4.
            if (!int.TryParse(version, out CommonParam.QRCode.Version))
            {
                CommonParam.QRCode.Version = 12;
            }

            string pixel = CommonFun.IniReadValue(path, "QRCode", "Pixel");
            if (!int.TryParse(pixel, out CommonParam.QRCode.Pixel))
            {
                CommonParam.QRCode.Pixel = 4;
            }

            //加载数据库
            if (CommonFun.IniReadValue(path, "System", "IsRun") == "1")
            {
                // The database is initialised only when System/IsRun is "1"; App_Startup calls
                // DBHelper.Clear after this method returns either way.
                DBHelper.Initial();
            }

            //检查服务器_Update
            GCUpdata Client = new GCUpdata();
            // The update client gets the ID and URL from the config plus the executable name. It
            // is started with the Runtime flag and this application's Dispatcher.
            Client.Setting(GUID, URL, "MelraFen.exe");
            Client.Start(isRumtime, this.Dispatcher);

            //初始化USBKey
            int RESULT = CAHelper.initUsbkey("RSA");
            // Any nonzero result from initialising the key in RSA mode ends the process, so every
            // run that gets past startup has an initialised key.
            if (RESULT != 0)
            {
                MessageBox.Show("请正确插入UKey", MessageBoxStyle.HTBlue);
                Environment.Exit(0);
            }
        }
    }
}
