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
    }
}
