using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码模板（表 BaBarcodeTemplate）
    /// </summary>
    public class BaBarcodeTemplateEx : DataObject<BaBarcodeTemplateEx>
    {
    }
}
