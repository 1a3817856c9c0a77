using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工作日历（表 baWorkDayPlan）
    /// </summary>
    public class BaWorkDayPlanEx : DataObject<BaWorkDayPlanEx>
    {
        public string Date { get; set; }

        public bool IsWork { get; set; }
    }
}
