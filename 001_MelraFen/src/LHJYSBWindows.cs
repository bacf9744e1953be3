/*
 * Four windows that add no members of their own; each differs only in the code string, "1" to "4",
 * passed to LHJYSBBasePage's constructor, so all their behaviour comes from that base page and
 * depends on the code.
 */
namespace MelraFen
{
    /// <summary>
    /// 灵活就业人员日常申报
    /// </summary>
    public class LHJYRCSBWindows : LHJYSBBasePage
    {
        public LHJYRCSBWindows() : base("1") { }
    }

    /// <summary>
    /// 灵活就业人员补缴申报
    /// </summary>
    public class LHJYBTSBWindows : LHJYSBBasePage
    {
        public LHJYBTSBWindows() : base("2") { }
    }

    /// <summary>
    /// 灵活就业人员日常申报（2022年缓缴专用）
    /// </summary>
    public class LHJYRCSBHJWindows : LHJYSBBasePage
    {
        public LHJYRCSBHJWindows() : base("3") { }
    }

    /// <summary>
    /// 灵活就业人员补缴申报（2022年缓缴专用）
    /// </summary>
    public class LHJYBTSBHJWindows : LHJYSBBasePage
    {
        public LHJYBTSBHJWindows() : base("4") { }
    }
}
