// 代替产品的升级程序 Update.dll 及其升级服务器（都不可得）：只有程序调用的 GCUpdata、UpdateCommon。
// 升级地址应答纯文本的最新版本号；比运行中的程序新时置 CommonParam.IsReStart，退出时由 Support.exe 覆盖文件。
using System;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Threading;

namespace Update
{
    /// <summary>
    /// 升级状态
    /// </summary>
    public static class UpdateCommon
    {
        /// <summary>
        /// 是否询问（程序只赋值）
        /// </summary>
        public static bool IsQuestion = false;

        /// <summary>
        /// 是否用户点击升级（要告诉用户检查结果）
        /// </summary>
        public static bool IsClick = false;
    }

    /// <summary>
    /// 检查升级
    /// </summary>
    public class GCUpdata
    {
        private static string id = string.Empty;
        private static string url = string.Empty;
        private static string exe = "MelraFen.exe";

        /// <summary>
        /// 保存程序标识、升级地址和主程序名，之后的 Start 都用它们
        /// </summary>
        public void Setting(string id, string url, string exe)
        {
            GCUpdata.id = id;
            GCUpdata.url = url;
            GCUpdata.exe = exe;
        }

        /// <summary>
        /// 在后台向升级地址查最新版本并与运行中的版本比较；runtime 为 false 时不检查
        /// </summary>
        public void Start(bool runtime, Dispatcher dispatcher)
        {
            if (!runtime)
            {
                return;
            }
            ThreadPool.QueueUserWorkItem(o =>
            {
                string msg;
                try
                {
                    Version newest = new Version(new WebClient().DownloadString(url + "?id=" + Uri.EscapeDataString(id) + "&exe=" + Uri.EscapeDataString(exe)).Trim());
                    Version current = AssemblyName.GetAssemblyName(AppDomain.CurrentDomain.BaseDirectory + exe).Version;
                    if (newest <= current)
                    {
                        msg = "当前已是最新版本。";
                    }
                    else
                    {
                        msg = "发现新版本 " + newest + "，退出程序时升级。";
                        // CommonParam 在 MelraFen.Common 中，此处不引用它
                        Type.GetType("MelraFen.Common.CommonParam, MelraFen.Common").GetProperty("IsReStart").SetValue(null, true, null);
                    }
                }
                catch (Exception ex)
                {
                    msg = "检查升级失败：" + ex.Message;
                }
                if (UpdateCommon.IsClick)
                {
                    dispatcher.BeginInvoke(new Action(() => MessageBox.Show(msg, "升级")));
                }
            });
        }
    }
}
