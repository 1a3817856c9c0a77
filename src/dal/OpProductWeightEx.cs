/*
 * Loads product weighing records for a date window, optionally narrowed by SN, line name and work
 * order.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 产品称重记录（表 OpProductWeight）
    /// </summary>
    public class OpProductWeightEx : DataObject<OpProductWeightEx>
    {
        public string SNCode { get; set; }

        public decimal Weight { get; set; }

        public bool IsPass { get; set; }

        public string CreateDate { get; set; }

        /// <summary>
        /// 称重记录：CreateDate 在 [startDate, endDate] 内；SN、线别名、工单为空时不作条件（线别与工单经 SN 对应内码的生产计划）
        /// </summary>
        public OpProductWeightEx[] LoadByConditions(string startDate, string endDate, string snCode, string lineName, string workOrder)
        {
            snCode = snCode ?? "";
            lineName = lineName ?? "";
            workOrder = workOrder ?? "";
            // The line and work order filters run inside one EXISTS, so both must hold on the same
            // plan detail. It looks for main rows whose internal code equals the weighed SNCode or
            // is mapped from it in BaInternalAndSNCode. When both filters are empty the EXISTS is
            // skipped, so records without any main row still appear.
            return Query("SELECT w.* FROM OpProductWeight w WHERE w.CreateDate >= @p0 AND w.CreateDate <= @p1 AND (@p2 = '' OR w.SNCode = @p3)"
                + " AND ((@p4 = '' AND @p5 = '') OR EXISTS (SELECT 1 FROM opPlanExecutMain m INNER JOIN PlAssemblyPlanDetail p ON p.ID = m.AssemblyPlanDetailID"
                + " WHERE (m.InternalCode = w.SNCode OR m.InternalCode IN (SELECT s.InternalCode FROM BaInternalAndSNCode s WHERE s.SNCode = w.SNCode))"
                + " AND (@p6 = '' OR p.AssemblyLineID IN (SELECT l.ID FROM BaAssemblyLine l WHERE l.Name = @p7)) AND (@p8 = '' OR p.WorOrder = @p9)))"
                + " ORDER BY w.CreateDate, w.ID",
                startDate, endDate, snCode, snCode, lineName, workOrder, lineName, lineName, workOrder, workOrder);
        }
    }
}
