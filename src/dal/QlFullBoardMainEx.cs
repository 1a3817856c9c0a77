using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 满板记录表头（表 QlFullBoardMain）
    /// </summary>
    public class QlFullBoardMainEx : DataObject<QlFullBoardMainEx>
    {
        public string RecordDate { get; set; }

        public string FacNumber { get; set; }

        public string LevelCode { get; set; }

        public string CardNo { get; set; }
    }
}
