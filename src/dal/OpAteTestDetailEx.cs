using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// ATE 测试明细（表 OpAteTestDetail）
    /// </summary>
    public class OpAteTestDetailEx : DataObject<OpAteTestDetailEx>
    {
        /// <summary>
        /// 逐条保存 ATE 测试明细：已存在的修改，否则新增
        /// </summary>
        public void SaveOne(OpAteTestDetailEx[] rows)
        {
            if (rows == null) return;
            foreach (OpAteTestDetailEx row in rows)
            {
                Rows.InsertOrUpdate(row);
            }
        }
    }
}
