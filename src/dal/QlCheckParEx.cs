/*
 * Builds and queries OQC inspection detail rows. Each row links to its header QlCheckMain through
 * MainID, which supplies the work order, pallet and line filters.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// OQC 检验单明细（表 QlCheckPar）
    /// </summary>
    public class QlCheckParEx : DataObject<QlCheckParEx>
    {
        public int MainID { get; set; }

        public string InternalCode { get; set; }

        public string SNCode { get; set; }

        public bool IsCheckOk { get; set; }

        public string CreateDate { get; set; }

        /// <summary>
        /// 按 SN 码（或内控码）组出未保存的检验明细，默认检验合格；BaInternalAndSNCode 中无此条码时返回 null
        /// </summary>
        public QlCheckParEx QlCheckPar_BuildHalfInfoBySNCode(string snCode)
        {
            // The scanned value is matched against both SN code and internal code. The CASE puts
            // an SN match first, so a value that is one row's SN and another row's internal code
            // returns the SN row, and LIMIT 1 keeps a single row.
            QlCheckParEx[] pars = Query("SELECT InternalCode, SNCode FROM BaInternalAndSNCode WHERE SNCode = @p0 OR InternalCode = @p1 "
                + "ORDER BY CASE WHEN SNCode = @p2 THEN 0 ELSE 1 END, ID LIMIT 1", snCode, snCode, snCode);
            if (pars.Length == 0) return null;
            // IsCheckOk starts as true. MainID is left for the caller to set.
            pars[0].IsCheckOk = true;
            pars[0].CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return pars[0];
        }

        /// <summary>
        /// 查询 [startDate, endDate] 内检验的明细；工单、栈板号、线别取自表头 QlCheckMain，为空时不筛选
        /// </summary>
        public QlCheckParEx[] LoadByConditions(string startDate, string endDate, string worOrder, string palletCode, string lineName)
        {
            string order = (worOrder ?? "").Trim();
            string pallet = (palletCode ?? "").Trim();
            string line = (lineName ?? "").Trim();
            // The LEFT JOIN keeps details whose header is missing, but any header filter then
            // drops them because the h columns are null. Dates are used exactly as passed, with no
            // end-of-day padding.
            return Query("SELECT p.* FROM QlCheckPar p LEFT JOIN QlCheckMain h ON h.ID = p.MainID WHERE p.CreateDate >= @p0 AND p.CreateDate <= @p1 "
                + "AND (@p2 = '' OR h.WorOrder = @p3) AND (@p4 = '' OR h.PalletCode = @p5) AND (@p6 = '' OR h.AssemblyLineName = @p7) "
                + "ORDER BY p.CreateDate, p.ID", startDate, endDate, order, order, pallet, pallet, line, line);
        }

        /// <summary>
        /// 检查检验明细表能否读取（读一次行数），不能时抛出数据库异常
        /// </summary>
        public void Test()
        {
            Scalar("SELECT COUNT(*) FROM QlCheckPar");
        }
    }
}
