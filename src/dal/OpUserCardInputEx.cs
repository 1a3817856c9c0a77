using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 员工刷卡录入（表 OpUserCardInput）
    /// </summary>
    public class OpUserCardInputEx : DataObject<OpUserCardInputEx>
    {
    }
}
