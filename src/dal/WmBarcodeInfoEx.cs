/*
 * Queries and updates WmBarcodeInfo barcode rows. It finds rows by order or by barcode text and
 * updates status directly by row ID. Its stocktaking and outbound lists return only rows whose
 * StatusID equals InStock. Null or blank filters become empty strings that the SQL reads as no
 * filter.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 仓库条码信息（表 WmBarcodeInfo）：一张物料条码标签 BarCodeInfo，来自订单 OrderNo，存于仓库 WarehouseID；
    /// StatusID：0 未入库，1 在库，2 已出库；CreateDate 为入库（建立）时间
    /// </summary>
    public class WmBarcodeInfoEx : DataObject<WmBarcodeInfoEx>
    {
        /// <summary>
        /// 在库状态
        /// </summary>
        private const int InStock = 1;

        public string BarCodeInfo { get; set; }

        public string OrderNo { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialName { get; set; }

        public decimal Quantity { get; set; }

        public int WarehouseID { get; set; }

        public int StatusID { get; set; }

        public string CreateDate { get; set; }

        /// <summary>
        /// 订单的全部条码
        /// </summary>
        public WmBarcodeInfoEx[] LoadByOrder(string order)
        {
            return Query("SELECT * FROM WmBarcodeInfo WHERE OrderNo = @p0 ORDER BY ID", order);
        }

        /// <summary>
        /// 按条码内容取条码记录
        /// </summary>
        public WmBarcodeInfoEx[] LoadByBarCodeInfo(string barcodeInfo)
        {
            return Query("SELECT * FROM WmBarcodeInfo WHERE BarCodeInfo = @p0 ORDER BY ID", barcodeInfo);
        }

        /// <summary>
        /// 设置一条条码记录（ID = orderID）的状态
        /// </summary>
        public void WmBarcodeInfoEx_UpdateOne(int orderID, int statusID)
        {
            // orderID is matched against the row ID, not against OrderNo.
            Execute("UPDATE WmBarcodeInfo SET StatusID = @p0 WHERE ID = @p1", statusID, orderID);
        }

        /// <summary>
        /// 手动出库：物料的在库条码，先入库的在前
        /// </summary>
        public WmBarcodeInfoEx[] LoadByMaterial(string materialCode)
        {
            // Ordering by CreateDate and then ID puts the earliest stored barcode first, so a
            // caller picking from the front takes the oldest stock first.
            return Query("SELECT * FROM WmBarcodeInfo WHERE StatusID = @p0 AND MaterialCode = @p1 ORDER BY CreateDate, ID", InStock, materialCode);
        }

        /// <summary>
        /// 盘点查询：物料编码包含 materialCode 的在库条码（为空时全部在库条码），按仓库、物料
        /// </summary>
        public WmBarcodeInfoEx[] LoadByMaterial1(string materialCode)
        {
            // Passing an empty name turns off the name filter in LoadByMaterialAndName.
            return LoadByMaterialAndName(materialCode, "");
        }

        /// <summary>
        /// 盘点查询：物料编码、名称分别包含所给文字的在库条码，为空的条件不筛选
        /// </summary>
        public WmBarcodeInfoEx[] LoadByMaterialAndName(string materialCode, string materialName)
        {
            string code = (materialCode ?? "").Trim();
            string name = (materialName ?? "").Trim();
            // Each value is passed twice, once for the empty test and once for the LIKE. For
            // example, code ab matches MaterialCode xab1.
            return Query("SELECT * FROM WmBarcodeInfo WHERE StatusID = @p0 AND (@p1 = '' OR MaterialCode LIKE CONCAT('%', @p2, '%')) "
                + "AND (@p3 = '' OR MaterialName LIKE CONCAT('%', @p4, '%')) ORDER BY WarehouseID, MaterialCode, ID", InStock, code, code, name, name);
        }

        /// <summary>
        /// 盘点查询：仓库（0 为全部）在 date 当天结束时仍在库的条码（date 为空时不限时间）
        /// </summary>
        public WmBarcodeInfoEx[] LoadByWhID(int whID, string date)
        {
            string until = (date ?? "").Trim();
            // A value of at most 10 characters is taken as a date only and extended to the last
            // second of that day, so barcodes created later that day still count. Longer values
            // are used as given.
            if (until.Length > 0 && until.Length <= 10) until += " 23:59:59";
            // whID 0 passes the warehouse test for every row.
            return Query("SELECT * FROM WmBarcodeInfo WHERE StatusID = @p0 AND (@p1 = 0 OR WarehouseID = @p2) AND (@p3 = '' OR CreateDate <= @p4) "
                + "ORDER BY MaterialCode, ID", InStock, whID, whID, until, until);
        }
    }
}
