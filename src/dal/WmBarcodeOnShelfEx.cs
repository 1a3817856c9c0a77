using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码上架（表 WmBarcodeOnShelf）
    /// </summary>
    public class WmBarcodeOnShelfEx : DataObject<WmBarcodeOnShelfEx>
    {
    }
}
