/*
 * Exposes production-line work as ASMX SOAP endpoints. The endpoints cover saving execution
 * records for assembly plans, recording bad items and repairs, loading and publishing internal
 * codes, quality checks, packing boxes and barcode or product templates. Each web method creates a
 * fresh business object per call, passes its arguments through unchanged and returns that object's
 * result, so the methods share no state and need no call order. The business object is an
 * OperationManager, QualityManager, BarcodeManager, ChartQuery or an Ex entity. Most methods log
 * any exception with Log.WriteException and rethrow it; OperationManager_UpdateToDB returns 0
 * instead, and five methods have no catch.
 */
namespace ralmevik.mes.web.service
{
    using ralmevik.mes.bll;
    using ralmevik.mes.dal;
    using ga.log;
    using System;
    using System.Collections.Generic;
    using System.EnterpriseServices;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    public partial class WebServiceEx : AutoGeneration
    {
        /// <summary>
        /// TransactionOption.Disabled keeps the web method out of any COM+ transaction, so whatever
        /// SaveToDB10 writes is committed or rolled back only by the code it calls.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int OperationManager_SaveToDB10(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            // Preset to 1 and changed only in the catch, which rethrows right after, so a normal
            // return always yields 1 and a failure reaches the client as a SOAP fault, never as 0.
            int result = 1;
            try
            {
                new OperationManager().SaveToDB10(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exception)
            {
                result = 0;
                // Logging before the rethrow keeps the exception in the server log even though the
                // client also receives it.
                Log.WriteException(exception);
                throw exception;
            }
            return result;
        }

        /// <summary>
        /// Takes the same six arguments as SaveToDB10, in the same order, but returns nothing;
        /// success is signalled only by the absence of a fault.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_SaveToDB1(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDB1(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Forwards to SaveToDB_OQCBad; the web method name and the manager method name differ, so
        /// searching by one name will not find the other.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_OpPlanExecuteDetailEx_OQCBad(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDB_OQCBad(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Calls SaveToDB_OQCBad10 and takes the same six arguments in the same order as the method
        /// above.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_OpPlanExecuteDetailEx_OQCBad10(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDB_OQCBad10(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Among the numbered SaveToDB wrappers, the only difference is which OperationManager
        /// method receives the call; this one reaches SaveToDB2.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_SaveToDB2(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDB2(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Reaches SaveToDB3 with the same log-and-rethrow handling as its siblings.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_SaveToDB3(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDB3(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Unlike the save wrappers, this one turns a failure into a return value: any exception is
        /// logged and 0 is returned instead of a fault.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int OperationManager_UpdateToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            // The initial 1 is always overwritten, by UpdateToDB's own result or by 0 in the
            // catch, so a 0 seen by the client can mean a caught exception or a 0 that UpdateToDB
            // itself returned.
            int result = 1;
            try
            {
                result = new OperationManager().UpdateToDB(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                // There is no rethrow here, so a caller that ignores the returned int will not
                // learn that the update failed.
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Repair path: sends the same six plan, routing and login arguments as the SaveToDB family
        /// to SaveRepair_ToDB.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void SaveRepair_ToDB(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveRepair_ToDB(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Published under a different name from the entity method it calls,
        /// GetPlanByInternalCodePlan.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] PlAssemblyPlanDetail_GetPlanByInternalCode(string InternalCode)
        {
            try
            {
                // The new PlAssemblyPlanDetailEx carries no input of its own; the internal code is
                // the only value passed in.
                return new PlAssemblyPlanDetailEx().GetPlanByInternalCodePlan(InternalCode);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Returns WorkOrderAssy_Validate's int for the internal code and order number; its meaning
        /// is set by OperationManager.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int WorkOrderAssy_Validate(string internalCode, int orderNum)
        {
            try
            {
                return new OperationManager().WorkOrderAssy_Validate(internalCode, orderNum);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Takes the same inputs as WorkOrderAssy_Validate but returns the manager's string result,
        /// so a client cannot switch between the two without changing how it reads the answer.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public string WorkOrderAssy_Validate1(string internalCode, int orderNum)
        {
            try
            {
                return new OperationManager().WorkOrderAssy_Validate1(internalCode, orderNum);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads execution detail rows for one internal code by calling GetAllProcedure on a fresh
        /// OpPlanExecutDetailEx.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPlanExecutDetailEx[] GetAllProcedure(string internalCode)
        {
            try
            {
                return new OpPlanExecutDetailEx().GetAllProcedure(internalCode);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Tree-driven load: the selected QueryTreeNode and the login id go to OperationManager,
        /// which decides what to return.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaTanapaEx[] BaTanapa_LoadAllTanapa(QueryTreeNode queryTreeNode, string loginID)
        {
            try
            {
                return new OperationManager().BaTanapa_LoadAllTanapa(queryTreeNode, loginID);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Goes straight to the entity with productID and sendplaceid, so no login id or manager
        /// logic is involved.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaTanapaEx[] BaTanapaEx_LoadAllByProductID(int productID, int sendplaceid)
        {
            try
            {
                return new BaTanapaEx().LoadAllByProductID(productID, sendplaceid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Uses the same tree-node pattern as BaTanapa_LoadAllTanapa, here for BaSnRule records.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaSnRuleEx[] BaSnRule_LoadAllSnRule(QueryTreeNode queryTreeNode, string loginID)
        {
            try
            {
                return new OperationManager().BaSnRule_LoadAllSnRule(queryTreeNode, loginID);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Looks up SyQPoorEx rows by layer and pid; SyRPoor_LoadByLayerAndPID below does the same
        /// on SyRPoorEx.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public SyQPoorEx[] SyQPoor_LoadByLayerAndPID(int layer, int pid)
        {
            try
            {
                return new SyQPoorEx().LoadByLayerAndPID(layer, pid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Adds a QlBadAcquisitionEx to the six plan and routing arguments, placed between
        /// internalCode and loginid, so a client must keep that order.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void QlBadAcquisition_Save(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, QlBadAcquisitionEx qc, string loginid)
        {
            try
            {
                // This manager instance lives only for this one call and is not kept between
                // requests.
                OperationManager manager = new OperationManager();
                manager.QlBadAcquisition_Save(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, qc, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Hands only the QlBadAcquisitionEx to updateRepair on a fresh OpPlanExecutDetailEx; no
        /// plan, routing or login data is passed along.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OpPlanExecutDetailEx_updateRepair(QlBadAcquisitionEx badqc)
        {
            try
            {
                new OpPlanExecutDetailEx().updateRepair(badqc);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Performs the same layer and pid lookup as SyQPoor_LoadByLayerAndPID, against SyRPoorEx.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public SyRPoorEx[] SyRPoor_LoadByLayerAndPID(int layer, int pid)
        {
            try
            {
                return new SyRPoorEx().LoadByLayerAndPID(layer, pid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// publishDate arrives as a string and is passed unparsed to GetCodeByDate, so its format
        /// is whatever that method expects.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaInternalCodePublishEx[] BaInternalPublish_GetByDate(string publishDate)
        {
            try
            {
                return new BaInternalCodePublishEx().GetCodeByDate(publishDate);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Returns a List rather than an array; the XML serializer writes both as a sequence of
        /// elements, so clients see the same shape.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<BaInternalCodePublishEx> BaInternalPublish_LoadAll(Filter filter, string loginid)
        {
            try
            {
                return new OperationManager().BaInternalCodePublish_LoadAll(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Forwards the provider code, date string, count and user id to PublishInternalCode.
        /// BaInternalCodePublish_Publish1 below takes the same four arguments and adds nkmweishu.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaInternalCodePublish_Publish(string ProviderCode, string publishDate, int publishNum, int UserId)
        {
            try
            {
                new BaInternalCodePublishEx().PublishInternalCode(ProviderCode, publishDate, publishNum, UserId);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }
		
		

        /// <summary>
        /// Deletion by WorOrder and LineID runs through BaInternalCodePublishEx rather than
        /// OperationManager.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void DeleteWorOrder(string WorOrder, int LineID)
        {
            try
            {
                new BaInternalCodePublishEx().DeleteWorOrder(WorOrder, LineID);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }
		
        /// <summary>
        /// Keeps the first four arguments of BaInternalCodePublish_Publish in the same order,
        /// appends nkmweishu and calls PublishInternalCode1.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaInternalCodePublish_Publish1(string ProviderCode, string publishDate, int publishNum, int UserId, int nkmweishu)
        {
            try
            {
                new BaInternalCodePublishEx().PublishInternalCode1(ProviderCode, publishDate, publishNum, UserId, nkmweishu);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Quality-check loads go through QualityManager rather than OperationManager; this one
        /// takes a filter and a login id.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QlCheckMainEx[] QlCheckMain_LoadAll(Filter filter, string loginid)
        {
            try
            {
                QualityManager manager = new QualityManager();
                return manager.QlCheckMain_LoadAll(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads the QlCheckParEx rows for the given main record; which rows belong to it is
        /// decided by QualityManager.QlCheckPar_LoadAll.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QlCheckParEx[] QlCheckPar_LoadAll(QlCheckMainEx mainData, string loginid)
        {
            try
            {
                QualityManager manager = new QualityManager();
                return manager.QlCheckPar_LoadAll(mainData, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// No try/catch here: an exception from QlCheckMain_BuildHalfInfoByPalletCode reaches the
        /// client without this method writing a log entry.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QlCheckMainEx QlCheckMain_BuildHalfInfoByPalletCode(string palletCode)
        {
            return new QlCheckMainEx().QlCheckMain_BuildHalfInfoByPalletCode(palletCode);
        }

        /// <summary>
        /// Follows the same unlogged pattern as the pallet lookup above, keyed by snCode and
        /// returning a single QlCheckParEx.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QlCheckParEx QlCheckPar_BuildHalfInfoBySNCode(string snCode)
        {
            return new QlCheckParEx().QlCheckPar_BuildHalfInfoBySNCode(snCode);
        }

        /// <summary>
        /// Saves a main check record and its pars array in one QualityManager call and returns the
        /// QlCheckMainEx that call produces rather than the argument.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QlCheckMainEx OQCSave(QlCheckMainEx checkMain, QlCheckParEx[] pars)
        {
            try
            {
                QualityManager manager = new QualityManager();
                return manager.OQCSave(checkMain, pars);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Removes by main id through QualityManager.OQCDeleteByMainID; anything removed along with
        /// it is decided there.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OQCDeleteByMainID(int mainID)
        {
            try
            {
                QualityManager manager = new QualityManager();
                manager.OQCDeleteByMainID(mainID);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Filtered load of QlBadAcquisitionEx records; the HH and Repair variants below take the
        /// same arguments and differ only in the manager method called.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<QlBadAcquisitionEx> QlBadAcquisition_LoadAll(Filter filter, string loginid)
        {
            try
            {
                OperationManager manager = new OperationManager();
                return manager.QlBadAcquisition_LoadAll(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// HH variant, calling QlBadAcquisitionHH_LoadAll.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<QlBadAcquisitionEx> QlBadAcquisitionHH_LoadAll(Filter filter, string loginid)
        {
            try
            {
                OperationManager manager = new OperationManager();
                return manager.QlBadAcquisitionHH_LoadAll(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Repair variant, calling QlBadAcquisition_LoadAllRepair.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<QlBadAcquisitionEx> QlBadAcquisition_LoadAllRepair(Filter filter, string loginid)
        {
            try
            {
                OperationManager manager = new OperationManager();
                return manager.QlBadAcquisition_LoadAllRepair(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Looks up templates by name through the entity; the result is an array, so a caller must
        /// handle zero or more matches.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaBarcodeTemplateEx[] BarcodeTemplate_LoadByName(string name)
        {
            try
            {
                return new BaBarcodeTemplateEx().GetByName(name);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Although the web method name ends in WO1, it calls BarcodeChangeWO, passing inorder
        /// first and then internalCode.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_BarcodeChangeWO1(string inorder, string internalCode)
        {
            try
            {
                new OperationManager().BarcodeChangeWO(inorder, internalCode);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// loginid is an int here, unlike the string login ids taken by most methods in this file.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public string OperationManager_CreateSNCodeByInternalCode(string internalCode, int loginid)
        {
            try
            {
                return new OperationManager().CreateSNCodeByInternalCode(internalCode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Forwards sncode and a decimal weight to ProductWeight_Save and returns its int
        /// unchanged.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int ProductWeight_Save(string sncode, decimal weight)
        {
            try
            {
                return new OperationManager().ProductWeight_Save(sncode, weight);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Returns PlAssemblyPlanDetailEx items, the same type that PackageMain_LoadAll below takes
        /// as its input.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<PlAssemblyPlanDetailEx> PlanDetailForPackage_LoadAll(Filter filter, string loginid)
        {
            try
            {
                return new OperationManager().PlanDetailForPackage_LoadAll(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads package main records for one plan detail object sent by the client.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPackageMainEx[] PackageMain_LoadAll(PlAssemblyPlanDetailEx planDetailData, string loginid)
        {
            try
            {
                return new OperationManager().PackageMain_LoadAll(planDetailData, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Returns the pack list number built by CreatePackListNo from a date string.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public string OperationManager_CreatePackListNo(string date)
        {
            try
            {
                return new OperationManager().CreatePackListNo(date);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Calls OpPackageMain_LoadAll1 on the manager, the same method the next web method calls,
        /// so both endpoints return the same data for the same arguments.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<OpPackageMainEx> OpPackageMain_LoadAll(Filter filter, string loginid)
        {
            try
            {
                return new OperationManager().OpPackageMain_LoadAll1(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Same body as OpPackageMain_LoadAll above.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<OpPackageMainEx> OpPackageMain_LoadAll1(Filter filter, string loginid)
        {
            try
            {
                return new OperationManager().OpPackageMain_LoadAll1(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads child rows for one package main id through the entity.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPackageChildEx[] OpPackageChildEx_LoadByPackMainID(int mainID)
        {
            try
            {
                return new OpPackageChildEx().LoadByPackMainID(mainID);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Sends the whole OpPackageMainEx to UpdateBoxCount and returns its int result.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int OperationManager_UpdateBoxCount(OpPackageMainEx packmain)
        {
            try
            {
                return new OperationManager().UpdateBoxCount(packmain);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// isAdd is passed through unchanged; how it is used is decided by opPackageChild_SaveOne.
        /// Package details below follow the same flag pattern.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void opPackageChild_SaveOne(OpPackageChildEx packchild, bool isAdd)
        {
            try
            {
                new OperationManager().opPackageChild_SaveOne(packchild, isAdd);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// The parameter named packchild carries an OpPackageDetailEx, which is forwarded with its
        /// isAdd flag to opPackageDetail_SaveOne.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void opPackageDetail_SaveOne(OpPackageDetailEx packchild, bool isAdd)
        {
            try
            {
                new OperationManager().opPackageDetail_SaveOne(packchild, isAdd);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Looks up package details by pallet code directly on the entity, without
        /// OperationManager.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPackageDetailEx[] OpPackageDetailEx_LoadByPalletcode(string palletcode)
        {
            try
            {
                return new OpPackageDetailEx().LoadByPalletcode(palletcode);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Filter and login id go to ChartQuery.LoadByConditions, the only use of ChartQuery in
        /// this file.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<BaInternalAndSNCodeEx> ChartQuery_LoadInternalAndSNCode(Filter filter, string loginid)
        {
            try
            {
                return new ChartQuery().LoadByConditions(filter, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Looks up templates by strSN through the entity's BarcodeTemplate_LoadBySN.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaBarcodeTemplateEx[] BarcodeTemplate_LoadBySN(string strSN)
        {
            try
            {
                return new BaBarcodeTemplateEx().BarcodeTemplate_LoadBySN(strSN);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Returns the whole QueryTree built by BarcodeManager for the login id.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QueryTree BarcodeTypeTree_LoadAll(string loginid)
        {
            try
            {
                return new BarcodeManager().BarcodeTypeTree_LoadAll(loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads templates for one QueryTreeNode through BarcodeManager, returning a List.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<BaBarcodeTemplateEx> BarcodeTemplate_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                return new BarcodeManager().BarcodeTemplateEx_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads templates by type id through the entity, returning an array.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaBarcodeTemplateEx[] BaBarcodeTemplateEx_GetByTypeID(int typeid)
        {
            try
            {
                return new BaBarcodeTemplateEx().GetByTypeID(typeid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// No try/catch: an exception from Save2DB reaches the client without this method writing a
        /// log entry.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaBarcodeTemplate_Save(BaBarcodeTemplateEx ba)
        {
            // The new instance only supplies the method; the record to store is ba.
            new BaBarcodeTemplateEx().Save2DB(ba);
        }

        /// <summary>
        /// Loads all barcode fields for the login id through the entity.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaBarcodeFieldEx[] BaBarcodeField_LoadAll(string loginid)
        {
            try
            {
                return new BaBarcodeFieldEx().BaBarcodeField_LoadAll(loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Unlogged save, like BaBarcodeTemplate_Save above.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaBarcodeField_Save(BaBarcodeFieldEx ba)
        {
            // As with the template save, the fresh instance only supplies Save2DB and ba carries
            // the data.
            new BaBarcodeFieldEx().Save2DB(ba);
        }

        /// <summary>
        /// Loads product templates for a tree node through BarcodeManager;
        /// BaProductTemplate_LoadAll below loads them through the entity with only a login id.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<BaProductTemplateEx> BaProductTemplateEx_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                return new BarcodeManager().BaProductTemplateEx_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads product templates directly on the entity for the login id.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaProductTemplateEx[] BaProductTemplate_LoadAll(string loginid)
        {
            try
            {
                return new BaProductTemplateEx().BaProductTemplate_LoadAll(loginid);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }
		
        /// <summary>
        /// Third unlogged save in this file, following the same throwaway-instance pattern.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaProductTemplate_Save(BaProductTemplateEx ba)
        {
            new BaProductTemplateEx().Save2DB(ba);
        }

        /// <summary>
        /// Loads templates matching a product id, a send-place id and a type code; all three go to
        /// LoadBySendPlaceAndID.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaBarcodeTemplateEx[] BaBarcodeTemplateEx_LoadBySendPlaceAndID(int productid, int sendplaceid, string typeCode)
        {
            try
            {
                return new BaBarcodeTemplateEx().LoadBySendPlaceAndID(productid, sendplaceid, typeCode);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads ViLablePrintEx rows for an assembly detail id, a box number and sncount.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public ViLablePrintEx[] ViLablePrintEx_GetByPlanAndBoxNumber(int assemblyDetailID, int boxnumber, int sncount)
        {
            try
            {
                return new ViLablePrintEx().GetByPlanAndBoxNumber(assemblyDetailID, boxnumber, sncount);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Returns a single OpPackageMainEx for a plan id and box number, not an array.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPackageMainEx OpPackageMainEx_GetOnePackByPlanId(int planID, int boxNumber)
        {
            try
            {
                return new OpPackageMainEx().GetOnePackByPlanId(planID, boxNumber);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }

        /// <summary>
        /// Loads OpPlanExecutMainEx rows for SN print data, keyed by both internalcode and sncode.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPlanExecutMainEx[] OpPlanExecutMainEx_GetSNCodePrintData(string internalcode, string sncode)
        {
            try
            {
                return new OpPlanExecutMainEx().GetSNCodePrintData(internalcode, sncode);
            }
            catch (Exception exception)
            {
                Log.WriteException(exception);
                throw exception;
            }
        }
    }
}
