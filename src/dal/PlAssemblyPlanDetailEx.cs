/*
 * Queries and updates production plan details (work orders). It provides lists for stations,
 * handheld, finished goods and packaging, lookups by work order, material or internal code, plan
 * numbering, lock flags and start times. Most lists go through ByDateAndLine, which adds a date
 * and line filter to the Plans prefix and appends an extra condition such as NotLocked or
 * Unfinished. Unfinished counts finished codes with OpPlanExecutMainEx.FinishedSql, so a plan
 * stays listed until its finished count reaches Quantity. Empty strings and 0 ids turn their
 * filter off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产计划明细（工单）（表 PlAssemblyPlanDetail）
    /// </summary>
    public class PlAssemblyPlanDetailEx : DataObject<PlAssemblyPlanDetailEx>
    {
        public static class _
        {
            public const string ID = "ID";
        }

        public int AssemblyPlanID { get; set; }

        /// <summary>
        /// Compared on its first 10 characters, so it may carry a time part.
        /// </summary>
        public string AssemblyDate { get; set; }

        public int AssemblyLineID { get; set; }

        public int MaterialID { get; set; }

        public string MaterialCode { get; set; }

        public int Quantity { get; set; }

        public string WorOrder { get; set; }

        public int CustomerID { get; set; }

        public int SendPlaceID { get; set; }

        /// <summary>计划单号（CreateListNo 生成：yyyyMMdd + 三位序号）</summary>
        public string ListNo { get; set; }

        /// <summary>客户订单（销售订单）号</summary>
        public string CustomerOrder { get; set; }

        public string DeliveryDate { get; set; }

        public string CustomerCode { get; set; }

        public string CustomerName { get; set; }

        public string SendPlaceCode { get; set; }

        public string SendPlaceName { get; set; }

        /// <summary>工单类型（95、99 类工单不在 GetPlan_All_ByLine0918 中）</summary>
        public string WorOrderType { get; set; }

        /// <summary>锁定的计划不出现在工位的计划列表中</summary>
        public bool IsLock { get; set; }

        /// <summary>投线时间，"yyyy-MM-dd HH:mm:ss"</summary>
        public string RealStartDate { get; set; }

        /// <summary>
        /// Ends with WHERE, so every caller must append a condition.
        /// </summary>
        private const string Plans = "SELECT p.* FROM PlAssemblyPlanDetail p WHERE ";

        /// <summary>
        /// A NULL IsLock counts as unlocked.
        /// </summary>
        private const string NotLocked = " AND (p.IsLock = 0 OR p.IsLock IS NULL)";

        /// <summary>
        /// 计划未下线：末道工序已过序的内码数少于计划数量
        /// </summary>
        private static readonly string Unfinished = " AND (SELECT COUNT(DISTINCT m.InternalCode) FROM opPlanExecutMain m WHERE m.AssemblyPlanDetailID = p.ID AND "
            + string.Format(OpPlanExecutMainEx.FinishedSql, "m") + ") < p.Quantity";

        /// <summary>
        /// The extra fragment is appended after the line filter and must start with AND. Results
        /// come ordered by AssemblyDate, then ID.
        /// </summary>
        private PlAssemblyPlanDetailEx[] ByDateAndLine(string date, int lineID, string extra)
        {
            date = date ?? "";
            // An empty date makes @p0 = '' true and matches every date. Otherwise only the first
            // 10 characters are compared on both sides, so yyyy-MM-dd HH:mm:ss input still selects
            // the whole day.
            return Query(Plans + "(@p0 = '' OR LEFT(p.AssemblyDate, 10) = LEFT(@p1, 10)) AND (@p2 = 0 OR p.AssemblyLineID = @p3)" + extra + " ORDER BY p.AssemblyDate, p.ID",
                date, date, lineID, lineID);
        }

        /// <summary>
        /// 发布日期的下一个计划单号：yyyyMMdd + 三位序号，如 "20240305001"
        /// </summary>
        public string CreateListNo(string publishDate)
        {
            DateTime date;
            // An unparsable or null publishDate falls back to today.
            if (!DateTime.TryParse(publishDate, out date)) date = DateTime.Today;
            string prefix = date.ToString("yyyyMMdd");
            // Only numbers exactly three characters longer than the prefix are considered. MAX
            // compares them as text, which matches numeric order because the serial is
            // zero-padded.
            object max = Scalar("SELECT MAX(ListNo) FROM PlAssemblyPlanDetail WHERE LEFT(ListNo, CHAR_LENGTH(@p0)) = @p1 AND CHAR_LENGTH(ListNo) = CHAR_LENGTH(@p2) + 3",
                prefix, prefix, prefix);
            int serial = 0;
            // If the maximum ends in 012, the serial is 12 and the next number ends in 013. With
            // no number for the day, max is NULL, serial stays 0 and the result ends in 001. A
            // failed parse also leaves serial at 0.
            if (max != null && max != DBNull.Value) int.TryParse(max.ToString().Substring(prefix.Length), out serial);
            return prefix + (serial + 1).ToString("000");
        }

        /// <summary>
        /// 工位用：装配日期为 date（空为全部）、线别为 lineID（0 为全部）且未锁定的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlanByDateAndLine(string date, int lineID)
        {
            return ByDateAndLine(date, lineID, NotLocked);
        }

        /// <summary>
        /// 手持用：同 GetPlanByDateAndLine，装配日期与线别（空、0 为全部）且未锁定的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlanByDateAndLineHH(string date, int lineID)
        {
            return ByDateAndLine(date, lineID, NotLocked);
        }

        /// <summary>
        /// 成品（FG）用：装配日期与线别（空、0 为全部）的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlanByDateAndLineForFG(string assemblyDate, int lineID)
        {
            // No lock filter, so locked plans are included.
            return ByDateAndLine(assemblyDate, lineID, "");
        }

        /// <summary>
        /// 内码所属的计划明细（经在线或手持执行主表）
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlanByInternalCodePlan(string internalCode)
        {
            // UNION covers codes registered online, on the handheld, or both, without duplicate
            // ids.
            return Query(Plans + "p.ID IN (SELECT m.AssemblyPlanDetailID FROM opPlanExecutMain m WHERE m.InternalCode = @p0"
                + " UNION SELECT h.AssemblyPlanDetailID FROM opPlanExecutMainHH h WHERE h.InternalCode = @p1) ORDER BY p.ID", internalCode, internalCode);
        }

        /// <summary>
        /// 工单号为 workOrder 的计划明细，没有时返回 null
        /// </summary>
        public PlAssemblyPlanDetailEx GetPlanByWorOrder(string workOrder)
        {
            // When several plans share the work order, the lowest ID wins.
            PlAssemblyPlanDetailEx[] rows = Query(Plans + "p.WorOrder = @p0 ORDER BY p.ID LIMIT 1", workOrder);
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// 装配日期与线别（空、0 为全部）的全部计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlan_All(string date, int lineID)
        {
            return ByDateAndLine(date, lineID, "");
        }

        /// <summary>
        /// 同 GetPlan_All：装配日期与线别（空、0 为全部）的全部计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlan_All1(string date, int lineID)
        {
            return ByDateAndLine(date, lineID, "");
        }

        /// <summary>
        /// 同 GetPlan_All：装配日期与线别（空、0 为全部）的全部计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlan_All2(string date, int lineID)
        {
            return ByDateAndLine(date, lineID, "");
        }

        /// <summary>
        /// 线别（0 为全部）所有没有下线（完成数少于计划数量）的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlan_All_ByLine(int lineID)
        {
            // No date filter; a plan stays in the list until its finished count reaches Quantity.
            return ByDateAndLine("", lineID, Unfinished);
        }

        /// <summary>
        /// 同 GetPlan_All_ByLine，但不含工单类型为 95 或 99 的计划
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlan_All_ByLine0918(int lineID)
        {
            // COALESCE keeps plans with a NULL WorOrderType, which NOT IN would otherwise drop
            // because a comparison with NULL is never true.
            return ByDateAndLine("", lineID, Unfinished + " AND COALESCE(p.WorOrderType, '') NOT IN ('95', '99')");
        }

        /// <summary>
        /// 装配线日计划：装配日期在 [startDate, endDate] 内、线别（0 为全部）、工单（空为全部）的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlan_ForDayAssemblyLine(int lineID, string workOrder, string startDate, string endDate)
        {
            workOrder = workOrder ?? "";
            // Both bounds are inclusive and compare the first 10 characters, so the range is in
            // whole days.
            return Query(Plans + "(@p0 = 0 OR p.AssemblyLineID = @p1) AND (@p2 = '' OR p.WorOrder = @p3) AND LEFT(p.AssemblyDate, 10) >= LEFT(@p4, 10)"
                + " AND LEFT(p.AssemblyDate, 10) <= LEFT(@p5, 10) ORDER BY p.AssemblyDate, p.ID", lineID, lineID, workOrder, workOrder, startDate ?? "", endDate ?? "");
        }

        /// <summary>
        /// 包装线日计划：条件同 GetPlan_ForDayAssemblyLine（线别为包装线）
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetPlan_ForDayPackLine(int lineID, string workOrder, string startDate, string endDate)
        {
            // The same query serves pack lines; only the lineID passed differs.
            return GetPlan_ForDayAssemblyLine(lineID, workOrder, startDate, endDate);
        }

        /// <summary>
        /// SN（或内码）所属产品的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] GetProductType(string sn)
        {
            // sn matches either an internal code directly or an SN mapped to internal codes in
            // BaInternalAndSNCode. Only online main rows are searched.
            return Query(Plans + "p.ID IN (SELECT m.AssemblyPlanDetailID FROM opPlanExecutMain m WHERE m.InternalCode = @p0"
                + " OR m.InternalCode IN (SELECT s.InternalCode FROM BaInternalAndSNCode s WHERE s.SNCode = @p1)) ORDER BY p.ID", sn, sn);
        }

        /// <summary>
        /// 包装工序：装配日期与线别（空、0 为全部）的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] LoadPlanByDateAndLineForPackage(string date, int lineID)
        {
            return ByDateAndLine(date, lineID, "");
        }

        /// <summary>
        /// 线别（0 为全部）上是否有工单号为 workOrder 的计划明细
        /// </summary>
        public bool PlAssemblyPlanDetailEx_Find(string workOrder, int lineID)
        {
            // lineID 0 searches every line.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM PlAssemblyPlanDetail WHERE WorOrder = @p0 AND (@p1 = 0 OR AssemblyLineID = @p2)", workOrder, lineID, lineID)) > 0;
        }

        /// <summary>
        /// 计划主表 planMain 的计划明细；planMain 为 null 时返回 null
        /// </summary>
        public List<PlAssemblyPlanDetailEx> PlAssemblyPlanDetailEx_LoadAll(PlAssemblyPlanEx planMain, string loginID)
        {
            // Returns null for a missing plan, but an empty list when the plan has no details.
            if (planMain == null) return null;
            return Query(Plans + "p.AssemblyPlanID = @p0 ORDER BY p.ID", planMain.ID).ToList();
        }

        /// <summary>
        /// 物料代码为 materialCode 的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] PlAssemblyPlanDetailEx_LoadByMaterialCode(string materialCode)
        {
            return Query(Plans + "p.MaterialCode = @p0 ORDER BY p.AssemblyDate, p.ID", materialCode);
        }

        /// <summary>
        /// 工单号为 workOrder 的计划明细
        /// </summary>
        public PlAssemblyPlanDetailEx[] PlAssemblyPlanDetailEx_byWorOrder(string workOrder)
        {
            return Query(Plans + "p.WorOrder = @p0 ORDER BY p.ID", workOrder);
        }

        /// <summary>
        /// 记录内码所属计划的投线时间（只在尚未记录时写入当前时间）
        /// </summary>
        public void PlAssemblyPlanDetailEx_ModifyTime(string internalCode)
        {
            // The blank check keeps the first recorded start time, so repeated scans of codes on
            // the same plan leave it unchanged. Plans reached through either main table are
            // updated.
            Execute("UPDATE PlAssemblyPlanDetail SET RealStartDate = @p0 WHERE (RealStartDate IS NULL OR RealStartDate = '') AND ID IN"
                + " (SELECT m.AssemblyPlanDetailID FROM opPlanExecutMain m WHERE m.InternalCode = @p1 UNION SELECT h.AssemblyPlanDetailID FROM opPlanExecutMainHH h WHERE h.InternalCode = @p2)",
                DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), internalCode, internalCode);
        }

        /// <summary>
        /// 把计划明细 id（OEM）的投线时间改为当前时间
        /// </summary>
        public void PlAssemblyPlanDetailEx_ModifyTimeById(int id)
        {
            // Overwrites unconditionally, unlike PlAssemblyPlanDetailEx_ModifyTime.
            Execute("UPDATE PlAssemblyPlanDetail SET RealStartDate = @p0 WHERE ID = @p1", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), id);
        }

        /// <summary>
        /// 设置计划明细的锁定标志
        /// </summary>
        public void PlAssemblyPlanDetail_UpdateOne(int planDetailID, bool isLock)
        {
            // A locked plan drops out of the station and handheld lists, because both filter with
            // NotLocked.
            Execute("UPDATE PlAssemblyPlanDetail SET IsLock = @p0 WHERE ID = @p1", isLock, planDetailID);
        }

        /// <summary>
        /// 保存计划明细：已存在的修改，否则新增
        /// </summary>
        public void Save2DB(PlAssemblyPlanDetailEx row)
        {
            Rows.InsertOrUpdate(row);
        }
    }
}
