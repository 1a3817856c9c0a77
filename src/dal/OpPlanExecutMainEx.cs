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

        public string CreateDate { get; set; }

        public bool IsCrossRepair { get; set; }

        public int RepairTimes { get; set; }
    }
}
