using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.dal;
using ga.dal;
using System.Data;
using System.Windows;
using System.Xml.Serialization;

namespace ralmevik.mes.bll
{
    public partial class OperationManager    
    {
        /// <summary>
        /// Appends a new detail row for a repaired unit, already marked passed and flagged as a
        /// repair. Each call adds another row and never updates an existing one.
        /// </summary>
        public void SaveRepairDetail_ToDBHH(OpPlanExecutMainHHEx main, PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, int CreateUserID)
        {
            // A main record with no saved ID (0 or negative) has nothing to attach to, so nothing
            // is written.
            if (main.ID <= 0) return;
            OpPlanExecutDetailHHEx o_newdetail = new OpPlanExecutDetailHHEx();
            o_newdetail.PlanExecutMainID = main.ID;
            o_newdetail.ProcedureID = currRoutingProcedure.boProcedureID;
            o_newdetail.ProcedureCode = currRoutingProcedure.ProcedureCode;
            o_newdetail.ProcedureName = currRoutingProcedure.ProcedureName;
            o_newdetail.OrderNum = currRoutingProcedure.OrderNum;
            o_newdetail.WorkPartID = currWorkPart.ID;
            o_newdetail.WorkPartCode = currWorkPart.WorkPartCode;
            o_newdetail.WorkPartName = currWorkPart.WorkPartName;
            o_newdetail.LowerFPY = currRoutingProcedure.LowerFPY;
            o_newdetail.IsDataCollect = currRoutingProcedure.IsDataCollect;
            o_newdetail.IsAutoReadLocalFile = currRoutingProcedure.IsAutoReadLocalFile;
            o_newdetail.IsPass = true;
            // Times are stored as "yyyy-MM-dd HH:mm:ss" strings, for example "2020-03-05
            // 14:07:09". Any code that compares or parses them relies on this format.
            o_newdetail.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            o_newdetail.CheckResult = true;
            o_newdetail.OperatorID = CreateUserID;
            o_newdetail.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            o_newdetail.IsRepair = true;
            o_newdetail.RepairMarket = "";
            o_newdetail.ExtendOne = "0";
            o_newdetail.ExtendTwo = "0";

            o_newdetail.Added = true; o_newdetail.Save();

        }

        /// <summary>
        /// Marks a unit's step as passed at this procedure and work part, then stores the defect
        /// check. A scanned code is first matched as an internal code; failing that, it is treated
        /// as an SN code and mapped to its internal code.
        /// </summary>
        public void QlBadAcquisition_SaveHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, QlBadAcquisitionEx qc, string loginid)
        {
            // Stays 0 when no user has this login ID, and every detail updated below is then
            // stamped with operator 0.
            int CreateUserID = 0;
            SyUserEx user = new SyUserEx();
            user.LoginID = loginid;
            if (user.Exist("LoginID"))
            {
                user.Load("LoginID");
                CreateUserID = user.ID;
            }
            OpPlanExecutMainHHEx o_main = new OpPlanExecutMainHHEx();
            o_main.InternalCode = internalCode;
            if (o_main.Exist("InternalCode"))
            {
                o_main.Load("InternalCode");
                //找到工序 
                OpPlanExecutDetailHHEx[] detailArry = new OpPlanExecutDetailHHEx().LoadbyInf(o_main.ID, currRoutingProcedure.boProcedureID, currWorkPart.ID);
                // Every detail row matching the execution record, procedure and work part is
                // updated, not just the first one.
                if (detailArry != null)
                {
                    foreach (var item in detailArry)
                    {
                        item.IsPass = true;
                        item.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.CheckResult = true;
                        item.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                        item.OperatorID = CreateUserID;
                        // Clears the repair flag that SaveRepairDetail_ToDBHH sets, so a row
                        // passed here reads as a normal pass.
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
                // This branch covers a scanned code that is not an internal code. Only an SN code
                // recorded in BaInternalAndSNCodeEx leads back to an execution record.
                if (baSNCode.Exist("SNCode"))
                {
                    baSNCode.Load("SNCode");
                    OpPlanExecutMainHHEx RepairMain = new OpPlanExecutMainHHEx();
                    RepairMain.InternalCode = baSNCode.InternalCode.DropNullAndEmpty();
                    if (RepairMain.Exist("InternalCode"))
                    {
                        RepairMain.Load("InternalCode");                        
                        OpPlanExecutDetailHHEx[] detailArry = new OpPlanExecutDetailHHEx().LoadbyInf(RepairMain.ID, currRoutingProcedure.boProcedureID, currWorkPart.ID);
                        if (detailArry != null)
                        {
                            foreach (var item in detailArry)
                            {
                                item.IsPass = true;
                                item.PassTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                item.CheckResult = true;
                                item.OperatorDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                                item.OperatorID = CreateUserID;
                                item.IsRepair = false;
                                item.Edited = true; item.Save();
                            }
                        }
                    }
                }
            }

            // The defect record is saved even when no execution record or detail was found for the
            // code.
            if (qc != null) { qc.Save(); }

        }

        //组箱
        public void SaveToDBPack(OpPackageMainEx packmain, OpPackageDetailEx[] opckArr)
        {
            OpPackageMainEx o_main = new OpPackageMainEx();
            o_main.AssemblyPlanDetailID = packmain.AssemblyPlanDetailID;
            if (o_main.Exist("AssemblyPlanDetailID"))
            {
                o_main.Load("AssemblyPlanDetailID");
                // Old details are deleted before the new ones are added. Without this, repeated
                // packing would leave duplicate rows under the same header.
                new OpPackageDetailEx().DelbyPack(o_main.ID);

                foreach (var item in opckArr)
                {
                    item.PackMainID = o_main.ID;
                    item.Added = true;
                    item.Save();
                }
            }
            else
            {
                // The header's ID is assigned by the database. The header is looked up again by
                // AssemblyPlanDetailID so the new details get that ID.
                packmain.Save();                 
                if (o_main.Exist("AssemblyPlanDetailID"))
                {
                    o_main.Load("AssemblyPlanDetailID");
                    new OpPackageDetailEx().DelbyPack(o_main.ID);
                    foreach (var item in opckArr)
                    {
                        item.PackMainID = o_main.ID;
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
            DbOperationHelper dh = new DbOperationHelper();
            // Single quotes are doubled so the barcode can sit inside the SQL string literal. A
            // null barcode is matched as an empty string.
            string sqlhistory = string.Format("select d.ID from opPackageMain m,opPackageDetail d  where  d.PackMainID=m.ID  and d.BoxBarcode='{0}'", (boxbarcode ?? string.Empty).Replace("'", "''"));
            DataTable historytable = dh.ExecuteDataTableQuery(sqlhistory);
            if (historytable != null && historytable.Rows.Count > 0)
            {
                // Only the first detail row carrying this box barcode is unpacked. The barcode and
                // print flag are cleared, so the row can be packed and printed again.
                string sqlUpdatePackdetail = "update opPackageDetail set BoxBarcode=null,IsHasPrint=0 where ID=" + historytable.Rows[0]["id"];
                dh.ExcuteNonQuery(sqlUpdatePackdetail);
                // The child rows of the unpacked detail are removed along with the barcode.
                string sqlInsertError = "delete from opPackageChild where PackDetailID=" + historytable.Rows[0]["id"];
                dh.ExcuteNonQuery(sqlInsertError);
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
            System.Data.DataTable dtresult = new System.Data.DataTable();
            // Newest packages come first, because rows are sorted by AssemblyPlanDetailID in
            // descending order.
            string sql = @"select pl.WorOrder,pm.AssemblyPlanDetailID,'['+pl.WorOrder+']'+ pm.ProductName as ListName from plAssemblyPlanDetail pl, opPackageMain pm where pm.AssemblyPlanDetailID=pl.ID order by pm.AssemblyPlanDetailID desc";
            DbOperationHelper dh = new DbOperationHelper();
            dtresult = dh.ExecuteDataTableQuery(sql);
            return dtresult;
        }



     
    }

    public class PlanManager
    {
        /// <summary>
        /// Without a filter, plans are taken for today's date on all lines (line ID 0). An empty
        /// result returns null, not an empty list.
        /// </summary>
        public List<PlAssemblyPlanEx> PlAssemblyPlanEx_LoadAll(Filter filter, string loginid)
        {
            BaAssemblyLineEx line = null;
            DateTime d;
            string DateStr = "";
            int lineId = 0;
            if (filter == null)
            {
                d = DateTime.Now;
            }
            else
            {
                // The filter must hold a "Date" value that Convert.ToDateTime accepts. Only the
                // date part, formatted "yyyy-MM-dd", is used for the query.
                d = Convert.ToDateTime(filter.Get("Date"));
            }
            DateStr = d.ToString("yyyy-MM-dd");
            object line_ = filter == null ? null : filter.Get("AssembleLine");
            if (line_ != null)
            {
                line = line_ as BaAssemblyLineEx;
                // A line that is not a BaAssemblyLineEx, or that has no saved ID, leaves lineId at
                // 0.
                if (line != null && line.ID > 0) lineId = line.ID;
            }

            PlAssemblyPlanEx[] arr = new PlAssemblyPlanEx().GetInf(DateStr, lineId, "");

            if (arr == null || arr.Length < 1) return null;
            List<PlAssemblyPlanEx> list = new List<PlAssemblyPlanEx>();
            foreach (PlAssemblyPlanEx item in arr)
            {
                list.Add(item);
            }
            return list;
        }
        public PlAssemblyPlanDetailEx GetPlanByWorOrder(string orderid)
        {
            PlAssemblyPlanDetailEx plandetail = new PlAssemblyPlanDetailEx();
            var result = plandetail.GetPlanByWorOrder(orderid);
            return result;
        }
        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadAll(Filter filter, string loginid)
        {
            BaAssemblyLineEx line = null;
            DateTime d;
            string DateStr = "";
            int lineId = 0;
            if (filter == null)
            {
                DateStr = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                // The second filter item must hold a bool. When it is true, the date string stays
                // empty and the "Date" value is ignored.
                if ((bool)filter.FilterItems[1].Value)
                {
                    DateStr = "";
                }
                else
                {
                    d = Convert.ToDateTime(filter.Get("Date"));
                    DateStr = d.ToString("yyyy-MM-dd");
                }
            }
            object line_ = filter == null ? null : filter.Get("AssembleLine");
            if (line_ != null)
            {
                line = line_ as BaAssemblyLineEx;
                // This uses the as-cast result directly, so an AssembleLine value of any other
                // type fails here with a null dereference.
                lineId = line.ID;
            }

            PlAssemblyPlanDetailEx[] arr = new PlAssemblyPlanDetailEx().GetPlan_All(DateStr, lineId);

            if (arr == null || arr.Length < 1) return null;
            List<PlAssemblyPlanDetailEx> list = arr.ToList<PlAssemblyPlanDetailEx>();
            return list;
        }

        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadAll1(Filter filter, string loginid)
        {
            BaAssemblyLineEx line = null;
            DateTime d;
            string DateStr = "";
            int lineId = 0;
            if (filter == null)
            {
                DateStr = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                // Same filter rules as GetPlAssemblyPlanDetailEx_LoadAll; only the query method
                // called differs.
                if ((bool)filter.FilterItems[1].Value)
                {
                    DateStr = "";
                }
                else
                {
                    d = Convert.ToDateTime(filter.Get("Date"));
                    DateStr = d.ToString("yyyy-MM-dd");
                }
            }
            object line_ = filter == null ? null : filter.Get("AssembleLine");
            if (line_ != null)
            {
                line = line_ as BaAssemblyLineEx;
                lineId = line.ID;
            }

            PlAssemblyPlanDetailEx[] arr = new PlAssemblyPlanDetailEx().GetPlan_All1(DateStr, lineId);

            if (arr == null || arr.Length < 1) return null;
            List<PlAssemblyPlanDetailEx> list = arr.ToList<PlAssemblyPlanDetailEx>();
            return list;
        }

        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadAll2(Filter filter, string loginid)
        {
            BaAssemblyLineEx line = null;
            DateTime d;
            string DateStr = "";
            int lineId = 0;
            if (filter == null)
            {
                DateStr = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                // Same filter rules as GetPlAssemblyPlanDetailEx_LoadAll; only the query method
                // called differs.
                if ((bool)filter.FilterItems[1].Value)
                {
                    DateStr = "";
                }
                else
                {
                    d = Convert.ToDateTime(filter.Get("Date"));
                    DateStr = d.ToString("yyyy-MM-dd");
                }
            }
            object line_ = filter == null ? null : filter.Get("AssembleLine");
            if (line_ != null)
            {
                line = line_ as BaAssemblyLineEx;
                lineId = line.ID;
            }

            PlAssemblyPlanDetailEx[] arr = new PlAssemblyPlanDetailEx().GetPlan_All2(DateStr, lineId);

            if (arr == null || arr.Length < 1) return null;
            List<PlAssemblyPlanDetailEx> list = arr.ToList<PlAssemblyPlanDetailEx>();
            return list;
        }

        //根据日期和生产线来拿计划单
        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadByLineAndDate(string Date, int Line)
        {
            PlAssemblyPlanDetailEx[] arr = new PlAssemblyPlanDetailEx().GetPlan_All(Date, Line);
            // Returns null rather than an empty list when nothing matches, so callers must check
            // for null.
            if (arr == null || arr.Length < 1) return null;
            List<PlAssemblyPlanDetailEx> list = arr.ToList<PlAssemblyPlanDetailEx>();
            return list;
        }

     

        /// <summary>
        /// Saves a plan detail under the single plan header for its assembly date and line. The
        /// header is created on the first detail for that date and line, and updated after that.
        /// </summary>
        public void SaveToDB(PlAssemblyPlanDetailEx plandetail)
        {
            if (plandetail == null) return;
            PlAssemblyPlanEx plan = null;
            PlAssemblyPlanEx[] PLAssemblyPlanEx_G = new PlAssemblyPlanEx().GetInf(plandetail.AssemblyDate, plandetail.AssemblyLineID, "");
            if (PLAssemblyPlanEx_G == null)//没有头才保存     
            {
                plan = new PlAssemblyPlanEx();
                plan.PlAssemblyPlan_Save(true, plandetail);
                // The header is queried again because its ID is only known after saving. When
                // several headers match, the first one is used.
                PlAssemblyPlanEx[] plan5 = new PlAssemblyPlanEx().GetInf(plandetail.AssemblyDate, plandetail.AssemblyLineID, "");
                if (plan5 != null)
                {
                    plandetail.AssemblyPlanID = plan5[0].ID;
                    plandetail.Save();
                }

            }
            else
            {
                plan = new PlAssemblyPlanEx();
                plan.PlAssemblyPlan_Save(false, plandetail);
                PlAssemblyPlanEx[] plan6 = new PlAssemblyPlanEx().GetInf(plandetail.AssemblyDate, plandetail.AssemblyLineID, "");
                // If no header is found after saving, the detail itself is not saved.
                if (plan6 != null)
                {
                    plandetail.AssemblyPlanID = plan6[0].ID;
                    plandetail.Save();
                }
            }

        }

        public void CreatePlanByImplan(ImpPlanEx imPlan)
        {
        }
    }
}
