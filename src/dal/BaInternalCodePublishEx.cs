using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 内码下发（表 BaInternalCodePublish）
    /// </summary>
    public class BaInternalCodePublishEx : DataObject<BaInternalCodePublishEx>
    {
    }
}
