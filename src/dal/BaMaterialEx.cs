/*
 * Maps materials and lists them by material-type level, product flag, material code, or use in
 * plan details.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 物料档案（表 BaMaterial）
    /// </summary>
    public class BaMaterialEx : DataObject<BaMaterialEx>
    {
        public string MaterialCode { get; set; }

        public string MaterialName { get; set; }

        public int MaterialTypeID { get; set; }

        public bool IsProduct { get; set; }

        /// <summary>
        /// 根据当前层级加载该层级下的所有物料（物料类的 LevelCode 以 levelCode 开头；空串为全部物料）
        /// </summary>
        public BaMaterialEx[] GetLevelCodeDs(string levelCode)
        {
            string code = (levelCode ?? "").Trim();
            // Prefix matching on the trimmed LevelCode includes every deeper level under
            // levelCode. With a non-empty code, materials without a type row drop out. An empty
            // code returns all materials.
            return Query("SELECT a.* FROM BaMaterial a LEFT JOIN BaMaterialType b ON b.ID = a.MaterialTypeID"
                + " WHERE @p0 = '' OR LEFT(TRIM(b.LevelCode), CHAR_LENGTH(@p1)) = @p2 ORDER BY a.MaterialCode, a.ID", code, code, code);
        }

        /// <summary>
        /// 加载所有成品
        /// </summary>
        public BaMaterialEx[] LoadAllCP()
        {
            // The boolean is passed as a parameter, not written into the SQL.
            return Query("SELECT * FROM BaMaterial WHERE IsProduct = @p0 ORDER BY MaterialCode, ID", true);
        }

        /// <summary>
        /// 加载所有物料（按物料编码排序）
        /// </summary>
        public BaMaterialEx[] LoadAll_MaterialCode()
        {
            return Query("SELECT * FROM BaMaterial ORDER BY MaterialCode, ID");
        }

        /// <summary>
        /// 按物料编码加载物料
        /// </summary>
        public BaMaterialEx[] BaMaterialEx_LoadByMaterialCode(string materialCode)
        {
            return Query("SELECT * FROM BaMaterial WHERE MaterialCode = @p0 ORDER BY ID", (materialCode ?? "").Trim());
        }

        /// <summary>
        /// 计划调整：加载客户 customerID 的计划明细中出现过的物料；0 为所有计划物料
        /// </summary>
        public BaMaterialEx[] LoadAllPlanMaterial(int customerID)
        {
            // EXISTS returns each material once, however many plan details use it. A customerID of
            // 0 turns off the customer condition.
            return Query("SELECT * FROM BaMaterial m WHERE EXISTS (SELECT 1 FROM PlAssemblyPlanDetail d WHERE d.MaterialID = m.ID"
                + " AND (@p0 = 0 OR d.CustomerID = @p1)) ORDER BY m.MaterialCode, m.ID", customerID, customerID);
        }
    }
}
