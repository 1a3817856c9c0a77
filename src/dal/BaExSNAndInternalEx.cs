/*
 * Maps SN-to-internal-code rows and queries them by creation time, with optional code filters.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// SN 与内码对照（表 BaExSNAndInternal）
    /// </summary>
    public class BaExSNAndInternalEx : DataObject<BaExSNAndInternalEx>
    {
        public string InternalCode { get; set; }

        public string SNCode { get; set; }

        public string CreateDate { get; set; }

        /// <summary>
        /// 按时间段查询；内码、SN 为空时不作筛选
        /// </summary>
        public BaExSNAndInternalEx[] LoadByConditions(string startDate, string endDate, string internalCode, string snCode)
        {
            string code = (internalCode ?? "").Trim(), sn = (snCode ?? "").Trim();
            // Both bounds are inclusive. Empty internal code or SN switches that filter off.
            return Query("SELECT * FROM BaExSNAndInternal WHERE CreateDate >= @p0 AND CreateDate <= @p1"
                + " AND (@p2 = '' OR InternalCode = @p3) AND (@p4 = '' OR SNCode = @p5) ORDER BY CreateDate, ID",
                startDate, endDate, code, code, sn, sn);
        }
    }
}
