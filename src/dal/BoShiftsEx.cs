using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 班次（表 boShifts）
    /// </summary>
    public class BoShiftsEx : DataObject<BoShiftsEx>
    {
        public int LineID { get; set; }

        public int OrderNum { get; set; }

        public string Name { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        public bool IsForbidden { get; set; }

        public DateTime TS { get; set; }

        /// <summary>
        /// 一次取回产线的所有班次（按顺序号、开始时间）
        /// </summary>
        public BoShiftsEx[] LoadByLineID(int lineID)
        {
            return Query("SELECT ID, LineID, OrderNum, COALESCE(Name, '') AS Name, COALESCE(StartTime, '') AS StartTime,"
                + " COALESCE(EndTime, '') AS EndTime, IsForbidden, TS FROM boShifts WHERE LineID = @p0 ORDER BY OrderNum, StartTime, ID", lineID);
        }
    }
}
