using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 包装子表，一个 SN 一行（表 OpPackageChild）
    /// </summary>
    public class OpPackageChildEx : DataObject<OpPackageChildEx>
    {
        public int PackDetailID { get; set; }

        public string SNCode { get; set; }

        public string CreateDate { get; set; }

        public bool IsOQCBad { get; set; }
    }
}
