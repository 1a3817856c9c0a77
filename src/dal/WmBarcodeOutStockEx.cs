/*
 * Reads WmBarcodeOutStock rows for one bill detail and adds the material code and name looked up
 * from WmBarcodeInfo by barcode text.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码出库（表 WmBarcodeOutStock）：出库单明细 BillDetailID 拣出的一张条码 BarCodeInfo。
    /// MaterialCode、MaterialName 承接联合 WmBarcodeInfo 查询的别名列，不是 WmBarcodeOutStock 的列
    /// </summary>
    public class WmBarcodeOutStockEx : DataObject<WmBarcodeOutStockEx>
    {
        public int BillDetailID { get; set; }

        public string BarCodeInfo { get; set; }

        public decimal Quantity { get; set; }

        public string CreateDate { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialName { get; set; }

        /// <summary>
        /// 出库单明细拣出的条码，带条码的物料编码和名称
        /// </summary>
        public WmBarcodeOutStockEx[] WmBarcodeOutStockEx_LoadUnion(int billDetailID)
        {
            // Scalar MAX subqueries keep one row per out-stock record even when a barcode has
            // several WmBarcodeInfo rows, where a join would repeat the record. With no match,
            // both fields are NULL.
            return Query("SELECT o.*, (SELECT MAX(i.MaterialCode) FROM WmBarcodeInfo i WHERE i.BarCodeInfo = o.BarCodeInfo) AS MaterialCode, "
                + "(SELECT MAX(i.MaterialName) FROM WmBarcodeInfo i WHERE i.BarCodeInfo = o.BarCodeInfo) AS MaterialName "
                + "FROM WmBarcodeOutStock o WHERE o.BillDetailID = @p0 ORDER BY o.ID", billDetailID);
        }
    }
}
