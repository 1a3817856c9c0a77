using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 用户操作日志（表 SyUserLog）。Description 承接联合 SyFunTable 查询的别名列，不是 SyUserLog 的列
    /// </summary>
    public class SyUserLogEx : DataObject<SyUserLogEx>
    {
        public string FunCode { get; set; }

        public DateTime TS { get; set; }

        public string Description { get; set; }
    }
}
