using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 拣货出库单（表 BillMaterialOutSotre）
    /// </summary>
    public class BillMaterialOutSotreEx : DataObject<BillMaterialOutSotreEx>
    {
    }
}
