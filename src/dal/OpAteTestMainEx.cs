using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// ATE 测试主表（表 OpAteTestMain）
    /// </summary>
    public class OpAteTestMainEx : DataObject<OpAteTestMainEx>
    {
        /// <summary>
        /// 保存 ATE 测试主表：已存在的修改，否则新增
        /// </summary>
        public void SaveOne(OpAteTestMainEx row)
        {
            Rows.InsertOrUpdate(row);
        }
    }
}
