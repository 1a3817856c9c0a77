/*
 * Checks for and loads the system parameters that belong to a configuration item.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 系统参数（表 SyConfigPar），ItemID 为所属配置项 SyConfigItem 的 ID
    /// </summary>
    public class SyConfigParEx : DataObject<SyConfigParEx>
    {
        public int ItemID { get; set; }

        public string ParaCode { get; set; }

        public int OrderID { get; set; }

        /// <summary>
        /// 配置项下是否已有参数
        /// </summary>
        public bool ExistPar(int itemID)
        {
            // COUNT returns 0 when there are no rows, so an unknown item ID gives false.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SyConfigPar WHERE ItemID = @p0", itemID)) > 0;
        }

        /// <summary>
        /// 按配置项编码（SyConfigItem.Code）加载其参数，按 OrderID 排序
        /// </summary>
        public SyConfigParEx[] GetAllByItemCode(string itemCode)
        {
            // Looks up by the item's Code through the join, not by its ID. An unknown code returns
            // an empty array.
            return Query("SELECT p.* FROM SyConfigPar AS p INNER JOIN SyConfigItem AS i ON i.ID = p.ItemID "
                + "WHERE i.Code = @p0 ORDER BY p.OrderID, p.ID", itemCode);
        }
    }
}
