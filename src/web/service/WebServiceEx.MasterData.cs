/*
 * Exposes master data, routing, shift and planning operations as ASP.NET web methods, each marked
 * TransactionOption.Disabled so no COM+ transaction wraps the call. Most methods create a fresh
 * BaseManager, BomManager, PlanManager or OperationManager for each request and pass their
 * arguments straight through. Failures are written with Log.WriteException and then rethrown, so
 * they are both recorded on the server and returned to the client. Other methods call an Ex entity
 * object directly without a try/catch, so their exceptions reach the caller without being logged
 * here. The methods hold no state between calls, so they can be called in any order.
 */
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using ga.log;
using System;
using System.Collections.Generic;
using System.EnterpriseServices;
using System.Linq;
using System.Web;
using System.Web.Services;

namespace ralmevik.mes.web.service
{
    public partial class WebServiceEx : ralmevik.mes.web.service.AutoGeneration
    {

        #region MaterialType(物料类型)
        /// <summary>
        /// Builds the material-type tree for the given login id through a new BaseManager. The
        /// QueryTree it returns is passed back to the client unchanged.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public QueryTree MaterialTypeTree_LoadAll(string loginid)
        {
            try
            {
                // A new manager is created on every call, so nothing carries over from one request
                // to the next.
                BaseManager manager = new BaseManager();
                return manager.MaterialTypeTree_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                // The exception is logged before the rethrow, so the server keeps a record even
                // though the client also receives the failure. Every other try/catch in these
                // methods follows the same pattern.
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Has no return value, so the client learns the result of the delete check only by normal
        /// completion or by the exception rethrown below.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void MaterialType_DeleteValidate(int materialTypeID)
        {
            try
            {
                BaseManager manager = new BaseManager();
                manager.MaterialType_DeleteValidate(materialTypeID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Passes both the code and the name to BaseManager.MaterialType_Exist and returns its int
        /// unchanged, so any meaning of that number comes from the manager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public int MaterialType_Exist(string typeCode, string typeName)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.MaterialType_Exist(typeCode, typeName);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region BaMaterial(物料档案)
        /// <summary>
        /// Loads materials for the chosen QueryTreeNode and login id through BaseManager. The
        /// filtering itself happens inside the manager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BaMaterialEx[] BaMaterial_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.BaMaterial_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Checks whether a material can be deleted. As with the other DeleteValidate methods, the
        /// only signal to the client is completion or an exception.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void Material_DeleteValidate(int materialID)
        {
            try
            {
                BaseManager manager = new BaseManager();
                manager.Material_DeleteValidate(materialID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Returns the int from BaseManager.Material_ExistCode for a single material code, without
        /// changing it.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public int Material_ExistCode(string materialCode)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.Material_ExistCode(materialCode);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Calls BaMaterialEx.LoadAllCP directly with no try/catch, so an exception from it reaches
        /// the client without a log entry.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BaMaterialEx[] Material_LoadAllCP()
        {
            return new BaMaterialEx().LoadAllCP();
        }

        #endregion

        #region 计划调整                                                                   
        /// <summary>
        /// Loads plan materials for one customer id through a new BaMaterialEx. Like the method
        /// above, it does no logging of its own.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BaMaterialEx[] BaMaterialEx_LoadAllPlanMaterial(int customerid)
        {
            return new BaMaterialEx().LoadAllPlanMaterial(customerid);
        }
        #endregion

        #region 客户编号
        /// <summary>
        /// Builds the QueryTree for the CP material view through BaseManager for the given login
        /// id.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public QueryTree BaMaterialCPTree_LoadAll(string loginID)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.BaMaterialCPTree_LoadAll(loginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region BaCustom(零售客户/索赔客户/转包客户)
        /// <summary>
        /// Returns the customer list from BaseManager for the login id. Any restriction by login
        /// happens inside the manager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BaCustomEx[] BaCustom_LoadAll(string loginid)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.BaCustom_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Checks whether a customer id can be deleted. The result shows only as normal completion
        /// or as the logged and rethrown exception.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BaCustom_DeleteValidate(int customID)
        {
            try
            {
                BaseManager manager = new BaseManager();
                manager.BaCustom_DeleteValidate(customID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region BaProvider(供应商)
        /// <summary>
        /// Returns the provider list from BaseManager for the login id.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BaProviderEx[] BaProvider_LoadAll(string loginid)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.BaProvider_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Runs the delete check for a provider id through BaseManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BaProvider_DeleteValidate(int providerID)
        {
            try
            {
                BaseManager manager = new BaseManager();
                manager.BaProvider_DeleteValidate(providerID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region BaSendPlace(送料地点)
        /// <summary>
        /// Returns the send-place list from BaseManager for the login id.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BaSendPlaceEx[] BaSendPlace_LoadAll(string loginid)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.BaSendPlace_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Runs the delete check for a send-place id through BaseManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BaSendPlace_DeleteValidate(int sendPlaceID)
        {
            try
            {
                BaseManager manager = new BaseManager();
                manager.BaSendPlace_DeleteValidate(sendPlaceID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Takes no argument and calls BaSendPlaceEx.DisableAllDefault on a new instance. Errors
        /// are not logged here.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BaSendPlace_DisableAllDefault()
        {
            new BaSendPlaceEx().DisableAllDefault();
        }
        #endregion
        #region BoRouting(工艺路线定义)
        /// <summary>
        /// Loads routings for the chosen tree node and login id through BomManager, which handles
        /// the routing and procedure methods below.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoRoutingEx[] BoRouting_LoadAllRouting(QueryTreeNode queryTreeNode, string loginID)
        {
            try
            {
                BomManager manager = new BomManager();
                return manager.BoRouting_LoadAllRouting(queryTreeNode, loginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Calls BoRoutingEx.DeleteAllProductDefault for one product id without a try/catch, so
        /// errors reach the client without being logged.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BoRouting_DeleteAllProductDefault(int productID)
        {
            new BoRoutingEx().DeleteAllProductDefault(productID);
        }
        /// <summary>
        /// Runs the delete check for a routing id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BoRouting_DeleteValidate(int boRoutingID)
        {
            try
            {
                BomManager manager = new BomManager();
                manager.BoRouting_DeleteValidate(boRoutingID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region BoProcedure(工序定义)
        /// <summary>
        /// Loads every procedure and returns it sorted by Code.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoProcedureEx[] BoProcedure_LoadAll()
        {
            BoProcedureEx[] procedures = new BoProcedureEx().LoadAll();
            // A null result and an empty result are both turned into null, so the client never
            // receives an empty array from this method.
            if (procedures == null || procedures.Length == 0)
                return null;
            // OrderBy sorts in ascending order and is stable, so entries with equal Code keep the
            // order LoadAll gave them. For example, codes B, A, C come back as A, B, C.
            return procedures.OrderBy(item => item.Code).ToArray();
        }
        /// <summary>
        /// Looks up one procedure by its code through BoProcedureEx, with no logging.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoProcedureEx GetProcedureByCode(string strCode)
        {
            return new BoProcedureEx().GetProcedureByCode(strCode);
        }

        /// <summary>
        /// Looks up one procedure detail by code through BoProcedureDetailEx. Unlike the
        /// neighbouring methods, it works on the detail type rather than BoProcedureEx.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoProcedureDetailEx GetProcedureDetailByCode(string strCode)
        {
            return new BoProcedureDetailEx().GetProcedureDetailByCode(strCode);
        }
        /// <summary>
        /// Runs the delete check for a procedure id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BoProcedure_DeleteValidate(int boProcedureID)
        {
            try
            {
                BomManager manager = new BomManager();
                manager.BoProcedure_DeleteValidate(boProcedureID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #region BoRoutingProcedure(工艺工序)
        /// <summary>
        /// Loads routing procedures for a tree node and login id through
        /// BomManager.BoRoutingProcedure_LoadAll.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoRoutingProcedureEx[] BoRoutingProcedure_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BomManager manager = new BomManager();
                return manager.BoRoutingProcedure_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Has the same signature as the method above but calls
        /// BomManager.BoRoutingProcedure_LoadAll1, so any difference in the result comes from that
        /// manager method.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoRoutingProcedureEx[] BoRoutingProcedure_LoadAll1(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BomManager manager = new BomManager();
                return manager.BoRoutingProcedure_LoadAll1(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Loads work parts for a routing procedure through BomManager. The routing-procedure
        /// object is passed whole, not just its id.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoWorkPartEx[] BoWorkdPart_LoadAll(BoRoutingProcedureEx routingProcedure, string loginid)
        {
            try
            {
                BomManager manager = new BomManager();
                return manager.BoWorkdPart_LoadAll(routingProcedure, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Builds the routing QueryTree for the login id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public QueryTree BoRoutingTree_LoadAll(string loginid)
        {
            try
            {
                BomManager manager = new BomManager();
                return manager.BoRoutingTree_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Runs the delete check for a routing-procedure id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BoRoutingProcedure_DeleteValidate(int boRoutingProcedureID)
        {
            try
            {
                BomManager manager = new BomManager();
                manager.BoRoutingProcedure_DeleteValidate(boRoutingProcedureID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Runs the delete check for a work-part id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BoWorkPart_DeleteValidate(int boworkPartID)
        {
            try
            {
                BomManager manager = new BomManager();
                manager.BoWorkPart_DeleteValidate(boworkPartID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the procedures from BoProcedureEx.LoadAllNotAttachtoRoutingID for one routing
        /// id. Unlike BoProcedure_LoadAll, this method does not sort the result or turn an empty
        /// result into null.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoProcedureEx[] BoProcedure_LoadAllNotAttachtoRoutingID(int routingID)
        {
            return new BoProcedureEx().LoadAllNotAttachtoRoutingID(routingID);
        }
        #endregion
        #region BoStandardManHours(产品工序标准工时)
        /// <summary>
        /// Loads standard man-hour records for a tree node and login id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoStandardManHoursEx[] BoStandardManHours_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BomManager manager = new BomManager();
                return manager.BoStandardManHours_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Runs the delete check for a standard man-hour id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BoStandardManHours_DeleteValidate(int standardHourID)
        {
            try
            {
                BomManager manager = new BomManager();
                manager.BoStandardManHours_DeleteValidate(standardHourID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        #endregion
        #region 设备档案
        /// <summary>
        /// Loads device maintenance info for the login id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoDeviceMaintainInfoEx[] BoDeviceMaintainInfo_LoadAll(string loginID)
        {
            try
            {
                BomManager manager = new BomManager();
                return manager.BoDeviceMaintainInfo_LoadAll(loginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 班次设置
        #region BaShifts（班次信息）
        /// <summary>
        /// Loads shifts for the chosen tree node and login id through BomManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoShiftsEx[] BaShifts_LoadAll(QueryTreeNode TreeNode, string LoginID)
        {
            try
            {
                BomManager manager = new BomManager();
                return manager.BaShifts_LoadAll(TreeNode, LoginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #region  BoShiftsRestTime(班休时间）
        /// <summary>
        /// Returns the rest times of one shift.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoShiftsRestTimeEx[] BaShiftsRestTime_LoadAll(BoShiftsEx MainDataObject, string LoginID)
        {
            // A null shift returns null before any query runs, so the ID access below cannot fail
            // on null.
            if (MainDataObject == null) return null;
            // A new BoShiftsRestTimeEx is used as a query template: its ShiftsID is set to the
            // shift's ID, and that property name is passed to LoadAll. BoWorkdPartEx_LoadAll uses
            // the same pattern with RoutingProcedureID.
            return new BoShiftsRestTimeEx
            {
                ShiftsID = MainDataObject.ID
            }.LoadAll("ShiftsID");
        }
        #endregion
        /// <summary>
        /// Validates a shift against an assembly line id before it is saved. It has no try/catch,
        /// so a rejection reaches the client without being logged here.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BoShifts_ValidateBeforeSave(int assLineID, BoShiftsEx shift)
        {
            new BoShiftsEx().ValidateBeforeSave(assLineID, shift);
        }
        /// <summary>
        /// Validates a new rest time before it is saved, using a separate BoShiftsRestTimeEx
        /// instance. Errors are not logged here.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void BoShiftsRestTime_ValidateBeforeSave(BoShiftsRestTimeEx newRestTime)
        {
            new BoShiftsRestTimeEx().ValidateBeforeSave(newRestTime);
        }

        #endregion
        #endregion

        #region Plan(计划)
        /// <summary>
        /// Fetches one plan detail through PlanManager.GetPlanByWorOrder, using the order id string
        /// as given.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx GetPlanByWorOrder(string orderid)
        {
            try
            {
                return new PlanManager().GetPlanByWorOrder(orderid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Loads plan details for a Filter and login id through
        /// PlanManager.GetPlAssemblyPlanDetailEx_LoadAll.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<PlAssemblyPlanDetailEx> GetPlan_All(Filter filter, string loginid)
        {
            try
            {
                return new PlanManager().GetPlAssemblyPlanDetailEx_LoadAll(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Has the same parameters as GetPlan_All but calls the LoadAll1 variant of PlanManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<PlAssemblyPlanDetailEx> GetPlan_All1(Filter filter, string loginid)
        {
            try
            {
                return new PlanManager().GetPlAssemblyPlanDetailEx_LoadAll1(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Has the same parameters again and calls the LoadAll2 variant, so the three methods
        /// differ only in which manager method they reach.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<PlAssemblyPlanDetailEx> GetPlan_All2(Filter filter, string loginid)
        {
            try
            {
                return new PlanManager().GetPlAssemblyPlanDetailEx_LoadAll2(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Saves the given plan detail by calling Save2DB on a separate new instance and passing
        /// the detail in. There is no try/catch, so errors are not logged here.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void PlAssemblyPlanDetailEx_Save(PlAssemblyPlanDetailEx ba)
        {
            new PlAssemblyPlanDetailEx().Save2DB(ba);
        }
        #endregion

        #region 计划管理
        /// <summary>
        /// Loads plan headers for a Filter and login id through PlanManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<PlAssemblyPlanEx> PlAssemblyPlanEx_LoadAll(Filter filter, string loginid)
        {
            try
            {
                return new PlanManager().PlAssemblyPlanEx_LoadAll(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Loads the details of one plan header by calling the entity's own
        /// PlAssemblyPlanDetailEx_LoadAll rather than a manager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<PlAssemblyPlanDetailEx> PlAssemblyPlanDetailEx_LoadAll(PlAssemblyPlanEx planMain, string loginid)
        {
            try
            {
                return new PlAssemblyPlanDetailEx().PlAssemblyPlanDetailEx_LoadAll(planMain, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Passes the date as a string, unparsed, along with the line id and the vision value to
        /// PlAssemblyPlanEx.GetInf.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public PlAssemblyPlanEx[] PlAssemblyPlanEx_GetInf(string date, int lineid, string vision)
        {
            try
            {
                return new PlAssemblyPlanEx().GetInf(date, lineid, vision);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// Returns every assembly line as a list.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<BaAssemblyLineEx> GetAssemblyLine_LoadAll(string loginid)
        {
            try
            {
                BaAssemblyLineEx[] lines = new BaAssemblyLineEx().LoadAll();
                // IsEmptyOrNull covers both a null and an empty array, so either case gives null
                // instead of an empty list.
                if (lines.IsEmptyOrNull()) return null;
                return lines.ToList();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Returns the assembly lines with a blank entry placed first.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<BaAssemblyLineEx> GetAssemblyLine_LoadAll1(string loginid)
        {
            try
            {
                BaAssemblyLineEx[] lines = new BaAssemblyLineEx().LoadAll();
                // The blank entry is added only when at least one real line exists. With no lines,
                // the method returns null, not a list holding only the blank entry.
                if (lines.IsEmptyOrNull()) return null;
                List<BaAssemblyLineEx> lineList = lines.ToList();
                // The entry at index 0 has ID -1 and an empty Code and Name. For example, lines
                // [L1, L2] become [(-1, "", ""), L1, L2].
                lineList.Insert(0, new BaAssemblyLineEx { ID = -1, Code = "", Name = "" });
                return lineList;
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Has the same body as GetAssemblyLine_LoadAll and gives the same result.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<BaAssemblyLineEx> GetAssemblyLine_LoadAll2(string loginid)
        {
            try
            {
                BaAssemblyLineEx[] lines = new BaAssemblyLineEx().LoadAll();
                if (lines.IsEmptyOrNull()) return null;
                return lines.ToList();
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #region PlanManager
        /// <summary>
        /// Saves a plan detail through PlanManager.SaveToDB, with logging. This differs from
        /// PlAssemblyPlanDetailEx_Save, which calls the entity directly.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void PlanManager_SaveToDB(PlAssemblyPlanDetailEx plandetail)
        {
            try
            {
                new PlanManager().SaveToDB(plandetail);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Passes the plan detail id and the iLock flag to PlAssemblyPlanDetail_UpdateOne without
        /// changing them.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public void PlAssemblyPlanDetail_UpdateOne(int plandetailID, bool iLock)
        {
            try
            {
                new PlAssemblyPlanDetailEx().PlAssemblyPlanDetail_UpdateOne(plandetailID, iLock);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 生产订单

        /// <summary>
        /// Loads production-order plan details through OperationManager, not PlanManager, for a
        /// Filter and login id.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<PlAssemblyPlanDetailEx> PlPlanDetail_LoadAll(Filter filter, string loginid)
        {
            try
            {
                return new OperationManager().PlAssemblyPlanDetailEx_LoadAll(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Has the same parameters as the method above but calls the OperationManager LoadAllHH
        /// variant.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<PlAssemblyPlanDetailEx> PlPlanDetail_LoadAllHH(Filter filter, string loginid)
        {
            try
            {
                return new OperationManager().PlAssemblyPlanDetailEx_LoadAllHH(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Loads the execution records of one plan detail through OperationManager.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public List<OpPlanExecutMainEx> PlanExecutMain_LoadAll(PlAssemblyPlanDetailEx planDetail, string loginid)
        {
            try
            {
                return new OperationManager().PlanExecutMain_LoadAll(planDetail, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Loads routings for a product id through BoRoutingEx.LoadAllByProductID.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoRoutingEx[] BoRoutingEx_LoadAllByProductID(int ProductID)
        {
            try
            {
                return new BoRoutingEx().LoadAllByProductID(ProductID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Has the same parameter as the method above but calls LoadAllByProductID2.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoRoutingEx[] BoRoutingEx_LoadAllByProductID2(int ProductID)
        {
            try
            {
                return new BoRoutingEx().LoadAllByProductID2(ProductID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Loads the procedures of one routing id through BoRoutingProcedureEx.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoRoutingProcedureEx[] BoRoutingProcedureEx_LoadAllByRoutingID(int routingID)
        {
            try
            {
                return new BoRoutingProcedureEx().LoadAllByRoutingID(routingID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Loads the work parts of a routing procedure by its ID.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public BoWorkPartEx[] BoWorkdPartEx_LoadAll(BoRoutingProcedureEx routingProcedure)
        {
            try
            {
                // Reading routingProcedure.ID happens inside the try, so a null argument throws
                // here and is logged and rethrown like any other failure.
                return new BoWorkPartEx { RoutingProcedureID = routingProcedure.ID }.LoadAll("RoutingProcedureID");
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the int from OperationManager.WorkOrderOnline_Validate for the internal code,
        /// order number and current routing, without changing it.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public int WorkOrderOnline_Validate(string internalCode, int orderNum, BoRoutingEx currRouting)
        {
            try
            {
                return new OperationManager().WorkOrderOnline_Validate(internalCode, orderNum, currRouting);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Saves a plan detail along with its routing, routing procedure, work part, internal code
        /// and login id in one OperationManager.SaveToDB call.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public int OperationManager_SaveToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting,
            BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            // The result starts at 1 and stays 1 whenever SaveToDB completes.
            int result = 1;
            try
            {
                new OperationManager().SaveToDB(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception ex)
            {
                // The result is set to 0 here, but the rethrow below ends the method first, so on
                // failure the client receives the exception rather than 0.
                result = 0;
                Log.WriteException(ex);
                throw ex;
            }
            return result;
        }
        #endregion
    }
}
