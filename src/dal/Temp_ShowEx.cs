/*
 * Deletes Temp_Show rows by work order and runs report queries that return DataTables. GetAteData
 * looks up the table name and its first present time column in information_schema before it builds
 * its query. All three repair report entry points go through RepairReport, which fills the
 * RepairRows template with extra columns and a row condition. The many string properties only
 * carry display fields.
 */
using System;
using System.Data;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 追溯查询的显示行（表 Temp_Show），在内存中组装；_Pack_WorOrder 为行所属工单。另承载返修报表、重工报表的查询
    /// </summary>
    public class Temp_ShowEx : DataObject<Temp_ShowEx>
    {
        /// <summary>
        /// 返修报表的行：一条不良采集记录，带工单、产品、SN、不良类型和现象、采集人、维修结果；{0} 为附加列，{1} 为行的条件
        /// </summary>
        private const string RepairRows = "SELECT d.WorOrder, {0}COALESCE(t.MaterialCode, d.MaterialCode) AS MaterialCode, t.MaterialName, a.InternalCode, "
            + "(SELECT MAX(s.SNCode) FROM BaInternalAndSNCode s WHERE s.InternalCode = a.InternalCode) AS SNCode, a.ProcedureName, a.WorkPartName, "
            + "q1.Name AS BadType, q2.Name AS BadName, a.PoorReason, u.UserName AS CreateUserName, a.CreateDate, "
            + "CASE WHEN a.IsRepair = 1 THEN 'OK' ELSE 'FAIL' END AS RepairResult, a.RepairTime FROM QlBadAcquisition a " + RepairJoins
            + "LEFT JOIN BaMaterial t ON t.ID = d.MaterialID LEFT JOIN SyQPoor q1 ON q1.ID = a.FirstPoor LEFT JOIN SyQPoor q2 ON q2.ID = a.SecondPoor "
            + "LEFT JOIN SyUser u ON u.ID = a.CreateUserID WHERE {1} ORDER BY d.WorOrder, a.InternalCode, a.CreateDate, a.ID";

        /// <summary>
        /// 不良记录经内控码的生产执行主表关联到工单（d）
        /// </summary>
        private const string RepairJoins = "LEFT JOIN PlAssemblyPlanDetail d ON d.ID = (SELECT MAX(m.AssemblyPlanDetailID) FROM OpPlanExecutMain m "
            + "WHERE m.InternalCode = a.InternalCode) ";

        /// <summary>
        /// 工单对应的客户工单、客户名称（取自计划明细 d）
        /// </summary>
        private const string CustomerOrder = "d.CustomerOrder, ";

        /// <summary>
        /// Like CustomerOrder, this ends in a comma and a space so it can sit before the
        /// MaterialCode column in the {0} slot of RepairRows.
        /// </summary>
        private const string CustomerName = "d.CustomerName, ";

        public string InternalCode { get; set; }

        public string SNCode { get; set; }

        public string InfoName { get; set; }

        public string InfoValue { get; set; }

        public string Time { get; set; }

        public string Procedure { get; set; }

        public string Part { get; set; }

        public string Pass { get; set; }

        public string Optr { get; set; }

        public string Repair { get; set; }

        public string _Bad_Type { get; set; }

        public string _Bad_YY { get; set; }

        public string _Bad_GX { get; set; }

        public string _Bad_GW { get; set; }

        public string _Bad_Opt { get; set; }

        public string _Bad_Time { get; set; }

        public string _Bad_Memo { get; set; }

        public string _Rep_Result { get; set; }

        public string _Rep_RepTimes { get; set; }

        public string _Rep_Procedure { get; set; }

        public string _Rep_Procedure1 { get; set; }

        public string _Rep_UnRepair { get; set; }

        public string _Rep_Optr { get; set; }

        public string _Rep_Time { get; set; }

        public string _Pack_Time { get; set; }

        public string _Pack_PalletCode { get; set; }

        public string _Pack_BoxCode { get; set; }

        public string _Pack_BoxBarCode { get; set; }

        public string _Pack_ProductName { get; set; }

        public string _Pack_ProductCode { get; set; }

        public string _Pack_CustomName { get; set; }

        public string _Pack_SendPlace { get; set; }

        public string _Pack_PlanQuantity { get; set; }

        /// <summary>
        /// DelWorOrder deletes rows by this column.
        /// </summary>
        public string _Pack_WorOrder { get; set; }

        public string _Pack_Line { get; set; }

        /// <summary>
        /// 删除 Temp_Show 中属于该工单（_Pack_WorOrder）的行
        /// </summary>
        public void DelWorOrder(string worOrder)
        {
            Execute("DELETE FROM Temp_Show WHERE _Pack_WorOrder = @p0", worOrder);
        }

        /// <summary>
        /// 得到指定表指定时间的值：时间列（CreateDate、RecordDate、OperatorDate、TestTime、TS 中第一个有的）在时间段内的行
        /// </summary>
        public DataTable GetAteData(string tableName, string dateStart, string dateEnd)
        {
            // The table name is first looked up in the current database schema. Only the name
            // returned by that lookup is spliced into the SQL below, and a missing table raises
            // ArgumentException.
            object table = Scalar("SELECT TABLE_NAME FROM information_schema.TABLES WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0", (tableName ?? "").Trim());
            if (table == null || table == DBNull.Value) throw new ArgumentException("没有表 " + tableName);
            // FIELD orders the found columns by their place in the list, and LIMIT 1 keeps the
            // earliest. For example, a table with both TS and CreateDate uses CreateDate.
            object column = Scalar("SELECT COLUMN_NAME FROM information_schema.COLUMNS WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = @p0 "
                + "AND COLUMN_NAME IN ('CreateDate', 'RecordDate', 'OperatorDate', 'TestTime', 'TS') "
                + "ORDER BY FIELD(COLUMN_NAME, 'CreateDate', 'RecordDate', 'OperatorDate', 'TestTime', 'TS') LIMIT 1", table);
            if (column == null || column == DBNull.Value) throw new ArgumentException("表 " + tableName + " 没有时间列");
            // The backquotes let the table and column names be used as identifiers in the query
            // text, since identifiers cannot be passed as parameters.
            string from = "`" + table + "`", time = "`" + column + "`";
            // Both bounds are inclusive. The table must have an ID column, because ID orders rows
            // that share the same time.
            return Table("SELECT * FROM " + from + " WHERE " + time + " >= @p0 AND " + time + " <= @p1 ORDER BY " + time + ", ID",
                DateText.DayStart(dateStart), DateText.DayEnd(dateEnd));
        }

        /// <summary>
        /// 返修报表：[dateStart, dateEnd] 内采集的不良记录及其维修情况；物料编码、工单为空时不筛选
        /// </summary>
        public DataTable GetRepairReportData(string materialCode, string worOrder, string dateStart, string dateEnd)
        {
            // Empty extra columns and no customer-order match give the base report.
            return RepairReport("", false, materialCode, worOrder, dateStart, dateEnd);
        }

        /// <summary>
        /// 返修报表（共阳型）：另显示客户工单，工单条件也可以是客户工单
        /// </summary>
        public DataTable GetRepairReportData1(string materialCode, string worOrder, string dateStart, string dateEnd)
        {
            return RepairReport(CustomerOrder, true, materialCode, worOrder, dateStart, dateEnd);
        }

        /// <summary>
        /// 返修报表（大理型）：另显示客户工单和客户名称，工单条件也可以是客户工单
        /// </summary>
        public DataTable GetRepairReportData2(string materialCode, string worOrder, string dateStart, string dateEnd)
        {
            // The two fragments join into CustomerOrder and CustomerName columns placed ahead of
            // MaterialCode.
            return RepairReport(CustomerOrder + CustomerName, true, materialCode, worOrder, dateStart, dateEnd);
        }

        /// <summary>
        /// 返修报表的行：extraColumns 为附加列，byCustomerOrder 时工单条件也匹配客户工单
        /// </summary>
        private DataTable RepairReport(string extraColumns, bool byCustomerOrder, string materialCode, string worOrder, string dateStart, string dateEnd)
        {
            // Null or blank filters become empty strings, which the @p2 = '' and @p4 = '' tests
            // read as no filter.
            string material = (materialCode ?? "").Trim();
            string order = (worOrder ?? "").Trim();
            // {1} is filled with the date, material and order condition. With byCustomerOrder, the
            // order text also matches d.CustomerOrder, so a value equal to a customer order finds
            // its rows even when WorOrder differs. The seven arguments map in turn to @p0 through
            // @p6.
            return Table(string.Format(RepairRows, extraColumns,
                "a.CreateDate >= @p0 AND a.CreateDate <= @p1 AND (@p2 = '' OR d.MaterialCode = @p3) AND (@p4 = '' OR d.WorOrder = @p5"
                + (byCustomerOrder ? " OR d.CustomerOrder = @p6" : "") + ")"),
                DateText.DayStart(dateStart), DateText.DayEnd(dateEnd), material, material, order, order, order);
        }
    }
}
