using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产计划明细（工单）（表 PlAssemblyPlanDetail）
    /// </summary>
    public class PlAssemblyPlanDetailEx : DataObject<PlAssemblyPlanDetailEx>
    {
        public static class _
        {
            public const string ID = "ID";
        }

        public int AssemblyPlanID { get; set; }

        public string AssemblyDate { get; set; }

        public int AssemblyLineID { get; set; }

        public int MaterialID { get; set; }

        public string MaterialCode { get; set; }

        public int Quantity { get; set; }

        public string WorOrder { get; set; }

        public int CustomerID { get; set; }

        public int SendPlaceID { get; set; }
    }
}
