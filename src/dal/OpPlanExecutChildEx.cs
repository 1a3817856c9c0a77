using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产执行子表（表 OpPlanExecutChild）
    /// </summary>
    public class OpPlanExecutChildEx : DataObject<OpPlanExecutChildEx>
    {
    }
}
