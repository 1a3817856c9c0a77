using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 手持生产执行子表（表 OpPlanExecutChildHH）
    /// </summary>
    public class OpPlanExecutChildHHEx : DataObject<OpPlanExecutChildHHEx>
    {
    }
}
