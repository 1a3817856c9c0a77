using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// ATE 测试结果查询（表 Ate）
    /// </summary>
    public class AteEx : DataObject<AteEx>
    {
    }
}
