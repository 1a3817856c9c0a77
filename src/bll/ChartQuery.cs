/*
 * Turns report filter values into day-bounded date strings and text criteria, passes them to a DAL
 * query, and returns the rows as a List, or null when the DAL returns null. Every query method
 * follows the same steps. With no filter it covers only the current day with empty criteria.
 * Otherwise it reads StartDate, EndDate and the method's own keys from the filter, then widens the
 * start to 00:00:00 and the end to 23:59:59 of their days. DayCheck_SaveToDB is the one writer: it
 * saves a daily-check header and replaces its detail rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    public class ChartQuery
    {
        public List<BaInternalAndSNCodeEx> LoadByConditions(Filter filter, string loginid)
        {
            DateTime dtStart;
            string startDate = "";
            DateTime dtEnd;
            string endDate = "";
            string InternalCode = "";
            string SNCode = "";
            // A null filter sets both ends to today and leaves InternalCode and SNCode blank, so
            // the result is limited to the current day.
            if (filter == null)
            {
                dtStart = System.DateTime.Now;
                dtEnd = System.DateTime.Now;
            }
            else
            {
                dtStart = Convert.ToDateTime(filter.Get("StartDate"));
                dtEnd = Convert.ToDateTime(filter.Get("EndDate"));
                InternalCode = filter.Get("InternalCode").DropNullAndEmpty();
                SNCode = filter.Get("SNCode").DropNullAndEmpty();
            }
            // The time of day on each bound is dropped. A start of 14:20 and an end of 09:00 on
            // the same day become that day's 00:00:00 and 23:59:59, so the whole day is included.
            // The bounds go to the DAL as strings, not as DateTime values.
            startDate = dtStart.ToString("yyyy-MM-dd 00:00:00");
            endDate = dtEnd.ToString("yyyy-MM-dd 23:59:59");
            var list = new BaInternalAndSNCodeEx().LoadByConditions(startDate, endDate, InternalCode, SNCode);
            // A null DAL result is returned as null rather than as an empty list.
            return list == null ? null : list.ToList();
        }

        /// <summary>
        /// Same filter handling and day widening as LoadByConditions, but the query goes through
        /// BaExSNAndInternalEx.
        /// </summary>
        public List<BaExSNAndInternalEx> BaExSNAndInternalEx_Query(Filter filter, string loginid)
        {
            DateTime dtStart;
            string startDate = "";
            DateTime dtEnd;
            string endDate = "";
            string InternalCode = "";
            string SNCode = "";
            if (filter == null)
            {
                dtStart = System.DateTime.Now;
                dtEnd = System.DateTime.Now;
            }
            else
            {
                dtStart = Convert.ToDateTime(filter.Get("StartDate"));
                dtEnd = Convert.ToDateTime(filter.Get("EndDate"));
                InternalCode = filter.Get("InternalCode").DropNullAndEmpty();
                SNCode = filter.Get("SNCode").DropNullAndEmpty();
            }
            startDate = dtStart.ToString("yyyy-MM-dd 00:00:00");
            endDate = dtEnd.ToString("yyyy-MM-dd 23:59:59");
            var list = new BaExSNAndInternalEx().LoadByConditions(startDate, endDate, InternalCode, SNCode);
            return list == null ? null : list.ToList();
        }
        public List<OpProductWeightEx> OpProductWeightEx_LoadAll(Filter filter, string loginid)
        {
            DateTime dtStart;
            string startDate = "";
            DateTime dtEnd;
            string endDate = "";
            string SNCode = "";
            string linename = "";
            BaAssemblyLineEx baLineEx = null;
            string WorOrder = "";
            if (filter == null)
            {
                dtStart = System.DateTime.Now;
                dtEnd = System.DateTime.Now;
            }
            else
            {
                dtStart = Convert.ToDateTime(filter.Get("StartDate"));
                dtEnd = Convert.ToDateTime(filter.Get("EndDate"));
                SNCode = filter.Get("SNCode").DropNullAndEmpty();
                // The line criterion is the selected line's Name, not its ID. It stays empty when
                // the filter has no AssembleLine.
                object line = filter.Get("AssembleLine");
                if (line != null)
                {
                    baLineEx = line as BaAssemblyLineEx;
                    linename = baLineEx.Name.DropNullAndEmpty();
                }
                WorOrder = filter.Get("WorOrder").DropNullAndEmpty();
            }
            startDate = dtStart.ToString("yyyy-MM-dd 00:00:00");
            endDate = dtEnd.ToString("yyyy-MM-dd 23:59:59");
            // The arguments go in the order SNCode, line name, work order, which differs from the
            // quality and ATE queries below.
            var list = new OpProductWeightEx().LoadByConditions(startDate, endDate, SNCode, linename,WorOrder);
            return list == null ? null : list.ToList();
        }

        public List<QlCheckParEx> QlCheckParEx_LoadAll(Filter filter, string loginid)
        {
            DateTime dtStart;
            string startDate = "";
            DateTime dtEnd;
            string endDate = "";
            string WorOrder = "";
            string PalletCode = "";
            BaAssemblyLineEx baLineEx = null;
            string linename = "";
            if (filter == null)
            {
                dtStart = System.DateTime.Now;
                dtEnd = System.DateTime.Now;
            }
            else
            {
                dtStart = Convert.ToDateTime(filter.Get("StartDate"));
                dtEnd = Convert.ToDateTime(filter.Get("EndDate"));
                WorOrder = filter.Get("WorOrder").DropNullAndEmpty();
                PalletCode = filter.Get("PalletCode").DropNullAndEmpty();
                object line = filter.Get("AssembleLine");
                if (line != null)
                {
                    baLineEx = line as BaAssemblyLineEx;
                    linename = baLineEx.Name.DropNullAndEmpty();
                }
            }
            startDate = dtStart.ToString("yyyy-MM-dd 00:00:00");
            endDate = dtEnd.ToString("yyyy-MM-dd 23:59:59");
            // Passes work order, pallet code and line name, in that order.
            var list = new QlCheckParEx().LoadByConditions(startDate, endDate, WorOrder, PalletCode,linename);
            return list == null ? null : list.ToList();
        }

        public void DayCheck_SaveToDB(OpDayCheckMainEx dayMain, OpDayCheckDetailEx[] dayDetail)
        {
            if (dayMain == null) return;
            // The header is saved first in both branches because the detail rows are keyed by
            // dayMain.ID. A new header only needs its details inserted. An existing one has all
            // its details deleted by main ID and the passed array saved again, so the array must
            // hold the full detail set, and any row left out is removed.
            if (dayMain.Added)
            {
                dayMain.Save();
                new OpDayCheckDetailEx().SaveToDB(dayDetail, dayMain.ID);
            }
            else
            {
                dayMain.Save();
                new OpDayCheckDetailEx().DeleteByMainID(dayMain.ID);
                new OpDayCheckDetailEx().SaveToDB(dayDetail, dayMain.ID);          
            }
        }

        public List<AtetestEx> AtetestEx_LoadAll(Filter filter, string loginid)
        {
            DateTime dtStart;
            string startDate = "";
            DateTime dtEnd;
            string endDate = "";
            string WorOrder = "";
            string InternalCode = "";
            BaAssemblyLineEx baLineEx = null;
            string linename = "";
            if (filter == null)
            {
                dtStart = System.DateTime.Now;
                dtEnd = System.DateTime.Now;
            }
            else
            {
                dtStart = Convert.ToDateTime(filter.Get("StartDate"));
                dtEnd = Convert.ToDateTime(filter.Get("EndDate"));
                WorOrder = filter.Get("WorOrder").DropNullAndEmpty();
                InternalCode = filter.Get("InternalCode").DropNullAndEmpty();
                object line = filter.Get("AssembleLine");
                if (line != null)
                {
                    baLineEx = line as BaAssemblyLineEx;
                    linename = baLineEx.Name.DropNullAndEmpty();
                }
            }
            startDate = dtStart.ToString("yyyy-MM-dd 00:00:00");
            endDate = dtEnd.ToString("yyyy-MM-dd 23:59:59");
            // Uses LoadByInf with internal code, line name and work order, in that order, unlike
            // the LoadByConditions calls above.
            var list = new AtetestEx().LoadByInf(startDate, endDate, InternalCode, linename, WorOrder);
            return list == null ? null : list.ToList();
        }
    }
}
