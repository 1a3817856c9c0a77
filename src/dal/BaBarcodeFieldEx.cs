using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码字段（表 BaBarcodeField）
    /// </summary>
    public class BaBarcodeFieldEx : DataObject<BaBarcodeFieldEx>
    {
    }
}
