using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 拣货出库明细（表 BillMaterialOutSotreDetial）
    /// </summary>
    public class BillMaterialOutSotreDetialEx : DataObject<BillMaterialOutSotreDetialEx>
    {
    }
}
