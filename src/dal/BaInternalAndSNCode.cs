/*
 * Shared columns of the internal code and SN table. The self-referencing type parameter lets
 * DataObject build and return the derived type T, so subclasses inherit these columns.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 内码与 SN 对照（表 BaInternalAndSNCode）的生成基类
    /// </summary>
    public class BaInternalAndSNCode<T> : DataObject<T> where T : BaInternalAndSNCode<T>, new()
    {
        public string InternalCode { get; set; }

        public string SNCode { get; set; }

        public string CreateDate { get; set; }

        public int CreateUserID { get; set; }

        public string IDCode { get; set; }

        public string IDCode1 { get; set; }

        /// <summary>
        /// OQC 检验不合格标识
        /// </summary>
        public bool IsOQCBad { get; set; }

        /// <summary>
        /// 彩盒标签打印次数
        /// </summary>
        public int ColorBoxPrintNum { get; set; }
    }
}
