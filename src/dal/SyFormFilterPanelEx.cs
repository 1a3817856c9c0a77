/*
 * Holds a SyFormFilterPanel row as a DataObject, tied to a form by FormID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体过滤面板（表 SyFormFilterPanel）
    /// </summary>
    public class SyFormFilterPanelEx : DataObject<SyFormFilterPanelEx>
    {
        public int FormID { get; set; }
    }
}
