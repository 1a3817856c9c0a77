/*
 * Reads the label data for one box of a plan detail by joining the packing main, box and child SN
 * tables, then can cap the number of rows.
 */
using System;
using System.Linq;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 标签打印视图（ViLablePrint）：包装箱的一行标签数据（包装主表、箱、箱内 SN），由 GetByPlanAndBoxNumber 从包装表读出
    /// </summary>
    public class ViLablePrintEx : DataObject<ViLablePrintEx>
    {
        public int AssemblyPlanDetailID { get; set; }

        public string WorOrder { get; set; }

        public string ProductCode { get; set; }

        public string ProductName { get; set; }

        public string CustomName { get; set; }

        public string SendPlaceName { get; set; }

        public string PackListNo { get; set; }

        public int BoxNumber { get; set; }

        public string BoxBarcode { get; set; }

        public string PalletCode { get; set; }

        public string SNCode { get; set; }

        public string CreateDate { get; set; }

        /// <summary>
        /// 计划明细第 boxNumber 箱的标签数据，每个 SN 一行（按装箱先后，snCount 大于 0 时最多 snCount 行；空箱一行，SNCode 为空）
        /// </summary>
        public ViLablePrintEx[] GetByPlanAndBoxNumber(int assemblyDetailID, int boxNumber, int snCount)
        {
            // The INNER JOIN requires the box to exist. The LEFT JOIN on the child table keeps an
            // empty box as one row with a null SN and date. ORDER BY k.ID, c.ID follows packing
            // order.
            ViLablePrintEx[] rows = Query("SELECT p.AssemblyPlanDetailID, d.WorOrder, p.ProductCode, p.ProductName, p.CustomName, p.SendPlaceName, "
                + "p.PackListNo, k.BoxNumber, k.BoxBarcode, k.PalletCode, c.SNCode, c.CreateDate FROM OpPackageMain p "
                + "INNER JOIN OpPackageDetail k ON k.PackMainID = p.ID LEFT JOIN PlAssemblyPlanDetail d ON d.ID = p.AssemblyPlanDetailID "
                + "LEFT JOIN OpPackageChild c ON c.PackDetailID = k.ID WHERE p.AssemblyPlanDetailID = @p0 AND k.BoxNumber = @p1 "
                + "ORDER BY k.ID, c.ID", assemblyDetailID, boxNumber);
            // Take keeps the first snCount rows only when snCount is positive and exceeded. For
            // example, snCount 5 with 8 rows gives 5, and snCount 0 gives all 8.
            return snCount > 0 && rows.Length > snCount ? rows.Take(snCount).ToArray() : rows;
        }
    }
}
