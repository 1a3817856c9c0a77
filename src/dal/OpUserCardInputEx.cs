/*
 * Loads and saves employee card-swipe input rows by assembly date and line. The date and line
 * filters work the same way as for the audit rows.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 员工刷卡录入（表 OpUserCardInput）
    /// </summary>
    public class OpUserCardInputEx : DataObject<OpUserCardInputEx>
    {
        /// <summary>装配日期，"yyyy-MM-dd"</summary>
        public string AssemblyDate { get; set; }

        public int AssemblyLineID { get; set; }

        /// <summary>
        /// 保存刷卡录入：已存在的修改，否则新增
        /// </summary>
        public void SaveOne(OpUserCardInputEx row)
        {
            Rows.InsertOrUpdate(row);
        }

        /// <summary>
        /// 装配日期为 date（空为全部）、线别为 lineID（0 为全部）的刷卡录入
        /// </summary>
        public OpUserCardInputEx[] LoadByAssemblyDate(string date, int lineID)
        {
            date = date ?? "";
            // Only the first 10 characters are compared, so a date with a time part still matches
            // every row of that day. An empty date makes @p0 = '' true and returns all dates.
            return Query("SELECT * FROM OpUserCardInput WHERE (@p0 = '' OR LEFT(AssemblyDate, 10) = LEFT(@p1, 10)) AND (@p2 = 0 OR AssemblyLineID = @p3) ORDER BY AssemblyDate, ID",
                date, date, lineID, lineID);
        }

        /// <summary>
        /// 线别 lineID（0 为全部）在装配日期范围内的刷卡录入
        /// </summary>
        public OpUserCardInputEx[] LoadByDateAndLine(string startDate, string endDate, int lineID)
        {
            // Same range rule as the audit rows. An empty endDate removes the upper bound, and an
            // empty startDate keeps every non-NULL date.
            return Query("SELECT * FROM OpUserCardInput WHERE AssemblyDate >= @p0 AND LEFT(AssemblyDate, CHAR_LENGTH(@p1)) <= @p2 AND (@p3 = 0 OR AssemblyLineID = @p4)"
                + " ORDER BY AssemblyDate, ID", startDate ?? "", endDate ?? "", endDate ?? "", lineID, lineID);
        }
    }
}
