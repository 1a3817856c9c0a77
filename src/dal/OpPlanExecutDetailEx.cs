using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产执行明细，内部码的每个工序一行（表 OpPlanExecutDetail）
    /// </summary>
    public class OpPlanExecutDetailEx : DataObject<OpPlanExecutDetailEx>
    {
        public static class _
        {
            public const string PlanExecutMainID = "PlanExecutMainID";
        }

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

        public string PassTime { get; set; }

        public bool CheckResult { get; set; }

        public int? OperatorID { get; set; }

        public string OperatorDate { get; set; }

        public bool IsRepair { get; set; }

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
    }
}
