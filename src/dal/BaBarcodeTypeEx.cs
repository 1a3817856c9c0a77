/*
 * Maps barcode types by name and code.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码类型（表 BaBarcodeType）
    /// </summary>
    public class BaBarcodeTypeEx : DataObject<BaBarcodeTypeEx>
    {
        public string TypeName { get; set; }

        public string TypeCode { get; set; }
    }
}
