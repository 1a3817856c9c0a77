using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// SN 与内码对照（表 BaExSNAndInternal）
    /// </summary>
    public class BaExSNAndInternalEx : DataObject<BaExSNAndInternalEx>
    {
    }
}
