using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码入库（表 WmBarcodeInStock）
    /// </summary>
    public class WmBarcodeInStockEx : DataObject<WmBarcodeInStockEx>
    {
    }
}
