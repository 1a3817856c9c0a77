/*
 * Records handheld production progress and packing through data-access entity classes and raw SQL.
 * The repair path adds one passed detail row under an execution main. The inspection path finds
 * the operator by login and finds the execution main by internal code, or through an
 * SN-to-internal-code mapping. It then marks the matching procedure and work-part details as
 * passed and saves the defect record. Packing replaces a header's detail rows, unpacking strips a
 * box barcode and its child rows, and the pack list joins headers to plan details.
 */
using System;
using ralmevik.mes.dal;
using ga.dal;
using System.Data;

namespace ralmevik.mes.bll
{
    public partial class OperationManager    
    {
        /// <summary>
        /// Builds a new detail under the main from the current procedure's identity and flags and
        /// the work part's identity, stamped as passed, checked and repaired by the given user.
        /// </summary>
        public void SaveRepairDetail_ToDBHH(OpPlanExecutMainHHEx main, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            // A main with no positive ID cannot own detail rows, so nothing is written.
            if (main.ID <= 0) return;
            OpPlanExecutDetailHHEx execDetail = new OpPlanExecutDetailHHEx();
            execDetail.PlanExecutMainID = main.ID;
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
            // Both timestamps are stored as text in yyyy-MM-dd HH:mm:ss form, each from its own
            // clock read.
            execDetail.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            execDetail.CheckResult = true;
            execDetail.OperatorID = CreateUserID;
            execDetail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            execDetail.IsRepair = true;
            execDetail.RepairMarket = "";
            execDetail.ExtendOne = "0";
            execDetail.ExtendTwo = "0";

            execDetail.Added = true; execDetail.Save();

        }

        /// <summary>
        /// Closes out an inspection step for one unit. userID stays 0 when no user has the given
        /// LoginID, so updated details then carry operator 0.
        /// </summary>
        public void QlBadAcquisition_SaveHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, QlBadAcquisitionEx qc, string loginid)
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
            // internalCode is first tried as the execution main's own internal code.
            if (main.Exist("InternalCode"))
            {
                main.Load("InternalCode");
                //找到工序 
                OpPlanExecutDetailHHEx[] details = new OpPlanExecutDetailHHEx().LoadbyInf(main.ID, currRoutingProcedure.boProcedureID, currWorkPart.ID);
                // A null result from LoadbyInf leaves every detail untouched.
                if (details != null)
                {
                    foreach (var item in details)
                    {
                        item.IsPass = true;
                        item.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.CheckResult = true;
                        item.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.OperatorID = userID;
                        // Any matching detail ends with IsRepair false, including one that
                        // SaveRepairDetail_ToDBHH wrote as a repair.
                        item.IsRepair = false;
                        item.Edited = true; item.Save();
                    }
                }

            }
            else
            {
                //检查维修品
                BaInternalAndSNCodeEx baSNCode = new BaInternalAndSNCodeEx();
                baSNCode.SNCode = internalCode;
                // When no main has that internal code, the value is treated as an SN code and
                // mapped to an internal code. If neither lookup matches, no detail is updated.
                if (baSNCode.Exist("SNCode"))
                {
                    baSNCode.Load("SNCode");
                    OpPlanExecutMainHHEx repairMain = new OpPlanExecutMainHHEx();
                    repairMain.InternalCode = baSNCode.InternalCode.DropNullAndEmpty();
                    if (repairMain.Exist("InternalCode"))
                    {
                        repairMain.Load("InternalCode");                        
                        OpPlanExecutDetailHHEx[] details = new OpPlanExecutDetailHHEx().LoadbyInf(repairMain.ID, currRoutingProcedure.boProcedureID, currWorkPart.ID);
                        if (details != null)
                        {
                            foreach (var item in details)
                            {
                                item.IsPass = true;
                                item.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                item.CheckResult = true;
                                item.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                item.OperatorID = userID;
                                item.IsRepair = false;
                                item.Edited = true; item.Save();
                            }
                        }
                    }
                }
            }

            // The defect record is saved whatever the lookups found, after any detail updates.
            if (qc != null) { qc.Save(); }

        }

        //组箱
        public void SaveToDBPack(OpPackageMainEx packmain, OpPackageDetailEx[] packDetails)
        {
            // The header is looked up by plan detail ID. packmain itself is saved only when no
            // header exists yet.
            OpPackageMainEx packHeader = new OpPackageMainEx();
            packHeader.AssemblyPlanDetailID = packmain.AssemblyPlanDetailID;
            if (packHeader.Exist("AssemblyPlanDetailID"))
            {
                packHeader.Load("AssemblyPlanDetailID");
                // Old detail rows are deleted before the new ones are inserted, so the call
                // replaces rather than appends. An empty packDetails array leaves the header with
                // no details.
                new OpPackageDetailEx().DelbyPack(packHeader.ID);

                foreach (var item in packDetails)
                {
                    item.PackMainID = packHeader.ID;
                    item.Added = true;
                    item.Save();
                }
            }
            else
            {
                packmain.Save();                 
                // The lookup is repeated after saving to load the stored header and its ID. If it
                // still finds nothing, no details are written.
                if (packHeader.Exist("AssemblyPlanDetailID"))
                {
                    packHeader.Load("AssemblyPlanDetailID");
                    new OpPackageDetailEx().DelbyPack(packHeader.ID);
                    foreach (var item in packDetails)
                    {
                        item.PackMainID = packHeader.ID;
                        item.Added = true;
                        item.Save();
                    }
                }
            }
      
        }

        //拆箱
        public string UnPack(string orderid, string boxbarcode)
        {
            string message = string.Empty;
            DbOperationHelper dbHelper = new DbOperationHelper();
            // Single quotes in the barcode are doubled so the value stays inside the SQL literal,
            // and a null barcode becomes empty. Only details whose header still exists are found.
            string sqlFindBox = string.Format("select d.ID from opPackageMain m,opPackageDetail d  where  d.PackMainID=m.ID  and d.BoxBarcode='{0}'", (boxbarcode ?? string.Empty).Replace("'", "''"));
            DataTable boxTable = dbHelper.ExecuteDataTableQuery(sqlFindBox);
            if (boxTable != null && boxTable.Rows.Count > 0)
            {
                // Only the first matching row is changed. DataRow column names match
                // case-insensitively, so "id" reads the selected ID column.
                string sqlUpdatePackdetail = "update opPackageDetail set BoxBarcode=null,IsHasPrint=0 where ID=" + boxTable.Rows[0]["id"];
                dbHelper.ExcuteNonQuery(sqlUpdatePackdetail);
                // The detail row is kept with its barcode and print flag cleared, while its child
                // rows are deleted.
                string sqlDeletePackChild = "delete from opPackageChild where PackDetailID=" + boxTable.Rows[0]["id"];
                dbHelper.ExcuteNonQuery(sqlDeletePackChild);
                message = "拆箱成功!";
            }
            else
            {
                message = "箱子不存在!";
            }
            return message;

        }

        //查看组箱
        public System.Data.DataTable GetPackOrder()
        {
            // Returns one row per header with work order, plan detail ID and a display name. For
            // example, work order W1 and product P give "[W1]P". Rows are ordered by plan detail
            // ID, highest first.
            string sql = @"select pl.WorOrder,pm.AssemblyPlanDetailID,'['+pl.WorOrder+']'+ pm.ProductName as ListName from plAssemblyPlanDetail pl, opPackageMain pm where pm.AssemblyPlanDetailID=pl.ID order by pm.AssemblyPlanDetailID desc";
            DbOperationHelper dbHelper = new DbOperationHelper();
            return dbHelper.ExecuteDataTableQuery(sql);
        }



     
    }
}
