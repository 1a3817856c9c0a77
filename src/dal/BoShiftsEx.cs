/*
 * Maps a line's shifts and checks a shift before saving. Seconds turns HH:mm:ss text into seconds
 * of the day, and Segments turns a start and end into half-open intervals split at midnight.
 * Overlap compares two such interval lists. BoShiftsRestTimeEx reuses these three helpers for rest
 * breaks and working spans.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 班次（表 boShifts）
    /// </summary>
    public class BoShiftsEx : DataObject<BoShiftsEx>
    {
        public int LineID { get; set; }

        public int OrderNum { get; set; }

        public string Name { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public bool IsForbidden { get; set; }

        public DateTime TS { get; set; }

        /// <summary>
        /// 一次取回产线的所有班次（按顺序号、开始时间）
        /// </summary>
        public BoShiftsEx[] LoadByLineID(int lineID)
        {
            // COALESCE gives "" instead of null for Name, StartTime and EndTime. Ordering by
            // StartTime is text order, which matches time order for zero-padded HH:mm:ss.
            return Query("SELECT ID, LineID, OrderNum, COALESCE(Name, '') AS Name, COALESCE(StartTime, '') AS StartTime,"
                + " COALESCE(EndTime, '') AS EndTime, IsForbidden, TS FROM boShifts WHERE LineID = @p0 ORDER BY OrderNum, StartTime, ID", lineID);
        }

        /// <summary>
        /// 保存前检查：时间为 HH:mm:ss 且起止不同，同产线其他未停用班次不重名、时间不重叠；不通过则抛出异常
        /// </summary>
        public void ValidateBeforeSave(int lineID, BoShiftsEx shift)
        {
            if (shift == null) throw new Exception("班次不能为空！");
            // Segments runs before the IsForbidden check, so a disabled shift still needs valid,
            // different times but skips the name and overlap checks.
            List<int[]> segments = Segments(shift.StartTime, shift.EndTime);
            if (shift.IsForbidden) return;
            // ID <> @p1 leaves the shift itself out when it is edited; a new shift with ID 0 is
            // compared with every enabled shift of the line. A stored shift with bad times makes
            // Segments throw here as well.
            foreach (BoShiftsEx other in Query("SELECT * FROM boShifts WHERE LineID = @p0 AND ID <> @p1 AND COALESCE(IsForbidden, 0) = 0", lineID, shift.ID))
            {
                // Names are compared trimmed and case-sensitive, and blank names never clash.
                if ((other.Name ?? "").Trim() != "" && (other.Name ?? "").Trim() == (shift.Name ?? "").Trim())
                    throw new Exception("该产线已有同名班次：" + other.Name.Trim());
                if (Overlap(segments, Segments(other.StartTime, other.EndTime)))
                    throw new Exception("班次时间与班次 " + other.Name + "（" + other.StartTime + "-" + other.EndTime + "）重叠！");
            }
        }

        /// <summary>
        /// 把 HH:mm:ss 起止时间换成当天的秒区间 [起, 止)；跨零点的拆成两段
        /// </summary>
        internal static List<int[]> Segments(string startTime, string endTime)
        {
            int start = Seconds(startTime), end = Seconds(endTime);
            if (start == end) throw new Exception("开始时间与结束时间不能相同！");
            List<int[]> list = new List<int[]>();
            if (start < end)
            {
                list.Add(new[] { start, end });
            }
            else
            {
                // Example: 22:00:00–06:00:00 gives [79200, 86400) and [0, 21600); an end of
                // 00:00:00 gives only [start, 86400).
                list.Add(new[] { start, 86400 });
                if (end > 0) list.Add(new[] { 0, end });
            }
            return list;
        }

        internal static int Seconds(string time)
        {
            DateTime t;
            if (!DateTime.TryParseExact((time ?? "").Trim(), "HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out t))
                throw new Exception("时间格式应为 HH:mm:ss：" + time);
            return (int)t.TimeOfDay.TotalSeconds;
        }

        internal static bool Overlap(List<int[]> a, List<int[]> b)
        {
            // Half-open test: 08:00:00–12:00:00 and 12:00:00–16:00:00 meet at 43200 and do not
            // overlap.
            return a.Any(x => b.Any(y => x[0] < y[1] && y[0] < x[1]));
        }
    }
}
