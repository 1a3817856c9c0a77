/*
 * Plans and measures assembly-line work against each line's shift calendar.
 * AutoCalculateExpectWorkerTime takes unfinished orders, groups them by line and chains them: each
 * order starts where the previous one is expected to end, beginning at the line's last recorded
 * finish time or the current time, and its end is found by spending Quantity × ManHours / 60
 * minutes across the line's working segments. AutoCalculateAssemblyManHours takes finished orders,
 * counts the working minutes between each order's real start and end, and turns that into a
 * per-unit figure. Both paths build the same list of "HH:mm:ss-HH:mm:ss" working segments from the
 * line's shifts (or three default shifts) minus rest times, after splitting a shift or rest that
 * crosses midnight, and both use isWorkDay to skip weekends and days the day plan marks as off.
 * The two LoadAll methods only turn a filter into arguments for data-layer queries.
 */
using System.Linq;

namespace ralmevik.mes.bll
{
    /// <summary>
    /// Holds results between calls: the two lists below are filled by the calculation methods and
    /// returned as arrays, and nothing in the class clears them, so a second call on the same
    /// instance returns the earlier rows plus the new ones.
    /// </summary>
    public class PlanManager2
    {
        /// <summary>
        /// Filled by handleLineOrder, one row per unfinished order, and returned by
        /// AutoCalculateExpectWorkerTime.
        /// </summary>
        private System.Collections.Generic.List<ralmevik.mes.dal.plAssemblyExpectEx> assemblyExpectList = new System.Collections.Generic.List<ralmevik.mes.dal.plAssemblyExpectEx>();
        /// <summary>
        /// Filled by handleLineFinishPlan, one row per finished order, and returned by
        /// AutoCalculateAssemblyManHours.
        /// </summary>
        private System.Collections.Generic.List<ralmevik.mes.dal.plAssemblyManHoursEx> plAssemblyManHoursList = new System.Collections.Generic.List<ralmevik.mes.dal.plAssemblyManHoursEx>();
        /// <summary>
        /// Turns the filter into a date text and a line ID for LoadAllData1; loginid is not read
        /// here.
        /// </summary>
        public ralmevik.mes.dal.plAssemblyExpectEx[] GetPlAssemblyExpectEx_LoadAll(Filter filter, string loginid)
        {
            ralmevik.mes.dal.BaAssemblyLineEx assemblyLine = null;
            string strDate = "";
            object lineValue = null;
            int lineID = 0;
            // With no filter the query is limited to today's date and line ID 0.
            if (filter == null)
            {
                strDate = System.DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                // The second filter item is read as a bool; when it is true an empty date text is
                // passed instead of a date. When it is false the "Date" value must convert to a
                // DateTime.
                if ((bool)filter.FilterItems[1].Value)
                {
                    strDate = "";
                }
                else
                {
                    System.DateTime date = System.Convert.ToDateTime(filter.Get("Date"));
                    strDate = date.ToString("yyyy-MM-dd");
                }
                lineValue = filter.Get("AssembleLine");
            }
            // The "AssembleLine" value is expected to be a BaAssemblyLineEx; only its ID goes to
            // the query, and 0 is passed when no line was chosen.
            if (lineValue != null)
            {
                assemblyLine = lineValue as ralmevik.mes.dal.BaAssemblyLineEx;
                lineID = assemblyLine.ID;
            }
            ralmevik.mes.dal.plAssemblyExpectEx dalAssemblyExpect = new ralmevik.mes.dal.plAssemblyExpectEx();
            return dalAssemblyExpect.LoadAllData1(strDate, lineID);
        }

        /// <summary>
        /// For each line, the line's unfinished orders are handed to handleLineOrder together with
        /// the time the line is free, and the rows it appends to assemblyExpectList are returned.
        /// </summary>
        public ralmevik.mes.dal.plAssemblyExpectEx[] AutoCalculateExpectWorkerTime()
        {
            ralmevik.mes.dal.plAssemblyPlanCopyEx dalPlAssemblyPlanEx = new ralmevik.mes.dal.plAssemblyPlanCopyEx();
            // Each row here carries a line ID and that line's LastWorkTime, used as the earliest
            // start for the line's first order.
            ralmevik.mes.dal.plAssemblyPlanCopyEx[] lineLastFinishTimes = dalPlAssemblyPlanEx.LoadLineLastFinishTime();
            ralmevik.mes.dal.plAssemblyPlanCopyEx[] plAssemblyPlanAll = dalPlAssemblyPlanEx.LoadLineNoFinishWorkeOrder();
            // With no unfinished orders an empty array is returned and the shared list is left as
            // it was.
            if (plAssemblyPlanAll == null || plAssemblyPlanAll.Length <= 0)
            {
                return new ralmevik.mes.dal.plAssemblyExpectEx[0];
            }
            else
            {
                // Line IDs already processed, as text, so each line is scheduled once even though
                // the outer loop visits every order.
                System.Collections.Generic.List<string> handledLines = new System.Collections.Generic.List<string>();
                foreach (ralmevik.mes.dal.plAssemblyPlanCopyEx plan in plAssemblyPlanAll)
                {
                    if (handledLines.Contains(plan.AssemblyLineID.DropNullAndEmpty()) == false)
                    {
                        // Default start for a line with no recorded finish time; the minutes-only
                        // text is later aligned to a working segment by GetExpectStartDateEx.
                        string lineLastFinishTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm");
                        if (lineLastFinishTimes != null && lineLastFinishTimes.Length > 0)
                        {
                            // If several rows share this line ID, the first one's LastWorkTime is
                            // used.
                            ralmevik.mes.dal.plAssemblyPlanCopyEx[] lineLastFinish = lineLastFinishTimes.Where(item => item.AssemblyLineID == plan.AssemblyLineID).ToArrayEx();
                            if (lineLastFinish != null && lineLastFinish.Length > 0)
                            {
                                lineLastFinishTime = lineLastFinish[0].LastWorkTime;
                            }
                        }
                        // All orders of the line, kept in the order the data layer returned them;
                        // that order is the order in which handleLineOrder chains them.
                        ralmevik.mes.dal.plAssemblyPlanCopyEx[] lineOrders = plAssemblyPlanAll.Where(item => item.AssemblyLineID == plan.AssemblyLineID).ToArrayEx();
                        // An exception, such as the missing-standard-time error from
                        // handleLineOrder, ends the whole run; rows already appended for earlier
                        // orders stay in assemblyExpectList.
                        try
                        {
                            handleLineOrder(lineOrders, lineLastFinishTime);
                        }
                        catch (System.Exception ex)
                        {
                            throw ex;
                        }
                        handledLines.Add(plan.AssemblyLineID.DropNullAndEmpty());
                    }
                }
                // Returns every row held by the instance, including rows from earlier calls.
                return assemblyExpectList.ToArrayEx();
            }
        }

        /// <summary>
        /// Builds the line's working segments and then schedules its orders back to back.
        /// Precondition: the array is non-empty and every order belongs to the line of the first
        /// one, because shifts and rests are loaded only for that line.
        /// </summary>
        private void handleLineOrder(ralmevik.mes.dal.plAssemblyPlanCopyEx[] assemblyPlan, string lineLastFinishTime)
        {
            // Shift rows for the line; when none exist the three built-in shifts are used instead.
            ralmevik.mes.dal.BoShiftsEx[] boShiftsEx = new ralmevik.mes.dal.BoShiftsEx().LoadBySql("select *  from boShifts where LineID=" + assemblyPlan[0].AssemblyLineID);
            if (boShiftsEx == null || boShiftsEx.Length <= 0)
            {
                // With the built-in shifts there are no boShifts rows for the line, so the
                // rest-time query below, which joins on boShifts, also finds nothing.
                boShiftsEx = defaultShifts(assemblyPlan[0].AssemblyLineID);
            }
            int spanNewShiftID = 0; int spanOrderNum = 0; int spanOldShiftID = 0;
            // A shift crossing midnight is split into an evening part ending 23:59:59 and a
            // morning part from 00:00:00. spanOldShiftID is the split shift's ID, or 1 when no
            // shift crosses midnight.
            boShiftsEx = handleShiftSpanDay(boShiftsEx, out spanNewShiftID, out spanOrderNum, out spanOldShiftID);
            ralmevik.mes.dal.BoShiftsRestTimeEx dalShiftRest = new ralmevik.mes.dal.BoShiftsRestTimeEx();
            // Rest periods of every shift on the line, ordered by shift and start time.
            ralmevik.mes.dal.BoShiftsRestTimeEx[] boShiftsRestTime = dalShiftRest.LoadBySql("select a.*  from boShiftsRestTime a\r\ninner join boShifts b on b.ID=a.ShiftsID\r\nwhere b.LineID=" + assemblyPlan[0].AssemblyLineID + " \r\norder by a.ShiftsID,a.StartTime asc");
            if (boShiftsRestTime != null && boShiftsRestTime.Length > 0)
            {
                // Splits a rest crossing midnight in the same way as the shifts; it looks only at
                // rests of spanOldShiftID, and the returned array comes back ordered on StartTime.
                boShiftsRestTime = handleShiftsRestSpanTime(boShiftsRestTime, spanOldShiftID, out int spanNewRestID);
            }
            // Working segments as "start-end" texts in the order of the sorted shifts; the
            // scheduling methods treat the first entry as the day's first start and the last entry
            // as the day's last end.
            System.Collections.Generic.List<string> worktime = new System.Collections.Generic.List<string>();
            foreach (ralmevik.mes.dal.BoShiftsEx shift in boShiftsEx)
            {
                string temp_endTime = "";
                ralmevik.mes.dal.BoShiftsRestTimeEx[] shiftRests = null;
                if (boShiftsRestTime != null && boShiftsRestTime.Length > 0)
                {
                    // Rests are matched to a shift by time window only, not by ShiftsID: a rest
                    // belongs to every shift whose start and end enclose it.
                    ralmevik.mes.dal.BoShiftsRestTimeEx[] restsFromShiftStart = boShiftsRestTime.Where(item => System.DateTime.ParseExact(item.StartTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) >= System.DateTime.ParseExact(shift.StartTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)).ToArrayEx();
                    shiftRests = restsFromShiftStart.Where(item => System.DateTime.ParseExact(item.EndTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) <= System.DateTime.ParseExact(shift.EndTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)).ToArrayEx();
                }
                if (shiftRests != null && shiftRests.Length > 0)
                {
                    // Walks the rests in start order and emits the working gaps around them.
                    // Example: shift 08:30–12:30 with rests 10:00–10:15 and 11:00–11:10 gives
                    // 08:30–10:00, 10:15–11:00 and 11:10–12:30.
                    for (int i = 0; i < shiftRests.Length; i++)
                    {
                        if (temp_endTime == "")
                            temp_endTime = shift.StartTime;
                        // Emits the piece from the shift start to the first rest; it is skipped
                        // when a rest begins right at the shift start. On later rests temp_endTime
                        // already equals this rest's start, so nothing is added twice.
                        if (System.DateTime.ParseExact(temp_endTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) < System.DateTime.ParseExact(shiftRests[i].StartTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture))
                        {
                            worktime.Add(temp_endTime + "-" + shiftRests[i].StartTime);
                            temp_endTime = shiftRests[i].StartTime;
                        }
                        // Between two rests the segment runs from this rest's end to the next
                        // rest's start; after the last rest it runs to the shift end.
                        if (i + 1 < shiftRests.Length)
                        {
                            worktime.Add(shiftRests[i].EndTime + "-" + shiftRests[i + 1].StartTime);
                            temp_endTime = shiftRests[i + 1].StartTime;
                        }
                        else
                        {
                            worktime.Add(shiftRests[i].EndTime + "-" + shift.EndTime);
                            temp_endTime = shift.EndTime;
                        }
                    }
                }
                else
                    worktime.Add(shift.StartTime + "-" + shift.EndTime);
            }

            // Orders are chained: each one's expected start comes from the previous order's
            // expected end, so their order in the array decides the schedule.
            foreach (ralmevik.mes.dal.plAssemblyPlanCopyEx order in assemblyPlan)
            {
                // An order whose standard time is zero or less stops the run with an exception
                // naming the line and the material.
                if (order.ManHours <= 0)
                {
                    throw new System.Exception("未维护产线[" + order.AssemblyLineName + "]的产品[" + order.MaterialName + "]的标准工时！");
                }
                ralmevik.mes.dal.plAssemblyExpectEx dalPlAssemblyExpect = new ralmevik.mes.dal.plAssemblyExpectEx();
                dalPlAssemblyExpect.AssemblyLineID = order.AssemblyLineID;
                dalPlAssemblyExpect.AssemblyLineCode = order.AssemblyLineCode;
                dalPlAssemblyExpect.AssemblyLineName = order.AssemblyLineName;
                dalPlAssemblyExpect.ListNo = order.ListNo;
                dalPlAssemblyExpect.WorOrder = order.WorOrder;
                dalPlAssemblyExpect.MaterialID = order.MaterialID;
                dalPlAssemblyExpect.MaterialCode = order.MaterialCode;
                dalPlAssemblyExpect.MaterialName = order.MaterialName;
                dalPlAssemblyExpect.Quantity = order.Quantity;
                dalPlAssemblyExpect.OnlineQty = order.OnlineQty;
                dalPlAssemblyExpect.FinishQty = order.FinishQty;
                dalPlAssemblyExpect.StandardManHours = order.ManHours;
                // Moves the line's free time to a working moment: a time before the day's first
                // segment goes to its start, a time after the last end or at a segment end goes to
                // the next segment, and non-work days are skipped.
                dalPlAssemblyExpect.ExpectStartDate = GetExpectStartDateEx(lineLastFinishTime, worktime);
                // The minutes to schedule are Quantity × ManHours / 60; for example Quantity 120
                // and ManHours 30 give 60 minutes.
                dalPlAssemblyExpect.ExpectEndDate = GetExpectEndDateEx(dalPlAssemblyExpect.ExpectStartDate, (order.Quantity * order.ManHours) / 60, worktime);
                dalPlAssemblyExpect.CustomerOrder = order.CustomerOrder;
                dalPlAssemblyExpect.DeliveryDate = order.DeliveryDate;
                dalPlAssemblyExpect.CustomerCode = order.CustomerCode;
                dalPlAssemblyExpect.CustomerName = order.CustomerName;
                dalPlAssemblyExpect.SendPlaceID = order.SendPlaceID;
                dalPlAssemblyExpect.SendPlaceCode = order.SendPlaceCode;
                dalPlAssemblyExpect.SendPlaceName = order.SendPlaceName;
                dalPlAssemblyExpect.AssemblyDate = order.AssemblyDate;
                assemblyExpectList.Add(dalPlAssemblyExpect);
                // The next order may start only once this one is expected to end.
                lineLastFinishTime = dalPlAssemblyExpect.ExpectEndDate;
            }

        }

        /// <summary>
        /// Spends workMinutes forward from expectStartDate across the working segments, day after
        /// day, and returns the moment the last minute is used. Example with segments 08:30–10:00
        /// and 10:15–12:30: a start of 09:00 and 120 minutes uses 60 minutes up to 10:00 and 60
        /// more from 10:15, ending at 11:15. Zero or negative minutes return the start unchanged.
        /// </summary>
        private string GetExpectEndDateEx(string expectStartDate, decimal workMinutes, System.Collections.Generic.List<string> worktime)
        {
            // sdt stays at the requested start for the whole run, while edt moves forward as time
            // is used.
            System.DateTime sdt = System.DateTime.Parse(expectStartDate); System.DateTime edt = System.DateTime.Parse(expectStartDate);
            while (workMinutes > 0)
            {
                for (int i = 0; i < worktime.Count; i++)
                {
                    System.DateTime start = System.DateTime.Parse(edt.ToString("yyyy-MM-dd") + " " + worktime[i].Split('-')[0]);
                    System.DateTime end = System.DateTime.Parse(edt.ToString("yyyy-MM-dd") + " " + worktime[i].Split('-')[1]);
                    // A segment that begins at or after the requested start is usable in full. On
                    // later days every segment lies after sdt, so this branch is always the one
                    // taken.
                    if (sdt <= start)
                    {
                        System.TimeSpan ts = end - start;
                        if (decimal.Parse(ts.TotalMinutes.ToString()) > workMinutes)
                        {
                            edt = start.AddMinutes(double.Parse(workMinutes.ToString()));
                            workMinutes = 0;
                            break;
                        }
                        else if (decimal.Parse(ts.TotalMinutes.ToString()) < workMinutes)
                        {
                            edt = end;
                            workMinutes -= decimal.Parse(ts.TotalMinutes.ToString());
                        }
                        else if (decimal.Parse(ts.TotalMinutes.ToString()) == workMinutes)
                        {
                            edt = end;
                            workMinutes = 0;
                            break;
                        }
                    }
                    else if (sdt < end)
                    {
                        // Here the start lies inside the segment, so only the part from edt to the
                        // segment end is available; edt still equals the start at this point.
                        System.TimeSpan ts = end - edt;
                        if (decimal.Parse(ts.TotalMinutes.ToString()) > workMinutes)
                        {
                            edt = edt.AddMinutes(double.Parse(workMinutes.ToString()));
                            workMinutes = 0;
                            break;
                        }
                        else if (decimal.Parse(ts.TotalMinutes.ToString()) < workMinutes)
                        {
                            edt = end;
                            workMinutes -= decimal.Parse(ts.TotalMinutes.ToString());
                        }
                        else if (decimal.Parse(ts.TotalMinutes.ToString()) == workMinutes)
                        {
                            edt = end;
                            workMinutes = 0;
                            break;
                        }
                    }
                }
                // Time left after the day's last segment continues at the next day's first segment
                // start, moving on by whole days past non-work days while keeping that time of
                // day.
                if (workMinutes > 0)
                {
                    edt = System.DateTime.Parse(edt.AddDays(1).ToString("yyyy-MM-dd") + " " + worktime[0].Split('-')[0]);
                    while (!isWorkDay(edt))
                    {
                        edt = edt.AddDays(1);
                    }
                }
            }
            return edt.ToString("yyyy-MM-dd HH:mm:ss");
        }

        /// <summary>
        /// Saturdays and Sundays count as non-work days unless the day plan says otherwise, and
        /// every other day counts as a work day unless the day plan says otherwise.
        /// </summary>
        private bool isWorkDay(System.DateTime time)
        {
            bool workDay = true;
            int dayOfWeek = (int)time.DayOfWeek;
            string[] weekDict = new string[] { "星期天", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
            // The entries compared are the first and last of the array, which DayOfWeek indexes as
            // Sunday (0) and Saturday (6).
            if (weekDict[dayOfWeek] == "星期天" || weekDict[dayOfWeek] == "星期六")
            {
                workDay = false;
            }
            ralmevik.mes.dal.baWorkDayPlanCopyEx dalWorkDayCopy = new ralmevik.mes.dal.baWorkDayPlanCopyEx();
            // A baWorkDayPlan row for this date overrides the weekday rule; if several rows match,
            // the first one's IsWork is used. Each call runs one query, and the scheduling loops
            // call this for every day they cross.
            ralmevik.mes.dal.baWorkDayPlanCopyEx[] dayPlans = dalWorkDayCopy.LoadBySql("select *  from baWorkDayPlan where Date='" + time.ToString("yyyy-MM-dd") + "'");
            if (dayPlans != null && dayPlans.Length > 0)
            {
                workDay = dayPlans[0].IsWork;
            }
            return workDay;
        }


        /// <summary>
        /// Splits the first shift that crosses midnight into two shifts so that every shift runs
        /// forward within one day, and returns all shifts ordered on StartTime. The new part gets
        /// the lowest ID and lowest OrderNum from 1 upward that no shift uses; for example IDs 1, 2
        /// and 3 give a new ID of 4.
        /// </summary>
        private ralmevik.mes.dal.BoShiftsEx[] handleShiftSpanDay(ralmevik.mes.dal.BoShiftsEx[] boShiftsEx, out int spanNewShiftID, out int spanOrderNum, out int spanOldShiftID)
        {
            /***
             * 1.计算新增BoShift的ID，orderNUM,StartTime
             * 2.循环遍历班次时间，跨天
             * 3.加入list
             * 返回原先list
             * **/
            spanNewShiftID = 1; spanOrderNum = 1; spanOldShiftID = 1;
            // Local copies are used inside the lambdas because out parameters cannot be captured
            // by a lambda.
            int iSpanNewShiftID = spanNewShiftID;
            int iSpanOrderNum = spanOrderNum;
            while (boShiftsEx.Where(item => item.ID == iSpanNewShiftID).ToArrayEx() != null && boShiftsEx.Where(item => item.ID == iSpanNewShiftID).ToArrayEx().Length > 0)
            {
                spanNewShiftID += 1; iSpanNewShiftID += 1;
            }
            while (boShiftsEx.Where(item => item.OrderNum == iSpanOrderNum).ToArrayEx() != null && boShiftsEx.Where(item => item.OrderNum == iSpanOrderNum).ToArrayEx().Length > 0)
            {
                spanOrderNum += 1; iSpanOrderNum += 1;
            }
            // The list holds the same shift objects as the array passed in.
            System.Collections.Generic.List<ralmevik.mes.dal.BoShiftsEx> boShiftsList = boShiftsEx.ToList();
            foreach (ralmevik.mes.dal.BoShiftsEx shift in boShiftsList)
            {
                System.DateTime startTime = System.DateTime.ParseExact(shift.StartTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                System.DateTime endTime = System.DateTime.ParseExact(shift.EndTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                // A start later than the end means the shift runs past midnight. Example:
                // 22:00–06:00 becomes 22:00:00–23:59:59 plus a new 00:00:00–06:00:00 shift.
                if (startTime > endTime)
                {
                    //跨天班次
                    spanOldShiftID = shift.ID;
                    ralmevik.mes.dal.BoShiftsEx newShift = new ralmevik.mes.dal.BoShiftsEx();
                    newShift.ID = spanNewShiftID;
                    newShift.TS = System.DateTime.Now;
                    newShift.LineID = shift.LineID;
                    newShift.OrderNum = spanOrderNum;
                    newShift.Name = shift.Name;
                    newShift.StartTime = "00:00:00";
                    newShift.EndTime = shift.EndTime;
                    newShift.IsForbidden = false;
                    boShiftsList.Add(newShift);
                    // Changing shift here also changes the shift object that the caller's array holds.
                    shift.EndTime = "23:59:59";
                    // Only the first crossing shift is split. The break also ends the foreach
                    // right after the list has grown, since continuing to enumerate a List that
                    // was just changed throws.
                    break;
                }
            }
            // Every time is "HH:mm:ss" text, so sorting on the text follows clock order, which the
            // segment building and the scheduling rely on.
            return boShiftsList.ToArray().OrderByEx(item => item.StartTime).ToArrayEx();
        }

        /// <summary>
        /// Works like handleShiftSpanDay for rest periods, but only on rests whose ShiftsID equals
        /// shiftID. spanNewRestID is the lowest rest ID from 1 upward not yet in use.
        /// </summary>
        private ralmevik.mes.dal.BoShiftsRestTimeEx[] handleShiftsRestSpanTime(ralmevik.mes.dal.BoShiftsRestTimeEx[] boShiftsRestTime, int shiftID, out int spanNewRestID)
        {
            //班次时间里的跨天
            spanNewRestID = 1;
            int iSpanNewRestID = spanNewRestID;
            while (boShiftsRestTime.Where(item => item.ID == iSpanNewRestID).ToArrayEx() != null && boShiftsRestTime.Where(item => item.ID == iSpanNewRestID).ToArrayEx().Length > 0)
            {
                spanNewRestID += 1; iSpanNewRestID += 1;
            }
            System.Collections.Generic.List<ralmevik.mes.dal.BoShiftsRestTimeEx> boShiftsRestTimeList = boShiftsRestTime.ToList();
            bool isSpan = false;
            ralmevik.mes.dal.BoShiftsRestTimeEx newRest = null;
            foreach (ralmevik.mes.dal.BoShiftsRestTimeEx rest in boShiftsRestTimeList)
            {
                // Once a crossing rest of this shift has been seen, later rests of the same shift
                // get their ShiftsID set to spanNewRestID. Segment building matches rests by time
                // only, so these ShiftsID values do not change the working segments.
                if (rest.ShiftsID == shiftID)
                {
                    if (isSpan)
                        rest.ShiftsID = spanNewRestID;
                    System.DateTime startTime = System.DateTime.ParseExact(rest.StartTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    System.DateTime endTime = System.DateTime.ParseExact(rest.EndTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
                    // Example: a rest of 23:30–00:30 becomes 23:30:00–23:59:59 plus a new rest of
                    // 00:00:00–00:30:00.
                    if (startTime > endTime)
                    {
                        isSpan = true;
                        newRest = new ralmevik.mes.dal.BoShiftsRestTimeEx();
                        newRest.ID = spanNewRestID;
                        newRest.TS = System.DateTime.Now;
                        newRest.ShiftsID = spanNewRestID;
                        newRest.StartTime = "00:00:00";
                        newRest.EndTime = rest.EndTime;
                        rest.EndTime = "23:59:59";
                    }
                }
            }
            // The new piece is added after the loop, so the list is not changed while it is being
            // enumerated.
            if (newRest != null)
                boShiftsRestTimeList.Add(newRest);
            // Sorting on the time text puts the new 00:00:00 piece first, matching the order of
            // the split shifts.
            return boShiftsRestTimeList.ToArray().OrderByEx(item => item.StartTime).ToArrayEx();
        }

        /// <summary>
        /// Built-in calendar for a line with no shift rows: 08:30–12:30, 13:30–17:30 and
        /// 18:30–21:30, IDs and OrderNums 1 to 3. None crosses midnight, so handleShiftSpanDay
        /// returns them unsplit.
        /// </summary>
        private ralmevik.mes.dal.BoShiftsEx[] defaultShifts(int LineID)
        {
            System.Collections.Generic.List<ralmevik.mes.dal.BoShiftsEx> shiftList = new System.Collections.Generic.List<ralmevik.mes.dal.BoShiftsEx>();
            ralmevik.mes.dal.BoShiftsEx s1 = new ralmevik.mes.dal.BoShiftsEx();
            s1.ID = 1;
            s1.TS = System.DateTime.Now;
            s1.LineID = LineID;
            s1.OrderNum = 1;
            s1.Name = "1";
            s1.StartTime = "08:30:00";
            s1.EndTime = "12:30:00";
            s1.IsForbidden = false;
            shiftList.Add(s1);

            ralmevik.mes.dal.BoShiftsEx s2 = new ralmevik.mes.dal.BoShiftsEx();
            s2.ID = 2;
            s2.TS = System.DateTime.Now;
            s2.LineID = LineID;
            s2.OrderNum = 2;
            s2.Name = "2";
            s2.StartTime = "13:30:00";
            s2.EndTime = "17:30:00";
            s2.IsForbidden = false;

            shiftList.Add(s2);

            ralmevik.mes.dal.BoShiftsEx s3 = new ralmevik.mes.dal.BoShiftsEx();
            s3.ID = 3;
            s3.TS = System.DateTime.Now;
            s3.LineID = LineID;
            s3.OrderNum = 3;
            s3.Name = "3";
            s3.StartTime = "18:30:00";
            s3.EndTime = "21:30:00";
            s3.IsForbidden = false;

            shiftList.Add(s3);
            return shiftList.ToArray();
        }

        /// <summary>
        /// Turns the filter into a SQL condition on the real start and end times, a work order text
        /// and a line ID for LoadAllData; loginid is not read here.
        /// </summary>
        public ralmevik.mes.dal.plAssemblyManHoursEx[] GetPlAssemblyManHours_LoadAll(Filter filter, string loginid)
        {
            ralmevik.mes.dal.BaAssemblyLineEx assemblyLine = null;
            string strDateSql = "";
            string strWorOrder = "";
            object lineValue = null;
            int lineID = 0;

            if (filter == null)
            {
                // With no filter the range is today: started on or after today's midnight and
                // ended before tomorrow's midnight.
                strDateSql = " RealStartDate>='" + System.DateTime.Now.ToString("yyyy-MM-dd") + "' and  RealEndDate<'" + System.DateTime.Now.AddDays(1).ToString("yyyy-MM-dd") + "'";
            }
            else
            {
                // The fourth filter item is read as a bool; when it is true no date condition is
                // passed. When it is false both range values must convert to a DateTime.
                if ((bool)filter.FilterItems[3].Value)
                {
                    strDateSql = "";
                }
                else
                {
                    // Unlike the default, this condition keeps the full time of day and includes
                    // the end bound (<=).
                    strDateSql = " RealStartDate>='" + System.Convert.ToDateTime(filter.Get("RealStartDate")).ToString("yyyy-MM-dd HH:mm:ss") + "' and RealEndDate<='" + System.Convert.ToDateTime(filter.Get("RealEndDate")).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                }
                lineValue = filter.Get("AssembleLine");
                strWorOrder = filter.Get("WorOrder").DropNullAndEmpty();
            }
            // The "AssembleLine" value is expected to be a BaAssemblyLineEx; only its ID goes to
            // the query, and 0 is passed when no line was chosen.
            if (lineValue != null)
            {
                assemblyLine = lineValue as ralmevik.mes.dal.BaAssemblyLineEx;
                lineID = assemblyLine.ID;
            }
            ralmevik.mes.dal.plAssemblyManHoursEx dalAssemblyManHour = new ralmevik.mes.dal.plAssemblyManHoursEx();
            return dalAssemblyManHour.LoadAllData(strWorOrder, strDateSql, lineID);
        }


        /// <summary>
        /// For each line, the line's finished orders are handed to handleLineFinishPlan, and the
        /// rows it appends to plAssemblyManHoursList are returned, including rows from earlier
        /// calls on the instance.
        /// </summary>
        public ralmevik.mes.dal.plAssemblyManHoursEx[] AutoCalculateAssemblyManHours()
        {
            ralmevik.mes.dal.plAssemblyPlanCopyEx dalPlAssemblyPlanEx = new ralmevik.mes.dal.plAssemblyPlanCopyEx();
            ralmevik.mes.dal.plAssemblyPlanCopyEx[] finishedOrders = dalPlAssemblyPlanEx.LoadLineIsFinishWorkeOrder();
            // Only null returns early; an empty array passes the loop with nothing to do and the
            // list's current contents are returned.
            if (finishedOrders == null || finishedOrders.Length < 0)
            {
                return new ralmevik.mes.dal.plAssemblyManHoursEx[0];
            }
            else
            {
                System.Collections.Generic.List<string> handledLines = new System.Collections.Generic.List<string>();
                foreach (ralmevik.mes.dal.plAssemblyPlanCopyEx plan in finishedOrders)
                {
                    if (handledLines.Contains(plan.AssemblyLineID.DropNullAndEmpty()) == false)
                    {
                        // All finished orders on this line, in the order the data layer returned
                        // them; each is measured on its own, so their order does not change the
                        // results.
                        ralmevik.mes.dal.plAssemblyPlanCopyEx[] lineOrders = finishedOrders.Where(item => item.AssemblyLineID == plan.AssemblyLineID).ToArrayEx();
                        try
                        {
                            handleLineFinishPlan(lineOrders);
                        }
                        catch (System.Exception ex)
                        {
                            throw ex;
                        }
                        handledLines.Add(plan.AssemblyLineID.DropNullAndEmpty());
                    }
                }
                return plAssemblyManHoursList.ToArrayEx();
            }
        }

        /// <summary>
        /// Builds the line's working segments exactly as handleLineOrder does, then measures each
        /// finished order's real working time. Precondition: the array is non-empty and all orders
        /// share the first order's line.
        /// </summary>
        private void handleLineFinishPlan(ralmevik.mes.dal.plAssemblyPlanCopyEx[] plAssemblyPlan)
        {
            ralmevik.mes.dal.BoShiftsEx[] boShiftsEx = new ralmevik.mes.dal.BoShiftsEx().LoadBySql("select *  from boShifts where LineID=" + plAssemblyPlan[0].AssemblyLineID);
            if (boShiftsEx == null || boShiftsEx.Length <= 0)
            {
                boShiftsEx = defaultShifts(plAssemblyPlan[0].AssemblyLineID);
            }

            int spanNewShiftID = 0; int spanOrderNum = 0; int spanOldShiftID = 0;
            boShiftsEx = handleShiftSpanDay(boShiftsEx, out spanNewShiftID, out spanOrderNum, out spanOldShiftID);
            ralmevik.mes.dal.BoShiftsRestTimeEx dalShiftRest = new ralmevik.mes.dal.BoShiftsRestTimeEx();
            ralmevik.mes.dal.BoShiftsRestTimeEx[] boShiftsRestTime = dalShiftRest.LoadBySql("select a.*  from boShiftsRestTime a\r\ninner join boShifts b on b.ID=a.ShiftsID\r\nwhere b.LineID=" + plAssemblyPlan[0].AssemblyLineID + " \r\norder by a.ShiftsID,a.StartTime asc");
            if (boShiftsRestTime != null && boShiftsRestTime.Length > 0)
            {
                boShiftsRestTime = handleShiftsRestSpanTime(boShiftsRestTime, spanOldShiftID, out int spanNewRestID);
            }
            // Same segment building as in handleLineOrder; see the worked example there.
            System.Collections.Generic.List<string> worktime = new System.Collections.Generic.List<string>();
            foreach (ralmevik.mes.dal.BoShiftsEx shift in boShiftsEx)
            {
                string temp_endTime = "";
                ralmevik.mes.dal.BoShiftsRestTimeEx[] shiftRests = null;
                if (boShiftsRestTime != null && boShiftsRestTime.Length > 0)
                {
                    ralmevik.mes.dal.BoShiftsRestTimeEx[] restsFromShiftStart = boShiftsRestTime.Where(item => System.DateTime.ParseExact(item.StartTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) >= System.DateTime.ParseExact(shift.StartTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)).ToArrayEx();
                    shiftRests = restsFromShiftStart.Where(item => System.DateTime.ParseExact(item.EndTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) <= System.DateTime.ParseExact(shift.EndTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture)).ToArrayEx();
                }
                if (shiftRests != null && shiftRests.Length > 0)
                {
                    for (int i = 0; i < shiftRests.Length; i++)
                    {
                        if (temp_endTime == "")
                            temp_endTime = shift.StartTime;
                        if (System.DateTime.ParseExact(temp_endTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture) < System.DateTime.ParseExact(shiftRests[i].StartTime, "HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture))
                        {
                            worktime.Add(temp_endTime + "-" + shiftRests[i].StartTime);
                            temp_endTime = shiftRests[i].StartTime;
                        }
                        if (i + 1 < shiftRests.Length)
                        {
                            worktime.Add(shiftRests[i].EndTime + "-" + shiftRests[i + 1].StartTime);
                            temp_endTime = shiftRests[i + 1].StartTime;
                        }
                        else
                        {
                            worktime.Add(shiftRests[i].EndTime + "-" + shift.EndTime);
                            temp_endTime = shift.EndTime;
                        }
                    }
                }
                else
                    worktime.Add(shift.StartTime + "-" + shift.EndTime);
            }

            // Unlike the planning path, orders are not checked for a missing standard time here.
            foreach (ralmevik.mes.dal.plAssemblyPlanCopyEx order in plAssemblyPlan)
            {
                ralmevik.mes.dal.plAssemblyManHoursEx dalPlAssemblyManHours = new ralmevik.mes.dal.plAssemblyManHoursEx();
                dalPlAssemblyManHours.AssemblyLineID = order.AssemblyLineID;
                dalPlAssemblyManHours.AssemblyLineCode = order.AssemblyLineCode;
                dalPlAssemblyManHours.AssemblyLineName = order.AssemblyLineName;
                dalPlAssemblyManHours.ListNo = order.ListNo;
                dalPlAssemblyManHours.WorOrder = order.WorOrder;
                dalPlAssemblyManHours.MaterialID = order.MaterialID;
                dalPlAssemblyManHours.MaterialCode = order.MaterialCode;
                dalPlAssemblyManHours.MaterialName = order.MaterialName;
                dalPlAssemblyManHours.Quantity = order.Quantity;
                dalPlAssemblyManHours.OnlineQty = order.OnlineQty;
                dalPlAssemblyManHours.FinishQty = order.FinishQty;
                dalPlAssemblyManHours.StandardManHours = order.StandardManHours;
                dalPlAssemblyManHours.RealStartDate = order.RealStartDate;
                dalPlAssemblyManHours.RealEndDate = order.RealEndDate;
                // Despite the property name, the value is the count of working minutes between the
                // real start and end, with gaps, rests and non-work days left out.
                dalPlAssemblyManHours.RealWorkHours = getRealWorkMinutes(dalPlAssemblyManHours.RealStartDate, dalPlAssemblyManHours.RealEndDate, worktime);
                // Minutes × 60 per unit is the inverse of the Quantity × ManHours / 60 used for
                // planning, so the result is on the same scale as StandardManHours. Example: 90
                // minutes and 45 finished units give 90 × 60 / 45 = 120. When FinishQty is zero or
                // less, Quantity is the divisor.
                dalPlAssemblyManHours.RealManHours = dalPlAssemblyManHours.FinishQty <= 0 ? ((dalPlAssemblyManHours.RealWorkHours * 60) / dalPlAssemblyManHours.Quantity) : ((dalPlAssemblyManHours.RealWorkHours * 60) / dalPlAssemblyManHours.FinishQty);
                dalPlAssemblyManHours.CustomerOrder = order.CustomerOrder;
                dalPlAssemblyManHours.DeliveryDate = order.DeliveryDate;
                dalPlAssemblyManHours.CustomerCode = order.CustomerCode;
                dalPlAssemblyManHours.CustomerName = order.CustomerName;
                dalPlAssemblyManHours.SendPlaceID = order.SendPlaceID;
                dalPlAssemblyManHours.SendPlaceCode = order.SendPlaceCode;
                dalPlAssemblyManHours.SendPlaceName = order.SendPlaceName;
                dalPlAssemblyManHours.AssemblyDate = order.AssemblyDate;
                plAssemblyManHoursList.Add(dalPlAssemblyManHours);
            }
        }

        /// <summary>
        /// Adds up the minutes of working segments that fall between startDate and endDate, moving
        /// a cursor from segment to segment and across days. Example with segments 08:30–12:30 and
        /// 13:30–17:30: 11:00 to 14:00 counts 90 minutes up to 12:30, jumps to 13:30 and adds 30,
        /// giving 120. An end at or before the aligned start gives 0.
        /// </summary>
        private decimal getRealWorkMinutes(string startDate, string endDate, System.Collections.Generic.List<string> worktime)
        {
            System.DateTime sdt = System.DateTime.Parse(startDate); System.DateTime edt = System.DateTime.Parse(endDate);
            decimal minutes = 0;//分钟数
            bool isend = false;
            while (!isend)
            {
                // A cursor before the day's first segment, after its last end or on a non-work day
                // moves to the next segment start.
                sdt = System.DateTime.Parse(GetExpectStartDateEx(sdt.ToString("yyyy-MM-dd HH:mm:ss"), worktime));
                for (int i = 0; i < worktime.Count; i++)
                {
                    System.DateTime start = System.DateTime.Parse(sdt.ToString("yyyy-MM-dd") + " " + worktime[i].Split('-')[0]);
                    System.DateTime end = System.DateTime.Parse(sdt.ToString("yyyy-MM-dd") + " " + worktime[i].Split('-')[1]);
                    // A cursor in the gap before this segment counts from the segment start.
                    if (sdt < start)
                        sdt = start;
                    // Stop once the cursor reaches or passes the real end.
                    if (sdt >= edt)
                    {
                        isend = true;
                        break;
                    }
                    else
                    {
                        // A segment ending before the cursor has already been passed; the loop
                        // moves on to the next one.
                        if (end >= sdt)
                        {
                            // The end falls inside this segment, so only the time up to the end is
                            // counted and the measuring stops.
                            if (end >= edt)
                            {
                                System.TimeSpan minuteSpan = edt - sdt;
                                minutes += decimal.Parse(minuteSpan.TotalMinutes.ToString());
                                isend = true;
                                break;
                            }
                            else if (end < edt)
                            {
                                System.TimeSpan minuteSpan = end - sdt;
                                minutes += decimal.Parse(minuteSpan.TotalMinutes.ToString());
                                // Moves the cursor to the start of the next working segment,
                                // skipping non-work days, and looks at that day's segments from
                                // the first.
                                sdt = System.DateTime.Parse(GetExpectStartDateEx(end.ToString("yyyy-MM-dd HH:mm:ss"), worktime));
                                break;
                            }
                        }
                    }
                }
            }
            return minutes;
        }

        /// <summary>
        /// Moves a moment to the nearest working moment at or after it. A time before the day's
        /// first segment goes to that start; a time after the last end is first clamped to that
        /// end, so the loop below moves it to the next day's first start; a time exactly at a
        /// segment end goes to the next segment's start. A time inside a gap between segments is
        /// returned unchanged.
        /// </summary>
        private string GetExpectStartDateEx(string expectStartDate, System.Collections.Generic.List<string> worktime)
        {
            System.DateTime date = System.DateTime.Parse(expectStartDate);
            System.DateTime requested = date;
            // worktime must be non-empty and in clock order, since its first entry gives the day's
            // start and its last entry the day's end.
            if (requested < System.DateTime.Parse(date.ToString("yyyy-MM-dd") + " " + worktime[0].Split('-')[0]))
            {
                date = System.DateTime.Parse(date.ToString("yyyy-MM-dd") + " " + worktime[0].Split('-')[0]);
            }
            else if (requested > System.DateTime.Parse(date.ToString("yyyy-MM-dd") + " " + worktime[worktime.Count - 1].Split('-')[1]))
            {
                date = System.DateTime.Parse(date.ToString("yyyy-MM-dd") + " " + worktime[worktime.Count - 1].Split('-')[1]);
            }
            // On a non-work day the time is reset to that day's first segment start and moved one
            // day at a time until isWorkDay accepts it.
            while (!isWorkDay(date))
            {
                date = System.DateTime.Parse(date.ToString("yyyy-MM-dd") + " " + worktime[0].Split('-')[0]).AddDays(1);
            }
            // Example: 12:30 with segments 08:30–12:30 and 13:30–17:30 becomes 13:30; 17:30
            // becomes the next work day at 08:30.
            for (int i = 0; i < worktime.Count; i++)
            {
                if (date == System.DateTime.Parse(date.ToString("yyyy-MM-dd") + " " + worktime[i].Split('-')[1]))
                {
                    if (i + 1 < worktime.Count)
                    {
                        date = System.DateTime.Parse(date.ToString("yyyy-MM-dd") + " " + worktime[i + 1].Split('-')[0]);
                    }
                    else
                    {
                        // At the day's last end the moment rolls to the next day's first start;
                        // the check below skips non-work days while keeping that time of day.
                        date = System.DateTime.Parse(date.AddDays(1).ToString("yyyy-MM-dd") + " " + worktime[0].Split('-')[0]);
                    }
                    while (!isWorkDay(date))
                    {
                        date = date.AddDays(1);
                    }
                }
            }

            // Returned as text with seconds; callers parse it again with DateTime.Parse.
            return date.ToString("yyyy-MM-dd HH:mm:ss");
        }

    }
}
