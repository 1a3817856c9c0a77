/*
 * Loads OQC inspection headers by creation date and assembles an unsaved header for a pallet from
 * its packing data. The build method reads OpPackageDetail, OpPackageMain, the plan detail, the
 * line and the child rows, and leaves saving to the caller.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// OQC 检验单表头（表 QlCheckMain），一个栈板一张：明细 QlCheckPar.MainID 指向本表 ID；IsComit 为已向 ERP 报完工，Item1 存 ERP 的回复
    /// </summary>
    public class QlCheckMainEx : DataObject<QlCheckMainEx>
    {
        public string PalletCode { get; set; }

        public int AssemblyPlanDetailID { get; set; }

        public string WorOrder { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialName { get; set; }

        public string AssemblyLineName { get; set; }

        public int Quantity { get; set; }

        public string CreateDate { get; set; }

        public bool IsComit { get; set; }

        public string Item1 { get; set; }

        /// <summary>
        /// 查询某天建立的 OQC 检验单
        /// </summary>
        public QlCheckMainEx[] GetByDate(DateTime date)
        {
            // Both bounds come from the same date, so the time part of date is ignored.
            return Query("SELECT * FROM QlCheckMain WHERE CreateDate >= @p0 AND CreateDate <= @p1 ORDER BY CreateDate, ID",
                date.ToString("yyyy-MM-dd 00:00:00"), date.ToString("yyyy-MM-dd 23:59:59"));
        }

        /// <summary>
        /// 查询 [strdate, enddate] 内建立的 OQC 检验单（只有日期时含当天）；日期为空时不限
        /// </summary>
        public QlCheckMainEx[] LoadByDate(string strdate, string enddate)
        {
            string from = (strdate ?? "").Trim();
            string to = (enddate ?? "").Trim();
            // An end of ten characters or fewer is treated as a bare date and pushed to the end of
            // its day; an end with a time is used as given. An empty start or end leaves that side
            // open.
            if (to.Length > 0 && to.Length <= 10) to += " 23:59:59";
            return Query("SELECT * FROM QlCheckMain WHERE (@p0 = '' OR CreateDate >= @p1) AND (@p2 = '' OR CreateDate <= @p3) ORDER BY CreateDate, ID",
                from, from, to, to);
        }

        /// <summary>
        /// 按栈板号组出未保存的检验单表头（栈板上的工单、产品、线别、产品数量），栈板不存在时返回 null
        /// </summary>
        public QlCheckMainEx QlCheckMain_BuildHalfInfoByPalletCode(string palletCode)
        {
            // Groups the pallet's packages by plan detail. Quantity counts child rows, and through
            // the LEFT JOIN a package with no children adds 0.
            QlCheckMainEx[] mains = Query("SELECT p.AssemblyPlanDetailID, MAX(d.WorOrder) AS WorOrder, MAX(p.ProductCode) AS MaterialCode, "
                + "MAX(p.ProductName) AS MaterialName, MAX(l.Name) AS AssemblyLineName, COUNT(c.ID) AS Quantity FROM OpPackageDetail k "
                + "INNER JOIN OpPackageMain p ON p.ID = k.PackMainID LEFT JOIN PlAssemblyPlanDetail d ON d.ID = p.AssemblyPlanDetailID "
                + "LEFT JOIN BaAssemblyLine l ON l.ID = d.AssemblyLineID LEFT JOIN OpPackageChild c ON c.PackDetailID = k.ID "
                + "WHERE k.PalletCode = @p0 GROUP BY p.AssemblyPlanDetailID ORDER BY Quantity DESC", palletCode);
            if (mains.Length == 0) return null;
            // When one pallet holds several plan details, only the one with the most children is
            // returned and the others are dropped.
            mains[0].PalletCode = palletCode;
            mains[0].CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return mains[0];
        }
    }
}
