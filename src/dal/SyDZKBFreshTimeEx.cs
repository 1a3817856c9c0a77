using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 电子看板刷新时间（表 SyDZKBFreshTime）
    /// </summary>
    public class SyDZKBFreshTimeEx : DataObject<SyDZKBFreshTimeEx>
    {
    }
}
