using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 标签打印视图（ViLablePrint）
    /// </summary>
    public class ViLablePrintEx : DataObject<ViLablePrintEx>
    {
    }
}
