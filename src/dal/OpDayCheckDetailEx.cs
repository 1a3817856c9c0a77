using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 每日巡检记录明细（表 OpDayCheckDetail）
    /// </summary>
    public class OpDayCheckDetailEx : DataObject<OpDayCheckDetailEx>
    {
    }
}
