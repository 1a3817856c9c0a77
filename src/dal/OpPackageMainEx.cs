using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 包装主表，一个生产计划明细一行（表 OpPackageMain）
    /// </summary>
    public class OpPackageMainEx : DataObject<OpPackageMainEx>
    {
        public int AssemblyPlanDetailID { get; set; }

        public int ProductID { get; set; }

        public string ProductCode { get; set; }

        public string ProductName { get; set; }

        public int CustomID { get; set; }

        public string CustomName { get; set; }

        public int SendPlaceID { get; set; }

        public string SendPlaceName { get; set; }

        public decimal PlanQuantity { get; set; }

        public decimal PerBoxQuantity { get; set; }

        /// <summary>包装单号，格式 "A" + yyMMdd + 两位序号</summary>
        public string PackListNo { get; set; }
    }
}
