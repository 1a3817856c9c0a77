/*
 * Builds and updates the per-procedure execution records that track one item, identified by its
 * internal code, through its routing, and offers a few lookup helpers for materials and internal
 * codes. The three SaveDetail variants copy every procedure of a routing into new detail rows
 * under an existing main record. They differ in how the current work part's row is flagged and,
 * for one, in passing the material code to the routing loader. UpdateToDB and SaveRepair_ToDB find
 * rows already written for the current procedure and work part and mark them passed.
 * SaveRepair_ToDB falls back to SaveRepairDetail_ToDB, which inserts a single repair row, when
 * that lookup returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ga.dal;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    public partial class OperationManager
    {
        //将半成品的工艺路线保存到加工执行记录表里（针对产品）
        public void SaveDetail_ToDB1(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting,
            BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            // A non-positive main ID means there is no parent record, so nothing is written; a
            // null or empty routing also writes nothing. Otherwise one new row is inserted per
            // routing procedure, copying that procedure's procedure and work part data.
            if (mainid <= 0)
                return;
            BoRoutingProcedureEx[] routingDetails = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID);
            if (routingDetails == null || routingDetails.Length < 1)
                return;

            foreach (BoRoutingProcedureEx item in routingDetails)
            {
                OpPlanExecutDetailEx execDetail = new OpPlanExecutDetailEx();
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
                // Each DateTime.Now call is formatted to whole seconds on its own, so OperatorDate
                // and PassTime on the same row can differ by one second when the calls straddle a
                // second boundary.
                execDetail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                execDetail.IsRepair = false;

                // Matching is by work part only, so if several procedures sit at the current work
                // part, all of their rows start passed. Example: procedures at work parts 5, 7 and
                // 9 with current work part 7 give rows not passed, passed, not passed.
                if (item.WorkPartID == currWorkPart.ID) //对于当前工作站设置相应的值
                {
                    execDetail.IsPass = true;
                    execDetail.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    execDetail.CheckResult = true;
                }
                else
                {
                    execDetail.IsPass = false;
                }
                // Every new row gets the same defaults: empty repair text and "0" in both
                // extension fields.
                execDetail.RepairMarket = "";
                execDetail.ExtendOne = "0";
                execDetail.ExtendTwo = "0";
                execDetail.Added = true;
                execDetail.Save();
            }
            return;
        }

        //将成品的工艺路线保存到加工执行记录表里（针对半成品）
        public void SaveDetail_ToDB11(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, 
            BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            if (mainid <= 0)
                return;
            // planDetail.MaterialCode is also handed to the routing loader, so planDetail must be
            // non-null here. Everything after this call matches SaveDetail_ToDB1.
            BoRoutingProcedureEx[] routingDetails = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID,planDetail.MaterialCode);
            if (routingDetails == null || routingDetails.Length < 1)
                return;

            foreach (BoRoutingProcedureEx item in routingDetails)
            {
                OpPlanExecutDetailEx execDetail = new OpPlanExecutDetailEx();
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
                execDetail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                execDetail.IsRepair = false;
                if (item.WorkPartID == currWorkPart.ID) //对于当前工作站设置相应的值
                {
                    execDetail.IsPass = true;
                    execDetail.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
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
            return;
        }

        //将成品的工艺路线保存到加工执行记录表里(针对产品，但所有的工艺步骤均未生成)
        public void SaveDetail_ToDB3(int mainid, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting,
            BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            if (mainid <= 0)
                return;
            BoRoutingProcedureEx[] routingDetails = new BoRoutingProcedureEx().LoadAllByRoutingID(currRouting.ID);
            if (routingDetails == null || routingDetails.Length < 1)
                return;

            foreach (BoRoutingProcedureEx item in routingDetails)
            {
                OpPlanExecutDetailEx execDetail = new OpPlanExecutDetailEx();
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
                execDetail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                // No row starts passed in this variant. The current work part's row is flagged as
                // a repair and all others as normal, IsPass is false on every row, and no pass
                // time or check result is set.
                if (item.WorkPartID == currWorkPart.ID) //对于当前工作站设置相应的值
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
            return;
        }

        //对于已经有生成的工艺记录调用工艺检验时同时更新该记录
        public int UpdateToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            // Stays 0 when no matching detail rows exist. Otherwise it holds the result of the
            // last Edit2 call.
            int result = 0;
            try
            {
                // Zero is kept for the user when the login ID is not found, and for the main ID
                // when the internal code is not found. The row lookup then still runs with main ID
                // 0 instead of stopping.
                int userID = 0;
                int opPlanMainID = 0;
                SyUserEx user = new SyUserEx();
                user.LoginID = loginid;
                if (user.Exist("LoginID"))
                {
                    user.Load("LoginID");
                    userID = user.ID;
                }
                OpPlanExecutMainEx main = new OpPlanExecutMainEx();
                main.InternalCode = internalCode;
                if (main.Exist("InternalCode"))
                {
                    main.Load("InternalCode");
                    opPlanMainID = main.ID;
                }

                // Rows are matched on main record, procedure and work part together. Each match is
                // overwritten as passed by the current user, which also clears a repair flag such
                // as the one SaveDetail_ToDB3 sets on the current work part's row.
                OpPlanExecutDetailEx[] executDetails = new OpPlanExecutDetailEx().LoadbyInf(opPlanMainID,
                    currRoutingProcedure.boProcedureID, currWorkPart.ID);
                if (executDetails != null)
                {
                    foreach (OpPlanExecutDetailEx item in executDetails)
                    {
                        item.IsPass = true;
                        item.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.CheckResult = true;
                        item.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.OperatorID = userID;
                        item.IsRepair = false;
                        item.Edited = true;
                        result = item.Edit2();
                    }
                }
            }
            catch (Exception)
            {
                // The original exception is rethrown unchanged, so callers see the same error they
                // would see without the try block.
                throw;
            }
            return result;
        }

        /// <summary>
        /// Resolves the user the same way as UpdateToDB, but does nothing at all when the internal
        /// code has no main record. Found rows are marked passed and written through Save instead
        /// of Edit2, and no result is returned.
        /// </summary>
        public void SaveRepair_ToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            int userID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                userID = user.ID;
            }

            OpPlanExecutMainEx main = new OpPlanExecutMainEx();
            main.InternalCode = internalCode;
            if (main.Exist("InternalCode"))
            {
                main.Load("InternalCode");

                OpPlanExecutDetailEx[] oplandetails = new OpPlanExecutDetailEx().LoadbyInf(main.ID, currRoutingProcedure.boProcedureID, currWorkPart.ID);
                // Only a null result leads to inserting a new repair row. An empty array passes
                // this check, runs no iterations and writes nothing.
                if (oplandetails != null)
                {
                    foreach (OpPlanExecutDetailEx item in oplandetails)
                    {
                        item.IsPass = true;
                        item.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.CheckResult = true;
                        item.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.OperatorID = userID;
                        item.IsRepair = false;
                        item.Edited = true;
                        item.Save();
                    }
                }
                else
                {
                    // The user ID resolved above, which is 0 if the login was unknown, becomes the
                    // new row's operator.
                    SaveRepairDetail_ToDB(main, planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode,userID);
                }
            }
        }

        //工艺检验：保存返修的记录
        public void SaveRepairDetail_ToDB(OpPlanExecutMainEx main, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting,
            BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode,int CreateUserID)
        {
            // Writes one row for the current procedure at the current work part, already passed
            // and flagged as a repair, whereas the SaveDetail variants write one row per routing
            // procedure. A main record with a non-positive ID writes nothing.
            if (main.ID <= 0)
                return;

            OpPlanExecutDetailEx execDetail = new OpPlanExecutDetailEx();
            execDetail.PlanExecutMainID = main.ID;
            // Procedure fields come from the routing procedure, while the work part ID, code and
            // name come from currWorkPart rather than from the procedure.
            execDetail.ProcedureID = currRoutingProcedure.boProcedureID;
            execDetail.ProcedureCode = currRoutingProcedure.ProcedureCode;
            execDetail.ProcedureName = currRoutingProcedure.ProcedureName;
            execDetail.OrderNum = currRoutingProcedure.OrderNum;
            execDetail.WorkPartID = currWorkPart.ID;
            execDetail.WorkPartCode = currWorkPart.WorkPartCode;
            execDetail.WorkPartName = currWorkPart.WorkPartName;
            execDetail.LowerFPY = currRoutingProcedure.LowerFPY;
            execDetail.IsDataCollect = currRoutingProcedure.IsDataCollect;
            execDetail.IsAutoReadLocalFile = currRoutingProcedure.IsAutoReadLocalFile;
            execDetail.IsPass = true;
            execDetail.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            execDetail.CheckResult = true;
            execDetail.OperatorID = CreateUserID;
            execDetail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            execDetail.IsRepair = true;
            execDetail.RepairMarket = "";
            execDetail.ExtendOne = "0";
            execDetail.ExtendTwo = "0";
            execDetail.Added = true;
            execDetail.Save();
        }

        public void QlBadAcquisition_Save(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure,
            BoWorkPartEx currWorkPart, string internalCode, QlBadAcquisitionEx qc,string loginid)
        {
            // Only the quality record is saved; a null record is ignored and no execution detail
            // is touched.
            if (qc != null)
            {
                qc.Save();
            }
        }

        #region 物料维护
        //【查询】批号料号
        public BaTanapaEx[] BaTanapa_LoadAllTanapa(QueryTreeNode queryTreeNode, string loginID)
        {
            // The tree node's Original must be a material with a positive ID. Any other object
            // yields null rather than an empty array.
            BaMaterialEx Material = queryTreeNode.Original as BaMaterialEx;
            if (Material == null || Material.ID <= 0) return null;

            return new BaTanapaEx().LoadAllByProductID(Material.ID, 0);
        }

        //【查询】SN规则
        public BaSnRuleEx[] BaSnRule_LoadAllSnRule(QueryTreeNode queryTreeNode, string loginID)
        {
            // Uses the same guard as BaTanapa_LoadAllTanapa, then loads the SN rules for that
            // material ID.
            BaMaterialEx Material = queryTreeNode.Original as BaMaterialEx;
            if (Material == null || Material.ID <= 0) return null;

            return new BaSnRuleEx().LoadAllByProductID(Material.ID);
        }
        #endregion

        #region 内码获取
        //内码领取查询
        public List<BaInternalCodePublishEx> BaInternalCodePublish_LoadAll(Filter filter, string loginid)
        {
            // With no filter the query uses today. Otherwise the filter's "Date" entry is
            // converted with Convert.ToDateTime, which throws if the value cannot be read as a
            // date.
            DateTime dtime;
            string strdate = "";
            if (filter == null)
            {
                dtime = System.DateTime.Now;
            }
            else
            {
                dtime = Convert.ToDateTime(filter.Get("Date"));
            }
            // Only the date part is kept, so 09:00 and 23:59 on the same day produce the same
            // query string.
            strdate = dtime.ToString("yyyy-MM-dd");

            BaInternalCodePublishEx[] codeList = new BaInternalCodePublishEx().GetCodeByDate(strdate);
            // A null result from the lookup is passed on as null instead of an empty list.
            if (codeList == null)
                return null;

            return codeList.ToList();
        }

        //内码下发
        public void PublishInternalCode(Filter filter, string loginid)
        {           
        }
        #endregion
    }
}
