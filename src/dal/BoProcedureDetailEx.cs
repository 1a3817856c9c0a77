using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工序明细（表 boProcedureDetail）
    /// </summary>
    public class BoProcedureDetailEx : DataObject<BoProcedureDetailEx>
    {
        public string Code { get; set; }

        public string ShowField { get; set; }
    }
}
