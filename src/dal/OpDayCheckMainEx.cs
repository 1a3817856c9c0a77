/*
 * Keeps the daily check header rows, one per check with its line and date. Headers are saved one
 * at a time, loaded by line and date range, and deleted together with their detail rows.
 */
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 每日巡检记录主表（表 OpDayCheckMain）
    /// </summary>
    public class OpDayCheckMainEx : DataObject<OpDayCheckMainEx>
    {
        /// <summary>
        /// Matched by the line filter in OpDayCheckMainEx_LoadByLineAndDate unless lineID is 0.
        /// </summary>
        public int AssemblyLineID { get; set; }

        /// <summary>巡检日期，"yyyy-MM-dd" 或 "yyyy-MM-dd HH:mm:ss"</summary>
        public string CheckDate { get; set; }

        /// <summary>
        /// 删除巡检主表 id 及其明细
        /// </summary>
        public void DeleteByID(int id)
        {
            // Details go first so that no detail row is left pointing at a removed main ID. The
            // two deletes are separate calls, so if the second fails the details are already gone.
            Execute("DELETE FROM OpDayCheckDetail WHERE CheckMainID = @p0", id);
            Execute("DELETE FROM OpDayCheckMain WHERE ID = @p0", id);
        }

        /// <summary>
        /// 保存巡检主表：已存在的修改，否则新增
        /// </summary>
        public void SaveOne(OpDayCheckMainEx main)
        {
            Rows.InsertOrUpdate(main);
        }

        /// <summary>
        /// 线别 lineID（0 为全部）在日期范围内的巡检主表
        /// </summary>
        public OpDayCheckMainEx[] OpDayCheckMainEx_LoadByLineAndDate(int lineID, string startDate, string endDate)
        {
            // The date bounds work as in the detail query: null dates become "" and impose no
            // bound, and the end is matched on the leading characters of CheckDate only.
            return Query("SELECT * FROM OpDayCheckMain WHERE (@p0 = 0 OR AssemblyLineID = @p1) AND CheckDate >= @p2 AND LEFT(CheckDate, CHAR_LENGTH(@p3)) <= @p4"
                + " ORDER BY CheckDate, ID", lineID, lineID, startDate ?? "", endDate ?? "", endDate ?? "");
        }
    }
}
