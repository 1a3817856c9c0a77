/*
 * Stores and reads the detail rows of a daily check, each linked to an OpDayCheckMain row through
 * CheckMainID. Details are written in a batch under a main ID or one at a time, deleted by main ID
 * or by their own ID, and read per main or by the main row's line and date range through a join.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 每日巡检记录明细（表 OpDayCheckDetail）
    /// </summary>
    public class OpDayCheckDetailEx : DataObject<OpDayCheckDetailEx>
    {
        /// <summary>巡检主表 ID</summary>
        public int CheckMainID { get; set; }

        /// <summary>
        /// 把明细挂到巡检主表 mainID 下并逐条新增
        /// </summary>
        public void SaveToDB(OpDayCheckDetailEx[] details, int mainID)
        {
            if (details == null) return;
            foreach (OpDayCheckDetailEx detail in details)
            {
                // Null entries are skipped, and a null array writes nothing.
                if (detail == null) continue;
                // CheckMainID is overwritten before Added and Save, so every detail lands under
                // mainID whatever it held before.
                detail.CheckMainID = mainID;
                detail.Added = true;
                detail.Save();
            }
        }

        /// <summary>
        /// 删除巡检主表 mainID 的全部明细
        /// </summary>
        public void DeleteByMainID(int mainID)
        {
            Execute("DELETE FROM OpDayCheckDetail WHERE CheckMainID = @p0", mainID);
        }

        /// <summary>
        /// 删除 ID 为 id 的巡检明细
        /// </summary>
        public void DeleteByID(int id)
        {
            Execute("DELETE FROM OpDayCheckDetail WHERE ID = @p0", id);
        }

        /// <summary>
        /// 保存巡检明细：已存在的修改，否则新增
        /// </summary>
        public void SaveOne(OpDayCheckDetailEx detail)
        {
            // Nothing assigns CheckMainID here, so the caller fills it in first.
            Rows.InsertOrUpdate(detail);
        }

        /// <summary>
        /// 巡检主表 mainID 的明细
        /// </summary>
        public OpDayCheckDetailEx[] GetByCheckMainID(int mainID)
        {
            return Query("SELECT * FROM OpDayCheckDetail WHERE CheckMainID = @p0 ORDER BY ID", mainID);
        }

        /// <summary>
        /// 线别 lineID（0 为全部）在日期范围内的巡检主表的明细
        /// </summary>
        public OpDayCheckDetailEx[] OpDayCheckDetailEx_LoadByLineAndDate(int lineID, string startDate, string endDate)
        {
            // lineID 0 turns off the line test. Null dates become "": an empty startDate sets no
            // lower bound, and an empty endDate makes LEFT take 0 characters, so the upper test
            // always holds. Only as many leading characters of CheckDate as endDate has are
            // compared, so a 10-character day keeps the "yyyy-MM-dd HH:mm:ss" rows of that day.
            return Query("SELECT d.* FROM OpDayCheckDetail d INNER JOIN OpDayCheckMain m ON m.ID = d.CheckMainID WHERE (@p0 = 0 OR m.AssemblyLineID = @p1)"
                + " AND m.CheckDate >= @p2 AND LEFT(m.CheckDate, CHAR_LENGTH(@p3)) <= @p4 ORDER BY m.CheckDate, m.ID, d.ID",
                lineID, lineID, startDate ?? "", endDate ?? "", endDate ?? "");
        }
    }
}
