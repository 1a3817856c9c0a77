/*
 * Reads and updates the internal code and SN table: time-window lookups, the highest SN for a
 * prefix, SN counts per plan detail, the OQC-bad flag, print info and colour-box print counts.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 内码与 SN 对照（表 BaInternalAndSNCode）
    /// </summary>
    public class BaInternalAndSNCodeEx : BaInternalAndSNCode<BaInternalAndSNCodeEx>
    {
        /// <summary>
        /// 按创建时间段查询；内码、SN 为空时不作筛选
        /// </summary>
        public BaInternalAndSNCodeEx[] LoadByConditions(string startDate, string endDate, string internalCode, string snCode)
        {
            string code = (internalCode ?? "").Trim(), sn = (snCode ?? "").Trim();
            return Query("SELECT * FROM BaInternalAndSNCode WHERE CreateDate >= @p0 AND CreateDate <= @p1"
                + " AND (@p2 = '' OR InternalCode = @p3) AND (@p4 = '' OR SNCode = @p5) ORDER BY CreateDate, ID",
                startDate, endDate, code, code, sn, sn);
        }

        /// <summary>
        /// 以 prefix 开头的最大 SN（先比长度再比字符），只取一条；没有时为空数组
        /// </summary>
        public BaInternalAndSNCodeEx[] GetMaxSnByCode(string prefix)
        {
            string code = prefix ?? "";
            // Sorting by length first makes a longer number win. For prefix "A", "A100" comes
            // before "A99", although a plain string sort would put "A99" first. The prefix is not
            // trimmed here.
            return Query("SELECT * FROM BaInternalAndSNCode WHERE LEFT(SNCode, CHAR_LENGTH(@p0)) = @p1"
                + " ORDER BY CHAR_LENGTH(SNCode) DESC, SNCode DESC LIMIT 1", code, code);
        }

        /// <summary>
        /// 计划明细 planDetailID 已绑定 SN 的内码数（内码经 opPlanExecutMain 或其 HH 表归属到计划明细）
        /// </summary>
        public int GetLineInternalCount(int planDetailID)
        {
            // An internal code counts once even if it has several SN rows or appears in both
            // execution tables, because of COUNT(DISTINCT).
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT s.InternalCode) FROM BaInternalAndSNCode s WHERE EXISTS"
                + " (SELECT 1 FROM OpPlanExecutMain m WHERE m.InternalCode = s.InternalCode AND m.AssemblyPlanDetailID = @p0)"
                + " OR EXISTS (SELECT 1 FROM OpPlanExecutMainHH h WHERE h.InternalCode = s.InternalCode AND h.AssemblyPlanDetailID = @p1)",
                planDetailID, planDetailID));
        }

        /// <summary>
        /// OQC 检验不合格时标识该内码
        /// </summary>
        public void BaInternalAndSNCodeEx_SetOQCBad(string internalCode)
        {
            // Every row with this internal code is flagged. The code is not trimmed before
            // matching.
            Execute("UPDATE BaInternalAndSNCode SET IsOQCBad = 1 WHERE InternalCode = @p0", internalCode ?? "");
        }

        /// <summary>
        /// 打印纸箱标签需要的信息：该内码的内码/SN/ID 码记录
        /// </summary>
        public BaInternalAndSNCodeEx[] GetPrintInfo_ByInternal(string internalCode)
        {
            return Query("SELECT * FROM BaInternalAndSNCode WHERE InternalCode = @p0 ORDER BY ID", (internalCode ?? "").Trim());
        }

        /// <summary>
        /// SN 的彩盒标签打印次数；没有该 SN 时为 0
        /// </summary>
        public int GetColorBoxPrintNum(string sn)
        {
            object num = Scalar("SELECT MAX(ColorBoxPrintNum) FROM BaInternalAndSNCode WHERE SNCode = @p0", (sn ?? "").Trim());
            // MAX covers duplicate SN rows. When no row matches, SQL gives NULL, which is turned
            // into 0 here.
            return num == null || num == DBNull.Value ? 0 : Convert.ToInt32(num);
        }
    }
}
