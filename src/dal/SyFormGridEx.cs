using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体 Grid 定义（表 SyFormGrid）
    /// </summary>
    public class SyFormGridEx : DataObject<SyFormGridEx>
    {
        public int FormID { get; set; }

        public int GridID { get; set; }
    }
}
