using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 产品称重记录（表 OpProductWeight）
    /// </summary>
    public class OpProductWeightEx : DataObject<OpProductWeightEx>
    {
        public string SNCode { get; set; }

        public decimal Weight { get; set; }

        public bool IsPass { get; set; }

        public string CreateDate { get; set; }
    }
}
