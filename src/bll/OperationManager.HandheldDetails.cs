/*
 * Creates and updates the handheld execution-detail rows (OpPlanExecutDetailHHEx) that hang off a
 * plan execution main row. The four SaveDetail variants each read every procedure of a routing and
 * insert one detail row per procedure under a given main ID. They differ only in how rows on the
 * current work part are flagged: as passed with a check result, or as repair, or neither.
 * UpdateToDBHH and SaveRepair_ToDBHH instead find the user by login ID and the main row by
 * internal code, then mark the matching detail rows as passed. The insert methods therefore need
 * the main row saved first, while the update methods look it up themselves.
 */
using System;
using ralmevik.mes.dal;
using ga.dal;

namespace ralmevik.mes.bll
{
    public partial class OperationManager
    {
        /// <summary>
        /// Inserts one row per routing procedure. Rows whose work part equals currWorkPart get
        /// IsPass, PassTime and CheckResult set; the rest get only IsPass false, leaving PassTime
        /// and CheckResult at the new object's defaults. Example: procedures on work parts 3, 5, 3
        /// with currWorkPart.ID 3 give two passed rows and one unpassed row.
        /// </summary>
        public void SaveDetail_ToDBHH(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            // A non-positive main ID returns before any database read, so nothing is inserted and
            // no error is raised.
            if (mainid <= 0)
                return;
            // currRouting and currWorkPart are dereferenced without checks, so both must be
            // non-null.
            BoRoutingProcedureEx[] routingDetails = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID);
            // A null or empty procedure list ends the call quietly with no rows written.
            if (routingDetails == null || routingDetails.Length < 1)
                return;
            foreach (BoRoutingProcedureEx item in routingDetails)
            {
                // A new object is built for each procedure and flagged Added before Save, whereas
                // the update methods flag Edited on rows they loaded.
                OpPlanExecutDetailHHEx execDetail = new OpPlanExecutDetailHHEx();
                // Procedure, work part and quality settings are copied from the routing procedure,
                // so the row keeps the values as they were at insert time.
                execDetail.PlanExecutMainID = mainid;
                execDetail.ProcedureID = item.boProcedureID;
                execDetail.ProcedureCode = item.ProcedureCode;
                execDetail.ProcedureName = item.ProcedureName;
                execDetail.OrderNum = item.OrderNum;
                execDetail.WorkPartID = item.WorkPartID;
                execDetail.WorkPartCode = item.WorkPartCode;
                execDetail.WorkPartName = item.WorkPartName;
                execDetail.LowerFPY = item.LowerFPY;
                execDetail.IsDataCollect = item.IsDataCollect;
                execDetail.IsAutoReadLocalFile = item.IsAutoReadLocalFile;
                // The match is on work part, not on currRoutingProcedure, so every procedure
                // sharing that work part is marked passed.
                if (item.WorkPartID == currWorkPart.ID)
                {
                    execDetail.IsPass = true;
                    // Times are stored as text in year-month-day 24-hour form; PassTime and
                    // OperatorDate come from separate DateTime.Now calls and can differ by a
                    // fraction of a second.
                    execDetail.PassTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    execDetail.CheckResult = true;
                }
                else
                {
                    execDetail.IsPass = false;
                }
                execDetail.OperatorID = CreateUserID;
                execDetail.OperatorDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                execDetail.IsRepair = false;
                execDetail.RepairMarket = "";
                // Both extension fields start as the text "0" rather than empty.
                execDetail.ExtendOne = "0";
                execDetail.ExtendTwo = "0";
                execDetail.Added = true;
                execDetail.Save();
            }
        }

        /// <summary>
        /// Inserts the same per-procedure rows, but no row is marked passed. PassTime is still
        /// stamped on every row, and rows on currWorkPart get IsRepair true. Example: work parts 3,
        /// 5 with currWorkPart.ID 3 give one repair row and one plain row, both IsPass false.
        /// </summary>
        public void SaveDetail_ToDB2HH(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            // Same early exit on a non-positive main ID as the other insert variants.
            if (mainid <= 0)
                return;
            BoRoutingProcedureEx[] routingDetails = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID);
            if (routingDetails == null || routingDetails.Length < 1)
                return;
            foreach (BoRoutingProcedureEx item in routingDetails)
            {
                OpPlanExecutDetailHHEx execDetail = new OpPlanExecutDetailHHEx();
                execDetail.PlanExecutMainID = mainid;
                execDetail.ProcedureID = item.boProcedureID;
                execDetail.ProcedureCode = item.ProcedureCode;
                execDetail.ProcedureName = item.ProcedureName;
                execDetail.OrderNum = item.OrderNum;
                execDetail.WorkPartID = item.WorkPartID;
                execDetail.WorkPartCode = item.WorkPartCode;
                execDetail.WorkPartName = item.WorkPartName;
                execDetail.LowerFPY = item.LowerFPY;
                execDetail.IsDataCollect = item.IsDataCollect;
                execDetail.IsAutoReadLocalFile = item.IsAutoReadLocalFile;
                // IsPass is false for every row regardless of work part; only the repair flag
                // depends on the match below.
                execDetail.IsPass = false;
                execDetail.OperatorID = CreateUserID;
                execDetail.OperatorDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                execDetail.PassTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // A row is marked for repair when its work part equals currWorkPart's ID.
                if (item.WorkPartID == currWorkPart.ID)
                {
                    execDetail.IsRepair = true;
                }
                else
                {
                    execDetail.IsRepair = false;
                }
                execDetail.RepairMarket = "";
                execDetail.ExtendOne = "0";
                execDetail.ExtendTwo = "0";
                execDetail.Added = true;
                execDetail.Save();
            }
        }

        /// <summary>
        /// Produces the same field values as SaveDetail_ToDBHH; only the order of assignments
        /// differs, with IsRepair set before the work-part branch.
        /// </summary>
        public void SaveDetail_ToDB1HH(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            if (mainid <= 0)
                return;
            BoRoutingProcedureEx[] routingDetails = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID);
            if (routingDetails == null || routingDetails.Length < 1)
                return;
            foreach (BoRoutingProcedureEx item in routingDetails)
            {
                OpPlanExecutDetailHHEx execDetail = new OpPlanExecutDetailHHEx();
                execDetail.PlanExecutMainID = mainid;
                execDetail.ProcedureID = item.boProcedureID;
                execDetail.ProcedureCode = item.ProcedureCode;
                execDetail.ProcedureName = item.ProcedureName;
                execDetail.OrderNum = item.OrderNum;
                execDetail.WorkPartID = item.WorkPartID;
                execDetail.WorkPartCode = item.WorkPartCode;
                execDetail.WorkPartName = item.WorkPartName;
                execDetail.LowerFPY = item.LowerFPY;
                execDetail.IsDataCollect = item.IsDataCollect;
                execDetail.IsAutoReadLocalFile = item.IsAutoReadLocalFile;
                execDetail.OperatorID = CreateUserID;
                execDetail.OperatorDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Repair is cleared on every row here, including the passed ones.
                execDetail.IsRepair = false;
                if (item.WorkPartID == currWorkPart.ID)
                {
                    execDetail.IsPass = true;
                    execDetail.PassTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    execDetail.CheckResult = true;
                }
                else
                {
                    execDetail.IsPass = false;
                }
                execDetail.RepairMarket = "";
                execDetail.ExtendOne = "0";
                execDetail.ExtendTwo = "0";
                execDetail.Added = true;
                execDetail.Save();
            }
        }

        /// <summary>
        /// Like SaveDetail_ToDB2HH but without stamping PassTime, so every row is unpassed and only
        /// rows on currWorkPart carry IsRepair true.
        /// </summary>
        public void SaveDetail_ToDB3HH(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            if (mainid <= 0)
                return;
            BoRoutingProcedureEx[] routingDetails = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID);
            if (routingDetails == null || routingDetails.Length < 1)
                return;
            foreach (BoRoutingProcedureEx item in routingDetails)
            {
                OpPlanExecutDetailHHEx execDetail = new OpPlanExecutDetailHHEx();
                execDetail.PlanExecutMainID = mainid;
                execDetail.ProcedureID = item.boProcedureID;
                execDetail.ProcedureCode = item.ProcedureCode;
                execDetail.ProcedureName = item.ProcedureName;
                execDetail.OrderNum = item.OrderNum;
                execDetail.WorkPartID = item.WorkPartID;
                execDetail.WorkPartCode = item.WorkPartCode;
                execDetail.WorkPartName = item.WorkPartName;
                execDetail.LowerFPY = item.LowerFPY;
                execDetail.IsDataCollect = item.IsDataCollect;
                execDetail.IsAutoReadLocalFile = item.IsAutoReadLocalFile;
                execDetail.OperatorID = CreateUserID;
                execDetail.OperatorDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // Same work-part match as the other variants decides the repair flag.
                if (item.WorkPartID == currWorkPart.ID)
                {
                    execDetail.IsRepair = true;
                }
                else
                {
                    execDetail.IsRepair = false;
                }
                execDetail.IsPass = false;
                execDetail.RepairMarket = "";
                execDetail.ExtendOne = "0";
                execDetail.ExtendTwo = "0";
                execDetail.Added = true;
                execDetail.Save();
            }
        }

        /// <summary>
        /// Marks the detail rows for one procedure and work part under the main row found by
        /// internalCode as passed and not in repair. It also records the resolved user as operator.
        /// </summary>
        public void UpdateToDBHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            // Stays 0 when no user has this login ID, and rows are then saved with operator 0.
            int userID = 0;
            int opPlanMainID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            // Exist checks for a row by the named column before Load fills the object from it, so
            // Load only runs when a match is known.
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            OpPlanExecutMainHHEx main = new OpPlanExecutMainHHEx();
            main.InternalCode = internalCode;
            if (main.Exist("InternalCode"))
            {
                main.Load("InternalCode");
                opPlanMainID = main.ID;
            }

            // When no main row matches internalCode, opPlanMainID stays 0, so the lookup
            // runs with main ID 0 rather than being skipped as in SaveRepair_ToDBHH.
            OpPlanExecutDetailHHEx[] executDetails = new OpPlanExecutDetailHHEx().LoadbyInf(opPlanMainID, currRoutingProcedure.boProcedureID, currWorkPart.ID);
            // A null result skips the update; an empty array simply loops zero times.
            if (executDetails != null)
            {
                foreach (OpPlanExecutDetailHHEx item in executDetails)
                {
                    // Overwrites whatever an insert variant set, so a row flagged for repair by
                    // SaveDetail_ToDB2HH or SaveDetail_ToDB3HH ends up passed with IsRepair false.
                    item.IsPass = true;
                    item.PassTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    item.CheckResult = true;
                    item.OperatorDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    item.OperatorID = userID;
                    item.IsRepair = false;
                    // Edited marks the loaded row as an existing one before Save, unlike the Added
                    // flag used on inserts.
                    item.Edited = true;
                    item.Save();
                }
            }
        }

        /// <summary>
        /// Does the same pass update as UpdateToDBHH, but only when a main row matches
        /// internalCode; otherwise nothing happens. When the detail lookup returns null, it hands
        /// off to SaveRepairDetail_ToDBHH instead.
        /// </summary>
        public void SaveRepair_ToDBHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }
            OpPlanExecutMainHHEx main = new OpPlanExecutMainHHEx();
            main.InternalCode = internalCode;
            if (main.Exist("InternalCode"))
            {
                main.Load("InternalCode");
                // Lookup is by main ID, the current procedure's boProcedureID and the work part ID
                // together.
                OpPlanExecutDetailHHEx[] executDetails = new OpPlanExecutDetailHHEx().LoadbyInf(main.ID, currRoutingProcedure.boProcedureID, currWorkPart.ID);
                if (executDetails != null)
                {
                    foreach (OpPlanExecutDetailHHEx item in executDetails)
                    {
                        item.IsPass = true;
                        item.PassTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.CheckResult = true;
                        item.OperatorDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.OperatorID = userID;
                        item.IsRepair = false;
                        item.Edited = true;
                        item.Save();
                    }
                }
                else {
                    // Passes the loaded main object and the resolved user ID along. A non-null but
                    // empty array reaches neither branch's writes, so nothing is saved in that
                    // case.
                    SaveRepairDetail_ToDBHH(main, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, userID);
                }
            }
        }
    }
}
