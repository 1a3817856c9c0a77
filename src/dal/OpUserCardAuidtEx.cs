/*
 * Loads and saves employee card-swipe audit rows, which are keyed by assembly date and line.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 员工刷卡审核（表 OpUserCardAuidt）
    /// </summary>
    public class OpUserCardAuidtEx : DataObject<OpUserCardAuidtEx>
    {
        /// <summary>装配日期，"yyyy-MM-dd"</summary>
        public string AssemblyDate { get; set; }

        public int AssemblyLineID { get; set; }

        /// <summary>
        /// 线别 lineID（0 为全部）在装配日期范围内的刷卡审核
        /// </summary>
        public OpUserCardAuidtEx[] LoadByDateAndLine(string startDate, string endDate, int lineID)
        {
            // Cutting AssemblyDate to the length of endDate makes a yyyy-MM-dd end include that
            // whole day. An empty endDate removes the upper bound, and lineID 0 drops the line
            // filter.
            return Query("SELECT * FROM OpUserCardAuidt WHERE AssemblyDate >= @p0 AND LEFT(AssemblyDate, CHAR_LENGTH(@p1)) <= @p2 AND (@p3 = 0 OR AssemblyLineID = @p4)"
                + " ORDER BY AssemblyDate, ID", startDate ?? "", endDate ?? "", endDate ?? "", lineID, lineID);
        }

        /// <summary>
        /// 保存刷卡审核：已存在的修改，否则新增
        /// </summary>
        public void UserCardAuidtSave(OpUserCardAuidtEx row)
        {
            if (row == null) return;
            // A row whose ID is 0 or less is taken as new without asking the database.
            bool exists = row.ID > 0 && row.Exist();
            row.Edited = exists;
            row.Added = !exists;
            row.Save();
        }
    }
}
