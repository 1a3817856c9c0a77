using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工艺工序（表 BoRoutingProcedure）
    /// </summary>
    public class BoRoutingProcedureEx : DataObject<BoRoutingProcedureEx>
    {
        public int boRoutingID { get; set; }

        public int boProcedureID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        public int OrderNum { get; set; }

        public int WorkPartID { get; set; }

        public string WorkPartCode { get; set; }

        public string WorkPartName { get; set; }

        public decimal LowerFPY { get; set; }

        public bool IsDataCollect { get; set; }

        public bool IsAutoReadLocalFile { get; set; }

        public decimal StandardCapacity { get; set; }

        public string Unit { get; set; }
    }
}
