/*
 * Reads time-exception records by creation time range, with optional user name and card code
 * filters.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 时间异常情况的工位信息（表 OpExpetionDatetime）
    /// </summary>
    public class OpExpetionDatetimeEx : DataObject<OpExpetionDatetimeEx>
    {
        public string UserName { get; set; }

        public string CardCode { get; set; }

        /// <summary>记录时间，"yyyy-MM-dd HH:mm:ss"</summary>
        public string CreateDate { get; set; }

        /// <summary>
        /// CreateDate 在 [startDate, endDate] 内的时间异常记录；userName、cardCode 为空时不作条件
        /// </summary>
        public OpExpetionDatetimeEx[] LoadByInf(string startDate, string endDate, string userName, string cardCode)
        {
            // A null user name or card code becomes "", which the SQL reads as "no filter".
            userName = userName ?? "";
            cardCode = cardCode ?? "";
            // Unlike the check queries, endDate is compared as a whole string. A bare "yyyy-MM-dd"
            // value sorts below every time on that day, so those rows fall outside the range. Null
            // dates are not defaulted here.
            return Query("SELECT * FROM OpExpetionDatetime WHERE CreateDate >= @p0 AND CreateDate <= @p1 AND (@p2 = '' OR UserName = @p3) AND (@p4 = '' OR CardCode = @p5)"
                + " ORDER BY CreateDate, ID", startDate, endDate, userName, userName, cardCode, cardCode);
        }
    }
}
