/*
 * Reads and updates the execution rows of OpPlanExecutDetail, one per procedure step of a unit,
 * reached through opPlanExecutMain by internal code. A row is current unless ExtendOne is "1",
 * with NULL read as "0", and most unit queries and updates keep to current rows. The pass and
 * repair updates change IsPass, IsRepair, CheckResult, RepairMarket and the time columns, and the
 * lookup and count queries then read those columns. The count methods return distinct internal
 * codes joined to PlAssemblyPlanDetail by work order, plan detail, line or product. Times are
 * stored as "yyyy-MM-dd HH:mm:ss" strings and compared as text, so every DateTime bound is
 * formatted that way before it is bound.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产执行明细，内部码的每个工序一行（表 OpPlanExecutDetail）
    /// </summary>
    public class OpPlanExecutDetailEx : DataObject<OpPlanExecutDetailEx>
    {
        /// <summary>
        /// Holds the PlanExecutMainID column name as a compile-time string, so code can name the
        /// column without a literal.
        /// </summary>
        public static class _
        {
            public const string PlanExecutMainID = "PlanExecutMainID";
        }

        /// <summary>
        /// Links the step to its opPlanExecutMain row, which carries the internal code and the plan
        /// detail.
        /// </summary>
        public int PlanExecutMainID { get; set; }

        public int ProcedureID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        /// <summary>
        /// Position of the step in the route. Ordering uses it, and LoadByInternalCode compares it
        /// to find earlier steps.
        /// </summary>
        public int OrderNum { get; set; }

        public int WorkPartID { get; set; }

        public string WorkPartCode { get; set; }

        public string WorkPartName { get; set; }

        public decimal LowerFPY { get; set; }

        public bool IsDataCollect { get; set; }

        public bool IsAutoReadLocalFile { get; set; }

        /// <summary>
        /// Set to 1 by Edit and updateSNWG and back to 0 by updateRepair; every count query keys on
        /// it.
        /// </summary>
        public bool IsPass { get; set; }

        /// <summary>
        /// Written as "yyyy-MM-dd HH:mm:ss" by the updates here, and compared as text in the range
        /// and window queries.
        /// </summary>
        public string PassTime { get; set; }

        public bool CheckResult { get; set; }

        public int? OperatorID { get; set; }

        /// <summary>
        /// Written together with PassTime. It sorts the union query and bounds the dates in the
        /// pass-rate report.
        /// </summary>
        public string OperatorDate { get; set; }

        /// <summary>
        /// Set to 1 by updateRepair and cleared by Edit and updateSNWG.
        /// </summary>
        public bool IsRepair { get; set; }

        /// <summary>
        /// Set to "1" by SetRepairMarket; nothing here clears it.
        /// </summary>
        public string RepairMarket { get; set; }

        /// <summary>"0" 为当前记录，"1" 为已被替代的记录</summary>
        public string ExtendOne { get; set; }

        /// <summary>OQC 不合格时置 "1"，标识批次</summary>
        public string ExtendTwo { get; set; }

        public DateTime TS { get; set; }

        public int F_IsFirstProcedure { get; set; }

        public int F_IsLastProcedure { get; set; }

        /// <summary>投入数量（直通率报表按工序汇总的结果列）</summary>
        public int WorkQuantity { get; set; }

        private const string UnitRows = "SELECT d.* FROM OpPlanExecutDetail d INNER JOIN opPlanExecutMain m ON m.ID = d.PlanExecutMainID WHERE m.InternalCode = @p0";

        private const string PassedUnits = "SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m INNER JOIN OpPlanExecutDetail d ON d.PlanExecutMainID = m.ID"
            + " INNER JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID WHERE d.IsPass = 1 AND ";

        /// <summary>
        /// 保存本条已修改（Edited）的明细，返回更新的行数
        /// </summary>
        public int Edit2()
        {
            // An object without the Edited flag saves nothing and reports 0.
            if (!Edited) return 0;
            // The count comes from Exist() before Save runs, so it is 1 only when Exist() held
            // beforehand, whatever Save then does.
            int rows = Exist() ? 1 : 0;
            Save();
            return rows;
        }

        /// <summary>
        /// 内码在工序 procedureID、工位 workPartID 上的当前明细置为过序
        /// </summary>
        public void Edit(string internalCode, int procedureID, int workPartID)
        {
            // One timestamp string goes into both PassTime and OperatorDate, so the two match
            // exactly.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Clears IsRepair as it passes the step. It matches every current row with this
            // procedure and work part under any main row carrying the internal code.
            Execute("UPDATE OpPlanExecutDetail SET IsPass = 1, CheckResult = 1, IsRepair = 0, PassTime = @p0, OperatorDate = @p1 WHERE COALESCE(ExtendOne, '0') <> '1' AND ProcedureID = @p2"
                + " AND WorkPartID = @p3 AND PlanExecutMainID IN (SELECT ID FROM opPlanExecutMain WHERE InternalCode = @p4)", now, now, procedureID, workPartID, internalCode);
        }

        /// <summary>
        /// 内码的全部当前工序明细，按工序顺序
        /// </summary>
        public OpPlanExecutDetailEx[] GetAllProcedure(string internalCode)
        {
            // COALESCE makes rows whose ExtendOne is NULL count as current.
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' ORDER BY d.OrderNum, d.ID", internalCode);
        }

        /// <summary>
        /// 内码在工序 procedureID 上的当前明细；procedureID 为空时不限工序
        /// </summary>
        public OpPlanExecutDetailEx[] GetCurrentWorkSerial(string procedureID, string internalCode)
        {
            // The procedure arrives as a string. Null or blank becomes "", which the SQL reads as
            // any procedure.
            procedureID = (procedureID ?? "").Trim();
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' AND (@p1 = '' OR d.ProcedureID = @p2) ORDER BY d.OrderNum, d.ID", internalCode, procedureID, procedureID);
        }

        /// <summary>
        /// 内码在工序 procedureID 上处于返修（IsRepair）的当前明细
        /// </summary>
        public OpPlanExecutDetailEx[] GetCurrentWorkIsRepair(string procedureID, string internalCode)
        {
            procedureID = (procedureID ?? "").Trim();
            // IsRepair is set by updateRepair and cleared by Edit and updateSNWG, so these are
            // steps still waiting for repair.
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' AND d.IsRepair = 1 AND (@p1 = '' OR d.ProcedureID = @p2) ORDER BY d.OrderNum, d.ID", internalCode, procedureID, procedureID);
        }

        /// <summary>
        /// 内码在工序 procedureID 上被 OQC 判不良标识（ExtendTwo 为 "1"）的明细
        /// </summary>
        public OpPlanExecutDetailEx[] GetOQC_Bad1(string procedureID, string internalCode)
        {
            procedureID = (procedureID ?? "").Trim();
            // ExtendOne is not tested here, so replaced rows marked by OQC are returned too.
            return Query(UnitRows + " AND d.ExtendTwo = '1' AND (@p1 = '' OR d.ProcedureID = @p2) ORDER BY d.OrderNum, d.ID", internalCode, procedureID, procedureID);
        }

        /// <summary>
        /// 给内码在工序 procedureID 上的当前明细打返修标记（RepairMarket 置 "1"）
        /// </summary>
        public void SetRepairMarket(string procedureID, string internalCode)
        {
            procedureID = (procedureID ?? "").Trim();
            // An empty procedureID marks every current row of the unit.
            Execute("UPDATE OpPlanExecutDetail SET RepairMarket = '1' WHERE COALESCE(ExtendOne, '0') <> '1' AND (@p0 = '' OR ProcedureID = @p1)"
                + " AND PlanExecutMainID IN (SELECT ID FROM opPlanExecutMain WHERE InternalCode = @p2)", procedureID, procedureID, internalCode);
        }

        /// <summary>
        /// UPPH：线别（0 为全部）上产品（0 为全部）在 [startDate, endDate] 内通过工序 procedureID 的内码数
        /// </summary>
        public int GetProceducePassQty(int lineID, int procedureID, int productID, string startDate, string endDate)
        {
            // lineID 0 and productID 0 turn off their filters. Null dates become "" and set no
            // bound. The end is matched on the leading characters of PassTime: a 10-character
            // endDate keeps the passes of that whole day.
            return Convert.ToInt32(Scalar(PassedUnits + "(@p0 = 0 OR p.AssemblyLineID = @p1) AND d.ProcedureID = @p2 AND (@p3 = 0 OR p.MaterialID = @p4)"
                + " AND d.PassTime >= @p5 AND LEFT(d.PassTime, CHAR_LENGTH(@p6)) <= @p7",
                lineID, lineID, procedureID, productID, productID, startDate ?? "", endDate ?? "", endDate ?? ""));
        }

        /// <summary>
        /// 内码在工序顺序 orderNum 之前还未过序的当前明细（前工序未过序）
        /// </summary>
        public OpPlanExecutDetailEx[] LoadByInternalCode(string internalCode, int orderNum)
        {
            // Returns earlier steps that are still open. For orderNum 3, with step 1 passed and
            // step 2 not, only step 2 comes back; an empty array means all earlier steps have
            // passed.
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' AND d.OrderNum < @p1 AND d.IsPass = 0 ORDER BY d.OrderNum, d.ID", internalCode, orderNum);
        }

        /// <summary>
        /// 内码的全部执行明细（含已被替代的）
        /// </summary>
        public OpPlanExecutDetailEx[] LoadByInternalCode(string internalCode)
        {
            // No ExtendOne filter, so replaced rows are included, in insertion order.
            return Query(UnitRows + " ORDER BY d.ID", internalCode);
        }

        /// <summary>
        /// 内码已过序的当前明细，按工序顺序
        /// </summary>
        public OpPlanExecutDetailEx[] LoadByInternalCode_AllPass(string internalCode)
        {
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' AND d.IsPass = 1 ORDER BY d.OrderNum, d.ID", internalCode);
        }

        /// <summary>
        /// OQC 不合格时要标识批次的明细：内码的全部当前明细
        /// </summary>
        public OpPlanExecutDetailEx[] LoadByInternalCode_OQC(string internalCode)
        {
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' ORDER BY d.OrderNum, d.ID", internalCode);
        }

        /// <summary>
        /// 返工后跳序：内码在工序顺序 orderNum、工位 workPartCode 上还未过序的当前明细
        /// </summary>
        public OpPlanExecutDetailEx[] LoadByInternalCodeAndOrderNum(string internalCode, int orderNum, string workPartCode)
        {
            // Matches the step by its work part code and order number, and only while it has not
            // yet passed.
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' AND d.OrderNum = @p1 AND d.WorkPartCode = @p2 AND d.IsPass = 0 ORDER BY d.ID", internalCode, orderNum, workPartCode);
        }

        /// <summary>
        /// 执行主表、工序、工位对应的当前明细（含返修行，不含已被替代的）；没有时返回 null
        /// </summary>
        public OpPlanExecutDetailEx[] LoadbyInf(int planExecutMainID, int procedureID, int workPartID)
        {
            // Rows under repair are kept, since only ExtendOne is tested.
            OpPlanExecutDetailEx[] rows = Query("SELECT * FROM OpPlanExecutDetail WHERE PlanExecutMainID = @p0 AND ProcedureID = @p1 AND WorkPartID = @p2 AND COALESCE(ExtendOne, '0') <> '1' ORDER BY ID",
                planExecutMainID, procedureID, workPartID);
            // Returns null instead of an empty array, so callers must test for null.
            return rows.Length == 0 ? null : rows;
        }

        /// <summary>
        /// 执行主表的全部明细，按工序顺序
        /// </summary>
        public OpPlanExecutDetailEx[] OpPlanExecutDetailEx_By_pPlanExecutMainID(int planExecutMainID)
        {
            // Includes replaced rows, unlike the unit queries.
            return Query("SELECT * FROM OpPlanExecutDetail WHERE PlanExecutMainID = @p0 ORDER BY OrderNum, ID", planExecutMainID);
        }

        /// <summary>
        /// 内码的执行明细，在线（OpPlanExecutDetail）与手持（OpPlanExecutDetailHH）两表合并，按操作时间；没有时为空数组
        /// </summary>
        public OpPlanExecutDetailEx[] OpPlanExecutDetailEx_LoadByUnion(string internalCode)
        {
            // Naming the columns lines up both tables for UNION ALL. F_IsFirstProcedure,
            // F_IsLastProcedure and WorkQuantity are not selected and keep their defaults.
            const string cols = "d.ID, d.PlanExecutMainID, d.ProcedureID, d.ProcedureCode, d.ProcedureName, d.OrderNum, d.WorkPartID, d.WorkPartCode, d.WorkPartName, d.LowerFPY,"
                + " d.IsDataCollect, d.IsAutoReadLocalFile, d.IsPass, d.PassTime, d.CheckResult, d.OperatorID, d.OperatorDate, d.IsRepair, d.RepairMarket, d.ExtendOne, d.ExtendTwo, d.TS";
            // The outer SELECT lets ORDER BY sort the combined set. UNION ALL keeps rows that are
            // the same in both tables, and OperatorDate is sorted as text.
            return Query("SELECT * FROM (SELECT " + cols + " FROM OpPlanExecutDetail d INNER JOIN opPlanExecutMain m ON m.ID = d.PlanExecutMainID WHERE m.InternalCode = @p0"
                + " UNION ALL SELECT " + cols + " FROM OpPlanExecutDetailHH d INNER JOIN opPlanExecutMainHH m ON m.ID = d.PlanExecutMainID WHERE m.InternalCode = @p1) u"
                + " ORDER BY OperatorDate, OrderNum, ID", internalCode, internalCode);
        }

        /// <summary>
        /// 直通率报表：产品（0 为全部）、客户（0 为全部）在日期范围内每道工序的投入数（过序或返修的内码数，列 WorkQuantity）；stationID 不为 0 时只取该工序
        /// </summary>
        public OpPlanExecutDetailEx[] OpPlanExecutMainEx_LoadForZTL(int productID, int customID, string startDate, string endDate, int stationID)
        {
            // Rows come back one per procedure, with only the grouped columns filled; WorkQuantity
            // is filled through the alias. A unit counts once per procedure whether it passed, was
            // repaired, or both. Unit A passing twice and unit B under repair at one step give 2.
            // stationID, productID and customID of 0 turn off their filters. The end date is
            // matched by prefix, as in GetProceducePassQty.
            return Query("SELECT d.ProcedureID, MIN(d.ProcedureCode) AS ProcedureCode, MIN(d.ProcedureName) AS ProcedureName, MIN(d.OrderNum) AS OrderNum, COUNT(DISTINCT m.InternalCode) AS WorkQuantity"
                + " FROM opPlanExecutMain m INNER JOIN OpPlanExecutDetail d ON d.PlanExecutMainID = m.ID INNER JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID"
                + " WHERE (d.IsPass = 1 OR d.IsRepair = 1) AND (@p0 = 0 OR p.MaterialID = @p1) AND (@p2 = 0 OR p.CustomerID = @p3) AND (@p4 = 0 OR d.ProcedureID = @p5)"
                + " AND d.OperatorDate >= @p6 AND LEFT(d.OperatorDate, CHAR_LENGTH(@p7)) <= @p8 GROUP BY d.ProcedureID ORDER BY MIN(d.OrderNum), d.ProcedureID",
                productID, productID, customID, customID, stationID, stationID, startDate ?? "", endDate ?? "", endDate ?? "");
        }

        /// <summary>
        /// 替换工单：计划明细在工序 procedureID 上于 [start, end] 内最早过序的明细，没有时返回 null
        /// </summary>
        public OpPlanExecutDetailEx OpPlanExecutMainEx_LoadOneTop(int planID, int procedureID, DateTime start, DateTime end)
        {
            // Ascending pass time gives the earliest pass.
            return PassedInWindow(planID, procedureID, start, end, "ASC");
        }

        /// <summary>
        /// 替换工单：计划明细在工序 procedureID 上于 [start, end] 内最后过序的明细，没有时返回 null
        /// </summary>
        public OpPlanExecutDetailEx OpPlanExecutMainEx_LoadOneEnd(int planID, int procedureID, DateTime start, DateTime end)
        {
            // Descending pass time gives the latest pass.
            return PassedInWindow(planID, procedureID, start, end, "DESC");
        }

        private OpPlanExecutDetailEx PassedInWindow(int planID, int procedureID, DateTime start, DateTime end, string order)
        {
            // order is concatenated into the SQL, and the only callers pass "ASC" or "DESC". Ties
            // on PassTime are broken by ID in the same direction.
            OpPlanExecutDetailEx[] rows = Query("SELECT d.* FROM OpPlanExecutDetail d INNER JOIN opPlanExecutMain m ON m.ID = d.PlanExecutMainID WHERE m.AssemblyPlanDetailID = @p0"
                + " AND d.ProcedureID = @p1 AND d.IsPass = 1 AND d.PassTime >= @p2 AND d.PassTime <= @p3 ORDER BY d.PassTime " + order + ", d.ID " + order + " LIMIT 1",
                planID, procedureID, start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss"));
            // Returns null when no pass falls inside the window.
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// 不良采集：内码在不良记录的工序（及工位，0 为全部）上的当前明细置为待返修（未过序、IsRepair）
        /// </summary>
        public void updateRepair(QlBadAcquisitionEx badqc)
        {
            // A null record changes nothing.
            if (badqc == null) return;
            // A null ProcedureID becomes 0, which then matches only rows stored with procedure 0.
            int procedureID = badqc.ProcedureID ?? 0;
            // A WorkPartID of 0 resets the procedure on every work part. Clearing IsPass makes the
            // unit pass that step again later.
            Execute("UPDATE OpPlanExecutDetail SET IsRepair = 1, IsPass = 0, CheckResult = 0 WHERE COALESCE(ExtendOne, '0') <> '1' AND ProcedureID = @p0 AND (@p1 = 0 OR WorkPartID = @p2)"
                + " AND PlanExecutMainID IN (SELECT ID FROM opPlanExecutMain WHERE InternalCode = @p3)", procedureID, badqc.WorkPartID, badqc.WorkPartID, badqc.InternalCode);
        }

        /// <summary>
        /// SN 完工：内码尚未过序的当前明细全部置为过序
        /// </summary>
        public void updateSNWG(string internalCode)
        {
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Only steps still open are stamped, so the PassTime of steps already passed is kept.
            Execute("UPDATE OpPlanExecutDetail SET IsPass = 1, CheckResult = 1, IsRepair = 0, PassTime = @p0, OperatorDate = @p1 WHERE COALESCE(ExtendOne, '0') <> '1' AND IsPass = 0"
                + " AND PlanExecutMainID IN (SELECT ID FROM opPlanExecutMain WHERE InternalCode = @p2)", now, now, internalCode);
        }

        /// <summary>
        /// 工单在工序 boProcedureID 上于 [start, end] 内的良品（过序）内码数
        /// </summary>
        public int WorkCountQuantity_Load(string workOrder, int boProcedureID, DateTime start, DateTime end)
        {
            // Matched on the plan's WorOrder column. Both bounds are inclusive and formatted to
            // the stored text.
            return Convert.ToInt32(Scalar(PassedUnits + "p.WorOrder = @p0 AND d.ProcedureID = @p1 AND d.PassTime >= @p2 AND d.PassTime <= @p3",
                workOrder, boProcedureID, start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// 工单在工序 boProcedureID 上当日的良品（过序）内码数（总产出）
        /// </summary>
        public int WorkCountQuantity_LoadAtAssembly(string workOrder, int boProcedureID)
        {
            // The window runs from today 00:00:00 to today 23:59:59: one day ahead, less one
            // second.
            return WorkCountQuantity_Load(workOrder, boProcedureID, DateTime.Today, DateTime.Today.AddDays(1).AddSeconds(-1));
        }

        /// <summary>
        /// 计划明细在工序 boProcedureID 上的良品（过序）内码数
        /// </summary>
        public int WorkCountQuantity_Load_0714(int planID, int boProcedureID)
        {
            // No time bound, so every pass of the plan detail counts.
            return Convert.ToInt32(Scalar(PassedUnits + "m.AssemblyPlanDetailID = @p0 AND d.ProcedureID = @p1", planID, boProcedureID));
        }

        /// <summary>
        /// 电子看板：工单在工序 boProcedureID 上的良品（过序）内码数
        /// </summary>
        public int WorkCountQuantity_Load_DZKB(string workOrder, int boProcedureID)
        {
            // Like WorkCountQuantity_Load, but with no time bound.
            return Convert.ToInt32(Scalar(PassedUnits + "p.WorOrder = @p0 AND d.ProcedureID = @p1", workOrder, boProcedureID));
        }

        /// <summary>
        /// 电子看板：计划明细在工序 boProcedureID 上于 [start, end] 内的良品（过序）内码数
        /// </summary>
        public int WorkCountQuantity_Load_DZKB_0714(int planID, int boProcedureID, DateTime start, DateTime end)
        {
            return Convert.ToInt32(Scalar(PassedUnits + "m.AssemblyPlanDetailID = @p0 AND d.ProcedureID = @p1 AND d.PassTime >= @p2 AND d.PassTime <= @p3",
                planID, boProcedureID, start.ToString("yyyy-MM-dd HH:mm:ss"), end.ToString("yyyy-MM-dd HH:mm:ss")));
        }

        /// <summary>
        /// 工单的上线数：已建立执行主表的内码数
        /// </summary>
        public int WorkCountQuantity_Online(string workOrder)
        {
            // Counts units that have an execution main row for the order, whatever the state of
            // their steps.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m INNER JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID"
                + " WHERE p.WorOrder = @p0", workOrder));
        }
    }
}
