/*
 * Reads handheld production execution main rows for a plan detail and counts how many of their
 * internal codes are finished.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 手持生产执行主表（表 OpPlanExecutMainHH）
    /// </summary>
    public class OpPlanExecutMainHHEx : DataObject<OpPlanExecutMainHHEx>
    {
        public string InternalCode { get; set; }

        public int AssemblyPlanDetailID { get; set; }

        public int RoutingID { get; set; }

        public int CreateUserID { get; set; }

        public string CreateDate { get; set; }

        public bool IsCrossRepair { get; set; }

        public int RepairTimes { get; set; }

        /// <summary>
        /// 根据生产计划单明细获取所有手持执行主记录
        /// </summary>
        public OpPlanExecutMainHHEx[] LoadByAssemblyPlanDetailID(int assemblyPlanDetailID)
        {
            return Query("SELECT * FROM opPlanExecutMainHH WHERE AssemblyPlanDetailID = @p0 ORDER BY ID", assemblyPlanDetailID);
        }

        /// <summary>
        /// 手持：计划明细的完成数，末道工序的当前明细都已过序的内码数
        /// </summary>
        public int GetFinishCount(int assemblyPlanDetailID)
        {
            // Applies the same finished test as OpPlanExecutMainEx.FinishedSql, written out
            // against the handheld tables. Every current detail (ExtendOne not '1') at the highest
            // OrderNum must have IsPass 1. A main row with no current detail is not counted,
            // because MIN then yields NULL.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMainHH m WHERE m.AssemblyPlanDetailID = @p0"
                + " AND (SELECT MIN(COALESCE(fd.IsPass, 0)) FROM OpPlanExecutDetailHH fd WHERE fd.PlanExecutMainID = m.ID AND COALESCE(fd.ExtendOne, '0') <> '1'"
                + " AND fd.OrderNum = (SELECT MAX(fx.OrderNum) FROM OpPlanExecutDetailHH fx WHERE fx.PlanExecutMainID = m.ID AND COALESCE(fx.ExtendOne, '0') <> '1')) = 1", assemblyPlanDetailID));
        }
    }
}
