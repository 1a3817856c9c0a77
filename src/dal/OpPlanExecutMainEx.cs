/*
 * Reads and counts online production execution main rows, one per internal code, for plan details,
 * dashboards and reports, and moves rows to another plan detail. Completion is decided in SQL.
 * LastStepSql picks a main row's current detail rows (ExtendOne not '1') at the highest OrderNum.
 * FinishedSql requires all of those rows to have passed, and FinishTimeSql takes their latest
 * PassTime. These fragments carry a {0} placeholder for the main-table alias and are filled with
 * string.Format before use; PlAssemblyPlanDetailEx reuses FinishedSql the same way. Time ranges
 * are passed as yyyy-MM-dd HH:mm:ss text and compared with text columns.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产执行主表，一个内部码一行（表 OpPlanExecutMain）
    /// </summary>
    public class OpPlanExecutMainEx : DataObject<OpPlanExecutMainEx>
    {
        public static class _
        {
            public const string InternalCode = "InternalCode";
        }

        public string InternalCode { get; set; }

        public int AssemblyPlanDetailID { get; set; }

        public int RoutingID { get; set; }

        public int CreateUserID { get; set; }

        /// <summary>
        /// Stored as text. The range queries compare it with yyyy-MM-dd HH:mm:ss strings.
        /// </summary>
        public string CreateDate { get; set; }

        public bool IsCrossRepair { get; set; }

        public int RepairTimes { get; set; }

        /// <summary>SN 码（GetSNCodePrintData 的连接列，取自 BaInternalAndSNCode，不是本表的列）</summary>
        public string SNCode { get; set; }

        /// <summary>工单号（GetSNCodePrintData 的连接列，取自计划明细，不是本表的列）</summary>
        public string WorOrder { get; set; }

        /// <summary>物料代码（GetSNCodePrintData 的连接列，取自计划明细，不是本表的列）</summary>
        public string MaterialCode { get; set; }

        /// <summary>
        /// 内码末道工序的当前明细（ExtendOne 不为 "1"，工序顺序最大）；{0} 为主表别名
        /// </summary>
        private const string LastStepSql = " FROM OpPlanExecutDetail fd WHERE fd.PlanExecutMainID = {0}.ID AND COALESCE(fd.ExtendOne, '0') <> '1'"
            + " AND fd.OrderNum = (SELECT MAX(fx.OrderNum) FROM OpPlanExecutDetail fx WHERE fx.PlanExecutMainID = {0}.ID AND COALESCE(fx.ExtendOne, '0') <> '1')";

        /// <summary>
        /// 内码已完成（下线）的条件：末道工序的当前明细都已过序；{0} 为主表别名
        /// </summary>
        internal const string FinishedSql = "(SELECT MIN(COALESCE(fd.IsPass, 0))" + LastStepSql + ") = 1";

        /// <summary>
        /// 内码的下线时间：末道工序当前明细最后的过序时间；{0} 为主表别名
        /// </summary>
        private const string FinishTimeSql = "(SELECT MAX(fd.PassTime)" + LastStepSql + ")";

        /// <summary>
        /// 根据生产计划单明细获取所有执行表主记录
        /// </summary>
        public OpPlanExecutMainEx[] LoadByAssemblyPlanDetailID(int assemblyPlanDetailID)
        {
            return Query("SELECT * FROM opPlanExecutMain WHERE AssemblyPlanDetailID = @p0 ORDER BY ID", assemblyPlanDetailID);
        }

        /// <summary>
        /// 计划明细的完成数：末道工序已过序的内码数
        /// </summary>
        public int GetFinishCount(int assemblyPlanDetailID)
        {
            // A main row counts as finished only when every current detail at its highest OrderNum
            // has IsPass 1. For example, two current last-step rows with one unpassed give MIN 0,
            // so the code is not counted. A main row with no current detail gives NULL, which
            // never equals 1.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m WHERE m.AssemblyPlanDetailID = @p0 AND "
                + string.Format(FinishedSql, "m"), assemblyPlanDetailID));
        }

        /// <summary>
        /// 电子看板：计划明细在 [start, end] 内通过工序 procedureID 的内码数
        /// </summary>
        public int GetFinishCount_DZKB(int assemblyPlanDetailID, int procedureID, DateTime start, DateTime end)
        {
            // Counts codes with at least one passed row on the procedure inside the inclusive
            // range; a code that passed the step several times counts once. The procedure need not
            // be the last one.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m INNER JOIN OpPlanExecutDetail d ON d.PlanExecutMainID = m.ID"
                + " WHERE m.AssemblyPlanDetailID = @p0 AND d.ProcedureID = @p1 AND d.IsPass = 1 AND d.PassTime >= @p2 AND d.PassTime <= @p3",
                assemblyPlanDetailID, procedureID, start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// 直通率报表：物料（及客户，0 为全部）在日期范围内投入（建立执行主表）的内码数
        /// </summary>
        public int GetInputCount_ZTL(int productID, int customID, string startDate, string endDate)
        {
            // An id of 0 turns its own filter off, which is why productID and customID are each
            // passed twice. CreateDate is cut to the length of endDate before the upper
            // comparison, so a 10-character yyyy-MM-dd end keeps every time on that day. An empty
            // endDate cuts to '' and removes the upper bound.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m INNER JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID"
                + " WHERE (@p0 = 0 OR p.MaterialID = @p1) AND (@p2 = 0 OR p.CustomerID = @p3) AND m.CreateDate >= @p4 AND LEFT(m.CreateDate, CHAR_LENGTH(@p5)) <= @p6",
                productID, productID, customID, customID, startDate ?? "", endDate ?? "", endDate ?? ""));
        }

        /// <summary>
        /// 计划明细的下线（完成）数，即末道工序已过序的内码数（CountFinishQuantityByPlanId 用）
        /// </summary>
        public int GetOnlineCount(int planID)
        {
            // Returns the finished count, the same figure as GetFinishCount, not the number of
            // codes started; GetOnlineCount1 gives that.
            return GetFinishCount(planID);
        }

        /// <summary>
        /// 计划明细的上线数：已建立执行主表的内码数
        /// </summary>
        public int GetOnlineCount1(int planID)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT InternalCode) FROM opPlanExecutMain WHERE AssemblyPlanDetailID = @p0", planID));
        }

        /// <summary>
        /// 计划明细在 [start, end] 内下线（末道工序过序）的内码数
        /// </summary>
        public int GetOnlineCount_DZKB(int planID, DateTime start, DateTime end)
        {
            // The three fragments are formatted together so each {0} becomes m. A code counts only
            // if it is finished and the latest PassTime of its last step lies in the range. A code
            // whose final pass came after end is left out, even if its earlier steps fell inside.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m WHERE m.AssemblyPlanDetailID = @p0 AND "
                + string.Format(FinishedSql + " AND " + FinishTimeSql + " >= @p1 AND " + FinishTimeSql + " <= @p2", "m"),
                planID, start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// 计划明细在 [start, end] 内上线（建立执行主表）的内码数
        /// </summary>
        public int GetOnlineCount1_DZKB(int planID, DateTime start, DateTime end)
        {
            // Counts codes by when their main row was created, regardless of progress.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT InternalCode) FROM opPlanExecutMain WHERE AssemblyPlanDetailID = @p0 AND CreateDate >= @p1 AND CreateDate <= @p2",
                planID, start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// 计划明细的包装数：装入该计划包装箱的 SN 数
        /// </summary>
        public int GetPackageCount(int planID)
        {
            // Counts distinct SNCode values in package children across all boxes of the plan
            // detail, so an SN packed into two boxes counts once.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT c.SNCode) FROM opPackageChild c INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID"
                + " INNER JOIN opPackageMain pm ON pm.ID = d.PackMainID WHERE pm.AssemblyPlanDetailID = @p0", planID));
        }

        /// <summary>
        /// 计划明细在 [start, end] 内装箱的 SN 数
        /// </summary>
        public int GetPackageCount_DZKB(int planID, DateTime start, DateTime end)
        {
            // Same count, limited by the child row's CreateDate and inclusive at both ends.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT c.SNCode) FROM opPackageChild c INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID"
                + " INNER JOIN opPackageMain pm ON pm.ID = d.PackMainID WHERE pm.AssemblyPlanDetailID = @p0 AND c.CreateDate >= @p1 AND c.CreateDate <= @p2",
                planID, start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// 计划明细在 [start, end] 内通过包装工序 boProcedureID 的内码数（按工艺过序计的包装数）
        /// </summary>
        public int GetPackageCountByRouting_DZKB(int assemblyPlanDetailID, int boProcedureID, DateTime start, DateTime end)
        {
            // The package count by routing is just the pass count of the packaging procedure
            // within the range.
            return GetFinishCount_DZKB(assemblyPlanDetailID, boProcedureID, start, end);
        }

        /// <summary>
        /// 打印 SN 标签的数据：内码（或 SN）对应的执行主表，带 SN、工单号和物料代码；空参数不作条件，两者都空时没有结果
        /// </summary>
        public OpPlanExecutMainEx[] GetSNCodePrintData(string internalCode, string snCode)
        {
            internalCode = internalCode ?? "";
            snCode = snCode ?? "";
            // Returning early stops two blank filters from matching every main row.
            if (internalCode == "" && snCode == "") return new OpPlanExecutMainEx[0];
            // Columns are listed so the joined SNCode, WorOrder and MaterialCode fill their
            // properties. The LEFT JOINs keep a main row with no SN mapping unless an SN filter is
            // given, because s.SNCode = @p3 then fails on NULL. A code mapped to several SNs
            // returns one row per SN.
            return Query("SELECT m.ID, m.InternalCode, m.AssemblyPlanDetailID, m.RoutingID, m.CreateUserID, m.CreateDate, m.IsCrossRepair, m.RepairTimes,"
                + " s.SNCode, p.WorOrder, p.MaterialCode FROM opPlanExecutMain m LEFT JOIN BaInternalAndSNCode s ON s.InternalCode = m.InternalCode"
                + " LEFT JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID WHERE (@p0 = '' OR m.InternalCode = @p1) AND (@p2 = '' OR s.SNCode = @p3) ORDER BY m.ID",
                internalCode, internalCode, snCode, snCode);
        }

        /// <summary>
        /// 合并栈板：工单 srcWorkOrder 第 srcNumberBox 箱中各产品的执行主表改挂到计划明细 destAssemblyPlanDetailID
        /// </summary>
        public void OpPlanExecutMainEx_Change(string srcWorkOrder, int srcNumberBox, int destAssemblyPlanDetailID)
        {
            // The IN set is the union of two code lists for the work order and box number. One
            // list takes the SN values in the box directly as internal codes; the other maps those
            // SNs to internal codes through BaInternalAndSNCode. UNION removes duplicates. Only
            // the main rows move to the destination plan detail; detail rows are not touched.
            Execute("UPDATE opPlanExecutMain SET AssemblyPlanDetailID = @p0 WHERE InternalCode IN (SELECT u.Code FROM ("
                + "SELECT c.SNCode AS Code FROM opPackageChild c INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID INNER JOIN opPackageMain pm ON pm.ID = d.PackMainID"
                + " INNER JOIN PlAssemblyPlanDetail p ON p.ID = pm.AssemblyPlanDetailID WHERE p.WorOrder = @p1 AND d.BoxNumber = @p2"
                + " UNION SELECT s.InternalCode FROM BaInternalAndSNCode s INNER JOIN opPackageChild c ON c.SNCode = s.SNCode INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID"
                + " INNER JOIN opPackageMain pm ON pm.ID = d.PackMainID INNER JOIN PlAssemblyPlanDetail p ON p.ID = pm.AssemblyPlanDetailID WHERE p.WorOrder = @p3 AND d.BoxNumber = @p4) u)",
                destAssemblyPlanDetailID, srcWorkOrder, srcNumberBox, srcWorkOrder, srcNumberBox);
        }

        /// <summary>
        /// 取线别上最后建立的执行主表（丝印取最后的生产计划）；lineID 为 0 时不限线别，没有时返回 null
        /// </summary>
        public OpPlanExecutMainEx OpPlanExecutMainEx_GetLast(int lineID)
        {
            // Picks the latest row by CreateDate, and the larger ID breaks ties between rows
            // created in the same second.
            OpPlanExecutMainEx[] rows = Query("SELECT m.* FROM opPlanExecutMain m INNER JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID"
                + " WHERE (@p0 = 0 OR p.AssemblyLineID = @p1) ORDER BY m.CreateDate DESC, m.ID DESC LIMIT 1", lineID, lineID);
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// 替换工单：取计划明细（工单）workOrderID 的第一条执行主表，没有时返回 null
        /// </summary>
        public OpPlanExecutMainEx OpPlanExecutMainEx_LoadOne(int workOrderID)
        {
            // Takes the row with the lowest ID.
            OpPlanExecutMainEx[] rows = Query("SELECT * FROM opPlanExecutMain WHERE AssemblyPlanDetailID = @p0 ORDER BY ID LIMIT 1", workOrderID);
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// 内码的执行主表，在线（opPlanExecutMain）与手持（opPlanExecutMainHH）两表合并，在线的在前
        /// </summary>
        public OpPlanExecutMainEx[] OpPlanExecutMainEx_LoadUnion(string internalCode)
        {
            // UNION ALL keeps rows from both sources. The literal Src column (0 online, 1
            // handheld) puts online rows first. ID values of handheld rows refer to
            // opPlanExecutMainHH, not opPlanExecutMain.
            return Query("SELECT * FROM (SELECT ID, InternalCode, AssemblyPlanDetailID, RoutingID, CreateUserID, CreateDate, IsCrossRepair, RepairTimes, 0 AS Src FROM opPlanExecutMain WHERE InternalCode = @p0"
                + " UNION ALL SELECT ID, InternalCode, AssemblyPlanDetailID, RoutingID, CreateUserID, CreateDate, IsCrossRepair, RepairTimes, 1 FROM opPlanExecutMainHH WHERE InternalCode = @p1) u ORDER BY Src, ID",
                internalCode, internalCode);
        }
    }
}
