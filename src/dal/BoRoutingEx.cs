/*
 * Maps process routings per product. Every loader sends its rows through NameNotNull and sorts by
 * IsDefault DESC, so a product's default routing comes before the rest. Several public loaders
 * simply forward to LoadAllByProductID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工艺路线（表 BoRouting）
    /// </summary>
    public class BoRoutingEx : DataObject<BoRoutingEx>
    {
        public int ProductID { get; set; }

        public string RoutingName { get; set; }

        /// <summary>
        /// 是否产品的默认工艺
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// 加载产品的工艺路线（默认工艺在前）
        /// </summary>
        public BoRoutingEx[] LoadAllByProductID(int productID)
        {
            return NameNotNull(Query("SELECT * FROM BoRouting WHERE ProductID = @p0 ORDER BY IsDefault DESC, ID", productID));
        }

        /// <summary>
        /// 同 LoadAllByProductID
        /// </summary>
        public BoRoutingEx[] LoadAllByProductID2(int productID)
        {
            return LoadAllByProductID(productID);
        }

        /// <summary>
        /// 同 LoadAllByProductID
        /// </summary>
        public BoRoutingEx[] BoRoutingEx_LoadAllByProductID(int productID)
        {
            return LoadAllByProductID(productID);
        }

        /// <summary>
        /// 按产品（物料）编码加载工艺路线（默认工艺在前）
        /// </summary>
        public BoRoutingEx[] BoRoutingEx_LoadAllByProductCode(string productCode)
        {
            // The product is matched by MaterialCode through an INNER JOIN on BaMaterial. If
            // several materials share the code, routings for all of them are returned, and a blank
            // code matches only materials whose code is ''.
            return NameNotNull(Query("SELECT r.* FROM BoRouting r INNER JOIN BaMaterial m ON m.ID = r.ProductID"
                + " WHERE m.MaterialCode = @p0 ORDER BY r.IsDefault DESC, r.ID", (productCode ?? "").Trim()));
        }

        /// <summary>
        /// 加载所有工艺路线
        /// </summary>
        public BoRoutingEx[] LoadAllRouting()
        {
            return NameNotNull(Query("SELECT * FROM BoRouting ORDER BY ProductID, IsDefault DESC, ID"));
        }

        /// <summary>
        /// 取消产品所有工艺的默认标志
        /// </summary>
        public void DeleteAllProductDefault(int productID)
        {
            // Clears the flag on every routing of the product in one statement, leaving the
            // product with no default until a routing is saved with IsDefault set.
            Execute("UPDATE BoRouting SET IsDefault = 0 WHERE ProductID = @p0", productID);
        }

        /// <summary>
        /// 工艺树对名称调用 Trim，空名称换成 ""
        /// </summary>
        private static BoRoutingEx[] NameNotNull(BoRoutingEx[] rows)
        {
            // Only null names change, to ""; other names stay as loaded, and the same objects and
            // array are returned.
            foreach (BoRoutingEx row in rows)
            {
                row.RoutingName = row.RoutingName ?? "";
            }
            return rows;
        }
    }
}
