/*
 * Maps BaWarehouse rows by code and name; BaWarehousePositionEx matches positions to warehouses by
 * Code.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 仓库档案（表 BaWarehouse）
    /// </summary>
    public class BaWarehouseEx : DataObject<BaWarehouseEx>
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}
