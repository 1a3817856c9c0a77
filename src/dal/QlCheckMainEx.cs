using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// OQC 检验单表头（表 QlCheckMain）
    /// </summary>
    public class QlCheckMainEx : DataObject<QlCheckMainEx>
    {
        public bool IsComit { get; set; }

        public string Item1 { get; set; }
    }
}
