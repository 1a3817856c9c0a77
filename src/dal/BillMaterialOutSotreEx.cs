using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 拣货出库单（表 BillMaterialOutSotre）
    /// </summary>
    public class BillMaterialOutSotreEx : DataObject<BillMaterialOutSotreEx>
    {
        public string BillNo { get; set; }

        /// <summary>
        /// 单据日期 yyyy-MM-dd（或带时间）
        /// </summary>
        public string BillDate { get; set; }
    }
}
