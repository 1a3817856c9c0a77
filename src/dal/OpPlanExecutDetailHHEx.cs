/*
 * Reads handheld production execution detail rows, each tied to a procedure and work part of an
 * internal code, and counts handheld output for a work order. Most lookups start from UnitRows,
 * which joins each detail to its opPlanExecutMainHH row and filters on the internal code; callers
 * then append their own filters and an ORDER BY. Every row-returning method except the per-main
 * listing and GetOQC_Bad1 leaves out rows whose ExtendOne is '1'. Arguments fill @p0, @p1 and so
 * on in order, so a value used in two placeholders is passed twice.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 手持生产执行明细（表 OpPlanExecutDetailHH）
    /// </summary>
    public class OpPlanExecutDetailHHEx : DataObject<OpPlanExecutDetailHHEx>
    {
        public int PlanExecutMainID { get; set; }

        public int ProcedureID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        public int OrderNum { get; set; }

        public int WorkPartID { get; set; }

        public string WorkPartCode { get; set; }

        public string WorkPartName { get; set; }

        public decimal LowerFPY { get; set; }

        public bool IsDataCollect { get; set; }

        public bool IsAutoReadLocalFile { get; set; }

        public bool IsPass { get; set; }

        /// <summary>
        /// Held as text. The daily count bounds it with yyyy-MM-dd HH:mm:ss strings and compares it
        /// as text.
        /// </summary>
        public string PassTime { get; set; }

        public bool CheckResult { get; set; }

        public int? OperatorID { get; set; }

        public string OperatorDate { get; set; }

        public bool IsRepair { get; set; }

        public string RepairMarket { get; set; }

        /// <summary>"0" 为当前记录，"1" 为已被替代的记录</summary>
        public string ExtendOne { get; set; }

        public string ExtendTwo { get; set; }

        public DateTime TS { get; set; }

        private const string UnitRows = "SELECT d.* FROM OpPlanExecutDetailHH d INNER JOIN opPlanExecutMainHH m ON m.ID = d.PlanExecutMainID WHERE m.InternalCode = @p0";

        /// <summary>
        /// 手持：内码在工序顺序 orderNum 之前还未过序的当前明细（前工序未过序）
        /// </summary>
        public OpPlanExecutDetailHHEx[] LoadByInternalCode(string internalCode, int orderNum)
        {
            // Returns earlier steps that still block the unit. With orderNum 30 and current rows
            // at 10 (passed) and 20 (not passed), only the 20 row comes back. An empty array means
            // no earlier current step is pending. A NULL ExtendOne counts as current.
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' AND d.OrderNum < @p1 AND d.IsPass = 0 ORDER BY d.OrderNum, d.ID", internalCode, orderNum);
        }

        /// <summary>
        /// 手持返工后跳序：内码在工序顺序 orderNum、工位 workPartCode 上还未过序的当前明细
        /// </summary>
        public OpPlanExecutDetailHHEx[] LoadByInternalCodeAndOrderNum(string internalCode, int orderNum, string workPartCode)
        {
            // Matches one exact step and work part, and returns its still-unpassed current rows
            // with the oldest ID first.
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' AND d.OrderNum = @p1 AND d.WorkPartCode = @p2 AND d.IsPass = 0 ORDER BY d.ID", internalCode, orderNum, workPartCode);
        }

        /// <summary>
        /// 手持执行主表、工序、工位对应的当前明细（含返修行，不含已被替代的）；没有时返回 null
        /// </summary>
        public OpPlanExecutDetailHHEx[] LoadbyInf(int planExecutMainID, int procedureID, int workPartID)
        {
            OpPlanExecutDetailHHEx[] rows = Query("SELECT * FROM OpPlanExecutDetailHH WHERE PlanExecutMainID = @p0 AND ProcedureID = @p1 AND WorkPartID = @p2 AND COALESCE(ExtendOne, '0') <> '1' ORDER BY ID",
                planExecutMainID, procedureID, workPartID);
            // Returns null rather than an empty array, so callers must test for null.
            return rows.Length == 0 ? null : rows;
        }

        /// <summary>
        /// 手持执行主表的全部明细，按工序顺序
        /// </summary>
        public OpPlanExecutDetailHHEx[] OpPlanExecutDetailHHEx_By_pPlanExecutMainID(int planExecutMainID)
        {
            // Has no ExtendOne filter, so replaced rows appear alongside current ones.
            return Query("SELECT * FROM OpPlanExecutDetailHH WHERE PlanExecutMainID = @p0 ORDER BY OrderNum, ID", planExecutMainID);
        }

        /// <summary>
        /// 手持：内码的全部当前工序明细，按工序顺序
        /// </summary>
        public OpPlanExecutDetailHHEx[] GetAllProcedure(string internalCode)
        {
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' ORDER BY d.OrderNum, d.ID", internalCode);
        }

        /// <summary>
        /// 手持：内码在工序 procedureID 上的当前明细；procedureID 为空时不限工序
        /// </summary>
        public OpPlanExecutDetailHHEx[] GetCurrentWorkSerial(string procedureID, string internalCode)
        {
            // A null or blank procedure becomes ''. That makes @p1 = '' true and drops the
            // procedure filter.
            procedureID = (procedureID ?? "").Trim();
            return Query(UnitRows + " AND COALESCE(d.ExtendOne, '0') <> '1' AND (@p1 = '' OR d.ProcedureID = @p2) ORDER BY d.OrderNum, d.ID", internalCode, procedureID, procedureID);
        }

        /// <summary>
        /// 手持：内码在工序 procedureID 上被 OQC 判不良标识（ExtendTwo 为 "1"）的明细
        /// </summary>
        public OpPlanExecutDetailHHEx[] GetOQC_Bad1(string procedureID, string internalCode)
        {
            procedureID = (procedureID ?? "").Trim();
            // Unlike GetCurrentWorkSerial, this does not exclude replaced rows, so a flag still
            // set on a superseded row is returned as well.
            return Query(UnitRows + " AND d.ExtendTwo = '1' AND (@p1 = '' OR d.ProcedureID = @p2) ORDER BY d.OrderNum, d.ID", internalCode, procedureID, procedureID);
        }

        /// <summary>
        /// 手持：工单在工序 boProcedureID 上当日的良品（过序）内码数
        /// </summary>
        public int WorkCountQuantity_LoadAtAssembly(string workOrder, int boProcedureID)
        {
            // Counts each internal code once, even if it has several passed rows on the procedure
            // that day. The window runs from 00:00:00 to 23:59:59 of the local date, and both ends
            // are inclusive.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMainHH m INNER JOIN OpPlanExecutDetailHH d ON d.PlanExecutMainID = m.ID"
                + " INNER JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID WHERE d.IsPass = 1 AND p.WorOrder = @p0 AND d.ProcedureID = @p1 AND d.PassTime >= @p2 AND d.PassTime <= @p3",
                workOrder, boProcedureID, DateTime.Today.ToString("yyyy-MM-dd 00:00:00"), DateTime.Today.ToString("yyyy-MM-dd 23:59:59")));
        }

        /// <summary>
        /// 手持：工单的上线数，已建立手持执行主表的内码数
        /// </summary>
        public int WorkCountQuantity_Online(string workOrder)
        {
            // Any code with a handheld main row on the work order counts, whatever its progress.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMainHH m INNER JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID"
                + " WHERE p.WorOrder = @p0", workOrder));
        }
    }
}
