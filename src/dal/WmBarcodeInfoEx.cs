using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 仓库条码信息（表 WmBarcodeInfo）
    /// </summary>
    public class WmBarcodeInfoEx : DataObject<WmBarcodeInfoEx>
    {
    }
}
