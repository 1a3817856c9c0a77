using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// OQC 检验单明细（表 QlCheckPar）
    /// </summary>
    public class QlCheckParEx : DataObject<QlCheckParEx>
    {
        public int MainID { get; set; }

        public string InternalCode { get; set; }

        public string SNCode { get; set; }

        public bool IsCheckOk { get; set; }

        public string CreateDate { get; set; }
    }
}
