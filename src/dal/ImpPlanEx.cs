using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 导入计划（表 ImpPlan）
    /// </summary>
    public class ImpPlanEx : DataObject<ImpPlanEx>
    {
    }
}
