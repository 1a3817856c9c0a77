/*
 * Reads the electronic-board refresh-interval settings and returns every row ordered by ID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 电子看板刷新时间（表 SyDZKBFreshTime）：FreshTime 为刷新间隔（秒）
    /// </summary>
    public class SyDZKBFreshTimeEx : DataObject<SyDZKBFreshTimeEx>
    {
        public int FreshTime { get; set; }

        /// <summary>
        /// 加载全部刷新时间设置
        /// </summary>
        public SyDZKBFreshTimeEx[] GetFreshTimeEx()
        {
            return Query("SELECT * FROM SyDZKBFreshTime ORDER BY ID");
        }
    }
}
