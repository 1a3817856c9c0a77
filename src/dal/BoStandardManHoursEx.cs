/*
 * Maps product standard man-hours on a line. LoadAllByLineID fetches all of a line's rows in one
 * query, sorted by ProductID so each product's rows sit together, with ties broken by ID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 产品工序标准工时（表 BoStandardManHours）
    /// </summary>
    public class BoStandardManHoursEx : DataObject<BoStandardManHoursEx>
    {
        public int ProductID { get; set; }

        /// <summary>
        /// 产线（BaAssemblyLine.ID）
        /// </summary>
        public int LineID { get; set; }

        /// <summary>
        /// 每件标准工时（秒）
        /// </summary>
        public decimal ManHours { get; set; }

        /// <summary>
        /// 一次取回产线的所有标准工时记录
        /// </summary>
        public BoStandardManHoursEx[] LoadAllByLineID(int lineID)
        {
            return Query("SELECT * FROM BoStandardManHours WHERE LineID = @p0 ORDER BY ProductID, ID", lineID);
        }
    }
}
