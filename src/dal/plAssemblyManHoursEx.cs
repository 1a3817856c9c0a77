/*
 * Reads plAssemblyManHours rows filtered by work order and line, with an optional caller-built
 * date condition added, ordered by line and real start.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 计划工时：已完工工单的实际工时（表 plAssemblyManHours）
    /// </summary>
    public class plAssemblyManHoursEx : DataObject<plAssemblyManHoursEx>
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

        public decimal StandardManHours { get; set; }

        public string RealStartDate { get; set; }

        public string RealEndDate { get; set; }

        public decimal RealWorkHours { get; set; }

        public decimal RealManHours { get; set; }

        public string CustomerOrder { get; set; }

        public string DeliveryDate { get; set; }

        public string CustomerCode { get; set; }

        public string CustomerName { get; set; }

        public int SendPlaceID { get; set; }

        public string SendPlaceCode { get; set; }

        public string SendPlaceName { get; set; }

        public string AssemblyDate { get; set; }

        /// <summary>
        /// 计划工时：工单（空为全部）、线别（0 为全部）；dateCondition 是调用方给出的 SQL 条件片段（如 " RealStartDate>='2024-03-05' and RealEndDate<='2024-03-05'"），空时不加
        /// </summary>
        public plAssemblyManHoursEx[] LoadAllData(string workOrder, string dateCondition, int lineID)
        {
            // Null becomes an empty string so @p0 = '' turns the work-order filter off instead of
            // matching nothing.
            workOrder = workOrder ?? "";
            // The caller's fragment is inserted as SQL text, not as a parameter. It is wrapped in
            // parentheses so an OR inside it cannot escape the AND of the other tests. Blank or
            // whitespace input adds no condition.
            string date = string.IsNullOrWhiteSpace(dateCondition) ? "" : " AND (" + dateCondition + ")";
            // The fragment is spliced in before ORDER BY, so it may only hold a condition. lineID
            // 0 passes every line.
            return Query("SELECT * FROM plAssemblyManHours WHERE (@p0 = '' OR WorOrder = @p1) AND (@p2 = 0 OR AssemblyLineID = @p3)" + date
                + " ORDER BY AssemblyLineID, RealStartDate, ID", workOrder, workOrder, lineID, lineID);
        }
    }
}
