/*
 * Maps BoDeviceMaintainInfo rows, exposing only the maintenance time, held as text.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 设备维护记录（表 BoDeviceMaintainInfo）
    /// </summary>
    public class BoDeviceMaintainInfoEx : DataObject<BoDeviceMaintainInfoEx>
    {
        public string MaintainTime { get; set; }
    }
}
