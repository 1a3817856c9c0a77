using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 每日巡检记录主表（表 OpDayCheckMain）
    /// </summary>
    public class OpDayCheckMainEx : DataObject<OpDayCheckMainEx>
    {
    }
}
