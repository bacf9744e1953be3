/*
 * Proxy settings dialog. Loading fills the controls from the configuration file's Proxy section.
 * Saving sets the matching CommonParam values, writes the same five keys back and closes with
 * DialogResult true.
 */
using System.Windows;
using MelraFen.Common;

namespace MelraFen
{
    /// <summary>
    /// 代理设置：读写Config.ini的[Proxy]（IsProxy、ProxyAddress、ProxyPort、ProxyName、ProxyPwd），
    /// 保存后同时更新CommonParam，当前运行即按新设置访问服务器
    /// </summary>
    public partial class SetProxyWindow : Window
    {
        public SetProxyWindow()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            string path = CommonParam.GetConfigPath;
            // Only the stored text "1" ticks the box; a missing or any other value leaves it
            // unticked.
            chkProxy.IsChecked = CommonFun.IniReadValue(path, "Proxy", "IsProxy") == "1";
            txtAddress.Text = CommonFun.IniReadValue(path, "Proxy", "ProxyAddress");
            txtPort.Text = CommonFun.IniReadValue(path, "Proxy", "ProxyPort");
            txtName.Text = CommonFun.IniReadValue(path, "Proxy", "ProxyName");
            txtPwd.Password = CommonFun.IniReadValue(path, "Proxy", "ProxyPwd");
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            string path = CommonParam.GetConfigPath;
            // Address, port and name are trimmed, while the password is kept exactly as typed, and
            // the same values go both to CommonParam and to the file.
            CommonParam.IsProxy = chkProxy.IsChecked == true;
            CommonParam.ProxyAddress = txtAddress.Text.Trim();
            CommonParam.ProxyPort = txtPort.Text.Trim();
            CommonParam.ProxyName = txtName.Text.Trim();
            CommonParam.ProxyPwd = txtPwd.Password;
            // The check box is written as "1" or "0", the form Window_Loaded reads back.
            CommonFun.IniWriteValue(path, "Proxy", "IsProxy", CommonParam.IsProxy ? "1" : "0");
            CommonFun.IniWriteValue(path, "Proxy", "ProxyAddress", CommonParam.ProxyAddress);
            CommonFun.IniWriteValue(path, "Proxy", "ProxyPort", CommonParam.ProxyPort);
            CommonFun.IniWriteValue(path, "Proxy", "ProxyName", CommonParam.ProxyName);
            CommonFun.IniWriteValue(path, "Proxy", "ProxyPwd", CommonParam.ProxyPwd);
            this.DialogResult = true;
        }
    }
}
