/*
 * Exposes a batch of ASMX web operations, none of which runs in a COM+ transaction, on the partial
 * WebServiceEx class. Most operations create a fresh business or data object from the bll or dal
 * layer, hand it the request arguments unchanged and return its result as the SOAP response. No
 * state is kept between calls, so a client must send its full context with every request. Failures
 * in those operations are written through Log.WriteException and then thrown again to reach the
 * client. A few operations do their own work: they stamp a creation time, delete rows with SQL
 * text built here, save a list item by item, or return a fixed list.
 */
namespace ralmevik.mes.web.service
{
    using ga.dal;
    using ga.log;
    using ralmevik.mes.bll;
    using ralmevik.mes.dal;
    using System;
    using System.Collections.Generic;
    using System.EnterpriseServices;
    using System.Linq;
    using System.Web;
    using System.Web.Services;
    using System.Web.Services.Protocols;

    public partial class WebServiceEx : AutoGeneration
    {
        /// <summary>
        /// Returns check results for a date range, product, customer and line. The two dates arrive
        /// as strings and are passed on without any parsing or validation here.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OqcCheckResult[] OqcCheckResult_LoadByDate(string strdate, string enddate, int productid, int customid, string linename)
        {
            // The try/catch here is repeated in most operations. Any exception from the callee is
            // logged first and then thrown again, so the server keeps a record while ASMX still
            // turns the failure into a SOAP fault for the client.
            try
            {
                return new OqcCheckResult().LoadByDate(strdate, enddate, productid, customid, linename);
            }
            catch (Exception exceptionLog)
            {
                // Logging has to come before the rethrow; once the exception leaves this method,
                // nothing later in this class sees it.
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Looks up a single integer count for one plan detail ID and returns it unchanged.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int OpPlanExecutMainEx_GetFinishCount(int intAssemblyPlanDetailID)
        {
            try
            {
                return new OpPlanExecutMainEx().GetFinishCount(intAssemblyPlanDetailID);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// This form of the count also takes a procedure ID and a time window. Both DateTime values
        /// are forwarded exactly as they were deserialized, so this method does not adjust their
        /// Kind or time zone.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int OpPlanExecutMainEx_GetFinishCount_DZKB(int intAssemblyPlanDetailID, int procedureid, DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                return new OpPlanExecutMainEx().GetFinishCount_DZKB(intAssemblyPlanDetailID, procedureid, dtStart, dtEnd);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The pallet code goes straight to a method of the same name on OpPackageChildEx, and the
        /// resulting array is returned.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPackageChildEx[] OpPackageChildEx_LoadPalletCount(string palletCode)
        {
            try
            {
                return new OpPackageChildEx().OpPackageChildEx_LoadPalletCount(palletCode);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The check header, work order and quantity all come from the request. The string that
        /// CreateCompleteRpt produces is passed back as the response.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public string QualityManager_CreateCompleteRpt(QlCheckMainEx chekmain, string workorder, int quantity)
        {
            try
            {
                return new QualityManager().CreateCompleteRpt(chekmain, workorder, quantity);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// SaveOne runs on a new, empty OpUserCardInputEx, with the client's object passed as its
        /// argument, not called on that object itself.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OpUserCardInputEx_SaveOne(OpUserCardInputEx atedet)
        {
            try
            {
                new OpUserCardInputEx().SaveOne(atedet);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The assembly date stays a string and, together with the line ID, goes to
        /// LoadByAssemblyDate.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpUserCardInputEx[] OpUserCardInputEx_LoadByAssemblyDate(string date, int lineid)
        {
            try
            {
                return new OpUserCardInputEx().LoadByAssemblyDate(date, lineid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The start and end dates are strings, and the line ID narrows the rows. All three are
        /// passed on as given.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpUserCardInputEx[] OpUserCardInputEx_LoadByDateAndLine(string startdate, string endate, int lineid)
        {
            try
            {
                return new OpUserCardInputEx().LoadByDateAndLine(startdate, endate, lineid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same date-and-line query shape as the previous operation, but on OpUserCardAuidtEx.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpUserCardAuidtEx[] OpUserCardAuidtEx_LoadByDateAndLine(string startdate, string endate, int lineid)
        {
            try
            {
                return new OpUserCardAuidtEx().LoadByDateAndLine(startdate, endate, lineid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Like OpUserCardInputEx_SaveOne, a fresh OpUserCardAuidtEx does the saving and receives
        /// the client's object as its argument.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OpUserCardAuidtEx_UserCardAuidtSave(OpUserCardAuidtEx usercard)
        {
            try
            {
                new OpUserCardAuidtEx().UserCardAuidtSave(usercard);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Records an internal-code/SN-code pair after overwriting whatever creation time the
        /// client sent.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaInternalAndSNCodeEx_Save(BaInternalAndSNCodeEx value)
        {
            // The time comes from the server's local clock in 24-hour form, so 2:05:09 PM is
            // written as 14:05:09. In a .NET custom format, ':' is the culture's time separator
            // and '-' is a literal.
            value.CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // No try/catch surrounds this call, so an exception from Save reaches the caller
            // without passing through Log.WriteException.
            value.Save();
        }

        /// <summary>
        /// Removes every BaInternalAndSNCode row whose SNCODE equals the received SNCode; no other
        /// field of value is read. The statement is built as text and run through LoadBySql on the
        /// received object.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaInternalAndSNCodeEx_Del_SNCODE(BaInternalAndSNCodeEx value)
        {
            try
            {
                // Example: an SNCode of A'1 becomes SNCODE='A''1'. A null SNCode stays null after
                // escaping, and string.Format writes null arguments as nothing, so the condition
                // compares against ''.
                value.LoadBySql(string.Format("delete  from BaInternalAndSNCode where SNCODE='{0}'", EscapeSqlLiteral(value.SNCode)));
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same as the SNCODE delete, but it matches rows on INTERNALCODE using the received
        /// InternalCode.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaInternalAndSNCodeEx_Del_INTERNAL(BaInternalAndSNCodeEx value)
        {
            try
            {
                // Quotes are doubled exactly as in the SNCODE delete, and a null InternalCode also
                // ends up as an empty quoted literal.
                value.LoadBySql(string.Format("delete  from BaInternalAndSNCode where INTERNALCODE='{0}'", EscapeSqlLiteral(value.InternalCode)));
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the surrounding '...' of the
        /// statement text. For example, O'Neil becomes O''Neil. Null is returned as null, and all
        /// other characters pass through untouched.
        /// </summary>
        private static string EscapeSqlLiteral(string text)
        {
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// Returns a package count for one plan detail, routing procedure and time window. The
        /// DateTime arguments are forwarded unchanged.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int GetPackageCountByRouting_DZKB(int intAssemblyPlanDetailID, int boProcedureID, DateTime dtStart, DateTime dtEnd)
        {
            try
            {
                return new OpPlanExecutMainEx().GetPackageCountByRouting_DZKB(intAssemblyPlanDetailID, boProcedureID, dtStart, dtEnd);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Returns a List that ASMX serializes as an array on the wire. The filter and login ID go
        /// to ChartQuery as received.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<BaExSNAndInternalEx> BaExSNAndInternalEx_Query(Filter filter, string loginid)
        {
            try
            {
                return new ChartQuery().BaExSNAndInternalEx_Query(filter, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The assembly date is a string and goes with the line ID to GetPlanByDateAndLineForFG,
        /// which returns an array of plan details.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] PlAssemblyPlanDetailEx_GetPlanByDateAndLineForFG(string AssemblyDate, int LineID)
        {
            try
            {
                return new PlAssemblyPlanDetailEx().GetPlanByDateAndLineForFG(AssemblyDate, LineID);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Takes only an internal code, calls updateSNWG and returns nothing to the client.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OpPlanExecutDetailEx_updateSNWG(string InternalCode)
        {
            try
            {
                new OpPlanExecutDetailEx().updateSNWG(InternalCode);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The filter and login ID are forwarded to a new OperationManager, and its list is
        /// returned.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<OpExpetionDatetimeEx> OpExpetionDatetime_LoadAll(Filter filter, string loginid)
        {
            try
            {
                return new OperationManager().OpExpetionDatetime_LoadAll(filter, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same signature as OpPlanExecutMainEx_GetFinishCount, but the count comes from
        /// OpPlanExecutMainHHEx.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int OpPlanExecutMainHHEx_GetFinishCount(int intAssemblyPlanDetailID)
        {
            try
            {
                return new OpPlanExecutMainHHEx().GetFinishCount(intAssemblyPlanDetailID);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The web name differs from the callee, which is WorkCountQuantity_Online. The work order
        /// string is passed on as worOrder.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int WorkCountQuantity_OnlineHH(string worOrder)
        {
            try
            {
                return new OpPlanExecutDetailHHEx().WorkCountQuantity_Online(worOrder);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// ProcedureId is a string here, not an int. The call goes to GetOQC_Bad1, whose name
        /// differs from this operation's.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPlanExecutDetailHHEx[] GetOQC_BadHH(string ProcedureId, string internalCode)
        {
            try
            {
                return new OpPlanExecutDetailHHEx().GetOQC_Bad1(ProcedureId, internalCode);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Shares a six-argument shape (plan detail, routing, routing procedure, work part,
        /// internal code, login ID) with several operations below. Each one creates a new
        /// OperationManager and forwards all six arguments to a different method; this one calls
        /// SaveToDB_OQCBadHH.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_OpPlanExecuteDetailEx_OQCBadHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDB_OQCBadHH(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Also takes ProcedureId as a string and an internal code, and returns the array from
        /// GetCurrentWorkSerial.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPlanExecutDetailHHEx[] GetCurrentWorkSerialHH(string ProcedureId, string internalCode)
        {
            try
            {
                return new OpPlanExecutDetailHHEx().GetCurrentWorkSerial(ProcedureId, internalCode);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same six-argument context as the OQC operation above, forwarded to ModifyAndNewHH.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OpPlanExecutDetailHHEx_ModifyAndNew(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().ModifyAndNewHH(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Returns the integer result of WorkOrderOnline_ValidateHH. The routing object comes from
        /// the request and is not checked here.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int WorkOrderOnline_ValidateHH(string internalCode, int orderNum, BoRoutingEx currRouting)
        {
            try
            {
                return new OperationManager().WorkOrderOnline_ValidateHH(internalCode, orderNum, currRouting);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Forwards the internal code, the order number and pWorkPartCode to
        /// LoadByInternalCodeAndOrderNumHH and returns its integer.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int OperationManager_LoadByInternalCodeAndOrderNumHH(string internalCode, int ordernum, string pWorkPartCode)
        {
            try
            {
                return new OperationManager().LoadByInternalCodeAndOrderNumHH(internalCode, ordernum, pWorkPartCode);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same six-argument forwarding pattern, calling SaveToDB3HH.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_SaveToDB3HH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDB3HH(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same six-argument forwarding pattern, calling SaveToDB2HH.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_SaveToDB2HH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDB2HH(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Counts quantity for a work order at one procedure ID through
        /// WorkCountQuantity_LoadAtAssembly on OpPlanExecutDetailHHEx.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public int WorkCountQuantity_LoadAtAssemblyHH(string worOrder, int boProcedureID)
        {
            try
            {
                return new OpPlanExecutDetailHHEx().WorkCountQuantity_LoadAtAssembly(worOrder, boProcedureID);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Returns every record that GetAllProcedure yields for the given internal code.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPlanExecutDetailHHEx[] GetAllProcedureHH(string internalCode)
        {
            try
            {
                return new OpPlanExecutDetailHHEx().GetAllProcedure(internalCode);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Unlike WorkOrderOnline_ValidateHH, this check returns a string, with no routing
        /// argument.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public string WorkOrderAssy_Validate1HH(string internalCode, int orderNum)
        {
            try
            {
                return new OperationManager().WorkOrderAssy_Validate1HH(internalCode, orderNum);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same six-argument forwarding pattern, calling UpdateToDBHH.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_UpdateToDBHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().UpdateToDBHH(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same six-argument forwarding pattern, calling SaveToDBHH.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_SaveToDBHH(PlAssemblyPlanDetailEx planDetail, BoRoutingEx currRouting, BoRoutingProcedureEx currRoutingProcedure, BoWorkPartEx currWorkPart, string internalCode, string loginid)
        {
            try
            {
                new OperationManager().SaveToDBHH(planDetail, currRouting, currRoutingProcedure, currWorkPart, internalCode, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The parameter named bsn is passed to GetByTypeID as is.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public AtetestEx[] AtetestEx_GetByTypeID(string bsn)
        {
            try
            {
                return new AtetestEx().GetByTypeID(bsn);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The filter query goes to ChartQuery, and the list is returned as the response.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<AtetestEx> AtetestEx_LoadAll(Filter filter, string loginid)
        {
            try
            {
                return new ChartQuery().AtetestEx_LoadAll(filter, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The package header and its detail array travel in one request and reach SaveToDBPack
        /// together, so the pairing between them is kept.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void OperationManager_SaveToDBPack(OpPackageMainEx packmain, OpPackageDetailEx[] opckArr)
        {
            try
            {
                new OperationManager().SaveToDBPack(packmain, opckArr);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Returns the array from LoadMaxByErpNo for the given number string.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPackageDetailEx[] OpPackageDetailEx_LoadMaxByErpNo(string erpnp)
        {
            try
            {
                return new OpPackageDetailEx().LoadMaxByErpNo(erpnp);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The publish date stays a string, and the list number string built by CreateListNo is
        /// returned.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public string PlAssemblyPlanDetailEx_CreateListNo(string publishDate)
        {
            try
            {
                return new PlAssemblyPlanDetailEx().CreateListNo(publishDate);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Counterpart of LoadMaxByErpNo that is keyed on the erpso string.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPackageDetailEx[] OpPackageDetailEx_LoadMaxBySoorder(string erpso)
        {
            try
            {
                return new OpPackageDetailEx().LoadMaxBySoorder(erpso);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }
        /// <summary>
        /// Filters plans by line, work order and a date range given as strings, for the assembly
        /// line.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] PlAssemblyPlanDetailEx_ForDayAssemblyLine(int LineID, string woorder, string startdate, string enddate)
        {
            try
            {
                return new PlAssemblyPlanDetailEx().GetPlan_ForDayAssemblyLine(LineID, woorder, startdate, enddate);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Same arguments as the assembly-line form, but it calls GetPlan_ForDayPackLine.
        /// </summary>
        [WebMethod(TransactionOption = TransactionOption.Disabled)]
        public PlAssemblyPlanDetailEx[] PlAssemblyPlanDetailEx_ForDayPackLine(int LineID, string woorder, string startdate, string enddate)
        {
            try
            {
                return new PlAssemblyPlanDetailEx().GetPlan_ForDayPackLine(LineID, woorder, startdate, enddate);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The argument is named sncode but goes to loadbySo as is.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public OpPackageMainEx[] OpPackageMainEx_loadbySo(string sncode)
        {
            try
            {
                return new OpPackageMainEx().loadbySo(sncode);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The filtered query is handled by a new SdManager.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<QlBadRegisterEx> QlBadRegisterEx_Query(Filter filter, string loginid)
        {
            try
            {
                return new SdManager().QlBadRegisterEx_Query(filter, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// All four filters (date range, material code and lot number) go to
        /// QlBadRegisterEx_LoadUnion as strings.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QlBadRegisterEx[] QlBadRegisterEx_LoadUnion(string startdate, string enddate, string materialcode, string lotnumber)
        {
            try
            {
                return new QlBadRegisterEx().QlBadRegisterEx_LoadUnion(startdate, enddate, materialcode, lotnumber);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Save is called on the deserialized object itself, not on a fresh instance.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void QlBadRegisterEx_SaveToDB(QlBadRegisterEx iqcdetail)
        {
            try
            {
                iqcdetail.Save();
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Saves the items one at a time, in list order. If one Save throws, the items before it
        /// have already been saved, the rest are skipped, and the exception is logged and rethrown.
        /// An empty list saves nothing. A null list makes foreach throw, and that exception is
        /// caught, logged and rethrown too.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void QlBadRegisterEx_SaveMoreToDB(List<QlBadRegisterEx> iqcdetails)
        {
            try
            {
                foreach (QlBadRegisterEx badRegister in iqcdetails)
                {
                    badRegister.Save();
                }
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Builds a fixed list of three ShowValue items without touching the database.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<ShowValue> Yield_LoadAll(string loginid)
        {
            try
            {
                List<ShowValue> yields = new List<ShowValue>();
                // The order here is the order the client receives. The first entry is a single
                // space.
                List<string> yieldNames = new List<string> { " ", "空板", "成品" };
                foreach (string yieldName in yieldNames)
                {
                    ShowValue item = new ShowValue {
                        showValue = yieldName
                    };
                    yields.Add(item);
                }
                return yields;
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The filter query is forwarded to a new SdManager.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public List<QlFullBoardMainEx> QlFullBoardMainEx_Query(Filter filter, string loginid)
        {
            try
            {
                return new SdManager().QlFullBoardMainEx_Query(filter, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Loads the detail rows that belong to the main record passed in.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QlFullBoardDetailEx[] QlFullBoardDetail_LoadAll(QlFullBoardMainEx planDetailData, string loginid)
        {
            try
            {
                return new SdManager().QlFullBoardDetail_LoadAll(planDetailData, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Save is called directly on the received main record.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void QlFullBoardMainEx_SaveToDB(QlFullBoardMainEx iqcdetail)
        {
            try
            {
                iqcdetail.Save();
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The main record and its detail list are handed to SdManager together in one call.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void QlFullBoardDetailEx_SaveMoreToDB(QlFullBoardMainEx iqcdetail, List<QlFullBoardDetailEx> iqcdetails)
        {
            try
            {
                new SdManager().QlFullBoardDetailEx_SaveMoreToDB(iqcdetail, iqcdetails);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Returns the warehouse tree for the given login ID, built by a new BaseManager.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public QueryTree BaWarehouseTree_LoadAll(string loginID)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.BaWarehouseTree_LoadAll(loginID);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// The selected tree node and the login ID pick which positions BaseManager returns.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaWarehousePositionEx[] BaWarehousePosition_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.BaWarehousePosition_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Passes the position ID and the full user object to UpdatePrintMsg; nothing is returned.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public void BaWarehousePositionEx_UpdatePrintMsg(int id, SyUserEx syuser)
        {
            try
            {
                new BaWarehousePositionEx().UpdatePrintMsg(id, syuser);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Takes no arguments and returns whatever LoadAll yields.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaWarehouseEx[] BaWarehouseEx_LoadAll()
        {
            try
            {
                BaWarehouseEx warehouseEx = new BaWarehouseEx();
                return warehouseEx.LoadAll();
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Looks up position information by warehouse code string.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaWarehousePositionEx[] BaWarehousePositionEx_GetInf(string whcode)
        {
            try
            {
                BaWarehousePositionEx positionEx = new BaWarehousePositionEx();
                return positionEx.GetInf(whcode);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Looks up position information by integer ID; the result is still an array.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaWarehousePositionEx[] BaWarehousePositionEx_GetInfByID(int id)
        {
            try
            {
                BaWarehousePositionEx positionEx = new BaWarehousePositionEx();
                return positionEx.GetInfByID(id);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// All five template criteria go to LoadByCondition unchanged; this method does not skip
        /// any of them.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaBarcodeTemplateEx[] BaBarcodeTemplateEx_LoadByCondition(int TemplateID, string TypeCode, int TypeID, string TemplateCode, string TemplateName)
        {
            try
            {
                return new BaBarcodeTemplateEx().LoadByCondition(TemplateID, TypeCode, TypeID, TemplateCode, TemplateName);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }

        /// <summary>
        /// Returns the barcode fields for one type ID.
        /// </summary>
        [WebMethod(TransactionOption=TransactionOption.Disabled)]
        public BaBarcodeFieldEx[] BarcodeField_LoadByTypeID(int typeID)
        {
            try
            {
                return new BaBarcodeFieldEx().LoadByTypeID(typeID);
            }
            catch (Exception exceptionLog)
            {
                Log.WriteException(exceptionLog);
                throw exceptionLog;
            }
        }
    }
}
