using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 员工刷卡审核（表 OpUserCardAuidt）
    /// </summary>
    public class OpUserCardAuidtEx : DataObject<OpUserCardAuidtEx>
    {
    }
}
