using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 班休时间（表 boShiftsRestTime）
    /// </summary>
    public class BoShiftsRestTimeEx : DataObject<BoShiftsRestTimeEx>
    {
        public int ShiftsID { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public DateTime TS { get; set; }
    }
}
