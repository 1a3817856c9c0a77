using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 计划排程用的生产计划视图：计划明细连同线别、物料、客户、发货地及标准工时（表 plAssemblyPlanCopy）
    /// </summary>
    public class plAssemblyPlanCopyEx : DataObject<plAssemblyPlanCopyEx>
    {
        public int AssemblyLineID { get; set; }

        public string AssemblyLineCode { get; set; }

        public string AssemblyLineName { get; set; }

        public string ListNo { get; set; }

        public string WorOrder { get; set; }

        public int MaterialID { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialName { get; set; }

        public int Quantity { get; set; }

        public int OnlineQty { get; set; }

        public int FinishQty { get; set; }

        public decimal ManHours { get; set; }

        public decimal StandardManHours { get; set; }

        public string RealStartDate { get; set; }

        public string RealEndDate { get; set; }

        public string LastWorkTime { get; set; }

        public string CustomerOrder { get; set; }

        public string DeliveryDate { get; set; }

        public string CustomerCode { get; set; }

        public string CustomerName { get; set; }

        public int SendPlaceID { get; set; }

        public string SendPlaceCode { get; set; }

        public string SendPlaceName { get; set; }

        public string AssemblyDate { get; set; }
    }
}
