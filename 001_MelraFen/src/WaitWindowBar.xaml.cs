/*
 * Progress window whose BackgroundWorker starts once the window has loaded. Progress reports move
 * the bar and replace the message, and on completion the window closes itself before running the
 * done delegate.
 */
using System;
using System.ComponentModel;
using System.Windows;
using MelraFen.Common;

namespace MelraFen
{
    /// <summary>
    /// 等待窗口：显示后在后台执行任务并显示进度，任务结束后关闭自身，再在界面线程执行完成任务。
    /// 两个任务收到的参数都是执行任务的BackgroundWorker。
    /// </summary>
    public partial class WaitWindowBar : Window
    {
        private readonly BackgroundWorker _worker = new BackgroundWorker();

        public WaitWindowBar(string message, dojob work, dojob done)
        {
            InitializeComponent();
            tbMessage.Text = message;
            _worker.WorkerReportsProgress = true;
            _worker.DoWork += (s, e) => work(_worker);
            _worker.ProgressChanged += (s, e) =>
            {
                Bar.Value = e.ProgressPercentage;
                // A report without a user state moves the bar but keeps the current text.
                if (e.UserState != null)
                    tbMessage.Text = e.UserState.ToString();
            };
            _worker.RunWorkerCompleted += (s, e) =>
            {
                // A failed work delegate is only logged, and done still runs after the window has
                // closed, so done must cope with missing results.
                if (e.Error != null)
                {
                    CommonFun.Log("WaitWindowBar后台任务发生异常", e.Error.ToString());
                }
                Close();
                // 完成任务的异常（如查无数据的应答）只记日志，页面保持原样
                try
                {
                    done(_worker);
                }
                catch (Exception ex)
                {
                    CommonFun.Log("WaitWindowBar完成任务发生异常", ex.ToString());
                }
            };
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            _worker.RunWorkerAsync();
        }
    }
}
