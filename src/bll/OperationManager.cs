/*
 * Builds the execution records for one unit: a main record keyed by its internal code, and one
 * detail row for each procedure of a routing, stamped with the operator's user ID. Each public
 * SaveToDB variant first resolves the login ID to a user ID. SaveToDB, SaveToDB2 and SaveToDB10
 * then insert the main record through SaveMain_ToDB, load it again by InternalCode to get its ID,
 * and pass that ID to a detail writer. SaveToDB3 and the OQCBad variants insert no main record and
 * only add details to one that already exists. The detail writers differ in how they flag the
 * current work part's row: passed, repair, or passed with first and last markers.
 */
using System;
using ga.dal;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    public partial class OperationManager
    {
        /// <summary>
        /// Creates the main record, then writes details in repair mode. The row for the current
        /// work part is marked IsRepair instead of passed.
        /// </summary>
        public void SaveToDB2(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {
            // Stays 0 when no user has this login ID, so the records are still saved, with creator
            // and operator ID 0.
            int userid = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userid = user.ID;
            }
            // The main record has to be saved before the InternalCode lookup below, otherwise
            // Exist finds nothing and no detail rows are written.
            SaveMain_ToDB(planDetail, currRouting, internalCode, userid);

            OpPlanExecutMainEx execut = new OpPlanExecutMainEx();
            execut.InternalCode = internalCode;
            if (execut.Exist("InternalCode"))
            {
                execut.Load("InternalCode");
                SaveDetail_ToDB2(execut.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userid);
            }
        }

        /// <summary>
        /// Inserts no main record, so nothing is written unless one already exists for
        /// internalCode. When it exists, ModifyDetail_ToDB runs before SaveDetail_ToDB3, and both
        /// get the same main ID and user ID.
        /// </summary>
        public void SaveToDB3(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            int userid = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userid = user.ID;
            }
            OpPlanExecutMainEx execut = new OpPlanExecutMainEx();
            execut.InternalCode = internalCode;
            if (execut.Exist("InternalCode"))
            {
                execut.Load("InternalCode");
                ModifyDetail_ToDB(execut.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, userid);
                SaveDetail_ToDB3(execut.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, userid);
            }
        }

        /// <summary>
        /// This is the usual path: insert the main record, then add one detail row per routing
        /// procedure, with the current work part's row marked passed.
        /// </summary>
        public void SaveToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode,string loginid)
        {
            int userid = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userid = user.ID;
            }
            // The new record's ID is not read from this call; it is found by the InternalCode
            // lookup that follows.
            SaveMain_ToDB(planDetail, currRouting, internalCode,userid);

            OpPlanExecutMainEx execut = new OpPlanExecutMainEx();
            execut.InternalCode = internalCode;
            if (execut.Exist("InternalCode"))
            {
                execut.Load("InternalCode");
                SaveDetail_ToDB(execut.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, userid);
            }
        }

        /// <summary>
        /// Same sequence as SaveToDB, but the details come from SaveDetail_ToDB10. That writer also
        /// passes the plan detail's material code when loading procedures, and it flags the first
        /// and last rows.
        /// </summary>
        public void SaveToDB10(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            int userid = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userid = user.ID;
            }
            SaveMain_ToDB(planDetail, currRouting, internalCode, userid);

            OpPlanExecutMainEx execut = new OpPlanExecutMainEx();
            execut.InternalCode = internalCode;
            if (execut.Exist("InternalCode"))
            {
                execut.Load("InternalCode");
                SaveDetail_ToDB10(execut.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, userid);
            }
        }

        /// <summary>
        /// Like SaveToDB but without inserting a main record. Details go onto an existing main
        /// record for internalCode, and nothing is written if there is none.
        /// </summary>
        public void SaveToDB_OQCBad(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            int userid = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userid = user.ID;
            }
            OpPlanExecutMainEx execut = new OpPlanExecutMainEx();
            execut.InternalCode = internalCode;
            if (execut.Exist("InternalCode"))
            {
                execut.Load("InternalCode");
                SaveDetail_ToDB(execut.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, userid);
            }
        }

        /// <summary>
        /// Combines the no-insert behaviour of SaveToDB_OQCBad with the material-code procedure
        /// load and first/last flags of SaveDetail_ToDB10.
        /// </summary>
        public void SaveToDB_OQCBad10(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            int userid = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userid = user.ID;
            }
            OpPlanExecutMainEx execut = new OpPlanExecutMainEx();
            execut.InternalCode = internalCode;
            if (execut.Exist("InternalCode"))
            {
                execut.Load("InternalCode");
                SaveDetail_ToDB10(execut.ID, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, userid);
            }
        }

        /// <summary>
        /// Inserts a fresh main record that links the plan detail, the internal code and the
        /// routing. It starts as not cross-repair, with a repair count of 0.
        /// </summary>
        public void SaveMain_ToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, string internalCode, int userID )
        {
            OpPlanExecutMainEx main = new OpPlanExecutMainEx();
            main.AssemblyPlanDetailID = planDetail.ID;
            main.InternalCode = internalCode;

            main.RoutingID = currRouting.ID;
            main.CreateUserID = userID;
            // Dates are stored as strings in local time. HH gives a 24-hour clock, so 2:05:09 PM
            // is written as 14:05:09.
            main.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            main.IsCrossRepair = false;
            main.RepairTimes = 0;
            main.Added = true;
            main.Save();
        }

        public void SaveDetail_ToDB(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            // A zero or negative main ID writes nothing.
            if (mainid > 0)
            {
                // Procedures are selected by routing ID alone. Each one becomes a detail row that
                // copies its procedure and work part fields, so the row keeps those values itself.
                BoRoutingProcedureEx[] procedures = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID);
                if (procedures != null && procedures.Length > 0)
                {
                    OpPlanExecutDetailEx detail;
                    foreach (BoRoutingProcedureEx procedure in procedures)
                    {
                        detail = new OpPlanExecutDetailEx();
                        detail.PlanExecutMainID = mainid;

                        detail.ProcedureID = procedure.boProcedureID;
                        detail.ProcedureCode = procedure.ProcedureCode;
                        detail.ProcedureName = procedure.ProcedureName;
                        detail.OrderNum = procedure.OrderNum;

                        detail.WorkPartID = procedure.WorkPartID;
                        detail.WorkPartCode = procedure.WorkPartCode;
                        detail.WorkPartName = procedure.WorkPartName;
                        detail.LowerFPY = procedure.LowerFPY;
                        detail.IsDataCollect = procedure.IsDataCollect;
                        detail.IsAutoReadLocalFile = procedure.IsAutoReadLocalFile;

                        // Only rows whose work part matches the current one count as passed.
                        // Example: procedures at work parts 5, 7 and 9 with a current work part of
                        // 7 give passed = false, true, false.
                        if (procedure.WorkPartID == currWorkPart.ID)
                        {
                            detail.IsPass = true;
                            detail.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            detail.CheckResult = true;
                        }
                        else
                        {
                            // Rows that do not match get no PassTime or CheckResult set here.
                            detail.IsPass = false;
                        }

                        detail.OperatorID = CreateUserID;
                        // DateTime.Now is read again for each field and each row, so OperatorDate
                        // can differ slightly from PassTime and between rows.
                        detail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        detail.IsRepair = false;
                        detail.RepairMarket = "";

                        detail.ExtendOne = "0";
                        detail.ExtendTwo = "0";
                        detail.Added = true;

                        detail.Save();
                    }
                }
            }
        }

        public void SaveDetail_ToDB10(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            if (mainid > 0)
            {
                // Unlike SaveDetail_ToDB, the load also takes the plan detail's material code, so
                // the procedure list can differ for the same routing.
                BoRoutingProcedureEx[] procedures = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID, planDetail.MaterialCode);//OQC->10无法通过工单号追加工艺，而应该根据物料代码追加
                if (procedures != null && procedures.Length > 0)
                {
                    // j is the 1-based position of the current row in the array order. It drives
                    // the first and last flags below.
                    int j = 0;
                    OpPlanExecutDetailEx detail;
                    foreach (BoRoutingProcedureEx procedure in procedures)
                    {
                        j++;
                        detail = new OpPlanExecutDetailEx();
                        detail.PlanExecutMainID = mainid;

                        detail.ProcedureID = procedure.boProcedureID;
                        detail.ProcedureCode = procedure.ProcedureCode;
                        detail.ProcedureName = procedure.ProcedureName;
                        detail.OrderNum = procedure.OrderNum;

                        detail.WorkPartID = procedure.WorkPartID;
                        detail.WorkPartCode = procedure.WorkPartCode;
                        detail.WorkPartName = procedure.WorkPartName;
                        detail.LowerFPY = procedure.LowerFPY;
                        detail.IsDataCollect = procedure.IsDataCollect;
                        detail.IsAutoReadLocalFile = procedure.IsAutoReadLocalFile;

                        if (procedure.WorkPartID == currWorkPart.ID)
                        {
                            detail.IsPass = true;
                            detail.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                            detail.CheckResult = true;
                        }
                        else
                        {
                            detail.IsPass = false;
                        }

                        detail.OperatorID = CreateUserID;
                        detail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        detail.IsRepair = false;
                        detail.RepairMarket = "";

                        detail.ExtendOne = "0";
                        detail.ExtendTwo = "0";
                        detail.Added = true;

                        // Example: with three procedures, the row with j = 1 gets
                        // F_IsFirstProcedure and the row with j = 3 gets F_IsLastProcedure.
                        if (j == 1)
                        {
                            detail.F_IsFirstProcedure = 1;
                        }
                        // A routing with a single procedure gets both flags on that one row. The
                        // flags follow the array order returned by the load, not the OrderNum
                        // values.
                        if (j == procedures.Length)
                        {
                            detail.F_IsLastProcedure = 1;
                        }

                        detail.Save();
                    }
                }
            }
        }

        public void SaveDetail_ToDB2(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            if (mainid > 0)
            {
                BoRoutingProcedureEx[] procedures = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID);
                if (procedures != null && procedures.Length > 0)
                {
                    OpPlanExecutDetailEx detail;
                    foreach (BoRoutingProcedureEx procedure in procedures)
                    {
                        detail = new OpPlanExecutDetailEx();
                        detail.PlanExecutMainID = mainid;

                        detail.ProcedureID = procedure.boProcedureID;
                        detail.ProcedureCode = procedure.ProcedureCode;
                        detail.ProcedureName = procedure.ProcedureName;
                        detail.OrderNum = procedure.OrderNum;

                        detail.WorkPartID = procedure.WorkPartID;
                        detail.WorkPartCode = procedure.WorkPartCode;
                        detail.WorkPartName = procedure.WorkPartName;
                        detail.LowerFPY = procedure.LowerFPY;
                        detail.IsDataCollect = procedure.IsDataCollect;
                        detail.IsAutoReadLocalFile = procedure.IsAutoReadLocalFile;

                        // No row is marked passed in this mode, not even the current work part's
                        // row.
                        detail.IsPass = false;
                        detail.OperatorID = CreateUserID;
                        detail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        // PassTime is still filled on every row, even though IsPass is false.
                        detail.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                        // Only the current work part's row is flagged as repair. Example: with
                        // work parts 5, 7 and 9 and a current work part of 9, only the third row
                        // gets IsRepair = true.
                        if (procedure.WorkPartID == currWorkPart.ID)
                        {
                            detail.IsRepair = true;
                        }
                        else
                        {
                            detail.IsRepair = false;
                        }
                        detail.RepairMarket = "";

                        detail.ExtendOne = "0";
                        detail.ExtendTwo = "0";
                        detail.Added = true;

                        detail.Save();
                    }
                }
            }
        }

    }
}
