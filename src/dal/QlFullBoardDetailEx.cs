/*
 * Loads the detail rows of one full-board record header by its MainID, ordered by ID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 满板记录明细（表 QlFullBoardDetail）
    /// </summary>
    public class QlFullBoardDetailEx : DataObject<QlFullBoardDetailEx>
    {
        public int MainID { get; set; }

        /// <summary>
        /// 加载满板记录表头 mainID 的明细
        /// </summary>
        public QlFullBoardDetailEx[] QlFullBoardDetailEx_LoadUnion(int mainID)
        {
            return Query("SELECT * FROM QlFullBoardDetail WHERE MainID = @p0 ORDER BY ID", mainID);
        }
    }
}
