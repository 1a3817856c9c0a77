/*
 * Records handheld production-batch progress in the database. Each public entry point looks up the
 * operator's user ID by login ID, finds the batch main row by its internal code, then writes step
 * rows for that main row. A step row whose ExtendOne is "0" belongs to the current set; retiring a
 * row sets it to "1" and saves it, and some paths then write fresh "0" rows. Some entry points
 * first add a main row through SaveMain_ToDBHH or SaveMain_ToDB. The methods share no fields, only
 * rows reached through the internal code, so the main row must exist before any step rows can be
 * written.
 */
using System;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    public partial class OperationManager
    {
        //修改-抽屉页面-保存首工序数据获取生产批次信息
        public void ModifyDetail_ToDB_AssemblyHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {
            // Set to false once the entry for the current procedure is copied. Entries met before
            // it are treated as passed steps, and entries after it as steps still to do. This
            // relies on the order of the array loaded below.
            bool isBeforeCurrentProcedure = true;
            // Stays 0 when the login ID matches no user, so rows are still saved, with operator 0,
            // instead of the call failing.
            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            // The internal code is the only link to the batch. If no main row has this code, the
            // method returns without writing anything.
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                //FromDB
                //生产批次信息表
                OpPlanExecutDetailHHEx detailQuery = new OpPlanExecutDetailHHEx();
                detailQuery.PlanExecutMainID = hhMain.ID;
                // Checks that step rows exist for this main row before loading them; with none,
                // nothing is retired or copied.
                if (detailQuery.Exist("PlanExecutMainID"))
                {
                    // Example: rows for steps A, B and C in that order, with B the current
                    // procedure. A's copy is marked passed and keeps its old times. B's copy is
                    // marked passed with the current time, and the flag flips. C's copy is marked
                    // not passed.
                    OpPlanExecutDetailHHEx[] details= new OpPlanExecutDetailHHEx().OpPlanExecutDetailHHEx_By_pPlanExecutMainID(hhMain.ID);
                    if (details != null)
                    {
                        if (details.Length > 0)
                        {
                            for (int i = 0; i < details.Length; i++)
                            {
                                // Only rows in the current set are handled, so rows retired by
                                // earlier calls are left alone.
                                if (StringExtend.DropNullAndEmpty(details[i].ExtendOne) == "0")
                                {
                                    // The row is retired and saved before its copy is added. The
                                    // copy is not in the loaded array, so this loop never reaches
                                    // it again.
                                    details[i].ExtendOne = "1";
                                    details[i].Edited = true;
                                    details[i].Save();
                                    //复制一条
                                    if (isBeforeCurrentProcedure)
                                    {
                                        // The copy is a passed step. The step fields are carried
                                        // over, but the operator becomes the caller rather than
                                        // whoever did the step before.
                                        OpPlanExecutDetailHHEx detailCopy=new OpPlanExecutDetailHHEx();
                                        detailCopy.TS = details[i].TS;
                                        detailCopy.PlanExecutMainID = details[i].PlanExecutMainID;
                                        detailCopy.ProcedureID = details[i].ProcedureID;
                                        detailCopy.ProcedureCode = details[i].ProcedureCode;
                                        detailCopy.ProcedureName = details[i].ProcedureName;
                                        detailCopy.OrderNum = details[i].OrderNum;
                                        detailCopy.WorkPartID = details[i].WorkPartID;
                                        detailCopy.WorkPartCode = details[i].WorkPartCode;
                                        detailCopy.WorkPartName = details[i].WorkPartName;
                                        detailCopy.LowerFPY = details[i].LowerFPY;
                                        detailCopy.IsDataCollect = details[i].IsDataCollect;
                                        detailCopy.IsAutoReadLocalFile = details[i].IsAutoReadLocalFile;
                                        detailCopy.OperatorID = userID;
                                        detailCopy.RepairMarket = "";
                                        // Setting ExtendOne and ExtendTwo to "0" puts the copy in
                                        // the new current set, so the next retirement pass will
                                        // retire it in turn.
                                        detailCopy.ExtendOne = "0";
                                        detailCopy.ExtendTwo = "0";
                                        detailCopy.IsPass = true;
                                        detailCopy.CheckResult = true;
                                        detailCopy.IsRepair = false;
                                        //第一道工序
                                        if (details[i].ProcedureID == currRoutingProcedure.boProcedureID)
                                        {
                                            // Local time on a 24-hour clock with whole seconds,
                                            // stored as text in the same format the main row uses
                                            // for CreateDate.
                                            detailCopy.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            detailCopy.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                            isBeforeCurrentProcedure = false;
                                        }
                                        else
                                        {
                                            // Earlier steps keep the times they were first passed,
                                            // so redoing the current step does not rewrite their
                                            // history.
                                            detailCopy.OperatorDate = details[i].OperatorDate;
                                            detailCopy.PassTime = details[i].PassTime;
                                        }
                                        detailCopy.Added = true;
                                        detailCopy.Save();
                                    }
                                    else
                                    {
                                        // A step after the current one is reset to pending, so it
                                        // must be done again.
                                        OpPlanExecutDetailHHEx detailCopy = new OpPlanExecutDetailHHEx();
                                        detailCopy.TS = details[i].TS;
                                        detailCopy.PlanExecutMainID = details[i].PlanExecutMainID;
                                        detailCopy.ProcedureID = details[i].ProcedureID;
                                        detailCopy.ProcedureCode = details[i].ProcedureCode;
                                        detailCopy.ProcedureName = details[i].ProcedureName;
                                        detailCopy.OrderNum = details[i].OrderNum;
                                        detailCopy.WorkPartID = details[i].WorkPartID;
                                        detailCopy.WorkPartCode = details[i].WorkPartCode;
                                        detailCopy.WorkPartName = details[i].WorkPartName;
                                        detailCopy.LowerFPY = details[i].LowerFPY;
                                        detailCopy.IsDataCollect = details[i].IsDataCollect;
                                        detailCopy.IsAutoReadLocalFile = details[i].IsAutoReadLocalFile;
                                        detailCopy.OperatorID = userID;
                                        // The operator date is now, but PassTime is null and both
                                        // result flags are false until the step is done again.
                                        detailCopy.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                        detailCopy.RepairMarket = "";
                                        detailCopy.IsPass = false;
                                        detailCopy.PassTime = null;
                                        detailCopy.CheckResult = false;
                                        detailCopy.IsRepair = false;
                                        detailCopy.ExtendOne = "0";
                                        detailCopy.ExtendTwo = "0";
                                        detailCopy.Added = true;
                                        detailCopy.Save();
                                    }                                   
                                }
                            }

                        }
                    }
                }
            }
        }

        //修改-抽屉页面-保存首工序数据获取生产批次信息
        public void ModifyAndNewHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {
            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                // Runs the retirement before the new save, so the retirement sees only rows that
                // existed before this call.
                hhMain.Load("InternalCode");
                //FromDB
                //生产批次信息表
 
                    ModifyDetail_ToDBHH(hhMain.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
                    
                    SaveDetail_ToDB1HH(hhMain.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
            }
        }

        //修改-抽屉页面-保存首工序数据获取生产批次信息
        public void ModifyDetail_ToDBHH(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,int CreateUserID)
        {
            // Finds the main row again by internal code and uses that row's ID to select the step
            // rows.
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                //FromDB
                //生产批次信息表
                OpPlanExecutDetailHHEx detailQuery = new OpPlanExecutDetailHHEx();
                detailQuery.PlanExecutMainID = hhMain.ID;
                if (detailQuery.Exist("PlanExecutMainID"))
                {
                    // Loads every step row of the main row. Unlike ModifyDetail_ToDB_AssemblyHH,
                    // this pass only retires rows and adds no copies.
                    OpPlanExecutDetailHHEx[] details = detailQuery.LoadAll("PlanExecutMainID");
                    if (details != null)
                    {
                        if (details.Length > 0)
                        {
                            for (int i = 0; i < details.Length; i++)
                            {
                                // Rows already retired are skipped, so calling this twice in a row
                                // changes nothing the second time.
                                if (StringExtend.DropNullAndEmpty(details[i].ExtendOne) == "0")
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
        }
        /// <summary>
        /// Saves the main row through SaveMain_ToDB, then looks it up by internal code to write the
        /// step rows through SaveDetail_ToDB1HH. Nothing is retired first.
        /// </summary>
        public void SaveToDB1HH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {
            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            // Runs before the lookup, so a brand-new internal code already has a main row when the
            // check below runs.
            SaveMain_ToDB(planDetail, currRouting, internalCode,userID);
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                // Uses the ID of the row that Load finds by internal code, not an ID returned by
                // the save above.
                SaveDetail_ToDB1HH(hhMain.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
            }
        }

        /// <summary>
        /// 熔锡
        /// </summary>
        /// <param name="planDetail"></param>
        /// <param name="currRouting"></param>
        /// <param name="currRoutingProcedure"></param>
        /// <param name="currWorkPart"></param>
        /// <param name="internalCode"></param>
        public void SaveToDB2HH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {

            // Example: when the login ID matches no user, the new main row and its step rows are
            // saved with user 0.
            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            // Adds a new main row on every call with no check for an existing one, so repeated
            // calls with the same code add more main rows.
            SaveMain_ToDBHH(planDetail, currRouting, internalCode,userID);
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                // Step rows are written through SaveDetail_ToDB2HH for the main row that the
                // lookup finds.
                SaveDetail_ToDB2HH(hhMain.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
            }
        }

        /// <summary>
        /// 首引脚保存一条数据
        /// </summary>
        /// <param name="planDetail"></param>
        /// <param name="currRouting"></param>
        /// <param name="currRoutingProcedure"></param>
        /// <param name="currWorkPart"></param>
        /// <param name="internalCode"></param>
        public void SaveToDB3HH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {
            // Adds no main row. The batch must already exist, or nothing is saved.
            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            //FromDB
            //生产批次信息表
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                // The current set is retired before SaveDetail_ToDB3HH writes the new rows.
                ModifyDetail_ToDBHH(hhMain.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
                SaveDetail_ToDB3HH(hhMain.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
            }
        }

        /// <summary>
        /// 引脚成形
        /// </summary>
        /// <param name="planDetail"></param>
        /// <param name="currRouting"></param>
        /// <param name="currRoutingProcedure"></param>
        /// <param name="currWorkPart"></param>
        /// <param name="internalCode"></param>
        public void SaveToDBHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {
            // Same sequence as SaveToDB2HH (user, new main row, lookup, step rows), except the
            // step rows go through SaveDetail_ToDBHH.
            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            // Adds a new main row every time, as in SaveToDB2HH.
            SaveMain_ToDBHH(planDetail, currRouting, internalCode,userID);
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                SaveDetail_ToDBHH(hhMain.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
            }
        }
        /// <summary>
        /// Adds no main row and retires nothing. Step rows are written only if the batch already
        /// exists, and they sit alongside any rows still in the current set.
        /// </summary>
        public void SaveToDB_OQCBadHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {

            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.InternalCode = internalCode;
            // A missing internal code makes this a silent no-op, and the caller is not told.
            if (hhMain.Exist("InternalCode"))
            {
                hhMain.Load("InternalCode");
                SaveDetail_ToDBHH(hhMain.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
            }
        }

        /// <summary>
        /// Always adds a new main row for the internal code, assembly plan detail and routing
        /// given.
        /// </summary>
        public void SaveMain_ToDBHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, string internalCode,int userID)
        {
            OpPlanExecutMainHHEx hhMain = new OpPlanExecutMainHHEx();
            hhMain.AssemblyPlanDetailID = planDetail.ID;
            hhMain.InternalCode = internalCode;
            hhMain.RoutingID = currRouting.ID;
            hhMain.CreateUserID = userID;
            hhMain.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // New batches start with no cross repair and a repair count of 0.
            hhMain.IsCrossRepair = false;
            hhMain.RepairTimes = 0;
            // The Added flag makes Save insert a row rather than update one, so no existing main
            // row is changed.
            hhMain.Added = true;
            hhMain.Save();
        }
    }
}
