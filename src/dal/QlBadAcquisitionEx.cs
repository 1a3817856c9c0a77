/*
 * Counts and lists defect records of QlBadAcquisition by work order, internal code, date and
 * first-pass-yield grouping. A record reaches a work order only through UnitPlan, the subquery
 * that maps an internal code via OpPlanExecutMain to its PlAssemblyPlanDetail row. The count
 * methods all delegate to BadCount and the grouped yield reports to ZTL, and both splice that
 * subquery into their SQL. Optional filters use "@pN = '' OR column = @pM", or "= 0" for IDs, so
 * an empty string or zero disables a filter, and each such value is passed twice. Save2DB is the
 * one write path.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 不良采集（表 QlBadAcquisition）：内控码 InternalCode 在工序 ProcedureID 的一条不良记录，经生产执行主表
    /// OpPlanExecutMain（InternalCode）关联到工单 PlAssemblyPlanDetail。维修后 IsRepair = 1 并记 RepairTime。
    /// MaterialID、Materialcode、MaterialName、SecondPoorName、BadQuantity 承接直通率报表查询的结果列，不是 QlBadAcquisition 的列
    /// </summary>
    public class QlBadAcquisitionEx : DataObject<QlBadAcquisitionEx>
    {
        /// <summary>
        /// 内控码的生产执行主表所属工单（PlAssemblyPlanDetail），供按工单、计划、产品、客户筛选
        /// </summary>
        private const string UnitPlan = "SELECT m.InternalCode FROM OpPlanExecutMain m INNER JOIN PlAssemblyPlanDetail d ON d.ID = m.AssemblyPlanDetailID";

        public string InternalCode { get; set; }

        public int? ProcedureID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        public int WorkPartID { get; set; }

        public string WorkPartName { get; set; }

        public int FirstPoor { get; set; }

        public int SecondPoor { get; set; }

        public bool IsRepair { get; set; }

        public int CreateUserID { get; set; }

        public string CreateDate { get; set; }

        public string PoorReason { get; set; }

        public string RepairTime { get; set; }

        /// <summary>
        /// The columns from here down are filled only by the aliased result columns of the
        /// yield-report queries.
        /// </summary>
        public int MaterialID { get; set; }

        public string Materialcode { get; set; }

        public string MaterialName { get; set; }

        public string SecondPoorName { get; set; }

        public int BadQuantity { get; set; }

        /// <summary>
        /// 工单在工序上的 NG 数量（不良记录条数）；工单为空时不按工单筛选
        /// </summary>
        public int BadWork_Load(string worOrder, int boProcedureID)
        {
            // Builds the same query as BadWork_Load_DZKB. It counts record rows, so one internal
            // code with two defects at the procedure counts twice: codes A with 2 records and B
            // with 1 record give 3.
            return BadCount("COUNT(*)", worOrder, 0, boProcedureID, null, null);
        }

        /// <summary>
        /// 工单、计划明细（PlanId，0 为不筛选）在工序上的 NG 数量
        /// </summary>
        public int BadWork_Load_0714(string worOrder, int boProcedureID, int PlanId)
        {
            // PlanId narrows the count to the single plan detail row d.ID. With 0 the method
            // returns the same count as BadWork_Load.
            return BadCount("COUNT(*)", worOrder, PlanId, boProcedureID, null, null);
        }

        /// <summary>
        /// 电子看板：工单在工序上的 NG 数量（全部时间）
        /// </summary>
        public int BadWork_Load_DZKB(string worOrder, int boProcedureID)
        {
            return BadCount("COUNT(*)", worOrder, 0, boProcedureID, null, null);
        }

        /// <summary>
        /// 电子看板：工单、计划明细在工序上 [dtStart, dtEnd] 内采集的 NG 数量
        /// </summary>
        public int BadWork_Load_DZKB_0714(string worOrder, int boProcedureID, int PlanId, DateTime dtStart, DateTime dtEnd)
        {
            // The bounds are formatted as yyyy-MM-dd HH:mm:ss and compared as text with
            // CreateDate, and both ends are inclusive.
            return BadCount("COUNT(*)", worOrder, PlanId, boProcedureID, dtStart, dtEnd);
        }

        /// <summary>
        /// 工单的不良品数（有不良记录的内控码个数）
        /// </summary>
        public int GetBadProduct_By(string WorOrder)
        {
            // DISTINCT counts products, not records: codes A with 2 records and B with 1 record
            // give 2. Procedure 0 lets records at every procedure count.
            return BadCount("COUNT(DISTINCT a.InternalCode)", WorOrder, 0, 0, null, null);
        }

        /// <summary>
        /// 工单、计划明细的不良品数
        /// </summary>
        public int GetBadProduct_ByOrderAndPlanId(string WorOrder, int iPlanID)
        {
            return BadCount("COUNT(DISTINCT a.InternalCode)", WorOrder, iPlanID, 0, null, null);
        }

        /// <summary>
        /// 电子看板：工单的不良品数（全部时间）
        /// </summary>
        public int GetBadProduct_By_DZKB(string WorOrder)
        {
            return BadCount("COUNT(DISTINCT a.InternalCode)", WorOrder, 0, 0, null, null);
        }

        /// <summary>
        /// 电子看板：工单、计划明细在 [dtStart, dtEnd] 内采集到不良的不良品数
        /// </summary>
        public int GetBadProduct_By_DZKB_0714(string WorOrder, int iPlanId, DateTime dtStart, DateTime dtEnd)
        {
            // A product counts when at least one of its records falls inside the window.
            return BadCount("COUNT(DISTINCT a.InternalCode)", WorOrder, iPlanId, 0, dtStart, dtEnd);
        }

        /// <summary>
        /// 内控码的全部不良记录（含已维修），按采集时间
        /// </summary>
        public QlBadAcquisitionEx[] LoadByInternal1(string internalCode)
        {
            // ID breaks ties between records with the same CreateDate, so the order is stable.
            return Query("SELECT * FROM QlBadAcquisition WHERE InternalCode = @p0 ORDER BY CreateDate, ID", internalCode);
        }

        /// <summary>
        /// 内控码尚未维修的不良记录，按采集时间
        /// </summary>
        public QlBadAcquisitionEx[] LoadByInternal2(string internalCode)
        {
            // A NULL IsRepair counts as not repaired.
            return Query("SELECT * FROM QlBadAcquisition WHERE InternalCode = @p0 AND (IsRepair IS NULL OR IsRepair = 0) ORDER BY CreateDate, ID", internalCode);
        }

        /// <summary>
        /// 内控码的维修记录（已维修或记了维修时间的不良记录），最近一次维修在前
        /// </summary>
        public QlBadAcquisitionEx[] LoadByInternal(string internalCode)
        {
            // A record counts as repaired when either IsRepair is 1 or RepairTime is non-empty, so
            // a row with IsRepair = 0 but a repair time still appears. Rows without a RepairTime
            // sort by ID.
            return Query("SELECT * FROM QlBadAcquisition WHERE InternalCode = @p0 AND (IsRepair = 1 OR COALESCE(RepairTime, '') <> '') "
                + "ORDER BY RepairTime DESC, ID DESC", internalCode);
        }

        /// <summary>
        /// 批量查询不良采集记录：采集时间在 [start, end] 内
        /// </summary>
        public QlBadAcquisitionEx[] LoadByDate(string start, string end)
        {
            // The bounds go through DateText.DayStart and DayEnd before the inclusive text
            // comparison on CreateDate.
            return Query("SELECT * FROM QlBadAcquisition WHERE CreateDate >= @p0 AND CreateDate <= @p1 ORDER BY CreateDate, ID", DateText.DayStart(start), DateText.DayEnd(end));
        }

        /// <summary>
        /// 批量查询后焊（HH）产品的不良采集记录：内控码在 OpPlanExecutMainHH 中，采集时间在 [start, end] 内
        /// </summary>
        public QlBadAcquisitionEx[] LoadByDateForHH(string start, string end)
        {
            // Only codes present in OpPlanExecutMainHH are kept. No work-order link is made here.
            return Query("SELECT a.* FROM QlBadAcquisition a WHERE a.CreateDate >= @p0 AND a.CreateDate <= @p1 "
                + "AND a.InternalCode IN (SELECT h.InternalCode FROM OpPlanExecutMainHH h) ORDER BY a.CreateDate, a.ID", DateText.DayStart(start), DateText.DayEnd(end));
        }

        /// <summary>
        /// 批量查询维修品不良工序：维修时间在 [start, end] 内的已维修记录；内控码、线别（BaAssemblyLine.Name）为空时不筛选
        /// </summary>
        public QlBadAcquisitionEx[] LoadByDateIsRepair(string start, string end, string internalCode, string lineName)
        {
            // Trimming means a blank entry acts as no filter. Dates filter on RepairTime, not
            // CreateDate. When a line name is given, the line filter maps codes through UnitPlan
            // and BaAssemblyLine, so a record whose code has no execution row or plan detail is
            // dropped.
            string code = (internalCode ?? "").Trim();
            string line = (lineName ?? "").Trim();
            return Query("SELECT a.* FROM QlBadAcquisition a WHERE a.IsRepair = 1 AND a.RepairTime >= @p0 AND a.RepairTime <= @p1 "
                + "AND (@p2 = '' OR a.InternalCode = @p3) AND (@p4 = '' OR a.InternalCode IN (" + UnitPlan
                + " INNER JOIN BaAssemblyLine l ON l.ID = d.AssemblyLineID WHERE l.Name = @p5)) ORDER BY a.RepairTime, a.ID",
                DateText.DayStart(start), DateText.DayEnd(end), code, code, line, line);
        }

        /// <summary>
        /// 直通率：按产品汇总 [startdate, enddate] 内的不良品数（MaterialID、Materialcode、MaterialName、BadQuantity）
        /// </summary>
        public QlBadAcquisitionEx[] GetBadProduct_By_ZTL(string startdate, string enddate)
        {
            // Joins directly through OpPlanExecutMain and the plan detail so that d.MaterialID can
            // be grouped. The LEFT JOIN keeps a material without a BaMaterial row, with a null
            // code and name. BadQuantity counts distinct codes per material.
            return Query("SELECT d.MaterialID, MAX(t.MaterialCode) AS Materialcode, MAX(t.MaterialName) AS MaterialName, "
                + "COUNT(DISTINCT a.InternalCode) AS BadQuantity FROM QlBadAcquisition a "
                + "INNER JOIN OpPlanExecutMain m ON m.InternalCode = a.InternalCode INNER JOIN PlAssemblyPlanDetail d ON d.ID = m.AssemblyPlanDetailID "
                + "LEFT JOIN BaMaterial t ON t.ID = d.MaterialID WHERE a.CreateDate >= @p0 AND a.CreateDate <= @p1 "
                + "GROUP BY d.MaterialID ORDER BY Materialcode", DateText.DayStart(startdate), DateText.DayEnd(enddate));
        }

        /// <summary>
        /// 直通率：按工序汇总不良品数，工序名放在 SecondPoorName（调用方按工序名匹配），BadQuantity 为不良品数
        /// </summary>
        public QlBadAcquisitionEx[] GetBadProduct_By_ZTL(int productid, int customID, string startdate, string enddate, int stationid)
        {
            // Groups by procedure name and stores it in SecondPoorName, so two procedures that
            // share a name merge into one row.
            return ZTL("a.ProcedureName AS SecondPoorName", "a.ProcedureName", productid, customID, startdate, enddate, stationid);
        }

        /// <summary>
        /// 直通率：获取不良工序，按不良现象（SyQPoor 第二层，SecondPoor）汇总不良品数
        /// </summary>
        public QlBadAcquisitionEx[] GetBadProcedure_By_ZTL(int productid, int customID, string startdate, string enddate, int stationid)
        {
            // The name comes from the SyQPoor join inside ZTL. A SecondPoor value with no SyQPoor
            // row gets a null name.
            return ZTL("a.SecondPoor, MAX(q.Name) AS SecondPoorName", "a.SecondPoor", productid, customID, startdate, enddate, stationid);
        }

        /// <summary>
        /// 直通率：获取不良站点，按工序（ProcedureID、ProcedureCode、ProcedureName）汇总不良品数
        /// </summary>
        public QlBadAcquisitionEx[] GetBadProcedure_ZTL(int productid, int customID, string startdate, string enddate, int stationid)
        {
            // Only ProcedureID is grouped, so MAX is needed to pick one code and one name for each
            // ID.
            return ZTL("a.ProcedureID, MAX(a.ProcedureCode) AS ProcedureCode, MAX(a.ProcedureName) AS ProcedureName", "a.ProcedureID",
                productid, customID, startdate, enddate, stationid);
        }

        /// <summary>
        /// 保存客户端修改的不良记录：有 ID 时修改，否则新增；标为已维修而没有维修时间的记当前时间
        /// </summary>
        public void Save2DB()
        {
            // One timestamp serves both RepairTime and CreateDate, so the two match when this call
            // sets both.
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            if (IsRepair && string.IsNullOrEmpty(RepairTime)) RepairTime = now;
            // A positive ID takes the edit path only if Exist() also finds the row; otherwise the
            // record takes the insert path.
            if (ID > 0 && Exist())
            {
                Edited = true;
            }
            else
            {
                // An existing CreateDate is kept, so a time supplied by the client survives.
                if (string.IsNullOrEmpty(CreateDate)) CreateDate = now;
                Added = true;
            }
            // Deleted is reset to false whatever the caller set, so the row is saved as added or
            // edited.
            Deleted = false;
            Save();
        }

        /// <summary>
        /// 不良记录计数（what 为 COUNT 表达式）：工单为空、计划明细为 0、工序为 0 时不筛选；有时间段时按采集时间
        /// </summary>
        private int BadCount(string what, string worOrder, int planID, int procedureID, DateTime? start, DateTime? end)
        {
            // A null or blank work order becomes "", which disables the work-order test. The plan
            // and procedure filters are disabled by 0 instead. An unset time becomes "", so each
            // bound can be left open on its own.
            string order = (worOrder ?? "").Trim();
            string from = start.HasValue ? start.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";
            string to = end.HasValue ? end.Value.ToString("yyyy-MM-dd HH:mm:ss") : "";
            // The what argument is spliced in as SQL text. The work-order and plan filters apply
            // inside UnitPlan, so a record whose code has no execution row is never counted, even
            // when every filter is off.
            object count = Scalar("SELECT " + what + " FROM QlBadAcquisition a WHERE a.InternalCode IN (" + UnitPlan
                + " WHERE (@p0 = '' OR d.WorOrder = @p1) AND (@p2 = 0 OR d.ID = @p3)) AND (@p4 = 0 OR a.ProcedureID = @p5) "
                + "AND (@p6 = '' OR a.CreateDate >= @p7) AND (@p8 = '' OR a.CreateDate <= @p9)",
                order, order, planID, planID, procedureID, procedureID, from, from, to, to);
            // COUNT yields 0 when no rows match, so the conversion always gets a number.
            return Convert.ToInt32(count);
        }

        /// <summary>
        /// 直通率的汇总查询：[startdate, enddate] 内采集、按 groupBy 分组的不良品数；产品（物料 ID）、客户、站点（工序 ID）为 0 时不筛选
        /// </summary>
        private QlBadAcquisitionEx[] ZTL(string columns, string groupBy, int productid, int customID, string startdate, string enddate, int stationid)
        {
            // columns and groupBy are spliced in as SQL text, so columns may hold only the groupBy
            // expression or aggregates. Results sort by BadQuantity descending, with the group key
            // breaking ties.
            return Query("SELECT " + columns + ", COUNT(DISTINCT a.InternalCode) AS BadQuantity FROM QlBadAcquisition a "
                + "LEFT JOIN SyQPoor q ON q.ID = a.SecondPoor WHERE a.CreateDate >= @p0 AND a.CreateDate <= @p1 "
                + "AND a.InternalCode IN (" + UnitPlan + " WHERE (@p2 = 0 OR d.MaterialID = @p3) AND (@p4 = 0 OR d.CustomerID = @p5)) "
                + "AND (@p6 = 0 OR a.ProcedureID = @p7) GROUP BY " + groupBy + " ORDER BY BadQuantity DESC, " + groupBy,
                DateText.DayStart(startdate), DateText.DayEnd(enddate), productid, productid, customID, customID, stationid, stationid);
        }
    }
}
