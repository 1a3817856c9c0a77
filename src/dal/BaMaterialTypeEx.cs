/*
 * Maps material categories as a tree linked by PID, with a LevelCode and a last-layer flag.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 物料分类（表 BaMaterialType）
    /// </summary>
    public class BaMaterialTypeEx : DataObject<BaMaterialTypeEx>
    {
        public int PID { get; set; }

        public string TypeCode { get; set; }

        public string TypeName { get; set; }

        public string LevelCode { get; set; }

        public bool LastLayerFlag { get; set; }

        /// <summary>
        /// 加载 parentID 的下一层分类（PID = parentID）
        /// </summary>
        public BaMaterialTypeEx[] LoadUnderLayerNodes(int parentID)
        {
            // Only direct children are returned. Deeper levels need further calls with each
            // child's ID.
            return Query("SELECT * FROM BaMaterialType WHERE PID = @p0 ORDER BY TypeCode, ID", parentID);
        }
    }
}
