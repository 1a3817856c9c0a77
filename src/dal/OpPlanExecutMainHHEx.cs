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
    }
}
