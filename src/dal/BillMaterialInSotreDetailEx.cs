/*
 * Maps BillMaterialInSotreDetail rows, each tied to its header bill through BillMainID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 配料入库明细（表 BillMaterialInSotreDetail）
    /// </summary>
    public class BillMaterialInSotreDetailEx : DataObject<BillMaterialInSotreDetailEx>
    {
        public int BillMainID { get; set; }
    }
}
