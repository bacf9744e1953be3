using System;

namespace MelraFen
{
    /// <summary>
    /// 消息弹出框
    /// </summary>
    public enum MessageBoxStyle
    {
        /// <summary>
        /// The style chosen for the message pop-up.
        /// </summary>
        HTBlue = 0,
        HTOrange
    }

    /// <summary>
    /// 消息弹出框的Demo图标
    /// </summary>
    public enum MessageBoxIco
    {
        /// <summary>
        /// The icon shown on the pop-up; NONE means no icon is shown.
        /// </summary>
        ICON_SUCCE = 0,
        ICON_WARNING,
        ICON_WRONG,
        ICON_PROBLEM,
        NONE
    }

    /// <summary>
    /// 执行任务
    /// </summary>
    /// <param name="objs"></param>
    public delegate void dojob(Object objs);
}
