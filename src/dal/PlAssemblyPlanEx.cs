/*
 * Reads and writes the plan header rows of PlAssemblyPlan, one per assembly date and line. GetInf
 * applies optional filters for date, line and version. PlAssemblyPlan_Save creates or refreshes
 * the header for the date and line carried by a plan detail, taking the line name from
 * BaAssemblyLine.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产计划主表，一个装配日期和线别一行（表 PlAssemblyPlan）
    /// </summary>
    public class PlAssemblyPlanEx : DataObject<PlAssemblyPlanEx>
    {
        /// <summary>装配日期，"yyyy-MM-dd"</summary>
        public string AssemblyDate { get; set; }

        public int AssemblyLineID { get; set; }

        public string AssemblyLineName { get; set; }

        /// <summary>版本（GetInf 的 vision 条件）</summary>
        public string Vision { get; set; }

        /// <summary>
        /// 装配日期为 date、线别为 lineID（0 为全部）、版本为 vision 的计划主表；date、vision 为空时不作条件；没有时返回 null
        /// </summary>
        public PlAssemblyPlanEx[] GetInf(string date, int lineID, string vision)
        {
            // Null becomes "" so that the "@p0 = ''" test switches the filter off. LEFT(..., 10)
            // compares only the date part, so a value that carries a time still matches its day.
            date = date ?? "";
            vision = vision ?? "";
            PlAssemblyPlanEx[] rows = Query("SELECT * FROM PlAssemblyPlan WHERE (@p0 = '' OR LEFT(AssemblyDate, 10) = LEFT(@p1, 10)) AND (@p2 = 0 OR AssemblyLineID = @p3)"
                + " AND (@p4 = '' OR Vision = @p5) ORDER BY ID", date, date, lineID, lineID, vision, vision);
            // An empty result is returned as null, so callers must test for null rather than for
            // length zero.
            return rows.Length == 0 ? null : rows;
        }

        /// <summary>
        /// isNew 为 true 时按计划明细的装配日期与线别新增计划主表，否则更新该日期与线别的计划主表；线别名取自 BaAssemblyLine
        /// </summary>
        public void PlAssemblyPlan_Save(bool isNew, PlAssemblyPlanDetailEx detail)
        {
            // Without a detail nothing is written.
            if (detail == null) return;
            // A new row gets an empty Vision. An update only refreshes AssemblyLineName, and
            // COALESCE keeps the old name when the line ID is no longer in BaAssemblyLine.
            if (isNew)
                Execute("INSERT INTO PlAssemblyPlan (AssemblyDate, AssemblyLineID, AssemblyLineName, Vision) VALUES (@p0, @p1, (SELECT Name FROM BaAssemblyLine WHERE ID = @p2), '')",
                    detail.AssemblyDate, detail.AssemblyLineID, detail.AssemblyLineID);
            else
                Execute("UPDATE PlAssemblyPlan SET AssemblyLineName = COALESCE((SELECT l.Name FROM BaAssemblyLine l WHERE l.ID = @p0), AssemblyLineName)"
                    + " WHERE LEFT(AssemblyDate, 10) = LEFT(@p1, 10) AND AssemblyLineID = @p2", detail.AssemblyLineID, detail.AssemblyDate, detail.AssemblyLineID);
        }
    }
}
