/*
 * Runs one delegate on a BackgroundWorker thread and a second one after it finishes, reporting
 * through ControlFactory status calls. Start shows the status and the first message, progress
 * reports update it, and completion hides it before the done delegate runs.
 */
using System;
using System.ComponentModel;
using MelraFen.Common;

namespace MelraFen
{
    /// <summary>
    /// 后台执行任务，期间在主窗体状态框显示等待信息（经ControlFactory的ShowStatus、SetStatus、HidStatus），
    /// 完成后在界面线程执行完成任务。两个任务收到的参数都是执行任务的BackgroundWorker，可ReportProgress(百分比, 提示)。
    /// </summary>
    public class MyProgress
    {
        private readonly BackgroundWorker _worker = new BackgroundWorker();
        private readonly string _message;
        private readonly string _textOnly;

        public MyProgress(string message, dojob work, dojob done)
            : this(message, work, done, false)
        {
        }

        /// <summary>
        /// textOnly为true时状态框只显示文字、不显示进度条
        /// </summary>
        public MyProgress(string message, dojob work, dojob done, bool textOnly)
        {
            _message = message;
            // Kept as the string "True" or "False" because it travels inside the object arrays of
            // every status call.
            _textOnly = textOnly.ToString();
            _worker.WorkerReportsProgress = true;
            _worker.DoWork += (s, e) => work(_worker);
            _worker.ProgressChanged += (s, e) => ControlFactory.GetControl("SetStatus", new object[] { e.UserState, e.ProgressPercentage, _textOnly });
            _worker.RunWorkerCompleted += (s, e) =>
            {
                // A failed work delegate is only logged; the status still hides and done still
                // runs, so done must cope with results that work never produced.
                if (e.Error != null)
                {
                    CommonFun.Log("MyProgress后台任务发生异常", e.Error.ToString());
                }
                ControlFactory.GetControl("HidStatus");
                // 完成任务的异常（如查无数据的应答）只记日志，页面保持原样
                try
                {
                    done(_worker);
                }
                catch (Exception ex)
                {
                    CommonFun.Log("MyProgress完成任务发生异常", ex.ToString());
                }
            };
        }

        public void Start()
        {
            ControlFactory.GetControl("ShowStatus", new object[] { _textOnly });
            ControlFactory.GetControl("SetStatus", new object[] { _message, 0, _textOnly });
            // RunWorkerAsync throws InvalidOperationException while this worker is still busy, so
            // Start must not be called again before completion.
            _worker.RunWorkerAsync();
        }
    }
}
