/*
 * Holds a SyFormFilterItem row as a DataObject: its form ID and an ordering number.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体过滤项（表 SyFormFilterItem）
    /// </summary>
    public class SyFormFilterItemEx : DataObject<SyFormFilterItemEx>
    {
        public int FormID { get; set; }

        public int OrderNumber { get; set; }
    }
}
