/*
 * Holds a SyFormServiceMethod row as a DataObject, tied to a form and a grid by their IDs.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体服务方法（表 SyFormServiceMethod）
    /// </summary>
    public class SyFormServiceMethodEx : DataObject<SyFormServiceMethodEx>
    {
        public int FormID { get; set; }

        public int GridID { get; set; }
    }
}
