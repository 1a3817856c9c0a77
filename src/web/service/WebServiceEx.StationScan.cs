/*
 * Exposes manufacturing-execution operations as ASMX SOAP methods for station scanning, packaging,
 * plan and test-result saving, defect lookups, traceability queries and dashboard counts. Most
 * methods create a new object from the bll or dal namespaces, hand it the received arguments and
 * return its result. Two save methods instead call save on the object the client sent. No state is
 * kept between calls in this part of the class, so the methods can be invoked in any order. Each
 * method catches every exception, writes it with Log.WriteException and throws it again, so a
 * failure is both recorded on the server and returned to the SOAP caller as a fault.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using ralmevik.mes.dal;
using ralmevik.mes.bll;

using ga.dal;
using ga.log;

namespace ralmevik.mes.web.service
{
    /// <summary>
    /// WebServiceEx 的摘要说明
    /// </summary>
    public partial class WebServiceEx : AutoGeneration
    {

        /// <summary>
        /// TransactionOption.Disabled keeps this method, like every other method here, out of any
        /// COM+ transaction, so a save that writes several rows is atomic only if
        /// OpPackageDetailEx_Save makes it so itself. The isadd flag is passed on exactly as
        /// received and is interpreted by that method.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPackageDetailEx_Save(OpPackageDetailEx planDetail,bool isadd)
        {
            // A new OpPackageDetailEx is built for each request only to reach its save method; the
            // object passed in carries the data, and the new instance holds nothing that survives
            // the call.
            try
            {
                new OpPackageDetailEx().OpPackageDetailEx_Save(planDetail,isadd);
            }
            catch (Exception ex)
            {
                // Logging comes before the rethrow so the server keeps a record of the failure
                // even though the exception then leaves the method; dropping the throw would make
                // the SOAP client see a normal empty reply for a failed save.
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// The pallet code string is returned exactly as BaPalletCodeEx.CreatePalletCode builds it;
        /// this method adds no formatting, retry or uniqueness check of its own.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public string BaPalletCodeEx_CreatePalletCode()
        {
            try
            {
                return new BaPalletCodeEx().CreatePalletCode();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The login id arrives as a string and is passed on unchanged; whatever array ImpPlanEx
        /// returns, including an empty one, reaches the client as it is.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public ImpPlanEx[] ImpPlan_LoadAll(string loginid)
        {
            try
            {
                return new ImpPlanEx().ImpPlan_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The published SOAP operation is named ImpPlan_DeldAll while the call inside goes to
        /// ImpPlan_DelAll; clients bind to the published name, so renaming this method changes the
        /// service contract.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void ImpPlan_DeldAll(string loginid)
        {
            try
            {
                new ImpPlanEx().ImpPlan_DelAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Save2DB is called on a fresh ImpPlanEx with the client's object as its argument, so the
        /// values written come from ipe and not from the new instance.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void ImpPlan_Save(ImpPlanEx ipe)
        {
            try
            {
                new ImpPlanEx().Save2DB(ipe);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// The ATE main record is saved here and its detail rows by OpAteTestDetailEx_SaveOne in a
        /// separate request; nothing in this class ties the two together, so a client that stores
        /// the main record and then fails on the details is left with the main record alone.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpAteTestMainEx_SaveOne(OpAteTestMainEx atemain)
        {
            try
            {
                new OpAteTestMainEx().SaveOne(atemain);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The whole detail array goes to SaveOne in a single call, so any per-row iteration
        /// happens inside OpAteTestDetailEx.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpAteTestDetailEx_SaveOne(OpAteTestDetailEx[] atedet)
        {
            try
            {
                new OpAteTestDetailEx().SaveOne(atedet);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// The login id is an int in this method and its neighbours, unlike the string loginid
        /// taken by ImpPlan_LoadAll and Temp_Show_LoadbySN; SOAP clients must send the matching
        /// type for each operation.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int CountPlanQuantity(string internalCode, int loginID)
        {
            try
            {
                return new OperationManager().CountPlanQuantity(internalCode, loginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same shape as CountPlanQuantity but routed to OperationManager.CountFinishQuantity; the
        /// internal code and login id are forwarded unchanged.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int CountFinishQuantity(string internalCode, int loginID)
        {
            try
            {
                return new OperationManager().CountFinishQuantity(internalCode, loginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// CountOnLineQuantity calls GetOnlineCount1 while CountFinishQuantityByPlanId below calls
        /// GetOnlineCount; keep that mapping when editing either, since the two names are easy to
        /// swap.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int CountOnLineQuantity(int pId)
        {
            try
            {
                return new OpPlanExecutMainEx().GetOnlineCount1(pId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The count comes from OpPlanExecutMainEx.GetOnlineCount with the plan id as its only
        /// argument.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int CountFinishQuantityByPlanId(int pId, int loginID)
        {
            try
            {
                return new OpPlanExecutMainEx().GetOnlineCount(pId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The package count is read from OpPlanExecutMainEx with the plan id as its only argument;
        /// GetPackageCount_DZKB further down is the date-bounded variant of the same query.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int GetPackageCount(int pId, int loginID)
        {
            try
            {
                return new OpPlanExecutMainEx().GetPackageCount(pId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The int result is whatever OperationManager returns for the internal code, order number
        /// and work part code; this wrapper attaches no meaning to particular values such as zero.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int OperationManager_LoadByInternalCodeAndOrderNum(string internalCode, int ordernum,string pWorkPartCode)
        {
            try
            {
                return new OperationManager().LoadByInternalCodeAndOrderNum(internalCode, ordernum ,pWorkPartCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the OpPackageDetailEx array produced for the given package main id; ordering and
        /// filtering are decided by that data method.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPackageDetailEx[] LoadByMaxAndMinByPackMainId(int pPackMainId)
        {
            try
            {
                return new OpPackageDetailEx().LoadByMaxAndMinByPackMainId(pPackMainId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The two ints go to GetChildByPackDetailId in the order iMin, iMax; whether the bounds
        /// are inclusive is decided by OpPackageChildEx.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPackageChildEx[] GetChildByPackDetailId(int iMin, int iMax)
        {
            try
            {
                return new OpPackageChildEx().GetChildByPackDetailId(iMin, iMax);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The package code is typed as an int here, so a client holding a code as text must
        /// convert it before calling.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPackageChildEx[] GetChildByPackageCode(int PackageCode)
        {
            try
            {
                return new OpPackageChildEx().GetChildByPackageCode(PackageCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// An array is returned for one SN, so callers should be ready for zero or several matching
        /// plan detail rows.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] GetProductType(string pSN)
        {
            try
            {
                return new PlAssemblyPlanDetailEx().GetProductType(pSN);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Loads the provider list with no filter arguments; each call builds a new BaProviderEx,
        /// so results are not cached in this class.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaProviderEx[] BaProviderEx_LoadAll()
        {
            try
            {
                return new BaProviderEx().BaProviderEx_LoadAll();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the plan execution detail rows for one internal code as OpPlanExecutDetailEx
        /// builds them.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutDetailEx[] LoadByInternalCode(string internalCode)
        {
            try
            {
                return new OpPlanExecutDetailEx().LoadByInternalCode(internalCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        
        //查询到最后一制程全站通过的制程
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutDetailEx[] LoadByInternalCode_AllPass(string internalCode)
        {
            try
            {
                // Same input and result type as LoadByInternalCode, but routed to
                // LoadByInternalCode_AllPass, so the two can return different row sets for the
                // same code.
                return new OpPlanExecutDetailEx().LoadByInternalCode_AllPass(internalCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public Temp_ShowEx[] Temp_Show_LoadbySN(Filter filter, string loginid)
        {
            // The Filter object from the client and the string login id are both handed to
            // Temp_ShowManager, which builds the result set.
            try
            {
                return new Temp_ShowManager().Temp_Show_LoadbySN(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public Temp_ShowEx[] OpPlanExecutDetail_LoadBy(string strNKM, string strSN)
        {
            try
            {
                // This and the three traceability lookups after it each take an internal code
                // first and an SN second and return Temp_ShowEx rows; arguments passed in the
                // wrong order still compile on the client, because both are strings.
                return new Temp_ShowManager().OpPlanExecutDetail_LoadBy(strNKM, strSN);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public Temp_ShowEx[] Bad_LoadBy(string strInternal, string strSN)
        {
            try
            {
                // Defect rows for the same internal code and SN pair, taken from
                // Temp_ShowManager.Bad_LoadBy.
                return new Temp_ShowManager().Bad_LoadBy(strInternal, strSN);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public Temp_ShowEx[] RepairInfo_LoadBy(string strInternal, string strSN)
        {
            try
            {
                // Repair rows for the internal code and SN pair, taken from
                // Temp_ShowManager.RepairInfo_LoadBy.
                return new Temp_ShowManager().RepairInfo_LoadBy(strInternal, strSN);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public Temp_ShowEx[] PackageInfo_LoadBy(string strInternal, string strSN)
        {
            try
            {
                // Packaging rows for the internal code and SN pair, taken from
                // Temp_ShowManager.PackageInfo_LoadBy.
                return new Temp_ShowManager().PackageInfo_LoadBy(strInternal, strSN);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        //获取打印纸箱标签需要的信息
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaInternalAndSNCodeEx[] GetPrintInfo_ByInternal(string strNKM)
        {
            try
            {
                // The lookup key is named strNKM here and passed straight to
                // BaInternalAndSNCodeEx; the array returned is sent to the label-printing client
                // unchanged.
                return new BaInternalAndSNCodeEx().GetPrintInfo_ByInternal(strNKM);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx plAssemblyPlanDetail_Load(string strNKM)
        {
            try
            {
                // Unlike the neighbouring lookups this returns a single PlAssemblyPlanDetailEx
                // rather than an array, so the client receives one record for the given key.
                return new Temp_ShowManager().plAssemblyPlanDetail_Load(strNKM);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 通过NKM获取NG数量
        /// </summary>
        /// <param name="worOrder"></param>
        /// <returns></returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int BadWork_Load(string worOrder, int boProcedureID)
        {
            // The work order string and procedure id are forwarded to
            // QlBadAcquisitionEx.BadWork_Load and its int result is returned as is.
            try
            {
                return new QlBadAcquisitionEx().BadWork_Load(worOrder, boProcedureID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int BadWork_Load_0714(string worOrder, int boProcedureID, int PlanId)
        {
            // The _0714 variant adds a plan id as a third argument, so counts can differ from
            // BadWork_Load for the same work order and procedure.
            try
            {
                return new QlBadAcquisitionEx().BadWork_Load_0714(worOrder, boProcedureID, PlanId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 通过NKM获取良品数量
        /// </summary>
        /// <param name="worOrder"></param>
        /// <returns></returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int WorkCountQuantity_Load(string worOrder, int boProcedureID, DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                // The start and end DateTime values are forwarded without checking that dtStart
                // precedes dtEnd; any such check belongs to WorkCountQuantity_Load.
                return new OpPlanExecutDetailEx().WorkCountQuantity_Load(worOrder, boProcedureID, dtStart, dtEnd);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 通过NKM获取当日良品数量(总产出)
        /// </summary>
        /// <param name="worOrder"></param>
        /// <param name="boProcedureID"></param>
        /// <returns></returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int WorkCountQuantity_LoadAtAssembly(string worOrder, int boProcedureID)
        {
            try
            {
                // Takes no date range of its own, unlike WorkCountQuantity_Load; the result comes
                // from the _LoadAtAssembly query on OpPlanExecutDetailEx.
                return new OpPlanExecutDetailEx().WorkCountQuantity_LoadAtAssembly(worOrder, boProcedureID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int WorkCountQuantity_Load_0714(int PlanId, int boProcedureID)
        {
            try
            {
                // Keyed by plan id rather than by work order: the plan id comes first and the
                // procedure id second, the reverse of the string-keyed variants' leading work
                // order.
                return new OpPlanExecutDetailEx().WorkCountQuantity_Load_0714(PlanId, boProcedureID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int WorkCountQuantity_Online(string worOrder)
        {
            try
            {
                // Only the work order is sent; the online quantity is computed entirely by
                // OpPlanExecutDetailEx.WorkCountQuantity_Online.
                return new OpPlanExecutDetailEx().WorkCountQuantity_Online(worOrder);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<PlAssemblyPlanDetailEx> GetPlAssemblyPlanDetailEx_LoadByLineAndDate(string Date, int Line)
        {
            try
            {
                // The date arrives as a string and is not parsed here, so its format must match
                // what PlanManager expects; the List result is serialized to SOAP as an array.
                return new PlanManager().GetPlAssemblyPlanDetailEx_LoadByLineAndDate(Date, Line);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BoRoutingProcedureEx[] GetProcedure_By(int RoutingID)
        {
            try
            {
                // Returns the routing procedures for one routing id as BoRoutingProcedureEx builds
                // them.
                return new BoRoutingProcedureEx().GetProcedure_By(RoutingID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int GetBadProduct_By(string WorOrder)
        {
            try
            {
                // Returns the bad product count for a work order with no plan or date filter.
                return new QlBadAcquisitionEx().GetBadProduct_By(WorOrder);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int GetBadProduct_ByOrderAndPlanId(string WorOrder, int iPlanID)
        {
            try
            {
                // Same count narrowed by plan id through GetBadProduct_ByOrderAndPlanId.
                return new QlBadAcquisitionEx().GetBadProduct_ByOrderAndPlanId(WorOrder, iPlanID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QlBadAcquisitionEx[] QlBadAcquisitionEx_ByInternal(string Internal)
        {
            try
            {
                // This operation calls LoadByInternal1 while QlBadAcquisitionEx_ByInternal2 calls
                // LoadByInternal2; both take the same internal code string.
                return new QlBadAcquisitionEx().LoadByInternal1(Internal);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QlBadAcquisitionEx[] QlBadAcquisitionEx_ByInternal2(string Internal)
        {
            try
            {
                // Second defect lookup by internal code, routed to LoadByInternal2.
                return new QlBadAcquisitionEx().LoadByInternal2(Internal);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public bool GetAteStatus(string strInternal, string strProductType)
        {
            try
            {
                // The bool result comes directly from AteEx.GetAteStatus for the internal code and
                // product type pair; this method adds no default when the lookup fails, it
                // rethrows instead.
                return new AteEx().GetAteStatus(strInternal, strProductType);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
      

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPlanExecutDetail_Edit(string pstrInternal,int piProcedureId,int piWorkPartId)
        {
            try
            {
                // Edits the execution detail identified by internal code, procedure id and work
                // part id; nothing is returned, so the client learns of failure only through a
                // SOAP fault.
                new OpPlanExecutDetailEx().Edit(pstrInternal, piProcedureId, piWorkPartId);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BoRoutingProcedureEx[] BoRoutingProcedureEx_LoadByRouting(int routingID, int OrderNum)
        {
            try
            {
                // Passes the routing id and order number to BoRoutingProcedureEx and returns the
                // procedures it selects.
                return new BoRoutingProcedureEx().BoRoutingProcedureEx_LoadByRouting(routingID, OrderNum);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }

        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BoRoutingProcedureEx[] BoRoutingProcedureEx_LoadByInternal(string Internal)
        {
            try
            {
                // Resolves routing procedures from an internal code instead of a routing id.
                return new BoRoutingProcedureEx().BoRoutingProcedureEx_LoadByInternal(Internal);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }

        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPlanExecutDetailEx_ModifyAndNew(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                // The three ModifyAndNew operations share one parameter list of plan detail,
                // routing, routing procedure, work part, internal code and login id, but each
                // calls a different OperationManager method.
                new OperationManager().ModifyAndNew(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPlanExecutDetailEx_ModifyAndNew10(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                // Routed to OperationManager.ModifyAndNew10; the arguments are the same as in
                // OpPlanExecutDetailEx_ModifyAndNew.
                new OperationManager().ModifyAndNew10(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OpPlanExecutDetailEx_ModifyAndNew_Assembly(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                // Despite its published name, this entry calls ModifyDetail_ToDB_Assembly rather
                // than a ModifyAndNew variant.
                new OperationManager().ModifyDetail_ToDB_Assembly(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int GetColorBoxPrintNum(string strSN)
        {
            try
            {
                // Returns the color box print number kept for one SN, as BaInternalAndSNCodeEx
                // reports it.
                return new BaInternalAndSNCodeEx().GetColorBoxPrintNum(strSN);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutDetailEx[] GetCurrentWorkSerial(string ProcedureId,string internalCode)
        {
            try
            {
                // The procedure id is a string here, unlike the int procedure ids elsewhere in
                // this class, and is passed first, before the internal code.
                return new OpPlanExecutDetailEx().GetCurrentWorkSerial(ProcedureId,internalCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutDetailEx[] GetCurrentWorkIsRepair(string ProcedureId, string internalCode)
        {
            try
            {
                // Same string arguments and order as GetCurrentWorkSerial, routed to
                // GetCurrentWorkIsRepair.
                return new OpPlanExecutDetailEx().GetCurrentWorkIsRepair(ProcedureId, internalCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void SetRepairMarket( string ProcedureId, string internalCode)
        {
            try
            {
                // Updates by procedure id and internal code and returns nothing.
                new OpPlanExecutDetailEx().SetRepairMarket(ProcedureId, internalCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public OpPlanExecutDetailEx[] GetOQC_Bad(string ProcedureId, string internalCode)
        {
            try
            {
                // The published name GetOQC_Bad maps to GetOQC_Bad1 on OpPlanExecutDetailEx.
                return new OpPlanExecutDetailEx().GetOQC_Bad1(ProcedureId, internalCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void Edit2DB_QlBadAcquisitionEx(QlBadAcquisitionEx pValue)
        {
            try
            {
                // Save2DB runs on the deserialized object itself rather than on a fresh instance;
                // a null pValue raises NullReferenceException, which is logged and rethrown like
                // any other failure.
                pValue.Save2DB();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyDZKBFreshTimeEx[] GetFreshTimeEx()
        {
            try
            {
                // Reads the refresh-time records from SyDZKBFreshTimeEx and returns them as an
                // array.
                return new SyDZKBFreshTimeEx().GetFreshTimeEx();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void SyDZKBFreshTimeExSave(SyDZKBFreshTimeEx value)
        {
            try
            {
                // As with Edit2DB_QlBadAcquisitionEx, the received object saves itself, so a null
                // value fails inside the try and reaches the client as a fault.
                value.Save();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int CountFinishQuantityByPlanId_DZKB(int pId, int loginID, DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                // The login id is accepted but only the plan id and the date range are handed to
                // GetOnlineCount_DZKB.
                return new OpPlanExecutMainEx().GetOnlineCount_DZKB(pId, dtStart, dtEnd);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int GetPackageCount_DZKB(int pId, int loginID, DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                // Date-bounded form of GetPackageCount, passing the plan id with dtStart and
                // dtEnd.
                return new OpPlanExecutMainEx().GetPackageCount_DZKB(pId, dtStart, dtEnd);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int CountOnLineQuantity_DZKB(int pId, DateTime dtStart ,DateTime dtEnd)
        {
            try
            {
                // Maps to GetOnlineCount1_DZKB, the date-bounded form of the query behind
                // CountOnLineQuantity.
                return new OpPlanExecutMainEx().GetOnlineCount1_DZKB(pId, dtStart, dtEnd);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int GetBadProduct_By_DZKB(string WorOrder)
        {
            try
            {
                // Takes only the work order, with no date range, unlike the _0714 variant below.
                return new QlBadAcquisitionEx().GetBadProduct_By_DZKB(WorOrder);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int GetBadProduct_By_DZKB_0714(string WorOrder,int iPlanId, DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                // Adds a plan id and a start and end time to the work order filter.
                return new QlBadAcquisitionEx().GetBadProduct_By_DZKB_0714(WorOrder, iPlanId, dtStart, dtEnd);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 通过NKM获取良品数量
        /// </summary>
        /// <param name="worOrder"></param>
        /// <returns></returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int WorkCountQuantity_Load_DZKB(string worOrder, int boProcedureID)
        {
            try
            {
                // The _DZKB goods count takes only the work order and procedure id, with no date
                // range.
                return new OpPlanExecutDetailEx().WorkCountQuantity_Load_DZKB(worOrder, boProcedureID);

            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int WorkCountQuantity_Load_DZKB_0714(int iPlanId, int boProcedureID, DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                // Plan-keyed and date-bounded, combining the plan id of the _0714 variant with the
                // range of the _DZKB variants.
                return new OpPlanExecutDetailEx().WorkCountQuantity_Load_DZKB_0714(iPlanId, boProcedureID, dtStart, dtEnd);

            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// 通过NKM获取NG数量
        /// </summary>
        /// <param name="worOrder"></param>
        /// <returns></returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int BadWork_Load_DZKB(string worOrder, int boProcedureID)
        {
            try
            {
                // The NG count for the _DZKB variant takes only the work order and procedure id.
                return new QlBadAcquisitionEx().BadWork_Load_DZKB(worOrder, boProcedureID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int BadWork_Load_DZKB_0714(string worOrder, int boProcedureID, int PlanId,DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                // Forwards five arguments in order, work order, procedure id, plan id, start and
                // end; swapping the two DateTime values still compiles, so callers must keep that
                // order.
                return new QlBadAcquisitionEx().BadWork_Load_DZKB_0714(worOrder, boProcedureID, PlanId, dtStart, dtEnd);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public bool CompareSNandPalletCode(string strSN, string strPalletCode)
        {
            try
            {
                // The bool comes straight from OpPackageChildEx.CompareSNandPalletCode for one SN
                // and one pallet code.
                return new OpPackageChildEx().CompareSNandPalletCode(strSN, strPalletCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<OpProductWeightEx> OpProductWeightEx_LoadAll(Filter filter, string loginid)
        {
            try
            {
                // ChartQuery receives the client's Filter and login id; the List result is
                // serialized as an array for SOAP clients.
                return new ChartQuery().OpProductWeightEx_LoadAll(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<QlCheckParEx> QlCheckParEx_LoadAll(Filter filter, string loginid)
        {
            try
            {
                // Same Filter and login pattern as OpProductWeightEx_LoadAll, returning
                // QlCheckParEx rows.
                return new ChartQuery().QlCheckParEx_LoadAll(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BoRoutingEx[] BoRoutingEx_LoadByProductID(int productID)
        {
            try
            {
                // The published name BoRoutingEx_LoadByProductID calls
                // BoRoutingEx_LoadAllByProductID on BoRoutingEx.
                return new BoRoutingEx().BoRoutingEx_LoadAllByProductID(productID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void PlAssemblyPlanDetailEx_ModifyTime( string strInternal)
        {
            try
            {
                // Updates timing on the plan detail tied to one internal code; nothing is
                // returned, so success is signalled only by the absence of a fault.
                new PlAssemblyPlanDetailEx().PlAssemblyPlanDetailEx_ModifyTime(strInternal);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
    }
}
