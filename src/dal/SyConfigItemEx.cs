/*
 * Loads every configuration item for the configuration tree.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 系统参数配置项（表 SyConfigItem）
    /// </summary>
    public class SyConfigItemEx : DataObject<SyConfigItemEx>
    {
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 加载配置树要显示的配置项（全部，按编码排序）
        /// </summary>
        public SyConfigItemEx[] LoadAllShow()
        {
            // Sorted by Code, with ID breaking ties.
            return Query("SELECT * FROM SyConfigItem ORDER BY Code, ID");
        }
    }
}
