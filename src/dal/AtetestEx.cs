using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// ATE 测试记录（表 Atetest）
    /// </summary>
    public class AtetestEx : DataObject<AtetestEx>
    {
    }
}
