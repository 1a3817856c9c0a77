/*
 * Reads plan details for scheduling through three queries whose result columns fill the properties
 * of the same names, returning arrays. The shared Plans text works out, per plan detail, line and
 * material names, scanned and finished unit counts, summed standard hours and actual start and end
 * times. The unfinished and finished loads filter and order Plans, while LoadLineLastFinishTime
 * reads only each line's last pass time.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 计划排程用的生产计划视图：计划明细连同线别、物料、客户、发货地及标准工时，由 PlAssemblyPlanDetail 查询而来（无表）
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

        /// <summary>
        /// Count of distinct InternalCode values among this plan detail's opPlanExecutMain rows; 0
        /// when there are none.
        /// </summary>
        public int OnlineQty { get; set; }

        /// <summary>
        /// Same count, limited by the condition OpPlanExecutMainEx.FinishedSql builds for alias m.
        /// </summary>
        public int FinishQty { get; set; }

        public decimal ManHours { get; set; }

        /// <summary>
        /// Equals ManHours, since the outer SELECT copies that column; it is 0 when
        /// BoStandardManHours has no row for the product and line.
        /// </summary>
        public decimal StandardManHours { get; set; }

        /// <summary>
        /// The plan's own RealStartDate unless null or empty, else the earliest CreateDate of its
        /// execution mains; a DateTime value arrives as yyyy-MM-dd HH:mm:ss text.
        /// </summary>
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

        /// <summary>
        /// 计划明细连同线别、物料、上线数、完成数、标准工时（BoStandardManHours.ManHours 按产品与线别合计）及实际开始、结束时间
        /// </summary>
        private static readonly string Plans = "SELECT x.*, x.ManHours AS StandardManHours FROM (SELECT p.ID, p.AssemblyLineID, l.Code AS AssemblyLineCode, l.Name AS AssemblyLineName,"
            + " p.ListNo, p.WorOrder, p.MaterialID, p.MaterialCode, t.MaterialName, p.Quantity,"
            + " (SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m WHERE m.AssemblyPlanDetailID = p.ID) AS OnlineQty,"
            + " (SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m WHERE m.AssemblyPlanDetailID = p.ID AND " + string.Format(OpPlanExecutMainEx.FinishedSql, "m") + ") AS FinishQty,"
            + " COALESCE((SELECT SUM(h.ManHours) FROM BoStandardManHours h WHERE h.ProductID = p.MaterialID AND h.LineID = p.AssemblyLineID), 0) AS ManHours,"
            + " COALESCE(NULLIF(p.RealStartDate, ''), (SELECT MIN(m.CreateDate) FROM opPlanExecutMain m WHERE m.AssemblyPlanDetailID = p.ID)) AS RealStartDate,"
            + " (SELECT MAX(d.PassTime) FROM opPlanExecutMain m INNER JOIN OpPlanExecutDetail d ON d.PlanExecutMainID = m.ID WHERE m.AssemblyPlanDetailID = p.ID AND d.IsPass = 1) AS RealEndDate,"
            + " p.CustomerOrder, p.DeliveryDate, p.CustomerCode, p.CustomerName, p.SendPlaceID, p.SendPlaceCode, p.SendPlaceName, p.AssemblyDate"
            + " FROM PlAssemblyPlanDetail p LEFT JOIN BaAssemblyLine l ON l.ID = p.AssemblyLineID LEFT JOIN BaMaterial t ON t.ID = p.MaterialID) x";

        /// <summary>
        /// 每条线最后的过序时间（列 AssemblyLineID、LastWorkTime）
        /// </summary>
        public plAssemblyPlanCopyEx[] LoadLineLastFinishTime()
        {
            // Inner joins keep only lines with at least one passed detail (IsPass = 1), and its
            // other properties keep their defaults.
            return Query("SELECT p.AssemblyLineID, MAX(d.PassTime) AS LastWorkTime FROM PlAssemblyPlanDetail p INNER JOIN opPlanExecutMain m ON m.AssemblyPlanDetailID = p.ID"
                + " INNER JOIN OpPlanExecutDetail d ON d.PlanExecutMainID = m.ID WHERE d.IsPass = 1 GROUP BY p.AssemblyLineID ORDER BY p.AssemblyLineID");
        }

        /// <summary>
        /// 各线未完成（完成数少于计划数量）的工单，按线别、装配日期、ID 的生产顺序
        /// </summary>
        public plAssemblyPlanCopyEx[] LoadLineNoFinishWorkeOrder()
        {
            // Quantity 10 with FinishQty 7 is returned; a plan of Quantity 0 never is, since 0 < 0
            // fails.
            return Query(Plans + " WHERE x.FinishQty < x.Quantity ORDER BY x.AssemblyLineID, x.AssemblyDate, x.ID");
        }

        /// <summary>
        /// 各线已完成（完成数达到计划数量）且有实际开始、结束时间的工单
        /// </summary>
        public plAssemblyPlanCopyEx[] LoadLineIsFinishWorkeOrder()
        {
            // Quantity > 0 keeps out zero-quantity plans, which would otherwise pass 0 >= 0; a
            // plan with no passed detail has a null RealEndDate and is left out too.
            return Query(Plans + " WHERE x.Quantity > 0 AND x.FinishQty >= x.Quantity AND x.RealStartDate IS NOT NULL AND x.RealEndDate IS NOT NULL"
                + " ORDER BY x.AssemblyLineID, x.RealStartDate, x.ID");
        }
    }
}
