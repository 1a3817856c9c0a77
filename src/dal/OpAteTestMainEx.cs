using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// ATE 测试主表（表 OpAteTestMain）
    /// </summary>
    public class OpAteTestMainEx : DataObject<OpAteTestMainEx>
    {
    }
}
