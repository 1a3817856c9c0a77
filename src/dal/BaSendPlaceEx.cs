using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 地址档案/送料地点（表 BaSendPlace）
    /// </summary>
    public class BaSendPlaceEx : DataObject<BaSendPlaceEx>
    {
        public string Code { get; set; }
    }
}
