/*
 * Exposes planning, packaging, rework-report, shift and daily-inspection operations as ASMX web
 * methods on the partial WebServiceEx class. Each method builds a new business or data object for
 * the call, passes its arguments on unchanged and returns that object's result. No state is kept
 * between calls, and session is switched off on every endpoint. On any exception the method writes
 * it through Log.WriteException and throws it again, so the error is recorded on the server and
 * still reaches the SOAP client as a fault. The two recalculation methods compute new rows, then
 * remove the stored rows and add the new ones through the inherited WS_DeleteMore and WS_AddMore.
 */
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using ga.log;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Services;

namespace ralmevik.mes.web.service
{
    /// <summary>
    /// WebServiceEx 的摘要说明
    /// </summary>
    public partial class WebServiceEx : AutoGeneration
    {
        #region OEM投线时间     
        /// <summary>
        /// 修改OEM表的投线时间
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void PlAssemblyPlanDetailEx_ModifyTimeById(int iId)
        {
            // The id is not checked here: zero, negative or unknown ids reach
            // PlAssemblyPlanDetailEx_ModifyTimeById exactly as the client sent them.
            try
            {
                // The object exists only for this one instance call and is dropped afterwards, so
                // nothing from one request carries into the next.
                new PlAssemblyPlanDetailEx().PlAssemblyPlanDetailEx_ModifyTimeById(iId);
            }
            catch (Exception ex)
            {
                // Logging happens before the rethrow, so the exception stays in the server log
                // even if the client ignores the fault.
                Log.WriteException(ex);
                // This is a void method, so rethrowing is the only way the client learns the
                // update failed; ASP.NET turns the exception into a SOAP fault.
                throw ex;
            }
        }
        #endregion        
        #region 发运 虚拟栈板        
        /// <summary>
        /// 发运 虚拟栈板
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPackageChildEx[] OpPackageChildEx_LoadByOrder(Filter filter, string loginid)
        {
            try
            {
                // The filter goes to OperationManager as received. The array it builds is returned
                // as is, so a null result reaches the client as null.
                OperationManager op = new OperationManager();
                return op.OpPackageChildEx_LoadByOrder(filter);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion        
        #region Temp_面板不良统计表        
        /// <summary>
        /// test
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void Test()
        {
            try
            {
                QlCheckParEx op = new QlCheckParEx();
                op.Test();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 丝印 取最后的生产计划        
        /// <summary>
        /// 取最后的生产计划（丝印）
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutMainEx OpPlanExecutMainEx_GetLast(int iLineId)
        {
            try
            {
                // The line id is the only argument to OpPlanExecutMainEx_GetLast, and its single
                // result object, or null, is returned directly.
                OpPlanExecutMainEx op = new OpPlanExecutMainEx();
                return op.OpPlanExecutMainEx_GetLast(iLineId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }        
        #endregion        
        #region 日计划及维护        
        /// <summary>
        /// 每日效率考核表 
        /// 考勤计算
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaWorkDayPlanEx[] BaWorkDayPlanEx_LoadAll()
        {
            try
            {
                // BaWorkDayPlanEx_LoadAll takes no filter, so the whole array it returns is sent
                // in one response and grows with whatever that method loads.
                BaWorkDayPlanEx op = new BaWorkDayPlanEx();
                return op.BaWorkDayPlanEx_LoadAll();           
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 软件工时
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void BaWorkDayPlanEx_SaveByTrans(BaWorkDayPlanEx[] ArrValue)
        {
            try
            {
                // The client's array goes as one batch to SaveByTrans. This layer opens no
                // transaction because TransactionOption is Disabled, so any all-or-nothing
                // behaviour must come from that method.
                BaWorkDayPlanEx op = new BaWorkDayPlanEx();

                op.BaWorkDayPlanEx_SaveByTrans(ArrValue);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 硬件工时
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void BaWorkDayPlanEx_SaveByTrans1(BaWorkDayPlanEx[] ArrValue)
        {
            try
            {
                // Differs from BaWorkDayPlanEx_SaveByTrans only in reaching the business object's
                // SaveByTrans1; the array is handed over the same way.
                BaWorkDayPlanEx op = new BaWorkDayPlanEx();
                op.BaWorkDayPlanEx_SaveByTrans1(ArrValue);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 替换工单
        /// <summary>
        /// 替换工单 根据工单查找计划
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] PlAssemblyPlanDetailEx_byWorOrder(string strWorOrder)
        {
            try
            {
                // strWorOrder is forwarded untouched, so an empty or null work order reaches
                // PlAssemblyPlanDetailEx_byWorOrder as is and that method decides what comes back.
                PlAssemblyPlanDetailEx op = new PlAssemblyPlanDetailEx();
                return op.PlAssemblyPlanDetailEx_byWorOrder(strWorOrder);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 替换工单
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutMainEx OpPlanExecutMainEx_LoadOne(int strWorOrderId)
        {
            try
            {
                // The int parameter strWorOrderId is passed straight to OpPlanExecutMainEx_LoadOne
                // as the key of the single record returned.
                OpPlanExecutMainEx op = new OpPlanExecutMainEx();
                return op.OpPlanExecutMainEx_LoadOne(strWorOrderId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 替换工单top 1
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutDetailEx OpPlanExecutMainEx_LoadOneTop(int iPlanId,int iProcedureId,DateTime dtStart,DateTime dtEnd)
        {
            try
            {
                // Although the web method name starts with OpPlanExecutMainEx, it builds an
                // OpPlanExecutDetailEx and returns a detail record. dtStart and dtEnd are not
                // compared here, so a reversed window is passed on unchanged.
                OpPlanExecutDetailEx op = new OpPlanExecutDetailEx();
                return op.OpPlanExecutMainEx_LoadOneTop(iPlanId,iProcedureId,dtStart,dtEnd);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 替换工单end 1
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutDetailEx OpPlanExecutMainEx_LoadOneEnd(int iPlanId, int iProcedureId, DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                // Same four arguments in the same order as OpPlanExecutMainEx_LoadOneTop; the only
                // difference is that this one reaches LoadOneEnd.
                OpPlanExecutDetailEx op = new OpPlanExecutDetailEx();
                return op.OpPlanExecutMainEx_LoadOneEnd(iPlanId, iProcedureId, dtStart, dtEnd);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 调休日工时
        /// <summary>
        /// Returns the BoShiftsRestTimeEx rows that BoShiftsRestTimeEx_LoadByLineId gives for the
        /// line id passed in iLine.
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BoShiftsRestTimeEx[] BoShiftsRestTimeEx_LoadByLineId(int iLine)
        {
            try
            {
                BoShiftsRestTimeEx op = new BoShiftsRestTimeEx();
                return op.BoShiftsRestTimeEx_LoadByLineId(iLine);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 期望工时
        /// <summary>
        /// Both the client's filter and its login id go to PlanManager2, which builds the
        /// plAssemblyExpectEx list that is returned.
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public plAssemblyExpectEx[] PlAssemblyExpect_GetData(Filter filter, string loginid)
        {
            try
            {
                PlanManager2 _pm = new PlanManager2();
                return _pm.GetPlAssemblyExpectEx_LoadAll(filter, loginid);

            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 重新计算期望工时
        /// </summary>
        /// <param name="loginid"></param>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void AutoCalculateExpectWorkerTime1(string loginid)
        {
            try
            {
                // A single PlanManager2 instance does the calculation. Everything after it
                // replaces the stored table contents with its result.
                PlanManager2 _pm = new PlanManager2();

                // The new rows are computed before anything is deleted, so an exception thrown
                // during calculation leaves plAssemblyExpect as it was.
                plAssemblyExpectEx[] arrNew = _pm.AutoCalculateExpectWorkerTime();
                // The stored rows are read with a select over the whole table before WS_AddMore
                // runs. Only rows that existed before this call end up in the delete set, and the
                // rows about to be added are not among them.
                plAssemblyExpectEx[] arrOld = new plAssemblyExpectEx().LoadBySql("select  *  from plAssemblyExpect");
                // When the table holds nothing, the delete step is skipped. For example, on a
                // first run with zero stored rows, the method goes straight to adding.
                if (arrOld != null && arrOld.Length > 0)
                {
                    // WS_DeleteMore is an inherited helper called directly on this service
                    // instance. It gets the loaded rows, and its leading string arguments are
                    // passed empty, just as in the add call below.
                    WS_DeleteMore(string.Empty, string.Empty, string.Empty, string.Empty, arrOld);
                }
                // Worked cases: 5 stored rows and 0 computed rows means 5 rows go to WS_DeleteMore
                // and WS_AddMore is skipped. 0 stored rows and 4 computed rows means the delete is
                // skipped and 4 rows go to WS_AddMore.
                if (arrNew != null && arrNew.Length > 0)
                {
                    // Adding comes after deleting, so the new set does not sit alongside the old
                    // one within this call's sequence of steps.
                    WS_AddMore(string.Empty, string.Empty, string.Empty, string.Empty, arrNew);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 计划工时

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public plAssemblyManHoursEx[] PlAssemblyManHours_GetData(Filter filter, string loginid)
        {
            try
            {
                // The filter and login id are passed through to GetPlAssemblyManHours_LoadAll, and
                // its array is returned unchanged.
                PlanManager2 _pm = new PlanManager2();

                return _pm.GetPlAssemblyManHours_LoadAll(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 重新计算计划工时
        /// </summary>
        /// <param name="loginid"></param>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void AutoCalculateAssemblyManHours1(string loginid)
        {
            try
            {
                PlanManager2 _pm = new PlanManager2();
                // Uses the same compute, snapshot, delete, add order as the expected-hours
                // recalculation, but with AutoCalculateAssemblyManHours and the plAssemblyManHours
                // table.
                plAssemblyManHoursEx[] arrNew = _pm.AutoCalculateAssemblyManHours();
                // This snapshot is taken before the add step, which keeps the freshly computed
                // rows out of the deletion.
                plAssemblyManHoursEx[] arrOld = new plAssemblyManHoursEx().LoadBySql("select  *  from plAssemblyManHours");
                // If both arrays are null or empty, neither helper is called and the method
                // returns without touching plAssemblyManHours.
                if (arrOld != null && arrOld.Length > 0)
                {
                    WS_DeleteMore(string.Empty, string.Empty, string.Empty, string.Empty, arrOld);
                }
                if (arrNew != null && arrNew.Length > 0)
                {
                    // Only non-empty computed results are added; a null result from the
                    // calculation is treated the same as an empty one.
                    WS_AddMore(string.Empty, string.Empty, string.Empty, string.Empty, arrNew);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 处理所有工时
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public bool PlAssemblyPlanDetailEx_Find(string strWorOrder, int LineId)
        {
            try
            {
                // Returns the bool from PlAssemblyPlanDetailEx_Find for the pair of work order and
                // line id; what true means is decided in that method.
                PlAssemblyPlanDetailEx op = new PlAssemblyPlanDetailEx();
                return op.PlAssemblyPlanDetailEx_Find(strWorOrder, LineId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region OpPackageMainEx

        /// <summary>
        /// 保存打印序号
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPackageMainEx_Save(OpPackageMainEx op)
        {
            try
            {
                // The object comes from the request. Added is forced to true before Save,
                // overriding whatever flag the client sent. OpPackageMainEx_Edit, by contrast,
                // saves without touching it. A null op throws here and goes through the catch.
                op.Added = true;
                op.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 返修报表

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void DelWorOrder(string WorOrder)
        {
            try
            {
                // The work order string is forwarded as is; this layer performs no deletion of its
                // own.
                Temp_ShowEx op = new Temp_ShowEx();
                op.DelWorOrder(WorOrder);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        #endregion
        #region OpPackageChildEx
        /// <summary>
        /// 得到最新包装ID
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int OpPackageChildEx_GetMaxPackageID(int packageId)
        {
            try
            {
                // packageId is the only input. The int from OpPackageChildEx_GetMaxPackageID is
                // returned as the service result.
                OpPackageChildEx op = new OpPackageChildEx();
                return op.OpPackageChildEx_GetMaxPackageID(packageId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 获取包装数
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int OpPackageChildEx_GetPackageCount(int iAssemblyId)
        {
            try
            {
                // iAssemblyId is forwarded, and the int count from
                // OpPackageChildEx_GetPackageCount is returned unchanged.
                OpPackageChildEx op = new OpPackageChildEx();
                return op.OpPackageChildEx_GetPackageCount(iAssemblyId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 合并栈板
        /// <summary>
        /// 合并栈板
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPlanExecutMainEx_Change(string srcWorkOrder, int isrcNumberBox, int DestAssemblyPlanDetailID)
        {
            try
            {
                // The arguments keep their order: source work order, source box number, then
                // destination plan detail id. Exchanging them would pass the wrong values into the
                // wrong roles.
                OpPlanExecutMainEx op = new OpPlanExecutMainEx();
                op.OpPlanExecutMainEx_Change(srcWorkOrder, isrcNumberBox, DestAssemblyPlanDetailID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region OpPackageDetailEx
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPackageDetailEx[] OpPackageDetailEx_LoadByNoPrintMaxId(int AssemblyDetailId)
        {
            try
            {
                // AssemblyDetailId is the only filter for OpPackageDetailEx_LoadByNoPrintMaxId,
                // and its array is returned directly.
                OpPackageDetailEx op = new OpPackageDetailEx();
                return op.OpPackageDetailEx_LoadByNoPrintMaxId(AssemblyDetailId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 合并打印板
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPackageDetailEx_Update(int iSrcNumberBox, int iDestNumberBox,int SrcAssemblyPlanDetailID,int DestAssemblyPlanDetailID)
        {
            try
            {
                // The order is source box, destination box, source plan detail id, destination
                // plan detail id. Since all four are ints, the compiler cannot catch a swapped
                // pair.
                OpPackageDetailEx op = new OpPackageDetailEx();
                 op.OpPackageDetailEx_Update(iSrcNumberBox,iDestNumberBox,SrcAssemblyPlanDetailID,DestAssemblyPlanDetailID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 重工报表统计
        /// <summary>
        /// 得到指定表指定时间的值
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public DataTable GetAteData(string TableName, string strDateStart, string strDateEnd)
        {
            try
            {
                // The table name and both date strings are forwarded as text. No date parsing or
                // range check happens in this method.
                Temp_ShowEx op = new Temp_ShowEx();
                DataTable dt = op.GetAteData(TableName, strDateStart, strDateEnd);
                // The returned DataTable is named before it goes back, because XML serialization
                // of a DataTable without a name fails. If GetAteData returns null, this line
                // throws and the catch logs and rethrows it.
                dt.TableName = "tmp";
                return dt;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region OpPackageMainEx

        /// <summary>
        /// 查出最大的年月日序号
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPackageMainEx[] GetMaxPackListNoByCode(string ListNo)
        {
            try
            {
                // The web method GetMaxPackListNoByCode delegates to the business method
                // GetMaxPackListNoByCode1, not to one of the same name.
                OpPackageMainEx op = new OpPackageMainEx();
                return op.GetMaxPackListNoByCode1(ListNo);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPackageMainEx_Edit(OpPackageMainEx Item)
        {
            try
            {
                // Saves the client's object with its Added flag left as sent, unlike
                // OpPackageMainEx_Save, which sets it to true first.
                Item.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 物料编码
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaMaterialEx[] LoadAll_MaterialCode()
        {
            try
            {
                // LoadAll_MaterialCode takes no arguments, so every material it returns goes back
                // in a single array.
                BaMaterialEx op = new BaMaterialEx();
                return op.LoadAll_MaterialCode();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 返修报表

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public DataTable GetRepairReportData(string MaterialCode,string WorOrder, string strDateStart, string strDateEnd)
        {
            try
            {
                // Material code, work order and both date strings are passed in that order; none
                // is checked for empty here.
                Temp_ShowEx op = new Temp_ShowEx();
                DataTable dt = op.GetRepairReportData(MaterialCode, WorOrder, strDateStart, strDateEnd);
                // The same "tmp" naming as GetAteData applies, so the table can be serialized; a
                // null table throws here.
                dt.TableName = "tmp";
                return dt;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 共阳型显示客户工单
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public DataTable GetRepairReportData1(string MaterialCode, string WorOrder, string strDateStart, string strDateEnd)
        {
            try
            {
                Temp_ShowEx op = new Temp_ShowEx();
                // Identical to GetRepairReportData apart from calling GetRepairReportData1, with
                // the same four arguments and the same table naming.
                DataTable dt = op.GetRepairReportData1(MaterialCode, WorOrder, strDateStart, strDateEnd);
                dt.TableName = "tmp";
                return dt;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 大理型显示客户工单
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public DataTable GetRepairReportData2(string MaterialCode, string WorOrder, string strDateStart, string strDateEnd)
        {
            try
            {
                Temp_ShowEx op = new Temp_ShowEx();
                // The second variant, reaching GetRepairReportData2, is otherwise handled exactly
                // like the two report methods above.
                DataTable dt = op.GetRepairReportData2(MaterialCode, WorOrder, strDateStart, strDateEnd);
                dt.TableName = "tmp";
                return dt;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region PlAssemblyPlanDetailEx

        /// <summary>
        /// 用工单查找工单基本信息物料产品的内容
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] PlAssemblyPlanDetailEx_LoadByMaterialCode(string MaterialCode)
        {
            try
            {
                // The material code is forwarded, and the matching plan detail array is returned
                // as PlAssemblyPlanDetailEx_LoadByMaterialCode builds it.
                PlAssemblyPlanDetailEx op = new PlAssemblyPlanDetailEx();
                return op.PlAssemblyPlanDetailEx_LoadByMaterialCode(MaterialCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 得到所以的没有下线的计划
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] GetPlan_All_ByLine(int LineID)
        {
            try
            {
                PlAssemblyPlanDetailEx op = new PlAssemblyPlanDetailEx();
                // LineID is the single argument, and the array from GetPlan_All_ByLine is returned
                // unchanged.
                return op.GetPlan_All_ByLine(LineID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 得到所以的没有下线的计划(工单类型为95或99不查的)
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] GetPlan_All_ByLine0918(int LineID)
        {
            try
            {
                PlAssemblyPlanDetailEx op = new PlAssemblyPlanDetailEx();
                // Same input and return type as GetPlan_All_ByLine but reaches
                // GetPlan_All_ByLine0918, so any difference in which plans are returned comes from
                // that method.
                return op.GetPlan_All_ByLine0918(LineID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaMaterialEx[] BaMaterialEx_LoadByMaterialCode(string MaterialCode)
        {
            try
            {
                BaMaterialEx op = new BaMaterialEx();
                // Looks materials up through BaMaterialEx_LoadByMaterialCode with the code exactly
                // as the client sent it.
                return op.BaMaterialEx_LoadByMaterialCode(MaterialCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region OpPackageDetailEx

        /// <summary>
        /// 查询报表返修
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPackageDetailEx_SaveByID(int PackMainId, int ID)
        {
            try
            {
                OpPackageDetailEx op = new OpPackageDetailEx();
                // PackMainId and ID are passed in that order to OpPackageDetailEx_SaveByID, which
                // performs the write.
                op.OpPackageDetailEx_SaveByID(PackMainId, ID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 调休日
        /// <summary>
        /// 得到生产调休日
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaShiftGroupEx[] BaShiftGroup_LoadAll(QueryTreeNode treeNode, string LoginID)
        {
            try
            {
                BaseManager op = new BaseManager();
                // The query tree node and login id go together to BaseManager, which returns the
                // shift groups.
                return op.BaShiftGroup_LoadAll(treeNode, LoginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 通过产线查找调休组
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaShiftGroupEx[] BaShiftGroup_LoadAllByLine(int LineID)
        {
            try
            {
                BaseManager op = new BaseManager();
                // Unlike BaShiftGroup_LoadAll, this takes only a line id and no login id.
                return op.BaShiftGroup_LoadAllByLine(LineID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 调休人员
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaShiftDetailEx[] BaShiftDetail_LoadAll(BaShiftGroupEx gruop, string LoginID)
        {
            try
            {
                BaseManager op = new BaseManager();
                // The group object received from the client is passed whole to
                // BaseManager.BaShiftDetail_LoadAll along with LoginID.
                return op.BaShiftDetail_LoadAll(gruop, LoginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void BaShiftDetail_ValidateForEditAndDelete(int ID)
        {
            try
            {
                BaseManager op = new BaseManager();
                // These validation methods are void, so the client gets nothing back on success. A
                // failed check can reach the client only as an exception, which the catch logs and
                // passes on.
                op.BaShiftDetail_ValidateForEditAndDelete(ID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void BaShiftDetail_ValidateForEdit(int ID, DateTime WorkDate, int EmployeeID)
        {
            try
            {
                BaseManager op = new BaseManager();
                // The edit check takes the record ID plus the work date and employee id, while the
                // add check below takes only date and employee.
                op.BaShiftDetail_ValidateForEdit(ID, WorkDate, EmployeeID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void BaShiftDetail_ValidateForAdd( DateTime WorkDate, int EmployeeID)
        {
            try
            {
                BaseManager op = new BaseManager();
                // No record id exists yet when adding, so only WorkDate and EmployeeID go to
                // BaShiftDetail_ValidateForAdd.
                op.BaShiftDetail_ValidateForAdd(WorkDate, EmployeeID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 用工号得到人员
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyUserEx[] SyUserEx_LoadAllWithOutAdmin(string levelCode)
        {
            try
            {
                SyUserEx op = new SyUserEx();
                // levelCode is forwarded to LoadAllWithOutAdmin, and the user array it returns is
                // sent back directly.
                return op.LoadAllWithOutAdmin(levelCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 调休日
        /// <summary>
        /// 得到区域的树型，用户权限
        /// </summary>
        /// <param name="loginID"></param>
        /// <returns></returns>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QueryTree BaShiftsTree_LoadAll(string loginID)
        {
            try
            {
                BaseManager op = new BaseManager();
                // Returns the QueryTree built by BaseManager for the given login id; no tree
                // processing happens here.
                return op.BaShiftsTree_LoadAll(loginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 产量报表

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public UPPHReport[] UPPHReport_LoadByCondition(int lineID, string startdate, string enddate, int productid)
        {
            try
            {
                UPPHReport op = new UPPHReport();
                // The date range travels as two strings and is not parsed here. The line and
                // product ids go along in the order lineID, startdate, enddate, productid.
                return op.UPPHReport_LoadByCondition(lineID, startdate, enddate, productid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region WorkRouting

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BoRoutingProcedureEx[] BoRoutingProcedureEx_LoadAllByRoutingIDAndIsOutput(int routingID, bool isoutput)
        {
            try
            {
                BoRoutingProcedureEx op = new BoRoutingProcedureEx();
                // routingID and the isoutput flag are passed through to
                // LoadAllByRoutingIDAndIsOutput.
                return op.LoadAllByRoutingIDAndIsOutput(routingID, isoutput);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// 根据扫描的条码序号，判断是否顺序流转
        /// </summary>

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int WorkRouting_Validate(string barcode, BoRoutingEx currRouting)
        {

            try
            {
                OperationManager op = new OperationManager();
                // The int from OperationManager.WorkRouting_Validate is returned unchanged; its
                // meaning is set by that method.
                return op.WorkRouting_Validate(barcode, currRouting);

            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 供MES-MOT调用;
        /// MES-MOT扫描完成外箱条码或内箱条码;
        /// 提交本工序流转;
        /// 保存流转数据到数据库，包括产线计划、包装计划;
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void SaveWorkRouting_ToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting,
            BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart,
            string barCode, string loginid, bool isPass, QlBadAcquisitionEx qc)
        {

            try
            {
                // All eight arguments go to one OperationManager call in the order received.
                // Whatever plan and packaging records are written happens inside it, since this
                // layer adds no transaction.
                OperationManager op = new OperationManager();
                op.SaveWorkRouting_ToDB(planDetail, currRouting, currRoutingProcedure, currWorkPart, barCode, loginid, isPass, qc);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
            #endregion
        }
        #region WorkRouting
        /// <summary>
        /// 根据条码查询客户终端条码
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public WorkRoutingEx[] WorkRoutingEx_LoadByInternalCode(string internalCode)
        {
            try
            {
                WorkRoutingEx op = new WorkRoutingEx();
                // The internal code is the only lookup key passed to LoadByInternalCode.
                return op.LoadByInternalCode(internalCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 保存条码
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void WorkRoutingEx_WorkRoutingSaveOne(WorkRoutingEx workrouting)
        {
            try
            {
                WorkRoutingEx op = new WorkRoutingEx();
                // A separate WorkRoutingEx instance performs the save, and the client's
                // workrouting object is passed to it as an argument.
                op.WorkRoutingSaveOne(workrouting);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region OpPackageChildEx
        /// <summary>
        /// 获取最新ID（超过设定的数量）
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPackageChildEx[] OpPackageChildEx_LoadbyPackMainIdAndNumbox(int PackMainId, int NumberBox, int top)
        {
            try
            {
                OpPackageChildEx op = new OpPackageChildEx();
                // The top argument is passed along with PackMainId and NumberBox to
                // OpPackageChildEx_LoadbyPackMainIdAndNumbox, which uses it for the lookup.
                return op.OpPackageChildEx_LoadbyPackMainIdAndNumbox(PackMainId, NumberBox, top);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region OpPackageDetailEx

        /// <summary>
        /// 获取没有生产计划的序号
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPackageDetailEx[] OpPackageDetailEx_byPackMainIdAndNumberBox(int PackMainId, int NumberBox)
        {
            try
            {
                OpPackageDetailEx op = new OpPackageDetailEx();
                // PackMainId and NumberBox are forwarded in that order, and the resulting detail
                // array is returned unchanged.
                return op.OpPackageDetailEx_byPackMainIdAndNumberBox(PackMainId, NumberBox);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region 每日巡检记录


        /// <summary>
        /// 保存每日巡检记录
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void DayCheck_SaveToDB(OpDayCheckMainEx dayMain, OpDayCheckDetailEx[] dayDetail)
        {
            try
            {
                ChartQuery op = new ChartQuery();
                // The main record and its detail array are handed to ChartQuery in one call, so
                // both are saved by the same DayCheck_SaveToDB method.
                op.DayCheck_SaveToDB(dayMain, dayDetail);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 根据ID删除OpDayCheckDetail表中记录
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpDayCheckDetailEx_DeleteByID(int id)
        {
            try
            {
                OpDayCheckDetailEx op = new OpDayCheckDetailEx();
                // Deletes detail rows by id only. The main-record delete below is a separate web
                // call, so removing a main record and its details takes separate calls.
                op.DeleteByID(id);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 根据ID删除OPDayCheckMain表中记录
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpDayCheckMainEx_DeleteByID(int id)
        {
            try
            {
                OpDayCheckMainEx op = new OpDayCheckMainEx();
                // Only the OpDayCheckMain row with this id is targeted by this call.
                op.DeleteByID(id);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 修改OpDayCheckMain表中记录
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpDayCheckMainEx_SaveOne(OpDayCheckMainEx main)
        {
            try
            {
                OpDayCheckMainEx op = new OpDayCheckMainEx();
                // The client's record is passed to SaveOne on a separate new instance, not saved
                // on itself.
                op.SaveOne(main);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 修改OpDayCheckDetail表中记录
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpDayCheckDetailEx_SaveOne(OpDayCheckDetailEx detail)
        {
            try
            {
                OpDayCheckDetailEx op = new OpDayCheckDetailEx();
                // This follows the same pattern as the main-record save, applied to a single
                // OpDayCheckDetailEx.
                op.SaveOne(detail);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 根据时间查询与产线查询OpDayCheckMain表中记录
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpDayCheckMainEx[] OpDayCheckMainEx_LoadByLineAndDate(int lineid, string startdate, string enddate)
        {
            try
            {
                OpDayCheckMainEx op = new OpDayCheckMainEx();
                // The line id and the two date strings are forwarded without parsing.
                return op.OpDayCheckMainEx_LoadByLineAndDate(lineid, startdate, enddate);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 根据主表ID查询详细表中数据
        /// </summary>
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpDayCheckDetailEx[] OpDayCheckDetailEx_GetByCheckMainID(int mainid)
        {
            try
            {
                OpDayCheckDetailEx op = new OpDayCheckDetailEx();
                // mainid selects the detail rows through GetByCheckMainID, and the array is
                // returned as built.
                return op.GetByCheckMainID(mainid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpDayCheckDetailEx[] OpDayCheckDetailEx_LoadByLineAndDate(int lineid, string startdate, string enddate)
        {
            try
            {
                OpDayCheckDetailEx op = new OpDayCheckDetailEx();
                // Takes the same line and date-string filters as the main-record query, but
                // returns detail rows.
                return op.OpDayCheckDetailEx_LoadByLineAndDate(lineid, startdate, enddate);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        #endregion
        #region ZTLReport
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public ralmevik.mes.bll.ZTLReport[] ZTLReport_LoadByCondition(string startdate, string enddate, int productid, int customID, int stationid, string market)
        {
            try
            {
                // The fully qualified name selects the bll ZTLReport type. All six filters pass in
                // the order received, and the array is returned without change.
                return new ralmevik.mes.bll.ZTLReport().ZTLReport_LoadByCondition(startdate, enddate, productid, customID, stationid, market);

            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        #endregion
        #region 库存管理
        [WebMethod(EnableSession = false, TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QlCheckMainEx[] QlCheckMainEx_LoadByDate(string strdate, string enddate)
        {
            try
            {
                // The two date strings go to LoadByDate unparsed, and the QlCheckMainEx array is
                // returned directly.
                QlCheckMainEx op = new QlCheckMainEx();
                return op.LoadByDate(strdate, enddate);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
    }
}
