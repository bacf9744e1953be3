namespace MelraFen
{
    /// <summary>
    /// 日期选择共用状态
    /// </summary>
    public static class DatePickerCalendar
    {
        /// <summary>
        /// 最近一次改动的是起始日期（true）还是截止日期（false）
        /// </summary>
        public static bool IsStarTime { get; set; }
    }
}
