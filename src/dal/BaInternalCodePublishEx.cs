/*
 * Issues internal codes in bulk and lists or deletes issued codes. Publish builds a
 * date-and-provider prefix and finds the highest existing serial for that prefix and total length.
 * It then inserts the next publishNum codes in batches of up to 1000 rows. Both public issuing
 * methods go through Publish, differing only in whether the serial width is fixed at 5 or derived
 * from a total length.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 内码下发（表 BaInternalCodePublish）
    /// </summary>
    public class BaInternalCodePublishEx : DataObject<BaInternalCodePublishEx>
    {
        public string InternalCode { get; set; }

        public string ProviderCode { get; set; }

        /// <summary>
        /// 下发日期 yyyy-MM-dd
        /// </summary>
        public string PublishDate { get; set; }

        public int PublishUserID { get; set; }

        public string CreateDate { get; set; }

        public string WorOrder { get; set; }

        public int LineID { get; set; }

        /// <summary>
        /// 内码领取查询：加载某天下发的内码
        /// </summary>
        public BaInternalCodePublishEx[] GetCodeByDate(string date)
        {
            // The date goes through Day first, so inputs in other formats still match a stored
            // yyyy-MM-dd day.
            return Query("SELECT * FROM BaInternalCodePublish WHERE PublishDate = @p0 ORDER BY InternalCode, ID", Day(date));
        }

        /// <summary>
        /// 内码下发：内码 = 日期码 3 位 + 供应商编码 + 5 位流水号，流水号接着该供应商当天已发的最大号
        /// </summary>
        public void PublishInternalCode(string providerCode, string publishDate, int publishNum, int userID)
        {
            // A length of 0 tells Publish to use a fixed 5-digit serial.
            Publish(providerCode, publishDate, publishNum, userID, 0);
        }

        /// <summary>
        /// 内码下发：同上，内码总位数为 nkmweishu（流水号补足到该位数）
        /// </summary>
        public void PublishInternalCode1(string providerCode, string publishDate, int publishNum, int userID, int nkmweishu)
        {
            // Only the sign is checked here. Publish checks whether the length leaves room for the
            // prefix.
            if (nkmweishu <= 0) throw new Exception("内码位数必须大于 0！");
            Publish(providerCode, publishDate, publishNum, userID, nkmweishu);
        }

        /// <summary>
        /// 删除工单（及产线，0 为不限产线）下的内码下发记录
        /// </summary>
        public void DeleteWorOrder(string worOrder, int lineID)
        {
            string order = (worOrder ?? "").Trim();
            if (order == "") return;
            // The blank-order return above prevents a delete with no work order condition. A
            // lineID of 0 deletes the order's rows on every line.
            Execute("DELETE FROM BaInternalCodePublish WHERE WorOrder = @p0 AND (@p1 = 0 OR LineID = @p2)", order, lineID, lineID);
        }

        private void Publish(string providerCode, string publishDate, int publishNum, int userID, int length)
        {
            // A non-positive count returns before the date is checked, so nothing is validated or
            // inserted.
            if (publishNum <= 0) return;
            DateTime d;
            if (!DateTime.TryParse((publishDate ?? "").Trim(), out d)) throw new Exception("下发日期格式不正确！");
            // The upper year is bound by the 24-letter year alphabet below: 2012 + 23 = 2035.
            if (d.Year < 2012 || d.Year > 2035) throw new Exception("下发日期超出内码日期码的范围（2012-2035）！");
            // 日期码与 OperationManager.DecodeDateCode 的解码一致：年 A=2012（跳过 I、O），月 A-M（跳过 I），日 1-9、0=10、A-W（跳过 I、O）
            string provider = (providerCode ?? "").Trim();
            // Each part is an index into its alphabet. Year 2014 gives index 2, which is C. Month
            // 3 gives index 2, also C. Day 12 gives index 11, which is B. The trimmed provider
            // code follows.
            string prefix = "ABCDEFGHJKLMNPQRSTUVWXYZ"[d.Year - 2012].ToString() + "ABCDEFGHJKLM"[d.Month - 1]
                + "1234567890ABCDEFGHJKLMNPQRSTUVW"[d.Day - 1] + provider;
            // With a total length of 10 and a two-character provider, the prefix has 5 characters
            // and the serial gets 5 digits.
            int width = length > 0 ? length - prefix.Length : 5;
            if (width < 1) throw new Exception("内码位数不足以容纳日期码和供应商编码！");
            // Limiting the search to this prefix and this exact total length keeps codes issued
            // with other widths out of the serial. Because serials are zero-padded to one width,
            // the string MAX is also the numeric maximum.
            object max = Scalar("SELECT MAX(InternalCode) FROM BaInternalCodePublish WHERE ProviderCode = @p0"
                + " AND LEFT(InternalCode, CHAR_LENGTH(@p1)) = @p2 AND CHAR_LENGTH(InternalCode) = @p3", provider, prefix, prefix, prefix.Length + width);
            long last = 0;
            // The text after the prefix is parsed as the last serial. With no earlier code, last
            // stays 0 and numbering starts at 1.
            if (max != null && max != DBNull.Value) long.TryParse(((string)max).Substring(prefix.Length), out last);
            // The highest new serial must fit the width. With width 5, last 99990 and 20 codes,
            // 100010 needs 6 digits, so this throws before any insert.
            if ((last + publishNum).ToString().Length > width) throw new Exception("流水号已超出内码位数！");
            // All rows of one call share the same PublishDate and CreateDate.
            string day = d.ToString("yyyy-MM-dd"), now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // Rows go in multi-row INSERTs of at most 1000 rows, or 5000 parameters. A count of
            // 2500 runs three statements of 1000, 1000 and 500 rows.
            for (int start = 0; start < publishNum; start += 1000)
            {
                StringBuilder sql = new StringBuilder("INSERT INTO BaInternalCodePublish (InternalCode, ProviderCode, PublishDate, PublishUserID, CreateDate) VALUES ");
                List<object> args = new List<object>();
                for (int i = start; i < publishNum && i < start + 1000; i++)
                {
                    // k is the number of arguments so far, so placeholder numbers keep counting
                    // within a batch. The second row uses @p5 to @p9.
                    int k = args.Count;
                    sql.Append(k == 0 ? "" : ", ").AppendFormat("(@p{0}, @p{1}, @p{2}, @p{3}, @p{4})", k, k + 1, k + 2, k + 3, k + 4);
                    // With last 41, the first row (i = 0) gets serial 42, padded to "00042" at
                    // width 5.
                    args.AddRange(new object[] { prefix + (last + i + 1).ToString().PadLeft(width, '0'), provider, day, userID, now });
                }
                Execute(sql.ToString(), args.ToArray());
            }
        }

        private static string Day(string date)
        {
            DateTime d;
            return DateTime.TryParse((date ?? "").Trim(), out d) ? d.ToString("yyyy-MM-dd") : (date ?? "").Trim();
        }
    }
}
