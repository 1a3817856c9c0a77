/*
 * Maps rows of the Atetest table and reads them back by board barcode or by a time window with
 * optional filters.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// ATE 测试记录（表 Atetest）
    /// </summary>
    public class AtetestEx : DataObject<AtetestEx>
    {
        /// <summary>
        /// 被测板条码
        /// </summary>
        public string BSN { get; set; }

        public string InternalCode { get; set; }

        public string ProductType { get; set; }

        public string LineName { get; set; }

        public string WorOrder { get; set; }

        public bool IsPass { get; set; }

        public string CreateDate { get; set; }

        /// <summary>
        /// 按条码（BSN）取 ATE 测试记录，按测试时间排序
        /// </summary>
        public AtetestEx[] GetByTypeID(string bsn)
        {
            // The barcode is trimmed first. Rows sharing a CreateDate keep insertion order through
            // ID.
            return Query("SELECT * FROM Atetest WHERE BSN = @p0 ORDER BY CreateDate, ID", (bsn ?? "").Trim());
        }

        /// <summary>
        /// 按时间段查询 ATE 测试记录；内码、线别、工单为空时不作筛选
        /// </summary>
        public AtetestEx[] LoadByInf(string startDate, string endDate, string internalCode, string lineName, string worOrder)
        {
            // Each optional filter is trimmed and passed twice: once for the "= ''" switch and
            // once for the comparison. Both date bounds are inclusive.
            string code = (internalCode ?? "").Trim(), line = (lineName ?? "").Trim(), order = (worOrder ?? "").Trim();
            return Query("SELECT * FROM Atetest WHERE CreateDate >= @p0 AND CreateDate <= @p1 AND (@p2 = '' OR InternalCode = @p3)"
                + " AND (@p4 = '' OR LineName = @p5) AND (@p6 = '' OR WorOrder = @p7) ORDER BY CreateDate, ID",
                startDate, endDate, code, code, line, line, order, order);
        }
    }
}
