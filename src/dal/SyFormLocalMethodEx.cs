/*
 * Holds a SyFormLocalMethod row as a DataObject, tied to a form and a grid.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体本地方法（表 SyFormLocalMethod）
    /// </summary>
    public class SyFormLocalMethodEx : DataObject<SyFormLocalMethodEx>
    {
        public int FormID { get; set; }

        public int GridID { get; set; }
    }
}
