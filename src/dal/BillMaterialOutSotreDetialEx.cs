/*
 * Maps picking stock-out detail lines and loads them joined to their header, so each line carries
 * the header's BillNo.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 拣货出库明细（表 BillMaterialOutSotreDetial）
    /// </summary>
    public class BillMaterialOutSotreDetialEx : DataObject<BillMaterialOutSotreDetialEx>
    {
        /// <summary>
        /// 表头 ID（BillMaterialOutSotre.ID）
        /// </summary>
        public int BillMainID { get; set; }

        public string MaterialCode { get; set; }

        /// <summary>
        /// 应拣数量
        /// </summary>
        public decimal Quantity { get; set; }

        /// <summary>
        /// 已拣数量
        /// </summary>
        public decimal OutQuantity { get; set; }

        /// <summary>
        /// 表头单号（联查带出，非本表列）
        /// </summary>
        public string BillNo { get; set; }

        /// <summary>
        /// 联查出库单 billNo 的明细（带表头单号）；isOnlyOpen 时只取未拣完（已拣 &lt; 应拣）的明细
        /// </summary>
        public BillMaterialOutSotreDetialEx[] BillMaterialOutSotreDetialEx_LoadUnion(string billNo, bool isOnlyOpen)
        {
            // The INNER JOIN drops lines without a header. A false isOnlyOpen binds as 0 and turns
            // off the open filter. When it is true, null quantities count as 0, so a line with no
            // required quantity never counts as open. Example: Quantity 10 with OutQuantity 4 is
            // kept; 10 with 10 is not.
            return Query("SELECT d.ID, d.BillMainID, d.MaterialCode, d.Quantity, d.OutQuantity, h.BillNo FROM BillMaterialOutSotreDetial d"
                + " INNER JOIN BillMaterialOutSotre h ON h.ID = d.BillMainID WHERE h.BillNo = @p0"
                + " AND (@p1 = 0 OR COALESCE(d.OutQuantity, 0) < COALESCE(d.Quantity, 0)) ORDER BY d.ID", (billNo ?? "").Trim(), isOnlyOpen);
        }
    }
}
