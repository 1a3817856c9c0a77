/*
 * Builds a UPPH (output per person per hour) report for one line and product over a date window,
 * one row per distinct shift detail. GetAllShiftDetail loads shift details, keeps one row per
 * group and procedure, counts people per procedure, attaches routing capacity and material data,
 * and clips each row's expected start and end to the window. UPPHReport_LoadByCondition then turns
 * each clipped row into a report row. The standard rate is capacity per person, and the real rate
 * comes from the pass quantity divided by working hours and people. Working hours come from
 * CalcWorkSeconds, which combines the line's working intervals, the work-day calendar and the
 * per-day helpers below it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralmevik.mes.bll
{
    /// <summary>
    /// Serves both as one report row and as the builder of rows: an instance is created only to
    /// call UPPHReport_LoadByCondition, which fills and returns new instances.
    /// </summary>
    public class UPPHReport
    {
        private int _ProcedureID;
        protected string _ProcedureCode;
        protected string _ProcedureName;
        private int _LineID;
        protected string _LineCode;
        protected string _LineName;
        protected string _MaterialCode;
        protected string _MaterialName;
        protected decimal _StandardCapacity;
        protected string _Unit;
        /// <summary>
        /// Number of shift-detail rows found for this row's procedure, as counted in
        /// GetAllShiftDetail; it divides both UPPH figures.
        /// </summary>
        private int _PeopleNUm;
        /// <summary>
        /// Both UPPH values are rounded to two decimals by formatting with "0.00" and parsing the
        /// text back.
        /// </summary>
        private double _StandUPPH;
        private double _RealUPPH;
        private int _InputQty;
        private double _WorkHours;
        /// <summary>
        /// Start and end of the row's window after clipping to the requested range, kept as text
        /// and parsed with Convert.ToDateTime when hours are computed.
        /// </summary>
        protected string _StartDate;
        protected string _EndDate;

        public int ProcedureID
        {
            set { _ProcedureID = value; }
            get { return _ProcedureID; }
        }

        public string ProcedureCode
        {
            set { _ProcedureCode = value; }
            get { return _ProcedureCode; }
        }

        public string ProcedureName
        {
            set { _ProcedureName = value; }
            get { return _ProcedureName; }
        }

        public int LineID
        {
            set { _LineID = value; }
            get { return _LineID; }
        }

        public string LineCode
        {
            set { _LineCode = value; }
            get { return _LineCode; }
        }

        public string LineName
        {
            set { _LineName = value; }
            get { return _LineName; }
        }

        public string MaterialCode
        {
            set { _MaterialCode = value; }
            get { return _MaterialCode; }
        }

        public string MaterialName
        {
            set { _MaterialName = value; }
            get { return _MaterialName; }
        }

        public decimal StandardCapacity
        {
            set { _StandardCapacity = value; }
            get { return _StandardCapacity; }
        }

        public string Unit
        {
            set { _Unit = value; }
            get { return _Unit; }
        }

        public int PeopleNUm
        {
            set { _PeopleNUm = value; }
            get { return _PeopleNUm; }
        }

        public double StandUPPH
        {
            set { _StandUPPH = value; }
            get { return _StandUPPH; }
        }

        public double RealUPPH
        {
            set { _RealUPPH = value; }
            get { return _RealUPPH; }
        }

        public int InputQty
        {
            set { _InputQty = value; }
            get { return _InputQty; }
        }

        public double WorkHours
        {
            set { _WorkHours = value; }
            get { return _WorkHours; }
        }

        public string StartDate
        {
            set { _StartDate = value; }
            get { return _StartDate; }
        }

        public string EndDate
        {
            set { _EndDate = value; }
            get { return _EndDate; }
        }

        /// <summary>
        /// Returns null, not an empty array, when GetAllShiftDetail finds nothing; callers must
        /// check for null.
        /// </summary>
        public UPPHReport[] UPPHReport_LoadByCondition(int lineID, string startdate, string enddate, int productid)
        {
            List<UPPHReport> arrUPPH = new List<UPPHReport>();
            dal.BaShiftDetailEx[] shiftDetailArr = GetAllShiftDetail(lineID, startdate, enddate, productid);
            if (shiftDetailArr == null || shiftDetailArr.Length < 1)
                return null;

            // Rows sort by start, then by routing OrderNum, so procedures with no routing match
            // (OrderNum 9999) come last among rows with the same start.
            shiftDetailArr = shiftDetailArr.OrderBy(v => v.StartDate).ThenBy(v => v.OrderNum).ToArray();
            foreach (dal.BaShiftDetailEx item in shiftDetailArr)
            {
                UPPHReport row = new UPPHReport();
                row.ProcedureID = Convert.ToInt32(item.ProcedureID.DropNullAndEmpty());
                row.ProcedureCode = item.ProcedureCode;
                row.ProcedureName = item.ProcedureName;
                row.LineID = lineID;
                row.LineCode = item.LineCode;
                row.LineName = item.LineName;
                row.MaterialCode = item.MaterialCode;
                row.MaterialName = item.MaterialName;
                row.StandardCapacity = item.StandardCapacity;
                row.Unit = item.Unit;
                row.PeopleNUm = item.PeopleNUm;

                // For example, a StandardCapacity of 100 with 4 people gives 25.00; zero people
                // leaves the rate at 0 instead of dividing.
                double standUPPH = 0;
                if(item.PeopleNUm > 0)
                standUPPH = (Convert.ToDouble(Convert.ToDouble((float)item.StandardCapacity / item.PeopleNUm).ToString("0.00")));
                row.StandUPPH = standUPPH;

                row.StartDate = item.StartDate;
                row.EndDate = item.EndDate;

                // Working seconds are counted only over the row's clipped window, using the line's
                // intervals and the calendar.
                int totalSecond=CalcWorkSeconds(Convert.ToDateTime(item.StartDate), Convert.ToDateTime(item.EndDate), lineID);
                // For example, 27000 seconds / 3600 = 7.5, stored as 7.50; rounding happens before
                // the hours are used below.
                double hours = Convert.ToDouble(Convert.ToDouble(totalSecond / 3600f).ToString("0.00"));


                row.WorkHours = hours;
                // Pass quantity is read for the same procedure, product and clipped window, so
                // output and hours cover the same period.
                int passQty = new dal.OpPlanExecutDetailEx().GetProceducePassQty(lineID, Convert.ToInt32(item.ProcedureID.DropNullAndEmpty()), productid, item.StartDate, item.EndDate);
                row.InputQty = passQty;

                // For example, 300 passed in 7.50 hours gives 40.00 per hour, and with 4 people
                // RealUPPH is 10.00. Each division is rounded to two decimals on its own. If the
                // hours round to 0, RealUPPH stays 0.
                double realUPPH = 0;
                if (hours > 0)
                {
                    realUPPH =Convert.ToDouble(Convert.ToDouble(passQty / (float)hours).ToString("0.00"));
                    realUPPH = Convert.ToDouble(((float)realUPPH / item.PeopleNUm).ToString("0.00"));
                }
                row.RealUPPH = realUPPH;

                arrUPPH.Add(row);
            }

            return arrUPPH.ToArray();
        }

        /// <summary>
        /// Returns the distinct, window-clipped shift details for the line and product, or null
        /// when nothing is loaded or nothing overlaps the window. The returned objects are the
        /// loaded ones, changed in place.
        /// </summary>
        public dal.BaShiftDetailEx[] GetAllShiftDetail(int lineID, string startdate, string enddate,int productid)
        {
            List<dal.BaShiftDetailEx> lstClipped = new List<dal.BaShiftDetailEx>();
            List<dal.BaShiftDetailEx> lstDistinct = new List<dal.BaShiftDetailEx>();
            dal.BaShiftDetailEx[] shiftDetailArr = new dal.BaShiftDetailEx().BaShiftDetail_LoadByCondition(lineID, startdate, enddate, productid);
            if (shiftDetailArr == null || shiftDetailArr.Length < 1)
                return null;

            // Routing procedures for the product supply the standard capacity, unit and ordering
            // for each procedure.
            dal.BoRoutingProcedureEx[] routingProcedures = new dal.BoRoutingProcedureEx().BoRoutingProcedureEx_LoadByProduct(productid);
            dal.BaMaterialEx oMaterial = new dal.BaMaterialEx();
            oMaterial.ID = productid;
            // If no material has this ID, the object is left unloaded, and rows then copy whatever
            // its code and name fields hold.
            if (oMaterial.Exist("ID"))
            {
                oMaterial.Load("ID");
            }

            for (int i = 0; i < shiftDetailArr.Length; i++)
            {

                // Keeps the first row for each GroupID and ProcedureID pair; later rows with the
                // same pair are skipped.
                if (!IsExist(lstDistinct, shiftDetailArr[i]))
                {
                    // This set always holds at least the current row, so the count below is at
                    // least 1.
                    var procedureRows = shiftDetailArr.Where(t => t.ProcedureID == shiftDetailArr[i].ProcedureID);
                    if (procedureRows.Count() > 0)
                    {
                        // People are counted per ProcedureID over the whole loaded array, across
                        // all groups. If two groups share a procedure, each kept row gets the same
                        // total.
                        shiftDetailArr[i].PeopleNUm = procedureRows.Count();
                        // When the product has no routing procedures, the material, capacity, unit
                        // and OrderNum fields are left as loaded.
                        if (routingProcedures != null && routingProcedures.Length > 0)
                        {
                            var routingMatches = routingProcedures.Where(ub => ub.boProcedureID == shiftDetailArr[i].ProcedureID);
                            if (routingMatches.Count() > 0)
                            {
                                shiftDetailArr[i].MaterialCode = oMaterial.MaterialCode;
                                shiftDetailArr[i].MaterialName = oMaterial.MaterialName;
                                // Only the first routing entry for the procedure is used when
                                // several match.
                                shiftDetailArr[i].StandardCapacity = routingMatches.First().StandardCapacity;
                                shiftDetailArr[i].Unit = routingMatches.First().Unit;
                                shiftDetailArr[i].OrderNum = routingMatches.First().OrderNum;
                            }
                            else
                            {
                                shiftDetailArr[i].MaterialCode = oMaterial.MaterialCode;
                                shiftDetailArr[i].MaterialName = oMaterial.MaterialName;
                                shiftDetailArr[i].StandardCapacity = 0;
                                shiftDetailArr[i].Unit = "";
                                // 9999 sends procedures that are missing from the routing to the
                                // end of the sort in UPPHReport_LoadByCondition.
                                shiftDetailArr[i].OrderNum = 9999;
                            }
                        }
                        lstDistinct.Add(shiftDetailArr[i]);
                    }
                }
            }

            // Second pass: each distinct row's expected span is clipped to the window from
            // startdate to enddate. Rows that end before startdate or start after enddate are
            // dropped.
            shiftDetailArr = lstDistinct.ToArray();
            for (int i = 0; i < shiftDetailArr.Length; i++)
            {
                dal.BaShiftDetailEx item = shiftDetailArr[i];
                // A row that starts at or before the window start and is still running then begins
                // at startdate. For example, window 08:00–17:00 and expected 06:00–12:00 gives
                // 08:00–12:00; expected 06:00–20:00 gives 08:00–17:00.
                if (Convert.ToDateTime(item.ExpStartDate) <= Convert.ToDateTime(startdate) && Convert.ToDateTime(item.ExpEndDate) >= Convert.ToDateTime(startdate))
                {
                    if (Convert.ToDateTime(item.ExpEndDate) < Convert.ToDateTime(enddate))
                    {
                        item.StartDate = startdate;
                        item.EndDate = item.ExpEndDate;
                        lstClipped.Add(item);
                    }
                    else if (Convert.ToDateTime(item.ExpEndDate) >= Convert.ToDateTime(enddate))
                    {

                        item.StartDate = startdate;
                        item.EndDate = enddate;
                        lstClipped.Add(item);
                    }

                }
                else if ((Convert.ToDateTime(item.ExpStartDate) > Convert.ToDateTime(startdate)) && (Convert.ToDateTime(item.ExpStartDate) <= Convert.ToDateTime(enddate)))
                {
                    // A row that starts inside the window keeps its own start, and its end is
                    // capped at enddate. For example, expected 10:00–19:00 in window 08:00–17:00
                    // gives 10:00–17:00.
                    if (Convert.ToDateTime(item.ExpEndDate) < Convert.ToDateTime(enddate))
                    {
                        item.StartDate = item.ExpStartDate;
                        item.EndDate = item.ExpEndDate;
                        lstClipped.Add(item);
                    }
                    else if (Convert.ToDateTime(item.ExpEndDate) >= Convert.ToDateTime(enddate))
                    {
                        item.StartDate = item.ExpStartDate;
                        item.EndDate = enddate;
                        lstClipped.Add(item);
                    }

                }
            }
            if (lstClipped == null || lstClipped.Count() < 1)
                return null;

            return lstClipped.ToArray();
        }

        /// <summary>
        /// Linear scan that matches on both GroupID and ProcedureID. A null or empty list means no
        /// match.
        /// </summary>
        public bool IsExist(List<dal.BaShiftDetailEx> lstShiftDetailTemp, dal.BaShiftDetailEx itemTemp)
        {
            if (lstShiftDetailTemp == null || lstShiftDetailTemp.Count < 1)
                return false;

            foreach (dal.BaShiftDetailEx item in lstShiftDetailTemp)
            {
                if (itemTemp.GroupID == item.GroupID && itemTemp.ProcedureID == item.ProcedureID)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the working seconds between dtStart and dtEnd, using the line's interval list
        /// and the work-day calendar. Each shiftTimes entry is treated as a working span (EndTime minus
        /// StartTime). Each span is built on a single date, so a span that crosses midnight would
        /// yield a negative duration.
        /// </summary>
        private int CalcWorkSeconds(DateTime dtStart, DateTime dtEnd,  int iLine)
        {

            // The full work-day calendar is loaded on every call, so each report row triggers its
            // own load.
            dal.BaWorkDayPlanEx[] workDayPlans = (new dal.BaWorkDayPlanEx()).BaWorkDayPlanEx_LoadAll();

            // Only the dates are subtracted, with the times dropped, so 1st 23:00 to 2nd 01:00
            // gives one day.
            TimeSpan ts = (new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day)) - (new DateTime(dtStart.Year, dtStart.Month, dtStart.Day));
            dal.BoShiftsRestTimeEx[] shiftTimes = (new dal.BoShiftsRestTimeEx()).BoShiftsRestTimeEx_LoadByLineId(iLine);
            // A line with no working intervals has no working seconds.
            if (shiftTimes == null) return 0;

            
            // This is the number of whole days strictly between the start day and the end day. For
            // example, the 1st to the 3rd gives a TotalDays of 2, so daysBetween is 1, covering only
            // the 2nd. Adjacent days give 0.
            int daysBetween = (int)(ts.TotalDays - 1);
            if (daysBetween <= 0) { daysBetween = 0; }
            // This branch covers a start and end on the same calendar day. Each interval from shiftTimes
            // is placed on that day, then ClsWorkTime clips them to the dtStart..dtEnd window.
            if (daysBetween == 0 && dtStart.Day==dtEnd.Day)//在1天之类，其实没有第一天，和最后一天
            {
                ClsWorkTime workTime = new ClsWorkTime();
                for (int i = 0; i < shiftTimes.Length; i++)
                {
                    // Interval times are read at fixed positions as two-digit hour, minute and
                    // second, so they must look like "08:30:00".
                    DateTime spanStart = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, int.Parse(shiftTimes[i].StartTime.Substring(0, 2)), int.Parse(shiftTimes[i].StartTime.Substring(3, 2)), int.Parse(shiftTimes[i].StartTime.Substring(6, 2)));
                    DateTime spanEnd = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, int.Parse(shiftTimes[i].EndTime.Substring(0, 2)), int.Parse(shiftTimes[i].EndTime.Substring(3, 2)), int.Parse(shiftTimes[i].EndTime.Substring(6, 2)));
                    workTime.AddWorkTimePart(spanStart, spanEnd);
                }
                workTime.AddStartAndEndTime(dtStart, dtEnd);
                return workTime.CalcWorkTime();
            }
            else
            {

                DateTime dtFir = dtStart;
                // Spans over several days are counted as the first-day remainder, plus whole
                // working days in between, plus the last-day portion. The first and last days are
                // counted without checking the calendar. For example, 1st 10:00 to 3rd 12:00
                // checks only the 2nd.
                int result = StartCalcWork(shiftTimes, dtStart);
                for (int i = 0; i < daysBetween; i++)
                {
                    DateTime dtNext = dtFir.AddDays(i + 1);
                    if (IsWork(workDayPlans, dtNext))
                    {
                        // The date passed here only anchors times of day, so passing dtStart gives
                        // the same full-day total as the day being counted.
                        result += DayRestWork(shiftTimes, dtStart);
                    }
                }
                result += EndCalcWork(shiftTimes, dtEnd);

                return result;
            }
        }

        /// <summary>
        /// Working seconds on the last day up to dtEnd. Earlier intervals count in full, and the
        /// interval containing dtEnd counts up to dtEnd. The loop stops at the first interval that
        /// starts at or after dtEnd. This also relies on chronological order and on a non-empty shiftTimes.
        /// </summary>
        private int EndCalcWork(dal.BoShiftsRestTimeEx[] shiftTimes, DateTime dtEnd)
        {
            int result = 0;
            DateTime WorkStartTime = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, int.Parse(shiftTimes[0].StartTime.Substring(0, 2)), int.Parse(shiftTimes[0].StartTime.Substring(3, 2)), int.Parse(shiftTimes[0].StartTime.Substring(6, 2)));
            DateTime WorkEndTime = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, int.Parse(shiftTimes[0].EndTime.Substring(0, 2)), int.Parse(shiftTimes[0].EndTime.Substring(3, 2)), int.Parse(shiftTimes[0].EndTime.Substring(6, 2)));
            for (int i = 0; i < shiftTimes.Length; i++)
            {
                WorkStartTime = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, int.Parse(shiftTimes[i].StartTime.Substring(0, 2)), int.Parse(shiftTimes[i].StartTime.Substring(3, 2)), int.Parse(shiftTimes[i].StartTime.Substring(6, 2)));
                WorkEndTime = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, int.Parse(shiftTimes[i].EndTime.Substring(0, 2)), int.Parse(shiftTimes[i].EndTime.Substring(3, 2)), int.Parse(shiftTimes[i].EndTime.Substring(6, 2)));

                // Intervals that start at or after dtEnd add nothing; the loop stops at the first
                // one.
                if (DateTime.Compare(dtEnd, WorkStartTime) <= 0) { break; }
                // dtEnd falls inside this interval, so only the part up to dtEnd counts. For
                // example, with 08:00–12:00 and 13:00–17:00 and dtEnd at 15:00, the total is 14400
                // + 7200 = 21600.
                if (DateTime.Compare(dtEnd, WorkEndTime) <= 0)//5点45小于8点30
                {
                    WorkEndTime = new DateTime(dtEnd.Year, dtEnd.Month, dtEnd.Day, int.Parse(shiftTimes[i].EndTime.Substring(0, 2)), int.Parse(shiftTimes[i].EndTime.Substring(3, 2)), int.Parse(shiftTimes[i].EndTime.Substring(6, 2)));
                    TimeSpan span = dtEnd.Subtract(WorkStartTime);
                    result += (int)span.TotalSeconds;
                }
                else
                {
                    TimeSpan span = WorkEndTime.Subtract(WorkStartTime);
                    result += (int)span.TotalSeconds;
                }
            }
            return result;
        }

        /// <summary>
        /// Sums the full length of every interval for one day, ignoring date's time of day.
        /// </summary>
        private int DayRestWork(dal.BoShiftsRestTimeEx[] shiftTimes, DateTime date)
        {
            if (shiftTimes == null)
            {
                return 0;
            }

            int result = 0;
            for (int i = 0; i < shiftTimes.Length; i++)
            {
                DateTime spanStart = new DateTime(date.Year, date.Month, date.Day, int.Parse(shiftTimes[i].StartTime.Substring(0, 2)), int.Parse(shiftTimes[i].StartTime.Substring(3, 2)), int.Parse(shiftTimes[i].StartTime.Substring(6, 2)));
                DateTime spanEnd = new DateTime(date.Year, date.Month, date.Day, int.Parse(shiftTimes[i].EndTime.Substring(0, 2)), int.Parse(shiftTimes[i].EndTime.Substring(3, 2)), int.Parse(shiftTimes[i].EndTime.Substring(6, 2)));

                // For example, intervals 08:00–12:00 and 13:00–17:00 sum to 14400 + 14400 = 28800
                // seconds.
                TimeSpan span = spanEnd.Subtract(spanStart);
                result += (int)span.TotalSeconds;
            }

            return result;
        }

        /// <summary>
        /// Returns the seconds of a 24-hour day that fall outside the line's intervals, found by
        /// subtracting their summed lengths from 86400.
        /// </summary>
        private int DayRest(dal.BoShiftsRestTimeEx[] shiftTimes, DateTime date)
        {
            if (shiftTimes == null)
            {
                return 0;
            }

            int result = 0;
            for (int i = 0; i < shiftTimes.Length; i++)
            {
                DateTime spanStart = new DateTime(date.Year, date.Month, date.Day, int.Parse(shiftTimes[i].StartTime.Substring(0, 2)), int.Parse(shiftTimes[i].StartTime.Substring(3, 2)), int.Parse(shiftTimes[i].StartTime.Substring(6, 2)));
                DateTime spanEnd = new DateTime(date.Year, date.Month, date.Day, int.Parse(shiftTimes[i].EndTime.Substring(0, 2)), int.Parse(shiftTimes[i].EndTime.Substring(3, 2)), int.Parse(shiftTimes[i].EndTime.Substring(6, 2)));

                TimeSpan span = spanEnd.Subtract(spanStart);
                result += (int)span.TotalSeconds;
            }

            // With intervals totalling 28800 seconds this gives 86400 - 28800 = 57600; overlapping
            // intervals would be subtracted twice.
            result = 24 * 3600 - result;
            return result;
        }

        /// <summary>
        /// A calendar entry for the date decides whether it is a work day. With no entry, or no
        /// calendar at all, Saturday and Sunday are off and every other day is on.
        /// </summary>
        private bool IsWork(dal.BaWorkDayPlanEx[] workDayPlans, DateTime date)
        {
            // Dates match only if the calendar stores Date as text in the same "yyyy-MM-dd" form;
            // the first match wins.
            string selectDate = date.ToString("yyyy-MM-dd");
            dal.BaWorkDayPlanEx oWorkDayPlanSelect = null;
            if (workDayPlans != null)
            {
                for (int i = 0; i < workDayPlans.Length; i++)
                {
                    if (workDayPlans[i].Date == selectDate)
                    {
                        oWorkDayPlanSelect = workDayPlans[i];
                        break;
                    }
                }

                if (oWorkDayPlanSelect != null)
                {
                    return oWorkDayPlanSelect.IsWork;
                }
                else
                {

                    DayOfWeek dayOfWeek = date.DayOfWeek;
                    if (dayOfWeek == DayOfWeek.Sunday || dayOfWeek == DayOfWeek.Saturday)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                DayOfWeek dayOfWeek = date.DayOfWeek;
                if (dayOfWeek == DayOfWeek.Sunday || dayOfWeek == DayOfWeek.Saturday)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Working seconds on the first day from dtStart onward. Intervals that end before dtStart are
        /// skipped, and the interval containing dtStart counts only its remainder. Every later interval
        /// counts in full. This assumes shiftTimes is in chronological order and is not empty, since
        /// shiftTimes[0] is read before the loop.
        /// </summary>
        private int StartCalcWork(dal.BoShiftsRestTimeEx[] shiftTimes, DateTime dtStart)
        {
            if (shiftTimes == null)
            {
                return 0;
            }

            DateTime WorkStartTime = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, int.Parse(shiftTimes[0].StartTime.Substring(0, 2)), int.Parse(shiftTimes[0].StartTime.Substring(3, 2)), int.Parse(shiftTimes[0].StartTime.Substring(6, 2)));
            DateTime WorkEndTime = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, int.Parse(shiftTimes[0].EndTime.Substring(0, 2)), int.Parse(shiftTimes[0].EndTime.Substring(3, 2)), int.Parse(shiftTimes[0].EndTime.Substring(6, 2)));

            int i = 0;
            bool started = false; int result = 0;
            // For example, with intervals 08:00–12:00 and 13:00–17:00 and dtStart at 10:30, the
            // first interval adds 5400 and the second adds 14400, giving 19800. If dtStart is
            // after every interval, the result is 0.
            for (i = 0; i < shiftTimes.Length; i++)
            {
                if (!started)
                {
                    WorkStartTime = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, int.Parse(shiftTimes[i].StartTime.Substring(0, 2)), int.Parse(shiftTimes[i].StartTime.Substring(3, 2)), int.Parse(shiftTimes[i].StartTime.Substring(6, 2)));
                    WorkEndTime = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, int.Parse(shiftTimes[i].EndTime.Substring(0, 2)), int.Parse(shiftTimes[i].EndTime.Substring(3, 2)), int.Parse(shiftTimes[i].EndTime.Substring(6, 2)));

                    // The interval starts at or after dtStart, so it counts in full. Plain
                    // assignment is enough here because nothing has been added before the first
                    // counted interval.
                    if (DateTime.Compare(dtStart, WorkStartTime) <= 0)
                    {
                        started = true;
                        result = (int)(WorkEndTime - WorkStartTime).TotalSeconds;
                    }
                    else if (DateTime.Compare(dtStart, WorkEndTime) <= 0)
                    {
                        started = true;
                        TimeSpan span = WorkEndTime.Subtract(dtStart);
                        result += (int)span.TotalSeconds;
                    }
                    else
                    {
                        continue;
                    }

                }
                else//计算后面小时
                {
                    WorkStartTime = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, int.Parse(shiftTimes[i].StartTime.Substring(0, 2)), int.Parse(shiftTimes[i].StartTime.Substring(3, 2)), int.Parse(shiftTimes[i].StartTime.Substring(6, 2)));
                    WorkEndTime = new DateTime(dtStart.Year, dtStart.Month, dtStart.Day, int.Parse(shiftTimes[i].EndTime.Substring(0, 2)), int.Parse(shiftTimes[i].EndTime.Substring(3, 2)), int.Parse(shiftTimes[i].EndTime.Substring(6, 2)));


                    TimeSpan span = WorkEndTime.Subtract(WorkStartTime);
                    result += (int)span.TotalSeconds;
                }
            }

            return result;
        }
    }
}
