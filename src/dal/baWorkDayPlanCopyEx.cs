using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工作日历，按 SQL 读取 baWorkDayPlan
    /// </summary>
    public class baWorkDayPlanCopyEx : DataObject<baWorkDayPlanCopyEx>
    {
        public string Date { get; set; }

        public bool IsWork { get; set; }
    }
}
