using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// OQC 检验结果（表 OqcCheckResult）
    /// </summary>
    public class OqcCheckResult : DataObject<OqcCheckResult>
    {
    }
}
