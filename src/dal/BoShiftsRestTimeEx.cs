/*
 * Maps rest breaks within shifts and builds a line's daily working time by cutting the breaks out
 * of the shifts. The loader returns new, unsaved objects whose StartTime and EndTime mark working
 * spans. ValidateBeforeSave checks a break against its shift and its sibling breaks. Both rely on
 * the second-of-day helpers on BoShiftsEx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 班休时间（表 boShiftsRestTime）
    /// </summary>
    public class BoShiftsRestTimeEx : DataObject<BoShiftsRestTimeEx>
    {
        public int ShiftsID { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public DateTime TS { get; set; }

        /// <summary>
        /// 产线一天的工作时段（未停用班次减去班休，跨零点的拆开，按开始时间排序）；没有班次时用计划排程的默认班次
        /// </summary>
        public BoShiftsRestTimeEx[] BoShiftsRestTimeEx_LoadByLineId(int lineID)
        {
            BoShiftsEx[] shifts = new BoShiftsEx().LoadByLineID(lineID).Where(s => !s.IsForbidden).ToArray();
            if (shifts.Length == 0)
            {
                // These fallback shifts have ID 0, so only breaks stored with ShiftsID 0 would cut
                // them.
                shifts = new[] { new BoShiftsEx { StartTime = "08:30:00", EndTime = "12:30:00" },
                    new BoShiftsEx { StartTime = "13:30:00", EndTime = "17:30:00" }, new BoShiftsEx { StartTime = "18:30:00", EndTime = "21:30:00" } };
            }
            BoShiftsRestTimeEx[] rests = Query("SELECT a.* FROM boShiftsRestTime a INNER JOIN boShifts b ON b.ID = a.ShiftsID WHERE b.LineID = @p0", lineID);
            List<BoShiftsRestTimeEx> spans = new List<BoShiftsRestTimeEx>();
            foreach (BoShiftsEx shift in shifts)
            {
                // A break crossing midnight becomes two cuts, and sorting by start lets the walk
                // below move left to right.
                List<int[]> cuts = rests.Where(r => r.ShiftsID == shift.ID).SelectMany(r => BoShiftsEx.Segments(r.StartTime, r.EndTime)).OrderBy(r => r[0]).ToList();
                foreach (int[] seg in BoShiftsEx.Segments(shift.StartTime, shift.EndTime))
                {
                    int from = seg[0];
                    // Example: a shift from 08:00:00 to 12:00:00 with a break from 10:00:00 to
                    // 10:15:00 yields spans 08:00:00–10:00:00 and 10:15:00–12:00:00. The variable
                    // from moves to the later of itself and the break end, so overlapping breaks
                    // leave no gap. A break running past the segment end leaves no tail.
                    foreach (int[] cut in cuts.Where(c => c[1] > seg[0] && c[0] < seg[1]))
                    {
                        if (cut[0] > from) spans.Add(Span(shift.ID, from, cut[0]));
                        from = Math.Max(from, cut[1]);
                    }
                    if (from < seg[1]) spans.Add(Span(shift.ID, from, seg[1]));
                }
            }
            // Ordinal text order on zero-padded HH:mm:ss is time order.
            return spans.OrderBy(s => s.StartTime, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// 保存前检查：时间为 HH:mm:ss，班休在其班次时间内，且不与该班次其他班休重叠；不通过则抛出异常
        /// </summary>
        public void ValidateBeforeSave(BoShiftsRestTimeEx newRestTime)
        {
            if (newRestTime == null) throw new Exception("班休时间不能为空！");
            List<int[]> rest = BoShiftsEx.Segments(newRestTime.StartTime, newRestTime.EndTime);
            BoShiftsEx shift = new BoShiftsEx { ID = newRestTime.ShiftsID };
            // The existence check runs before Load and gives its own message for an unknown
            // ShiftsID.
            if (!shift.Exist()) throw new Exception("班休所属的班次不存在！");
            shift.Load();
            List<int[]> shiftSegments = BoShiftsEx.Segments(shift.StartTime, shift.EndTime);
            // Each break segment must fit inside a single shift segment. A break from 23:00:00 to
            // 01:00:00 fits a 22:00:00–06:00:00 shift, because each half lies in one of the
            // shift's halves.
            if (!rest.All(r => shiftSegments.Any(s => s[0] <= r[0] && r[1] <= s[1])))
                throw new Exception("班休时间必须在班次时间（" + shift.StartTime + "-" + shift.EndTime + "）内！");
            // The break itself is left out by ID, and a new break with ID 0 is checked against
            // every break of its shift.
            foreach (BoShiftsRestTimeEx other in Query("SELECT * FROM boShiftsRestTime WHERE ShiftsID = @p0 AND ID <> @p1", newRestTime.ShiftsID, newRestTime.ID))
            {
                if (BoShiftsEx.Overlap(rest, BoShiftsEx.Segments(other.StartTime, other.EndTime)))
                    throw new Exception("班休时间与 " + other.StartTime + "-" + other.EndTime + " 重叠！");
            }
        }

        private static BoShiftsRestTimeEx Span(int shiftsID, int from, int to)
        {
            return new BoShiftsRestTimeEx { ShiftsID = shiftsID, StartTime = Time(from), EndTime = Time(to) };
        }

        private static string Time(int seconds)
        {
            // A span ending at midnight has 86400 seconds and is written as 23:59:59, because the
            // hh format would show 00.
            return seconds >= 86400 ? "23:59:59" : TimeSpan.FromSeconds(seconds).ToString(@"hh\:mm\:ss");
        }
    }
}
