using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 供应商档案（表 BaProvider）
    /// </summary>
    public class BaProviderEx : DataObject<BaProviderEx>
    {
        public string Code { get; set; }
    }
}
