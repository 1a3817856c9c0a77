/*
 * Holds a SyFormQueryTree row as a DataObject, tied to a form.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体查询树（表 SyFormQueryTree）
    /// </summary>
    public class SyFormQueryTreeEx : DataObject<SyFormQueryTreeEx>
    {
        public int FormID { get; set; }
    }
}
