/*
 * Maps send places with a default flag and can clear that flag on every row.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 地址档案/送料地点（表 BaSendPlace）
    /// </summary>
    public class BaSendPlaceEx : DataObject<BaSendPlaceEx>
    {
        public string Code { get; set; }

        /// <summary>
        /// 是否默认地址
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// 取消所有地址的默认标志
        /// </summary>
        public void DisableAllDefault()
        {
            // Only rows that currently hold a non-zero IsDefault are updated.
            Execute("UPDATE BaSendPlace SET IsDefault = 0 WHERE IsDefault <> 0");
        }
    }
}
