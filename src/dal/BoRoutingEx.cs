using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工艺路线（表 BoRouting）
    /// </summary>
    public class BoRoutingEx : DataObject<BoRoutingEx>
    {
        public int ProductID { get; set; }

        public string RoutingName { get; set; }
    }
}
