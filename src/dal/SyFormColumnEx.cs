/*
 * Maps SyFormColumn rows, each tied to a form by FormID and ordered by OrderNumber.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体列定义（表 SyFormColumn）
    /// </summary>
    public class SyFormColumnEx : DataObject<SyFormColumnEx>
    {
        public int FormID { get; set; }

        public bool IsGrid { get; set; }

        public int GridID { get; set; }

        public int OrderNumber { get; set; }
    }
}
