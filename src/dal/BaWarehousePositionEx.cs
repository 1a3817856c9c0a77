/*
 * Maps warehouse positions and their label-print tracking. Positions are loaded by warehouse code
 * or by ID. UpdatePrintMsg raises the print count and records the printer and time for one
 * position in a single UPDATE.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 库位（表 BaWarehousePosition）
    /// </summary>
    public class BaWarehousePositionEx : DataObject<BaWarehousePositionEx>
    {
        public int WarehouseID { get; set; }

        /// <summary>
        /// 加载仓库（按仓库编码）中的所有库位；空串为全部库位
        /// </summary>
        public BaWarehousePositionEx[] GetInf(string warehouseCode)
        {
            // Trimming first means null or an all-space code counts as empty and returns every
            // position. Because of the LEFT JOIN, positions whose warehouse row is missing appear
            // only in that unfiltered case.
            string code = (warehouseCode ?? "").Trim();
            return Query("SELECT a.* FROM BaWarehousePosition a LEFT JOIN BaWarehouse b ON b.ID = a.WarehouseID"
                + " WHERE @p0 = '' OR b.Code = @p1 ORDER BY a.ID", code, code);
        }

        /// <summary>
        /// 库位标签打印次数
        /// </summary>
        public int PrintNum { get; set; }

        public int PrintUserID { get; set; }

        public string PrintDate { get; set; }

        /// <summary>
        /// 按库位 ID 加载库位
        /// </summary>
        public BaWarehousePositionEx[] GetInfByID(int id)
        {
            return Query("SELECT * FROM BaWarehousePosition WHERE ID = @p0", id);
        }

        /// <summary>
        /// 记录库位 id 的标签已打印：次数加 1，记下打印人与时间
        /// </summary>
        public void UpdatePrintMsg(int id, SyUserEx user)
        {
            // COALESCE turns a null count into 0 before adding, so a position never printed before
            // ends at 1. A null user is stored as 0, and the time is local DateTime.Now text.
            Execute("UPDATE BaWarehousePosition SET PrintNum = COALESCE(PrintNum, 0) + 1, PrintUserID = @p0, PrintDate = @p1 WHERE ID = @p2",
                user == null ? 0 : user.ID, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), id);
        }
    }
}
