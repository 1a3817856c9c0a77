/*
 * Queries injection-moulding defect registrations by record date, with optional material code and
 * lot number filters.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 注塑不良登记（表 QlBadRegister）：RecordDate 为登记日期（yyyy-MM-dd 或 yyyy-MM-dd HH:mm:ss）
    /// </summary>
    public class QlBadRegisterEx : DataObject<QlBadRegisterEx>
    {
        public string RecordDate { get; set; }

        public string MaterialCode { get; set; }

        public string LotNumber { get; set; }

        /// <summary>
        /// 查询登记日期在 [startdate, enddate]（yyyy-MM-dd，含当天）内的不良登记；料号、批号为空时不筛选
        /// </summary>
        public QlBadRegisterEx[] QlBadRegisterEx_LoadUnion(string startdate, string enddate, string materialcode, string lotnumber)
        {
            string material = (materialcode ?? "").Trim();
            string lot = (lotnumber ?? "").Trim();
            // RecordDate is compared as text. Appending " 23:59:59" to the end day D gives "D
            // 23:59:59", which sorts after every "D" or "D HH:mm:ss" value, so the whole end day
            // is included. A null start becomes "" and leaves the lower bound open.
            return Query("SELECT * FROM QlBadRegister WHERE RecordDate >= @p0 AND RecordDate <= @p1 AND (@p2 = '' OR MaterialCode = @p3) "
                + "AND (@p4 = '' OR LotNumber = @p5) ORDER BY RecordDate, ID",
                (startdate ?? "").Trim(), (enddate ?? "").Trim() + " 23:59:59", material, material, lot, lot);
        }
    }
}
