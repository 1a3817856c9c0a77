/*
 * Maps SyFormEditTree rows, each tied to a form through FormID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体编辑树（表 SyFormEditTree）
    /// </summary>
    public class SyFormEditTreeEx : DataObject<SyFormEditTreeEx>
    {
        public int FormID { get; set; }
    }
}
