using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// ATE 测试明细（表 OpAteTestDetail）
    /// </summary>
    public class OpAteTestDetailEx : DataObject<OpAteTestDetailEx>
    {
    }
}
