/*
 * Maps providers and lists them by code.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 供应商档案（表 BaProvider）
    /// </summary>
    public class BaProviderEx : DataObject<BaProviderEx>
    {
        public string Code { get; set; }

        /// <summary>
        /// 加载所有供应商（按编码排序）
        /// </summary>
        public BaProviderEx[] BaProviderEx_LoadAll()
        {
            // ID breaks ties between providers with the same code.
            return Query("SELECT * FROM BaProvider ORDER BY Code, ID");
        }
    }
}
