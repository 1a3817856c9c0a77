using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 不良采集（表 QlBadAcquisition）。MaterialID、Materialcode、MaterialName、SecondPoorName、BadQuantity 承接直通率报表查询的结果列
    /// </summary>
    public class QlBadAcquisitionEx : DataObject<QlBadAcquisitionEx>
    {
        public int? ProcedureID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        public int WorkPartID { get; set; }

        public string WorkPartName { get; set; }

        public int FirstPoor { get; set; }

        public int SecondPoor { get; set; }

        public bool IsRepair { get; set; }

        public int CreateUserID { get; set; }

        public string CreateDate { get; set; }

        public string PoorReason { get; set; }

        public string RepairTime { get; set; }

        public int MaterialID { get; set; }

        public string Materialcode { get; set; }

        public string MaterialName { get; set; }

        public string SecondPoorName { get; set; }

        public int BadQuantity { get; set; }
    }
}
