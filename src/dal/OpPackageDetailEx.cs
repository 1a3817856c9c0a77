using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 包装明细，一箱一行（表 OpPackageDetail）
    /// </summary>
    public class OpPackageDetailEx : DataObject<OpPackageDetailEx>
    {
        public int PackMainID { get; set; }

        public int BoxNumber { get; set; }

        public int ProductCount { get; set; }

        public string PalletCode { get; set; }

        public string BoxBarcode { get; set; }

        /// <summary>是否已打印箱标签</summary>
        public bool IsHasPrint { get; set; }
    }
}
