using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工序定义（表 BoProcedure）
    /// </summary>
    public class BoProcedureEx : DataObject<BoProcedureEx>
    {
        public string Code { get; set; }
    }
}
