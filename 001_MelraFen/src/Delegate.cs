using System;

namespace MelraFen
{
    /// <summary>
    /// 控制页面跳转事件
    /// </summary>
    /// <param name="obj"></param>
    public delegate void JumpSheet(Object obj);
}
