/*
 * Maps working-calendar days and saves them date by date. Both public save methods hand their rows
 * to SaveByDate. It builds one SQL batch wrapped in START TRANSACTION and COMMIT and sends it in a
 * single Execute call.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工作日历（表 baWorkDayPlan）
    /// </summary>
    public class BaWorkDayPlanEx : DataObject<BaWorkDayPlanEx>
    {
        public string Date { get; set; }

        public bool IsWork { get; set; }

        /// <summary>
        /// 加载全部工作日历（按日期排序）
        /// </summary>
        public BaWorkDayPlanEx[] BaWorkDayPlanEx_LoadAll()
        {
            return Query("SELECT * FROM baWorkDayPlan ORDER BY Date, ID");
        }

        /// <summary>
        /// 软件工时：在一个事务中按日期保存日历（同日期的旧记录被替换，带删除标记的删除该日期）
        /// </summary>
        public void BaWorkDayPlanEx_SaveByTrans(BaWorkDayPlanEx[] rows)
        {
            SaveByDate(rows);
        }

        /// <summary>
        /// 硬件工时：同 BaWorkDayPlanEx_SaveByTrans
        /// </summary>
        public void BaWorkDayPlanEx_SaveByTrans1(BaWorkDayPlanEx[] rows)
        {
            SaveByDate(rows);
        }

        private void SaveByDate(BaWorkDayPlanEx[] rows)
        {
            if (rows == null || rows.Length == 0) return;
            StringBuilder sql = new StringBuilder("START TRANSACTION;");
            List<object> args = new List<object>();
            foreach (BaWorkDayPlanEx row in rows)
            {
                if (row == null) continue;
                DateTime d;
                // A date the current culture can parse is rewritten as yyyy-MM-dd, so one day
                // written two ways hits the same DELETE; other text is used trimmed.
                string date = DateTime.TryParse((row.Date ?? "").Trim(), out d) ? d.ToString("yyyy-MM-dd") : (row.Date ?? "").Trim();
                int k = args.Count;
                sql.AppendFormat(" DELETE FROM baWorkDayPlan WHERE Date = @p{0};", k);
                args.Add(date);
                if (!row.Deleted)
                {
                    sql.AppendFormat(" INSERT INTO baWorkDayPlan (Date, IsWork) VALUES (@p{0}, @p{1});", k + 1, k + 2);
                    args.Add(date);
                    args.Add(row.IsWork);
                }
            }
            Execute(sql.Append(" COMMIT;").ToString(), args.ToArray());
        }
    }
}
