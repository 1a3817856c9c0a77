/*
 * Maps BaShiftDetail rows, the people assigned to a shift group, and loads them by group, by ID,
 * or by line and a planned date window. The window query joins groups, procedures, the line and a
 * material. Both date bounds go through Stamp, so they are compared as text in the yyyy-MM-dd
 * HH:mm:ss form.
 */
using System;
using System.Globalization;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 班组人员（表 BaShiftDetail）
    /// </summary>
    public class BaShiftDetailEx : DataObject<BaShiftDetailEx>
    {
        public int GroupID { get; set; }

        public int ProcedureID { get; set; }

        /// <summary>
        /// 人员（SyUser.ID）
        /// </summary>
        public int EmployeeID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        public string LineCode { get; set; }

        public string LineName { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialName { get; set; }

        public decimal StandardCapacity { get; set; }

        public string Unit { get; set; }

        public int PeopleNUm { get; set; }

        public int OrderNum { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string ExpStartDate { get; set; }

        public string ExpEndDate { get; set; }

        /// <summary>
        /// 加载班组的人员（GroupID = groupID）
        /// </summary>
        public BaShiftDetailEx[] BaShiftDetail_LoadByGroupID(int groupID)
        {
            return Query("SELECT * FROM BaShiftDetail WHERE GroupID = @p0 ORDER BY ID", groupID);
        }

        /// <summary>
        /// 按 ID 加载人员记录，没有时返回空数组
        /// </summary>
        public BaShiftDetailEx[] BaShiftDetail_LoadAll(int id)
        {
            return Query("SELECT * FROM BaShiftDetail WHERE ID = @p0", id);
        }

        /// <summary>
        /// 产线 lineID 各班组的人员记录中预计时段与 [startDate, endDate] 相交的，带工序、产线及产品 productID 的编码名称
        /// </summary>
        public BaShiftDetailEx[] BaShiftDetail_LoadByCondition(int lineID, string startDate, string endDate, int productID)
        {
            // A row is kept when its expected span overlaps the window: it starts no later than
            // endDate and ends no earlier than startDate, and a span that only touches a bound
            // still counts. Groups match either by LineID or by a WorkCenterID equal to the ID of
            // one of the line's boShifts rows. Line and material names come from the parameters,
            // not from the row, so every row carries the same LineCode, LineName, MaterialCode and
            // MaterialName. Arguments fill @p0, @p1… in order, which is why lineID is passed three
            // times.
            return Query("SELECT d.ID, d.GroupID, d.ProcedureID, d.EmployeeID, d.ExpStartDate, d.ExpEndDate, p.Code AS ProcedureCode, p.Name AS ProcedureName,"
                + " l.Code AS LineCode, l.Name AS LineName, m.MaterialCode, m.MaterialName FROM BaShiftDetail d INNER JOIN BaShiftGroup g ON g.ID = d.GroupID"
                + " LEFT JOIN BoProcedure p ON p.ID = d.ProcedureID LEFT JOIN BaAssemblyLine l ON l.ID = @p0 LEFT JOIN BaMaterial m ON m.ID = @p1"
                + " WHERE (g.LineID = @p2 OR g.WorkCenterID IN (SELECT ID FROM boShifts WHERE LineID = @p3))"
                + " AND d.ExpStartDate <= @p4 AND d.ExpEndDate >= @p5 ORDER BY d.ExpStartDate, d.ID",
                lineID, productID, lineID, lineID, Stamp(endDate), Stamp(startDate));
        }

        /// <summary>
        /// Parses with the invariant culture and rewrites a parseable value as yyyy-MM-dd HH:mm:ss.
        /// A date-only bound becomes 00:00:00 of that day, so for endDate, spans starting later
        /// that day fall outside. Unparseable text is passed on trimmed, and null becomes "".
        /// </summary>
        private static string Stamp(string date)
        {
            DateTime d;
            return DateTime.TryParse((date ?? "").Trim(), CultureInfo.InvariantCulture, DateTimeStyles.None, out d) ? d.ToString("yyyy-MM-dd HH:mm:ss") : (date ?? "").Trim();
        }
    }
}
