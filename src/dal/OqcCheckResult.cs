/*
 * Summarises OQC check records per plan detail for a date range, with optional product, customer
 * and line filters.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// OQC 检验结果（表 OqcCheckResult）
    /// </summary>
    public class OqcCheckResult : DataObject<OqcCheckResult>
    {
        /// <summary>计划明细 ID</summary>
        public int AssemblyPlanDetailID { get; set; }

        public string WorOrder { get; set; }

        public string MaterialCode { get; set; }

        public string AssemblyLineName { get; set; }

        /// <summary>检验数</summary>
        public int CheckQuantity { get; set; }

        /// <summary>合格数</summary>
        public int OkQuantity { get; set; }

        /// <summary>不合格数</summary>
        public int NgQuantity { get; set; }

        /// <summary>合格率（百分数，两位小数）</summary>
        public decimal PassRate { get; set; }

        /// <summary>
        /// OQC 检验结果：按工单汇总日期范围内 qlCheckPar 的检验数、合格数、不合格数与合格率；产品、客户为 0、线别名为空时不作条件
        /// </summary>
        public OqcCheckResult[] LoadByDate(string startDate, string endDate, int productID, int customID, string lineName)
        {
            lineName = lineName ?? "";
            // Each qlCheckPar row is tied to the plan detail with the smallest
            // AssemblyPlanDetailID among the online main rows of its internal code. Records whose
            // code has no online main row drop out of the inner join. A record not marked
            // IsCheckOk = 1, NULL included, counts as NG. PassRate is OK × 100 / checks, rounded
            // to two places: 48 of 50 gives 96.00. COUNT(*) is at least 1 in every group. A
            // non-empty line name also drops plans that have no matching line.
            return Query("SELECT p.ID AS AssemblyPlanDetailID, MIN(p.WorOrder) AS WorOrder, MIN(p.MaterialCode) AS MaterialCode, MIN(l.Name) AS AssemblyLineName,"
                + " COUNT(*) AS CheckQuantity, SUM(CASE WHEN q.IsCheckOk = 1 THEN 1 ELSE 0 END) AS OkQuantity, SUM(CASE WHEN q.IsCheckOk = 1 THEN 0 ELSE 1 END) AS NgQuantity,"
                + " ROUND(SUM(CASE WHEN q.IsCheckOk = 1 THEN 1 ELSE 0 END) * 100.0 / COUNT(*), 2) AS PassRate"
                + " FROM qlCheckPar q INNER JOIN PlAssemblyPlanDetail p ON p.ID = (SELECT MIN(m.AssemblyPlanDetailID) FROM opPlanExecutMain m WHERE m.InternalCode = q.InternalCode)"
                + " LEFT JOIN BaAssemblyLine l ON l.ID = p.AssemblyLineID WHERE q.CreateDate >= @p0 AND LEFT(q.CreateDate, CHAR_LENGTH(@p1)) <= @p2"
                + " AND (@p3 = 0 OR p.MaterialID = @p4) AND (@p5 = 0 OR p.CustomerID = @p6) AND (@p7 = '' OR l.Name = @p8) GROUP BY p.ID ORDER BY MIN(p.WorOrder), p.ID",
                startDate ?? "", endDate ?? "", endDate ?? "", productID, productID, customID, customID, lineName, lineName);
        }
    }
}
