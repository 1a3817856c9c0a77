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
    }
}
