using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码出库（表 WmBarcodeOutStock）
    /// </summary>
    public class WmBarcodeOutStockEx : DataObject<WmBarcodeOutStockEx>
    {
    }
}
