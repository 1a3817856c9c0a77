using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 产品工序标准工时（表 BoStandardManHours）
    /// </summary>
    public class BoStandardManHoursEx : DataObject<BoStandardManHoursEx>
    {
        public int ProductID { get; set; }
    }
}
