using System;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 查询条件中的日期文本（库中时间按 yyyy-MM-dd HH:mm:ss 文本存放）
    /// </summary>
    internal static class DateText
    {
        /// <summary>
        /// 开始日期统一成 yyyy-MM-dd HH:mm:ss（只有日期时为当天 00:00:00）
        /// </summary>
        internal static string DayStart(string date)
        {
            DateTime d;
            return DateTime.TryParse(date, out d) ? d.ToString("yyyy-MM-dd HH:mm:ss") : date;
        }

        /// <summary>
        /// 结束日期统一成 yyyy-MM-dd HH:mm:ss（只有日期时为当天 23:59:59）
        /// </summary>
        internal static string DayEnd(string date)
        {
            DateTime d;
            if (!DateTime.TryParse(date, out d)) return date;
            return (date.Trim().Length <= 10 ? d.Date.AddDays(1).AddSeconds(-1) : d).ToString("yyyy-MM-dd HH:mm:ss");
        }
    }
}
