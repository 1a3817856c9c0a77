using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 产品标签模板关联（表 BaProductTemplate）
    /// </summary>
    public class BaProductTemplateEx : DataObject<BaProductTemplateEx>
    {
        public int ProductId { get; set; }

        public int CustomAddr { get; set; }
    }
}
