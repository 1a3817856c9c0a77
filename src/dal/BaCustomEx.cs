/*
 * Maps customer records by code.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 客户档案（表 BaCustom）
    /// </summary>
    public class BaCustomEx : DataObject<BaCustomEx>
    {
        public string Code { get; set; }
    }
}
