using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码字段（表 BaBarcodeField）
    /// </summary>
    public class BaBarcodeFieldEx : DataObject<BaBarcodeFieldEx>
    {
        /// <summary>
        /// 条码类型 ID（BaBarcodeType.ID）
        /// </summary>
        public int TypeID { get; set; }

        /// <summary>
        /// 加载所有条码字段
        /// </summary>
        public BaBarcodeFieldEx[] BaBarcodeField_LoadAll(string loginid)
        {
            return Query("SELECT * FROM BaBarcodeField ORDER BY TypeID, ID");
        }

        /// <summary>
        /// 保存条码字段：已有记录则修改，否则新增（带删除标记的删除）
        /// </summary>
        public void Save2DB(BaBarcodeFieldEx entity)
        {
            Rows.InsertOrUpdate(entity);
        }

        /// <summary>
        /// 加载条码类型 typeID 的字段
        /// </summary>
        public BaBarcodeFieldEx[] LoadByTypeID(int typeID)
        {
            return Query("SELECT * FROM BaBarcodeField WHERE TypeID = @p0 ORDER BY ID", typeID);
        }
    }
}
