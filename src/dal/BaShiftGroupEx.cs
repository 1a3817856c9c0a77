/*
 * Maps BaShiftGroup rows; the loader compares one id with both WorkCenterID and LineID, so groups
 * whose work center or line equals id are returned, each once, ordered by ID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 班组/调休组（表 BaShiftGroup）
    /// </summary>
    public class BaShiftGroupEx : DataObject<BaShiftGroupEx>
    {
        public int WorkCenterID { get; set; }

        public int LineID { get; set; }

        /// <summary>
        /// 加载工作中心或产线为 id 的班组
        /// </summary>
        public BaShiftGroupEx[] LoadAllByWorkCenterIDOrLineID(int id)
        {
            return Query("SELECT * FROM BaShiftGroup WHERE WorkCenterID = @p0 OR LineID = @p1 ORDER BY ID", id, id);
        }
    }
}
