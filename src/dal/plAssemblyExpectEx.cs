/*
 * Reads plAssemblyExpect rows, optionally narrowed to one assembly day and one line, ordered by
 * line and then expected start.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 期望工时：按工单预计的开始、结束时间（表 plAssemblyExpect）
    /// </summary>
    public class plAssemblyExpectEx : DataObject<plAssemblyExpectEx>
    {
        public int AssemblyLineID { get; set; }

        public string AssemblyLineCode { get; set; }

        public string AssemblyLineName { get; set; }

        public string ListNo { get; set; }

        public string WorOrder { get; set; }

        public int MaterialID { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialName { get; set; }

        public int Quantity { get; set; }

        public int OnlineQty { get; set; }

        public int FinishQty { get; set; }

        public decimal StandardManHours { get; set; }

        public string ExpectStartDate { get; set; }

        public string ExpectEndDate { get; set; }

        public string CustomerOrder { get; set; }

        public string DeliveryDate { get; set; }

        public string CustomerCode { get; set; }

        public string CustomerName { get; set; }

        public int SendPlaceID { get; set; }

        public string SendPlaceCode { get; set; }

        public string SendPlaceName { get; set; }

        public string AssemblyDate { get; set; }

        /// <summary>
        /// 装配日期为 date（空为全部）、线别为 lineID（0 为全部）的期望工时，按线别与期望开始时间
        /// </summary>
        public plAssemblyExpectEx[] LoadAllData1(string date, int lineID)
        {
            // Null becomes an empty string so @p0 = '' selects all dates. A NULL parameter would
            // make both date tests unknown and return no rows.
            date = date ?? "";
            // LEFT(..., 10) compares only the first ten characters, so a stored value with a time
            // still matches a date-only argument, and an argument with a time is cut to its date.
            // lineID 0 passes every line.
            return Query("SELECT * FROM plAssemblyExpect WHERE (@p0 = '' OR LEFT(AssemblyDate, 10) = LEFT(@p1, 10)) AND (@p2 = 0 OR AssemblyLineID = @p3)"
                + " ORDER BY AssemblyLineID, ExpectStartDate, ID", date, date, lineID, lineID);
        }
    }
}
