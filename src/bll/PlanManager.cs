/*
 * Turns a UI Filter into a day string and a line ID, then asks the plan data classes for assembly
 * plan headers and plan details. The filter's "Date" value is cut down to yyyy-MM-dd, and today is
 * used when there is no filter. The "AssembleLine" value becomes a line ID, or 0 when there is
 * none. Every loader returns null instead of an empty list when nothing is found, so callers must
 * check for null. SaveToDB first writes the header for the detail's date and line. It then reads
 * the header back to get its ID, and only after that saves the detail against that ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    public class PlanManager
    {
        /// <summary>
        /// Loads the plan headers for one day and, if a line is chosen, one line. The day is read
        /// from the filter. It is passed to GetInf with an empty third argument.
        /// </summary>
        public List<PlAssemblyPlanEx> PlAssemblyPlanEx_LoadAll(Filter filter, string loginid)
        {
            BaAssemblyLineEx line = null;
            DateTime date;
            string DateStr = "";
            int lineId = 0;
            // Without a filter, the current day is used, and lineValue below stays null, so the
            // line ID stays 0.
            if (filter == null)
            {
                date = DateTime.Now;
            }
            else
            {
                date = Convert.ToDateTime(filter.Get("Date"));
            }
            // Any time part in the filter's date is dropped, so only the day reaches GetInf.
            DateStr = date.ToString("yyyy-MM-dd");
            object lineValue = filter == null ? null : filter.Get("AssembleLine");
            if (lineValue != null)
            {
                line = lineValue as BaAssemblyLineEx;
                // lineId stays 0 when no line is chosen or when the chosen line's ID is not
                // positive.
                if (line != null && line.ID > 0) lineId = line.ID;
            }

            PlAssemblyPlanEx[] plans = new PlAssemblyPlanEx().GetInf(DateStr, lineId, "");

            // Null, not an empty list, is the "no plans" result.
            if (plans == null || plans.Length < 1) return null;
            List<PlAssemblyPlanEx> list = new List<PlAssemblyPlanEx>();
            foreach (PlAssemblyPlanEx item in plans)
            {
                list.Add(item);
            }
            return list;
        }
        /// <summary>
        /// The work order string is passed through as given, without trimming.
        /// </summary>
        public PlAssemblyPlanDetailEx GetPlanByWorOrder(string orderid)
        {
            return new PlAssemblyPlanDetailEx().GetPlanByWorOrder(orderid);
        }
        /// <summary>
        /// Loads plan details through GetPlan_All. The filter is read the same way as for headers,
        /// except that a boolean second filter item can send an empty day string in place of the
        /// date.
        /// </summary>
        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadAll(Filter filter, string loginid)
        {
            BaAssemblyLineEx line = null;
            DateTime date;
            string DateStr = "";
            int lineId = 0;
            if (filter == null)
            {
                DateStr = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                // The second FilterItems entry is read by position and cast to bool, so that slot
                // must hold a boolean. When it is true, the filter's Date is not read at all.
                if ((bool)filter.FilterItems[1].Value)
                {
                    DateStr = "";
                }
                else
                {
                    date = Convert.ToDateTime(filter.Get("Date"));
                    DateStr = date.ToString("yyyy-MM-dd");
                }
            }
            object lineValue = filter == null ? null : filter.Get("AssembleLine");
            if (lineValue != null)
            {
                line = lineValue as BaAssemblyLineEx;
                // Unlike the header loader, the line's ID is used without a positive check.
                lineId = line.ID;
            }

            PlAssemblyPlanDetailEx[] planDetails = new PlAssemblyPlanDetailEx().GetPlan_All(DateStr, lineId);

            if (planDetails == null || planDetails.Length < 1) return null;
            return planDetails.ToList<PlAssemblyPlanDetailEx>();
        }

        /// <summary>
        /// Identical to GetPlAssemblyPlanDetailEx_LoadAll except that it calls GetPlan_All1.
        /// </summary>
        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadAll1(Filter filter, string loginid)
        {
            BaAssemblyLineEx line = null;
            DateTime date;
            string DateStr = "";
            int lineId = 0;
            if (filter == null)
            {
                DateStr = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                if ((bool)filter.FilterItems[1].Value)
                {
                    DateStr = "";
                }
                else
                {
                    date = Convert.ToDateTime(filter.Get("Date"));
                    DateStr = date.ToString("yyyy-MM-dd");
                }
            }
            object lineValue = filter == null ? null : filter.Get("AssembleLine");
            if (lineValue != null)
            {
                line = lineValue as BaAssemblyLineEx;
                lineId = line.ID;
            }

            PlAssemblyPlanDetailEx[] planDetails = new PlAssemblyPlanDetailEx().GetPlan_All1(DateStr, lineId);

            if (planDetails == null || planDetails.Length < 1) return null;
            return planDetails.ToList<PlAssemblyPlanDetailEx>();
        }

        /// <summary>
        /// Identical to GetPlAssemblyPlanDetailEx_LoadAll except that it calls GetPlan_All2.
        /// </summary>
        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadAll2(Filter filter, string loginid)
        {
            BaAssemblyLineEx line = null;
            DateTime date;
            string DateStr = "";
            int lineId = 0;
            if (filter == null)
            {
                DateStr = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                if ((bool)filter.FilterItems[1].Value)
                {
                    DateStr = "";
                }
                else
                {
                    date = Convert.ToDateTime(filter.Get("Date"));
                    DateStr = date.ToString("yyyy-MM-dd");
                }
            }
            object lineValue = filter == null ? null : filter.Get("AssembleLine");
            if (lineValue != null)
            {
                line = lineValue as BaAssemblyLineEx;
                lineId = line.ID;
            }

            PlAssemblyPlanDetailEx[] planDetails = new PlAssemblyPlanDetailEx().GetPlan_All2(DateStr, lineId);

            if (planDetails == null || planDetails.Length < 1) return null;
            return planDetails.ToList<PlAssemblyPlanDetailEx>();
        }

        //根据日期和生产线来拿计划单
        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadByLineAndDate(string date, int lineId)
        {
            // The date string is passed as given, so unlike the filter loaders it is not
            // reformatted to yyyy-MM-dd here.
            PlAssemblyPlanDetailEx[] planDetails = new PlAssemblyPlanDetailEx().GetPlan_All(date, lineId);
            if (planDetails == null || planDetails.Length < 1) return null;
            return planDetails.ToList<PlAssemblyPlanDetailEx>();
        }

     

        /// <summary>
        /// Makes sure a header exists for the detail's date and line, then saves the detail linked
        /// to that header. The header must be written before the detail, because the detail takes
        /// its AssemblyPlanID from the header read back afterwards.
        /// </summary>
        public void SaveToDB(PlAssemblyPlanDetailEx plandetail)
        {
            // A null detail saves nothing.
            if (plandetail == null) return;
            PlAssemblyPlanEx plan = null;
            PlAssemblyPlanEx[] existingPlans = new PlAssemblyPlanEx().GetInf(plandetail.AssemblyDate, plandetail.AssemblyLineID, "");
            // PlAssemblyPlan_Save gets true only when GetInf returned null for this date and line.
            if (existingPlans == null)//没有头才保存     
            {
                plan = new PlAssemblyPlanEx();
                plan.PlAssemblyPlan_Save(true, plandetail);
                // The header is read again to learn its ID. The first header returned is used. If
                // this read returns null, the detail is not saved.
                PlAssemblyPlanEx[] savedPlans = new PlAssemblyPlanEx().GetInf(plandetail.AssemblyDate, plandetail.AssemblyLineID, "");
                if (savedPlans != null)
                {
                    plandetail.AssemblyPlanID = savedPlans[0].ID;
                    plandetail.Save();
                }

            }
            else
            {
                plan = new PlAssemblyPlanEx();
                // A header already exists, so PlAssemblyPlan_Save gets false. The read-back and
                // detail save that follow are the same as in the branch above.
                plan.PlAssemblyPlan_Save(false, plandetail);
                PlAssemblyPlanEx[] savedPlans = new PlAssemblyPlanEx().GetInf(plandetail.AssemblyDate, plandetail.AssemblyLineID, "");
                if (savedPlans != null)
                {
                    plandetail.AssemblyPlanID = savedPlans[0].ID;
                    plandetail.Save();
                }
            }

        }

        public void CreatePlanByImplan(ImpPlanEx imPlan)
        {
        }
    }
}
