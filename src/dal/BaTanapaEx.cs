/*
 * Maps BaTanapa rows per material and send place. The loader always filters by material, and a
 * sendPlaceID of 0 makes @p1 = 0 true and turns off the place filter. The same value is passed
 * twice to fill @p1 and @p2.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// TANAPA 管理（表 BaTanapa）
    /// </summary>
    public class BaTanapaEx : DataObject<BaTanapaEx>
    {
        public int MaterialID { get; set; }

        public int SendPlaceID { get; set; }

        /// <summary>
        /// 加载产品的 TANAPA；送货地点为 0 时不限地点
        /// </summary>
        public BaTanapaEx[] LoadAllByProductID(int productID, int sendPlaceID)
        {
            return Query("SELECT * FROM BaTanapa WHERE MaterialID = @p0 AND (@p1 = 0 OR SendPlaceID = @p2) ORDER BY ID", productID, sendPlaceID, sendPlaceID);
        }
    }
}
