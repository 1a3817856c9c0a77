/*
 * Looks up order quantities, queries assembly plans by date and line, checks whether a product may
 * skip procedures, and rewrites a product's execution detail rows. Most methods start from a
 * product's internal code. That code resolves an OpPlanExecutMainEx record, which points to a plan
 * detail through AssemblyPlanDetailID and owns OpPlanExecutDetailEx rows. Records are read with a
 * pattern: set the key field, call Exist, then call Load with the same field. The rewrite methods
 * first turn a login ID into an operator ID, then retire the detail rows whose ExtendOne is "0" by
 * setting it to "1"; ModifyDetail_ToDB_Assembly also adds replacement rows carrying "0".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    public partial class OperationManager
    {
        /// <summary>
        /// 获取物料的订单数量
        /// </summary>
        public int CountPlanQuantity(string internalCode, int loginID)
        {
            // Two lookups: the internal code finds the execution main record, and its
            // AssemblyPlanDetailID finds the plan detail whose Quantity is returned.
            OpPlanExecutMainEx pem = new OpPlanExecutMainEx();
            pem.InternalCode = internalCode;
            if (pem.Exist(OpPlanExecutMainEx._.InternalCode))
            {
                pem.Load(OpPlanExecutMainEx._.InternalCode);
                PlAssemblyPlanDetailEx pd = new PlAssemblyPlanDetailEx();
                pd.ID = pem.AssemblyPlanDetailID;
                if (pd.Exist(PlAssemblyPlanDetailEx._.ID))
                {
                    pd.Load(PlAssemblyPlanDetailEx._.ID);
                    return pd.Quantity;
                }
            }
            // Returned when either the main record or its plan detail is missing, so 0 cannot be
            // told apart from a real quantity of zero.
            return 0;
        }
        /// <summary>
        /// 获取订单的完成过序数量
        /// </summary>
        public int CountFinishQuantity(string internalCode, int loginID)
        {
            OpPlanExecutMainEx pem = new OpPlanExecutMainEx();
            pem.InternalCode = internalCode;
            if (pem.Exist(OpPlanExecutMainEx._.InternalCode))
            {
                pem.Load(OpPlanExecutMainEx._.InternalCode);
                PlAssemblyPlanDetailEx pd = new PlAssemblyPlanDetailEx();
                int plandetailID = pem.AssemblyPlanDetailID;

                // The count comes from BaInternalAndSNCodeEx for the plan detail linked to this
                // product's main record; 0 is returned when the internal code has no main record.
                return new BaInternalAndSNCodeEx().GetLineInternalCount(plandetailID);
            }
            return 0;
        }
        #region 拆分---20150605生产机上新拆分的功能
        /// <summary>
        /// 根据日期以及装配状态（0，1）查询计划
        /// </summary>
        public List<PlAssemblyPlanDetailEx> PlAssemblyPlanDetailEx_LoadAll(Filter filter, string loginid)
        {
            BaAssemblyLineEx assemblyLine = null;
            string date = "";
            int lineid = 0;

            // With no filter, the query is limited to today's plans and lineid stays 0.
            if (filter == null)
            {
                date = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                // Precondition: a non-null filter must have at least two items, and the second
                // item's Value must be a boxed bool, or the cast throws. When that flag is true
                // the date is sent as an empty string instead of a date.
                if ((bool)filter.FilterItems[1].Value)
                {
                    date = "";
                }
                else
                {
                    // Whatever Get("Date") returns is converted with Convert.ToDateTime and sent
                    // in yyyy-MM-dd form, so any time of day is dropped.
                    DateTime planDate = Convert.ToDateTime(filter.Get("Date"));
                    date = planDate.ToString("yyyy-MM-dd");
                }
            }

            // A missing or null AssembleLine item leaves lineid at 0, which is what
            // GetPlanByDateAndLine receives.
            object lineValue = filter == null ? null : filter.Get("AssembleLine");
            if (lineValue != null)
            {
                // If AssembleLine is set but is not a BaAssemblyLineEx, assemblyLine is null and
                // reading assemblyLine.ID throws NullReferenceException.
                assemblyLine = lineValue as BaAssemblyLineEx;
                lineid = assemblyLine.ID;
            }
            PlAssemblyPlanDetailEx[] PlanDetail = new PlAssemblyPlanDetailEx().GetPlanByDateAndLine(date, lineid);
            // A null array from the data layer is passed back as null rather than as an empty
            // list, so callers must check for null.
            if (PlanDetail == null)
                return null;
            return PlanDetail.ToList<PlAssemblyPlanDetailEx>();
        }
        /// <summary>
        /// 根据日期以及装配状态（0，1）查询计划
        /// </summary>
        public List<PlAssemblyPlanDetailEx> PlAssemblyPlanDetailEx_LoadAllHH(Filter filter, string loginid)
        {
            BaAssemblyLineEx assemblyLine = null;
            string date = "";
            int lineid = 0;

            if (filter == null)
            {
                date =DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                // Same filter rules as PlAssemblyPlanDetailEx_LoadAll: the second filter item must
                // hold a bool, and true means an empty date string.
                if ((bool)filter.FilterItems[1].Value)
                {
                    date = "";
                }
                else
                {
                    DateTime planDate = Convert.ToDateTime(filter.Get("Date"));
                    date = planDate.ToString("yyyy-MM-dd");
                }
            }

            object lineValue = filter == null ? null : filter.Get("AssembleLine");
            if (lineValue != null)
            {
                // As in PlAssemblyPlanDetailEx_LoadAll, an AssembleLine value that is not a
                // BaAssemblyLineEx leaves assemblyLine null before ID is read.
                assemblyLine = lineValue as BaAssemblyLineEx;
                lineid = assemblyLine.ID;

            }
            // Differs from PlAssemblyPlanDetailEx_LoadAll only in calling GetPlanByDateAndLineHH;
            // the date and line arguments are built the same way.
            PlAssemblyPlanDetailEx[] PlanDetail = new PlAssemblyPlanDetailEx().GetPlanByDateAndLineHH(date, lineid);
            if (PlanDetail == null)
                return null;
            return PlanDetail.ToList<PlAssemblyPlanDetailEx>();
        }
        #endregion

        #region 拆分---获取单个主表信息
        /// <summary>
        /// 根据生产计划单明细获取所有执行表主记录(一个计划单对应一条)
        /// </summary>
        public List<OpPlanExecutMainEx> PlanExecutMain_LoadAll(PlAssemblyPlanDetailEx planDetail, string loginid)
        {
            // Both a null plan detail and a lookup with no rows give null, so callers never
            // receive an empty list from this method.
            if (planDetail == null) return null;
            OpPlanExecutMainEx[] execute = new OpPlanExecutMainEx().LoadByAssemblyPlanDetailID(planDetail.ID);
            if (execute == null || execute.Length == 0) return null;
            return execute.ToList<OpPlanExecutMainEx>();
        }
        #endregion

        #region 拆分---单产品跳序控制---20150615生产机上新拆分的功能
        /// <summary>
        /// 在线----单产品跳序控制
        /// </summary>
        /// <param name="internalCode"></param>
        /// <param name="orderNum"></param>
        /// <param name="currRouting"></param>
        /// <returns>0(正常情况//前后工序相同)，1产品已存在执行记录，2前工序未过序</returns>
        public int WorkOrderOnline_Validate(string internalCode, int orderNum, BoRoutingEx currRouting)
        {
            OpPlanExecutMainEx execute = new OpPlanExecutMainEx();
            execute.InternalCode = internalCode;
            // The existence check runs first, so a product that already has a main execution
            // record gets 1 even if earlier procedures are outstanding.
            if (execute.Exist(OpPlanExecutMainEx._.InternalCode))
                return 1;

            // Precondition: currRouting must not be null. Any row returned for this routing ID and
            // order number gives 2, whatever the row holds.
            BoRoutingProcedureEx[] procedureList = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID, orderNum);
            if (procedureList != null && procedureList.Length > 0)
                return 2; //前工序未过

            // Returned only when the product has no main execution record and the procedure query
            // returned null or an empty array.
            return 0;
        }
        #endregion

        #region 拆分---单产品跳序控制（总装）
        /// <summary>
        /// 在线----单产品跳序控制（总装）
        /// </summary>
        /// <param name="internalCode"></param>
        /// <param name="orderNum"></param>
        /// <returns>0</returns>
        public int WorkOrderAssy_Validate(string internalCode, int orderNum)
        {
            OpPlanExecutDetailEx[] details = new OpPlanExecutDetailEx().LoadByInternalCode(internalCode, orderNum);
            if (details != null && details.Length > 0)
            {
                // Builds one line per returned detail. For procedures named A and B the message is
                // 前工序【A】未过序 followed by CRLF, then the same for B.
                string content = "";
                for (int i = 0; i < details.Length; i++)
                {
                    content += "前工序【" + details[i].ProcedureName + "】未过序\r\n";
                }
                // The failure is reported by throwing, so the method returns only 0; callers that
                // want the text without an exception use WorkOrderAssy_Validate1.
                throw new Exception(content);
            }
            return 0;
        }
        //带提示信息的方法
        public string WorkOrderAssy_Validate1(string internalCode, int orderNum)
        {
            OpPlanExecutDetailEx[] details = new OpPlanExecutDetailEx().LoadByInternalCode(internalCode, orderNum);
            string content = "";
            if (details != null && details.Length > 0)
            {
                for (int i = 0; i < details.Length; i++)
                {
                    content += "前工序【" + details[i].ProcedureName + "】未过序\r\n";
                }
            }
            // Empty when nothing is outstanding, otherwise the same CRLF-separated lines that
            // WorkOrderAssy_Validate throws.
            return content;
        }
        #endregion

        #region 20140514产品返工后跳序处理
        /// <summary>
        /// 是否存在--产品返工后跳序处理
        /// </summary>
        /// <param name="internalCode"></param>
        /// <param name="ordernum"></param>
        /// <returns></returns>
        public int LoadByInternalCodeAndOrderNum(string internalCode, int ordernum, string pWorkPartCode)
        {
            // Returns 2 if any detail matches the internal code, order number and work part code,
            // and 0 otherwise, the same codes WorkOrderOnline_Validate uses for outstanding
            // procedures.
            OpPlanExecutDetailEx[] details = new OpPlanExecutDetailEx().LoadByInternalCodeAndOrderNum(internalCode, ordernum, pWorkPartCode);
            if (details != null && details.Length > 0)
            {
                return 2;
            }
            return 0;
        }
        #endregion

        #region 拆分---总装过序老方法---20150623生产机上新拆分的功能
        public void ModifyDetail_ToDB_Assembly(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            #region 获得CurrUser
            bool beforeCurrent = true;
            // Stays 0 when the login ID has no user, so the new rows are then written with
            // operator ID 0.
            int CreateUserID = 0;
            SyUserEx userEx = new SyUserEx();
            userEx.LoginID = loginid;
            if (userEx.Exist(SyUserEx._.LoginID))
            {
                userEx.Load(SyUserEx._.LoginID);
                CreateUserID = userEx.ID;
            }
            #endregion
            OpPlanExecutMainEx execute = new OpPlanExecutMainEx();
            execute.InternalCode = internalCode;
            // Nothing is changed unless the product already has a main execution record with at
            // least one detail row.
            if (execute.Exist(OpPlanExecutMainEx._.InternalCode))
            {
                execute.Load(OpPlanExecutMainEx._.InternalCode);
                OpPlanExecutDetailEx detailEx = new OpPlanExecutDetailEx();
                detailEx.PlanExecutMainID = execute.ID;
                if (detailEx.Exist(OpPlanExecutDetailEx._.PlanExecutMainID))
                {
                    // The array is loaded once before any rows are added, so rows inserted in the
                    // loop are not visited again in the same call.
                    OpPlanExecutDetailEx[] details = new OpPlanExecutDetailEx().OpPlanExecutDetailEx_By_pPlanExecutMainID(execute.ID);
                    if (details != null && details.Length > 0)
                    {
                        for (int i = 0; i < details.Length; i++)
                        {
                            // Only rows marked "0" are processed. Each is retired by setting
                            // ExtendOne to "1" and saving it before its replacement row is added.
                            if (details[i].ExtendOne.DropNullAndEmpty() == "0")
                            {
                                details[i].ExtendOne = "1";
                                details[i].Edited = true;
                                details[i].Save();

                                // Procedures strictly before the current one are copied as passed;
                                // the current procedure and later ones are copied as not passed.
                                // With the current OrderNum 30, a row at 20 is copied as passed,
                                // while rows at 30 and 40 are copied as not passed.
                                if (details[i].OrderNum < currRoutingProcedure.OrderNum)
                                {
                                    beforeCurrent = true;
                                }
                                else
                                {
                                    beforeCurrent = false;
                                }
                                if (beforeCurrent)
                                {
                                    #region 保存Detail
                                    // The passed copy keeps the old row's timestamp, procedure,
                                    // work part and flags, takes the current operator, and is
                                    // marked "0" so it forms part of the new active set.
                                    OpPlanExecutDetailEx newExecutDetail = new OpPlanExecutDetailEx();
                                    newExecutDetail.TS = details[i].TS;
                                    newExecutDetail.PlanExecutMainID = details[i].PlanExecutMainID;
                                    newExecutDetail.ProcedureID = details[i].ProcedureID;
                                    newExecutDetail.ProcedureCode = details[i].ProcedureCode;
                                    newExecutDetail.ProcedureName = details[i].ProcedureName;
                                    newExecutDetail.OrderNum = details[i].OrderNum;
                                    newExecutDetail.WorkPartID = details[i].WorkPartID;
                                    newExecutDetail.WorkPartCode = details[i].WorkPartCode;
                                    newExecutDetail.WorkPartName = details[i].WorkPartName;
                                    newExecutDetail.LowerFPY = details[i].LowerFPY;
                                    newExecutDetail.IsDataCollect = details[i].IsDataCollect;
                                    newExecutDetail.IsAutoReadLocalFile = details[i].IsAutoReadLocalFile;
                                    newExecutDetail.OperatorID = CreateUserID;
                                    newExecutDetail.RepairMarket = "";
                                    newExecutDetail.ExtendOne = "0";
                                    newExecutDetail.ExtendTwo = "0";
                                    newExecutDetail.IsPass = true;
                                    newExecutDetail.CheckResult = true;
                                    newExecutDetail.IsRepair = false;
                                    // The operator date and pass time come from the old row, so a
                                    // procedure that was already passed keeps its original times.
                                    newExecutDetail.OperatorDate = details[i].OperatorDate;
                                    newExecutDetail.PassTime = details[i].PassTime;
                                    newExecutDetail.Added = true;
                                    newExecutDetail.Save();
                                    #endregion
                                }
                                else
                                {
                                    #region 保存Detail
                                    // The not-passed copy keeps the same procedure and work part
                                    // fields but clears the pass state, so that procedure must be
                                    // passed again.
                                    OpPlanExecutDetailEx newExecutDetail = new OpPlanExecutDetailEx();
                                    newExecutDetail.TS = details[i].TS;
                                    newExecutDetail.PlanExecutMainID = details[i].PlanExecutMainID;
                                    newExecutDetail.ProcedureID = details[i].ProcedureID;
                                    newExecutDetail.ProcedureCode = details[i].ProcedureCode;
                                    newExecutDetail.ProcedureName = details[i].ProcedureName;
                                    newExecutDetail.OrderNum = details[i].OrderNum;
                                    newExecutDetail.WorkPartID = details[i].WorkPartID;
                                    newExecutDetail.WorkPartCode = details[i].WorkPartCode;
                                    newExecutDetail.WorkPartName = details[i].WorkPartName;
                                    newExecutDetail.LowerFPY = details[i].LowerFPY;
                                    newExecutDetail.IsDataCollect = details[i].IsDataCollect;
                                    newExecutDetail.IsAutoReadLocalFile = details[i].IsAutoReadLocalFile;
                                    newExecutDetail.OperatorID = CreateUserID;
                                    // The operator date is the current local time as yyyy-MM-dd
                                    // HH:mm:ss, and PassTime is cleared to null because the
                                    // procedure has not been passed.
                                    newExecutDetail.OperatorDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                    newExecutDetail.RepairMarket = "";
                                    newExecutDetail.IsPass = false;
                                    newExecutDetail.PassTime = null;
                                    newExecutDetail.CheckResult = false;
                                    newExecutDetail.IsRepair = false;
                                    newExecutDetail.ExtendOne = "0";
                                    newExecutDetail.ExtendTwo = "0";
                                    newExecutDetail.Added = true;
                                    newExecutDetail.Save();
                                    #endregion
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region 拆分----总装新增单产品跳序处理
        /// <summary>
        /// 总装新增单产品跳序处理方法
        /// </summary>
        public void ModifyAndNew(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            #region 获得CurrUser
            // As in the other methods, an unknown login ID leaves the operator ID at 0.
            int CreateUserID = 0;
            SyUserEx userEx = new SyUserEx();
            userEx.LoginID = loginid;
            if (userEx.Exist(SyUserEx._.LoginID))
            {
                userEx.Load(SyUserEx._.LoginID);
                CreateUserID = userEx.ID;
            }
            #endregion
            #region  获得主执行信息
            OpPlanExecutMainEx execute = new OpPlanExecutMainEx();
            execute.InternalCode = internalCode;
            // When the internal code has no main execution record, neither step runs and the
            // method does nothing.
            if (execute.Exist(OpPlanExecutMainEx._.InternalCode))
            {
                execute.Load(OpPlanExecutMainEx._.InternalCode);
                // Rows marked "0" are retired first, then SaveDetail_ToDB1 is called with the same
                // main record ID and operator ID.
                ModifyDetail_ToDB(execute.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, CreateUserID);
                SaveDetail_ToDB1(execute.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, CreateUserID);
            }
            #endregion
        }
        /// <summary>
        /// 总装新增单产品跳序处理方法,适用于10线
        /// </summary>
        public void ModifyAndNew10(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            #region 获得CurrUser
            int CreateUserID = 0;
            SyUserEx userEx = new SyUserEx();
            userEx.LoginID = loginid;
            if (userEx.Exist(SyUserEx._.LoginID))
            {
                userEx.Load(SyUserEx._.LoginID);
                CreateUserID = userEx.ID;
            }
            #endregion
            #region  获得主执行信息
            OpPlanExecutMainEx execute = new OpPlanExecutMainEx();
            execute.InternalCode = internalCode;
            if (execute.Exist(OpPlanExecutMainEx._.InternalCode))
            {
                execute.Load(OpPlanExecutMainEx._.InternalCode);
                // Same sequence as ModifyAndNew, but the second step is SaveDetail_ToDB11 instead
                // of SaveDetail_ToDB1.
                ModifyDetail_ToDB(execute.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, CreateUserID);
                SaveDetail_ToDB11(execute.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, CreateUserID);
            }
            #endregion
        }

        /// <summary>
        /// 将该产品执行明细中ExtendOne为0的记录更新为1
        /// </summary>
        public void ModifyDetail_ToDB(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            // The main record is looked up again from internalCode, and its ID, not the mainid
            // argument, selects the detail rows to retire.
            OpPlanExecutMainEx execute = new OpPlanExecutMainEx();
            execute.InternalCode = internalCode;
            if (execute.Exist(OpPlanExecutMainEx._.InternalCode))
            {
                execute.Load(OpPlanExecutMainEx._.InternalCode);
                OpPlanExecutDetailEx detailEx = new OpPlanExecutDetailEx();
                detailEx.PlanExecutMainID = execute.ID;
                if (detailEx.Exist(OpPlanExecutDetailEx._.PlanExecutMainID))
                {
                    OpPlanExecutDetailEx[] details = detailEx.LoadAll(OpPlanExecutDetailEx._.PlanExecutMainID);
                    if (details != null && details.Length > 0)
                    {
                        for (int i = 0; i < details.Length; i++)
                        {
                            // Each row marked "0" is changed to "1" and saved on its own, with no
                            // new rows added here; rows with any other value are left as they are.
                            if (details[i].ExtendOne.DropNullAndEmpty() == "0")
                            {
                                details[i].ExtendOne = "1";
                                details[i].Edited = true;
                                details[i].Save();
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 保存记录
        /// </summary>
        public void SaveToDB1(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            #region 获得CurrUser
            int CreateUserID = 0;
            SyUserEx userEx = new SyUserEx();
            userEx.LoginID = loginid;
            if (userEx.Exist(SyUserEx._.LoginID))
            {
                userEx.Load(SyUserEx._.LoginID);
                CreateUserID = userEx.ID;
            }
            #endregion
            #region 增加主记录
            // SaveMain_ToDB is called before the detail step because the detail step needs the ID
            // of the main record for this internal code.
            SaveMain_ToDB(planDetail, currRouting, internalCode, CreateUserID);
            #endregion

            #region 保存Detail
            // The main record is read back by internal code to get its ID. If no record exists for
            // the code at this point, no details are saved.
            OpPlanExecutMainEx execute = new OpPlanExecutMainEx();
            execute.InternalCode = internalCode;
            if (execute.Exist(OpPlanExecutMainEx._.InternalCode))
            {
                execute.Load(OpPlanExecutMainEx._.InternalCode);
                SaveDetail_ToDB1(execute.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, CreateUserID);
            }
            #endregion
        }
        #endregion
    }
}
