/*
 * Maps BoWorkPart rows; BoRoutingProcedureEx's queries join this table to show WorkPartCode and
 * WorkPartName.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工位（表 BoWorkPart）
    /// </summary>
    public class BoWorkPartEx : DataObject<BoWorkPartEx>
    {
        public int RoutingProcedureID { get; set; }

        public string WorkPartCode { get; set; }

        public string WorkPartName { get; set; }
    }
}
