/*
 * Attribute applied only to classes, given a name, a description and a record flag.
 */
using System;

namespace MelraFen
{
    /// <summary>
    /// 页面记录标记（HTBasePage上以空值标记）
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PanelRecordAttribute : Attribute
    {
        public PanelRecordAttribute(string name, string description, bool isRecord)
        {
        }
    }
}
