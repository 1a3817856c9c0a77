/*
 * Maps ingredient stock-in bills and searches them by a date range and an optional bill number.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 配料入库单（表 BillMaterialInSotre）
    /// </summary>
    public class BillMaterialInSotreEx : DataObject<BillMaterialInSotreEx>
    {
        public string BillNo { get; set; }

        /// <summary>
        /// 单据日期 yyyy-MM-dd（或带时间）
        /// </summary>
        public string BillDate { get; set; }

        /// <summary>
        /// 按单据日期（yyyy-MM-dd，含两端）查询入库单；单号为空时不作筛选
        /// </summary>
        public BillMaterialInSotreEx[] GetInf(string startDate, string endDate, string billNo)
        {
            string no = (billNo ?? "").Trim();
            // LEFT(BillDate, 10) drops any time part, and the bounds are compared as text
            // unchanged, so they need the zero-padded yyyy-MM-dd form. A blank bill number makes
            // @p2 = '' true and turns off that filter.
            return Query("SELECT * FROM BillMaterialInSotre WHERE LEFT(BillDate, 10) >= @p0 AND LEFT(BillDate, 10) <= @p1"
                + " AND (@p2 = '' OR BillNo = @p3) ORDER BY BillDate, ID", startDate, endDate, no, no);
        }
    }
}
