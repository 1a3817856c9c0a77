using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 时间异常情况的工位信息（表 OpExpetionDatetime）
    /// </summary>
    public class OpExpetionDatetimeEx : DataObject<OpExpetionDatetimeEx>
    {
    }
}
