/*
 * Queries full-board record headers by date range, with optional filters on machine code, customer
 * number, production order and state.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 满板记录表头（表 QlFullBoardMain）：CardNo 整机码、CustomNumber 客户号、OrderNo 生产订单、Yield 状态（空板、成品）
    /// </summary>
    public class QlFullBoardMainEx : DataObject<QlFullBoardMainEx>
    {
        public string RecordDate { get; set; }

        public string FacNumber { get; set; }

        public string LevelCode { get; set; }

        public string CardNo { get; set; }

        public string CustomNumber { get; set; }

        public string OrderNo { get; set; }

        public string Yield { get; set; }

        /// <summary>
        /// 查询记录日期在 [startDate, endDate]（yyyy-MM-dd，含当天）内的满板记录；整机码、客户号、生产订单、状态为空白时不筛选
        /// </summary>
        public QlFullBoardMainEx[] QlFullBoardMainEx_LoadUnion(string startDate, string endDate, string cardNo, string customNumber, string orderNo, string yield)
        {
            string card = (cardNo ?? "").Trim();
            string custom = (customNumber ?? "").Trim();
            string order = (orderNo ?? "").Trim();
            string state = (yield ?? "").Trim();
            // Each filter value is trimmed, so input that is only whitespace disables that filter.
            // The end date gets " 23:59:59", so in the text comparison on RecordDate a yyyy-MM-dd
            // end includes its whole day. A null start becomes "" and leaves the lower bound open.
            return Query("SELECT * FROM QlFullBoardMain WHERE RecordDate >= @p0 AND RecordDate <= @p1 AND (@p2 = '' OR CardNo = @p3) "
                + "AND (@p4 = '' OR CustomNumber = @p5) AND (@p6 = '' OR OrderNo = @p7) AND (@p8 = '' OR Yield = @p9) ORDER BY RecordDate, ID",
                (startDate ?? "").Trim(), (endDate ?? "").Trim() + " 23:59:59", card, card, custom, custom, order, order, state, state);
        }
    }
}
