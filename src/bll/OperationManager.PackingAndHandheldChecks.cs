/*
 * Business-layer operations for packing, product weighing, plan loading and handheld station
 * checks. The records are DAL entity objects used in the same way throughout: set a key field,
 * probe it with Exist, fill the object with Load, then set Added, Edited or Deleted before Save to
 * pick insert, update or delete. The list loaders read a shared Filter layout: item 1 is a boolean
 * "all" switch, plus "Date" and "AssembleLine" entries. They turn it into a date string and a line
 * ID for a DAL query. The handheld checks report their result as small integer codes, an exception
 * or a message string, and callers must read whichever form each method uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.dal;

///
/// BLL类代码
///
namespace ralmevik.mes.bll
{
    public partial class OperationManager
    {
        #region  自定义方法
        /// <summary>
        /// 获取起连号码
        /// </summary>
        /// <param name="currID"></param>
        /// <returns></returns>
        public string GetSerialNoStartForNew(string currID)
        {
            // Anything empty or shorter than six characters yields an empty string. Only the first
            // six characters are read: two prefix digits and four counter digits.
            if (StringExtend.DropNullAndEmpty(currID) == "" || currID.Length < 6)
                return "";
            else
            {
                // Both parts must be digits, because Convert.ToInt32 throws a FormatException on
                // anything else.
                string preText = currID.Substring(0, 2);
                string subText = currID.Substring(2, 4);

                int prefixNo = Convert.ToInt32(preText);
                int counterNo = Convert.ToInt32(subText);
                // Below 2520 the counter is incremented and the prefix kept, so "120345" gives
                // "120346". At 2520 or above the counter restarts at 0001 and the prefix goes up,
                // so "122520" gives "130001".
                if (counterNo < 2520)
                {
                    return preText + (Convert.ToInt32(subText) + 1).ToString("0000");
                }
                else
                {
                    // When the prefix is 99 there is no higher two-digit prefix, so the whole
                    // number restarts: "992520" gives "000001".
                    if (prefixNo == 99) return "000001";
                    return (prefixNo + 1).ToString("00") + "0001";
                }
            }
        }

        /// <summary>
        /// 通过日期代码获得日期
        /// </summary>
        /// <param name="dateCode"></param>
        /// <returns></returns>
        private string DecodeDateCode(string dateCode)
        {
            // Expects at least three characters, one each for year, month and day. An input of one
            // or two characters makes Substring throw ArgumentOutOfRangeException.
            if (StringExtend.IsEmptyOrNull(StringExtend.DropNullAndEmpty(dateCode)))
                return "";

            string yearCode = dateCode.Substring(0, 1);
            string monthCode = dateCode.Substring(1, 1);
            string dayCode = dateCode.Substring(2, 1);

            string year = "";
            string month = "";
            string day = "";

            switch (yearCode)
            {
                case "A":
                    year = "2012";
                    break;
                case "B":
                    year = "2013";
                    break;
                case "C":
                    year = "2014";
                    break;
                case "D":
                    year = "2015";
                    break;
                case "E":
                    year = "2016";
                    break;
                case "F":
                    year = "2017";
                    break;
                case "G":
                    year = "2018";
                    break;
                case "H":
                    year = "2019";
                    break;
                case "J":
                    year = "2020";
                    break;
                case "K":
                    year = "2021";
                    break;
                case "L":
                    year = "2022";
                    break;
                case "M":
                    year = "2023";
                    break;
                case "N":
                    year = "2024";
                    break;
                case "P":
                    year = "2025";
                    break;
                case "Q":
                    year = "2026";
                    break;
                case "R":
                    year = "2027";
                    break;
                case "S":
                    year = "2028";
                    break;
                case "T":
                    year = "2029";
                    break;
                case "U":
                    year = "2030";
                    break;
                case "V":
                    year = "2031";
                    break;
                case "W":
                    year = "2032";
                    break;
                case "X":
                    year = "2033";
                    break;
                case "Y":
                    year = "2034";
                    break;
                case "Z":
                    year = "2035";
                    break;
                default:
                    year = "2016";
                    break;
            }

            switch (monthCode)
            {
                case "A":
                    month = "01";
                    break;
                case "B":
                    month = "02";
                    break;
                case "C":
                    month = "03";
                    break;
                case "D":
                    month = "04";
                    break;
                case "E":
                    month = "05";
                    break;
                case "F":
                    month = "06";
                    break;
                case "G":
                    month = "07";
                    break;
                case "H":
                    month = "08";
                    break;
                case "J":
                    month = "09";
                    break;
                case "K":
                    month = "10";
                    break;
                case "L":
                    month = "11";
                    break;
                case "M":
                    month = "12";
                    break;
                default:
                    month = "04";
                    break;
            }

            switch (dayCode)
            {
                case "1":
                    day = "01";
                    break;
                case "2":
                    day = "02";
                    break;
                case "3":
                    day = "03";
                    break;
                case "4":
                    day = "04";
                    break;
                case "5":
                    day = "05";
                    break;
                case "6":
                    day = "06";
                    break;
                case "7":
                    day = "07";
                    break;
                case "8":
                    day = "08";
                    break;
                case "9":
                    day = "09";
                    break;
                case "0":
                    day = "10";
                    break;
                case "A":
                    day = "11";
                    break;
                case "B":
                    day = "12";
                    break;
                case "C":
                    day = "13";
                    break;
                case "D":
                    day = "14";
                    break;
                case "E":
                    day = "15";
                    break;
                case "F":
                    day = "16";
                    break;
                case "G":
                    day = "17";
                    break;
                case "H":
                    day = "18";
                    break;
                case "J":
                    day = "19";
                    break;
                case "K":
                    day = "20";
                    break;
                case "L":
                    day = "21";
                    break;
                case "M":
                    day = "22";
                    break;
                case "N":
                    day = "23";
                    break;
                case "P":
                    day = "24";
                    break;
                case "Q":
                    day = "25";
                    break;
                case "R":
                    day = "26";
                    break;
                case "S":
                    day = "27";
                    break;
                case "T":
                    day = "28";
                    break;
                case "U":
                    day = "29";
                    break;
                case "V":
                    day = "30";
                    break;
                case "W":
                    day = "31";
                    break;
                default:
                    day = "14";
                    break;
            }

            // The result is an eight-character yyyyMMdd string with no separators. For example
            // "DC5" traces to 2015, 03 and 05, giving "20150305".
            return year + month + day;
        }
        #endregion

        /// <summary>
        /// 保存一个产品的重量
        /// </summary>
        /// <param name="sncode"></param>
        /// <param name="weight"></param>
        /// <returns></returns>
        public int ProductWeight_Save(string sncode, decimal weight)
        {
            // Works as an upsert keyed on SNCode. An existing row has only its weight replaced and
            // keeps its CreateDate, while a new row gets the current time.
            OpProductWeightEx opProductWeightEx = new OpProductWeightEx();
            opProductWeightEx.SNCode = sncode;
            // Exist only probes the key. Load must run before the fields change, so that Save
            // updates the loaded row rather than a blank one.
            if (opProductWeightEx.Exist("SNCode"))//有，更改
            {
                opProductWeightEx.Load("SNCode");
                opProductWeightEx.Weight = weight;
                opProductWeightEx.IsPass = true;
                opProductWeightEx.Edited = true;
                opProductWeightEx.Save();
            }
            else//没有，增加
            {
                // Both branches mark the weight as passed, so saving a weight always records a
                // pass.
                OpProductWeightEx newProductWeight = new OpProductWeightEx();
                newProductWeight.SNCode = sncode;
                newProductWeight.Weight = weight;
                newProductWeight.IsPass = true;
                newProductWeight.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                newProductWeight.Added = true;
                newProductWeight.Save();
            }
            
            // The result is always 0, whichever branch ran.
            return 0;
        }

        #region 手持
        /// <summary>
        /// 包装工序：加载指定日期，指定线别的生产计划列表
        /// </summary>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<PlAssemblyPlanDetailEx> PlanDetailForPackage_LoadAll(Filter filter,string loginid)
        {
            BaAssemblyLineEx assemblyLine = null;
            string date = "";
            int AssemblyLineID = 0;
            // With no filter the plan list is today's, on line ID 0.
            if (filter == null)
            {
                date = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                // The "all" switch is read by position, as a bool at FilterItems[1]. When it is
                // true, the date is left empty and Date is not read.
                if ((bool)filter.FilterItems[1].Value)//看全部生产线时，date=""
                {
                    date = "";
                }
                else
                {
                    DateTime dt = Convert.ToDateTime(filter.Get("Date"));
                    date = dt.ToString("yyyy-MM-dd");
                }
            }
            // Without a line entry the ID stays 0. What 0 selects is decided by the DAL query.
            object lineValue = filter != null ? filter.Get("AssembleLine") : null;
            if (lineValue != null)
            {
                // A line value of any other type turns into null through the as cast, and reading
                // its ID then throws NullReferenceException.
                assemblyLine = lineValue as BaAssemblyLineEx;
                AssemblyLineID = assemblyLine.ID;
            }

            // When the DAL gives no array the method returns null instead of an empty list, so
            // callers must check for null.
            PlAssemblyPlanDetailEx[] entities = new PlAssemblyPlanDetailEx().LoadPlanByDateAndLineForPackage(date, AssemblyLineID);
            if (entities == null) return null;
            else return entities.ToList();
        }

        /// <summary>
        /// A null plan gives null. Otherwise the packing headers are loaded by the plan detail's
        /// ID.
        /// </summary>
        public OpPackageMainEx[] PackageMain_LoadAll(PlAssemblyPlanDetailEx planDetailData, string loginid)
        {
            if (planDetailData == null) return null;
            return new OpPackageMainEx().LoadByPlanID(planDetailData.ID);
        }

        public string CreatePackListNo(string date)
        {
            // The date must be at least 10 characters in yyyy-MM-dd layout, because the code is
            // cut out of fixed positions 2, 5 and 8.
            if (StringExtend.IsEmptyOrNull(StringExtend.DropNullAndEmpty(date)) || StringExtend.DropNullAndEmpty(date).Length < 10)
                return "";

            string currDate = StringExtend.DropNullAndEmpty(date);
            string idForDate = "";
            int id = 0;

            // For example, "2016-03-05" gives the day code "A160305", which is then used as the
            // prefix to search for the highest existing number.
            string pcode = "A" + currDate.Substring(2, 2) + currDate.Substring(5, 2) + currDate.Substring(8, 2);
            OpPackageMainEx[] entities = new OpPackageMainEx().GetMaxPackListNoByCode(pcode);

            // When no earlier number exists for that day, or the top one is empty, numbering
            // starts at 01, giving "A16030501".
            if (entities == null || entities.Length < 1)
            {
                idForDate = "01";
            }
            else
            {
                if (StringExtend.IsEmptyOrNull(StringExtend.DropNullAndEmpty(entities[0].PackListNo)))
                {
                    idForDate = "01";
                }
                else
                {
                    // The digits after the day's code of the highest existing number for that day
                    // are incremented; "A16030507" gives "A16030508". After 99 the suffix becomes
                    // three digits.
                    id = Convert.ToInt32(StringExtend.DropNullAndEmpty(entities[0].PackListNo).Substring(pcode.Length)) + 1;
                    idForDate = id.ToString("00");
                }
            }
            return pcode + idForDate;
        }

        /// <summary>
        /// 加载包装工序的产品
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public OpPackageChildEx[] OpPackageChildEx_LoadByOrder(Filter filter)
        {
            // The filter must hold a "WorOrder" entry. A missing entry makes ToString throw
            // NullReferenceException.
            string currPackMainCode = filter.Get("WorOrder").ToString();
            OpPackageChildEx[] entities = new OpPackageChildEx().OpPackageChildEx_LoadByOrder(currPackMainCode);
            // Whatever the DAL returns is passed on, null included.
            if (entities == null) return null;
            return entities;
        }

        /// <summary>
        /// Reads the filter exactly as the plan-detail loader does, then queries packing headers
        /// with LoadPlanByDateAndLine. A change to the filter rules has to be made in each of these
        /// copies.
        /// </summary>
        public List<OpPackageMainEx> OpPackageMain_LoadAll(Filter filter, string loginid)
        {
            BaAssemblyLineEx assemblyLine = null;
            string date = "";
            int AssemblyLineID = 0;
            if (filter == null)
            {
                date = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                if ((bool)filter.FilterItems[1].Value)//看全部生产线时，date=""
                {
                    date = "";
                }
                else
                {
                    DateTime dt = Convert.ToDateTime(filter.Get("Date"));
                    date = dt.ToString("yyyy-MM-dd");
                }
            }
            object lineValue = filter != null ? filter.Get("AssembleLine") : null;
            if (lineValue != null)
            {
                assemblyLine = lineValue as BaAssemblyLineEx;
                AssemblyLineID = assemblyLine.ID;
            }
            OpPackageMainEx[] entities = new OpPackageMainEx().LoadPlanByDateAndLine(date, AssemblyLineID);
            if (entities == null) return null;
            return entities.ToList();
        }

        /// <summary>
        /// Identical to OpPackageMain_LoadAll except that it calls the DAL's LoadPlanByDateAndLine1
        /// query.
        /// </summary>
        public List<OpPackageMainEx> OpPackageMain_LoadAll1(Filter filter, string loginid)
        {
            BaAssemblyLineEx assemblyLine = null;
            string date = "";
            int AssemblyLineID = 0;
            if (filter == null)
            {
                date = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                if ((bool)filter.FilterItems[1].Value)//看全部生产线时，date=""
                {
                    date = "";
                }
                else
                {
                    DateTime dt = Convert.ToDateTime(filter.Get("Date"));
                    date = dt.ToString("yyyy-MM-dd");
                }
            }
            object lineValue = filter != null ? filter.Get("AssembleLine") : null;
            if (lineValue != null)
            {
                assemblyLine = lineValue as BaAssemblyLineEx;
                AssemblyLineID = assemblyLine.ID;
            }
            OpPackageMainEx[] entities = new OpPackageMainEx().LoadPlanByDateAndLine1(date, AssemblyLineID);
            if (entities == null) return null;
            return entities.ToList();
        }

        /// <summary>
        /// 根据包装总量及包装数量，批量生成包装明细
        /// </summary>
        /// <param name="packmain"></param>
        /// <returns></returns>
        public int UpdateBoxCount(OpPackageMainEx packmain)
        {
            // Return codes: 1 for a null header, 2 for a box quantity of zero or less, 0 once the
            // details are rebuilt.
            if (packmain == null)
                return 1;
            decimal totalQty = packmain.PlanQuantity;
            decimal boxQty = packmain.PerBoxQuantity;
            if (boxQty <= 0)
            { return 2; }

            // Both quantities are truncated to int. For a plan of 25 with 10 per box, the count is
            // 2 and the remainder is 5, so a third box is added.
            int boxCount = (int)(totalQty / boxQty);
            int remainder = (int)(totalQty % boxQty);
            if (remainder > 0)
                boxCount++;

            // Existing details for this header are deleted first, so running the method again
            // regenerates the boxes instead of appending more.
            new OpPackageDetailEx().DeleteByID(packmain.ID);

            for (int i = 1; i <= boxCount; i++)
            {
                OpPackageDetailEx boxDetail = new OpPackageDetailEx();
                boxDetail.PackMainID = packmain.ID;
                boxDetail.BoxNumber = i;
                // Only the last box takes the remainder. In the 25/10 example the boxes hold 10,
                // 10 and 5, numbered 1 to 3.
                if (i == boxCount && remainder > 0)
                    boxQty = remainder;
                boxDetail.ProductCount = (int)boxQty;
                boxDetail.PalletCode = "";           
                boxDetail.Added = true;
                boxDetail.Save(); 
            }
            return 0;
        }

        /// <summary>
        /// isAdd true inserts the passed child stamped with the current time. isAdd false deletes
        /// the stored row that has the same SNCode.
        /// </summary>
        public void opPackageChild_SaveOne(OpPackageChildEx packchild, bool isAdd)
        {
            if (isAdd)
            {               
                packchild.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                packchild.Added = true;
                packchild.Save();
            }
            else
            {
                // The delete loads a fresh entity by SNCode instead of using the passed object, so
                // only the passed SNCode matters there.
                OpPackageChildEx opPackChild = new OpPackageChildEx();
                opPackChild.SNCode = packchild.SNCode;
                opPackChild.Load("SNCode");
                opPackChild.Deleted = true;
                opPackChild.Save();
            }
            return;
        }

        /// <summary>
        /// 修改或新增一个包装明细信息
        /// </summary>
        /// <param name="packDetail"></param>
        /// <param name="isAdd"></param>
        public void opPackageDetail_SaveOne(OpPackageDetailEx packDetail, bool isAdd)
        {
            // Only the edit path does anything. A call with isAdd true leaves packDetail unsaved.
            if (!isAdd)
            {               
                packDetail.Edited = true;
                packDetail.Save();
            }
        }
        #endregion
        /// <summary>
        /// Returns 1 when any routing record already exists for this barcode, and 0 otherwise.
        /// currRouting plays no part in the check.
        /// </summary>
        public int WorkRouting_Validate(string barcode, BoRoutingEx currRouting)
        {
            WorkRoutingEx workRouting = new WorkRoutingEx();
            workRouting.InternalCode = barcode;
            if (workRouting.Exist("InternalCode"))
            {
                return 1;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Inserts a new routing record for the barcode at the given procedure and work part.
        /// planDetail, currRoutingProcedure and currWorkPart must be non-null, since their fields
        /// are read directly.
        /// </summary>
        public void SaveWorkRouting_ToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string barCode, string loginid, bool isPass, QlBadAcquisitionEx qc)
        {
            int operatorID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            // An unknown login leaves the operator ID at 0 and the record is still saved.
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                operatorID = user.ID; //登陆人ID
            }
            WorkRoutingEx workRouting = new WorkRoutingEx();
            workRouting.InternalCode = barCode;
            workRouting.AssemblyPlanDetailID = planDetail.ID;
            workRouting.ProcedureID = currRoutingProcedure.boProcedureID;
            workRouting.ProcedureCode = currRoutingProcedure.ProcedureCode;
            workRouting.ProcedureName = currRoutingProcedure.ProcedureName;
            workRouting.OrderNum = currRoutingProcedure.OrderNum;
            //20150307| 添加工艺路线中的工段信息
            workRouting.WorkPartID = currWorkPart.ID;
            workRouting.WorkPartCode = currWorkPart.WorkPartCode;
            workRouting.WorkPartName = currWorkPart.WorkPartName;
            workRouting.RepairMarket = "";
            workRouting.ExtendOne = "0";
            workRouting.ExtendTwo = "0";
            // Both outcomes insert a record with CheckResult true. They differ only in IsPass, in
            // PassTime, which is empty on failure, and in the quality record.
            if (isPass)
            {
                workRouting.IsPass = true;
                workRouting.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                workRouting.CheckResult = true;
                workRouting.OperatorID = operatorID;
                workRouting.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                workRouting.IsRepair = false;
                workRouting.IsUsed = false;      
                workRouting.Added = true;
                workRouting.Save();
            }
            else
            {
                workRouting.IsPass = false;
                workRouting.PassTime = "";
                workRouting.CheckResult = true;
                workRouting.OperatorID = operatorID;
                workRouting.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                workRouting.IsRepair = false;
                workRouting.IsUsed = false;      
                workRouting.Added = true;
                workRouting.Save();
                // The quality record is saved only on failure and only when one was passed in. It
                // is saved after the routing record.
                if (qc != null)
                {
                    qc.Save();
                }
            }
        } 

        /// <summary>
        /// 加载所有的时间异常情况的工位信息
        /// </summary>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<OpExpetionDatetimeEx> OpExpetionDatetime_LoadAll(Filter filter, string loginid)
        {
            // Loads the exception records for a range of whole days, filtered by user name and
            // card code.
            DateTime dtStart;
            string strStartDate = "";
            DateTime dtEnd;
            string strEndDate = "";
            string userName = "";
            string CardCode = "";
            if (filter == null)
            {
                dtStart = DateTime.Now;
                dtEnd = DateTime.Now;
            }
            else
            {
                // The filter must hold StartDate and EndDate values that Convert.ToDateTime
                // accepts.
                dtStart = Convert.ToDateTime(filter.Get("StartDate"));
                dtEnd = Convert.ToDateTime(filter.Get("EndDate"));
            }
            // Times are dropped and the range is widened to cover both days in full, from 00:00:00
            // on the start day to 23:59:59 on the end day. With no filter that is all of today.
            strStartDate = dtStart.ToString("yyyy-MM-dd 00:00:00");
            strEndDate = dtEnd.ToString("yyyy-MM-dd 23:59:59");
            if (filter != null)
            {
                // Both entries must be present when a filter is given, because ToString on a
                // missing value throws. With no filter, empty strings are sent.
                userName = filter.Get("UserName").ToString();
                CardCode = filter.Get("CardCode").ToString();
            }
            OpExpetionDatetimeEx[] entities = new OpExpetionDatetimeEx().LoadByInf(strStartDate, strEndDate, userName, CardCode);
            if (entities == null) return null;
            return entities.ToList();
        }

        #region 总装手持执行部分
        /// <summary>
        /// Looks up the handheld execution header by internal code, then returns the quantity of
        /// its plan detail. It gives 0 if either record is missing.
        /// </summary>
        public int CountPlanQuantityHH(string internalCode, int loginID)
        {
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                PlAssemblyPlanDetailEx plan = new PlAssemblyPlanDetailEx();
                plan.ID = hhMain.AssemblyPlanDetailID;
                if (plan.Exist("ID"))
                {
                    plan.Load("ID");
                    return plan.Quantity;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the count that GetLineInternalCount reports for the header's plan detail ID, or
        /// 0 when no header exists for the internal code.
        /// </summary>
        public int CountFinishQuantityHH(string internalCode, int loginID)
        {
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            int planDetailID = -1;
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                PlAssemblyPlanDetailEx plan = new PlAssemblyPlanDetailEx();
                planDetailID = hhMain.AssemblyPlanDetailID;
                return new BaInternalAndSNCodeEx().GetLineInternalCount(planDetailID);
            }
            return 0;
        }

        /// <summary>
        /// 获取当前计划执行的工序列表
        /// </summary>
        /// <param name="planDetail"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<OpPlanExecutMainHHEx> PlanExecutMainHH_LoadAll(PlAssemblyPlanDetailEx planDetail, string loginid)
        {
            // Returns null both for a null plan and for a plan with no headers, so callers cannot
            // tell the two apart.
            if (planDetail == null) return null;
            OpPlanExecutMainHHEx[] entities = new OpPlanExecutMainHHEx().LoadByAssemblyPlanDetailID(planDetail.ID);
            if (entities == null || entities.Length == 0) return null;
            return entities.ToList<OpPlanExecutMainHHEx>();
        }

        /// <summary>
        /// 验证前一个工序是否过序
        /// 通过过序状态判断
        /// </summary>
        /// <param name="internalCode">产品编码</param>
        /// <param name="orderNum">工序排序</param>
        /// <returns></returns>
        public int WorkOrderOnline_ValidateHH(string internalCode, int orderNum, BoRoutingEx currRouting)
        {
            //是否扫描了已经执行过的产品编码
            OpPlanExecutMainHHEx mainHH = new OpPlanExecutMainHHEx();
            // The existence check runs first, so an internal code that already has a header gives
            // 1 without any routing lookup.
            mainHH.InternalCode = internalCode;
            if (mainHH.Exist("InternalCode"))
                return 1;
            else
            {
                // Otherwise the result is 2 if the routing query for this routing ID and order
                // number returns any procedures, and 0 if it returns none.
                BoRoutingProcedureEx[] proceduresEx = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID, orderNum);
                if (proceduresEx != null && proceduresEx.Length > 0)
                    return 2; 
                else
                    return 0;
            }
        }

        /// <summary>
        /// 序列号技术  检测工序是否过站
        /// </summary>
        /// <param name="internalCode"></param>
        /// <param name="orderNum"></param>
        /// <returns></returns>
        public int WorkOrderAssy_ValidateHH(string internalCode, int orderNum)
        {
            // Every detail row that the query returns for this internal code and order number is
            // listed by procedure name in one message. Each name is followed by the text "未过序" and
            // a line break.
            OpPlanExecutDetailHHEx[] currDetailHH = new OpPlanExecutDetailHHEx().LoadByInternalCode(internalCode, orderNum);
            if (currDetailHH != null && currDetailHH.Length > 0)
            {
                string strErr = "";
                for (int i = 0; i < currDetailHH.Length; i++)
                {
                  strErr += "前工序【" + currDetailHH[i].ProcedureName + "】未过序\r\n";
                }
               // Failure is reported only by throwing, so callers must catch the exception. A
               // return of 0 means no rows were found.
               throw new Exception(strErr);
            }
            return 0;
        }

        /// <summary>
        /// Runs the same query and builds the same message as WorkOrderAssy_ValidateHH, but returns
        /// the text instead of throwing. An empty string means no rows were found.
        /// </summary>
        public string WorkOrderAssy_Validate1HH(string internalCode, int orderNum)
        {
            string strErr = "";
            OpPlanExecutDetailHHEx[] currDetailHH = new OpPlanExecutDetailHHEx().LoadByInternalCode(internalCode, orderNum);
            if (currDetailHH != null && currDetailHH.Length > 0)
            {
                for (int i = 0; i < currDetailHH.Length; i++)
                {
                    strErr += "前工序【" + currDetailHH[i].ProcedureName + "】未过序\r\n";
                }
            }
            return strErr;
        }

     

        /// <summary>
        /// Returns 2 when any detail rows match the internal code, order number and work part code,
        /// and 0 otherwise.
        /// </summary>
        public int LoadByInternalCodeAndOrderNumHH(string internalCode, int ordernum, string pWorkPartCode)
        {
           OpPlanExecutDetailHHEx[] currHH =new OpPlanExecutDetailHHEx().LoadByInternalCodeAndOrderNum(internalCode,ordernum,pWorkPartCode);
           if (currHH != null && currHH.Length > 0)
               return 2;
           else
               return 0;
        }
        #endregion
    }
}
