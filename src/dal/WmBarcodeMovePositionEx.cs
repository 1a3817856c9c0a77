using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码移库（表 WmBarcodeMovePosition）
    /// </summary>
    public class WmBarcodeMovePositionEx : DataObject<WmBarcodeMovePositionEx>
    {
    }
}
