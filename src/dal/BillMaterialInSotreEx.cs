using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 配料入库单（表 BillMaterialInSotre）
    /// </summary>
    public class BillMaterialInSotreEx : DataObject<BillMaterialInSotreEx>
    {
    }
}
