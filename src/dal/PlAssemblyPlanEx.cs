using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产计划主表，一个装配日期和线别一行（表 PlAssemblyPlan）
    /// </summary>
    public class PlAssemblyPlanEx : DataObject<PlAssemblyPlanEx>
    {
        public string AssemblyLineName { get; set; }
    }
}
