/*
 * Maps the import-plan staging table of assembly date, WorOrder, material code and quantity. Rows
 * are loaded all at once ordered by ID, or cleared with one DELETE covering every row. Save2DB
 * saves them one at a time.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 导入计划（表 ImpPlan）
    /// </summary>
    public class ImpPlanEx : DataObject<ImpPlanEx>
    {
        public string AssemblyDate { get; set; }

        public string WorOrder { get; set; }

        public string MaterialCode { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// 加载导入计划暂存表的全部记录（loginid 与其他方法一样只随调用传入，不作筛选）
        /// </summary>
        public ImpPlanEx[] ImpPlan_LoadAll(string loginid)
        {
            return Query("SELECT * FROM ImpPlan ORDER BY ID");
        }

        /// <summary>
        /// 清空导入计划暂存表
        /// </summary>
        public void ImpPlan_DelAll(string loginid)
        {
            Execute("DELETE FROM ImpPlan");
        }

        /// <summary>
        /// 保存导入计划：已有记录则修改，否则新增（带删除标记的删除）
        /// </summary>
        public void Save2DB(ImpPlanEx entity)
        {
            Rows.InsertOrUpdate(entity);
        }
    }
}
