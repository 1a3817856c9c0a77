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
            string code = (warehouseCode ?? "").Trim();
            return Query("SELECT a.* FROM BaWarehousePosition a LEFT JOIN BaWarehouse b ON b.ID = a.WarehouseID"
                + " WHERE @p0 = '' OR b.Code = @p1 ORDER BY a.ID", code, code);
        }
    }
}
