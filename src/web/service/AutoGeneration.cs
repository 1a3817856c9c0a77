/*
 * Exposes a generic SOAP service that loads, counts, saves, adds, edits, deletes and checks for
 * existing data objects whose concrete type is only known at run time. Each web method takes the
 * caller's address, PID, user and password plus one object or an array, passes them to
 * ValidateIdentity and Validate, and then uses reflection to find and invoke a method of a fixed
 * name, such as Load, LoadAll or Save, on the object's own type. All but WS_Exist wrap that call
 * with Begin and End. Most lookups go through a static Hashtable shared by every request and keyed
 * by member name plus type name. The XmlInclude list lets the serializer carry those types as
 * plain object values.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Reflection;
using System.Xml.Serialization;

using ralmevik.mes.dal;
using ralmevik.mes.bll;
using System.Collections;
using ga.dal;

namespace ralmevik.mes.web.service
{
    // The web methods declare their data as object or object[], so XmlSerializer can only read or
    // write a concrete type listed here; a type missing from this list cannot be passed to or
    // returned from the service.
    [XmlInclude(typeof(ralmevik.mes.dal.BaWarehousePositionEx))]
    [XmlInclude(typeof(ralmevik.mes.bll.ToolFunction))]
    [XmlInclude(typeof(ralmevik.mes.bll.ColumnDefines))]
    [XmlInclude(typeof(ralmevik.mes.bll.ColumnDefine))]
    [XmlInclude(typeof(ralmevik.mes.bll.QueryTree))]
    [XmlInclude(typeof(ralmevik.mes.bll.QueryTreeNode))]
    [XmlInclude(typeof(ralmevik.mes.bll.Filter))]
    [XmlInclude(typeof(ralmevik.mes.bll.FilterItem))]
    [XmlInclude(typeof(ralmevik.mes.bll.ToolFunctionDefine))]
    [XmlInclude(typeof(ralmevik.mes.dal.plAssemblyManHoursEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyUserAuthorizationEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyUserLogEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyConfigItemEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyConfigParEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaAssemblyLineEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyOrganizationEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.PlAssemblyPlanEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.PlAssemblyPlanDetailEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPlanExecutMainEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPlanExecutDetailEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPlanExecutChildEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.QlBadAcquisitionEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaSnRuleEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaTanapaEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaInternalCodePublishEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaBarcodeTemplateEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.QlCheckMainEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.QlCheckParEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.QlRepairRegistrationEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaInternalAndSNCodeEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaBarcodeFieldEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaProductTemplateEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaBarcodeTypeEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpProductWeightEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPackageMainEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPackageDetailEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPackageChildEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaPalletCodeEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpAteTestMainEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpAteTestDetailEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaShiftGroupEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaShiftDetailEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.WorkRoutingEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpDayCheckMainEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpDayCheckDetailEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpUserCardInputEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaExSNAndInternalEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpUserCardAuidtEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpExpetionDatetimeEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPlanExecutChildHHEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPlanExecutDetailHHEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.OpPlanExecutMainHHEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.AtetestEx))]
    [XmlInclude(typeof(ralmevik.mes.bll.MenuDefine))]
    [XmlInclude(typeof(ralmevik.mes.dal.QlFullBoardMainEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.QlFullBoardDetailEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BaWarehouseEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BillMaterialInSotreEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BillMaterialInSotreDetailEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.WmBarcodeInStockEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.WmBarcodeMovePositionEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.WmBarcodeOnShelfEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.WmBarcodeOutStockEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BillMaterialOutSotreEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.BillMaterialOutSotreDetialEx))]
    [XmlInclude(typeof(ga.dal.SqlDescribe))]
    [XmlInclude(typeof(ralmevik.mes.dal.plAssemblyExpectEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.QlBadRegisterEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyFavoriteEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyFormEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyFormFunEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyFunEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyFunTableEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyHelpEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyModelEx))]
    [XmlInclude(typeof(ralmevik.mes.bll.FormDefine))]
    [XmlInclude(typeof(ralmevik.mes.bll.Menu))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyQPoorEx))]
    [XmlInclude(typeof(ralmevik.mes.dal.SyRPoorEx))]
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    public class AutoGeneration : System.Web.Services.WebService
    {
        // Every web method calls this first, with its single object or the first element of a
        // batch, before any reflection work; a batch that is empty returns before reaching it.
        private void ValidateIdentity(string ipAddr, string PID, string user, string pwd, object obj)
        {
        }
        // Called right after ValidateIdentity with the same arguments, in that order, by every web
        // method.
        private void Validate(string ipAddr, string PID, string user, string pwd, object obj) 
        {
        }

        // Begin and End receive an operation name such as "LoadByID" and the objects involved; no
        // web method uses try/finally, so End is not reached when the reflective call throws.
        private void Begin(string ipAddr, string PID, string user, string pwd, string operate, object[] obj)
        { }
        private void End(string ipAddr, string PID, string user, string pwd, string operate, object[] obj)
        { }

        // Serializes writes to memberCache; reads through ContainsKey and the indexer are done
        // without taking it.
        private static object sLock = new object();
        // Static, so one cache serves every request and service instance for the life of the
        // process; it holds both MethodInfo and PropertyInfo values under string keys.
        private static Hashtable memberCache = new Hashtable();

        private MethodInfo GetCachedMethod(string methodName, Type type)
        {
            // An empty Type array asks GetMethod for the public overload that takes no parameters.
            return GetCachedMethod(methodName, type, new Type[] { });
        }
        private MethodInfo GetCachedMethod(string methodName, Type type, Type[] parameterTypes) 
        {
            // The key is the member name plus the type's short name, e.g. "Save" and
            // BaBarcodeTypeEx give "SaveBaBarcodeTypeEx"; parameter types are not in the key, so
            // each name-and-type pair maps to one entry, whichever overload was looked up first.
            string cacheKey = methodName + type.Name;
            MethodInfo rv = null;

            if (memberCache.ContainsKey(cacheKey))
                rv = memberCache[cacheKey] as MethodInfo;
            else
            {
                // GetMethod returns null when nothing matches; that null is cached as well,
                // because ContainsKey is true afterwards, and the caller's Invoke on it throws
                // NullReferenceException.
                rv = type.GetMethod(methodName, parameterTypes);
                lock (sLock)
                {
                    // Indexer assignment overwrites, so two threads that both missed the cache
                    // store the same lookup without a duplicate-key error.
                    memberCache[cacheKey] = rv;
                }
            }

            return rv;
        }
        private PropertyInfo GetCachedProperty(string propertyName, Type type) 
        {
            string cacheKey = propertyName + type.Name;
            PropertyInfo rv = null;

            if (memberCache.ContainsKey(cacheKey))
                rv = memberCache[cacheKey] as PropertyInfo;
            else
            {
                // Same caching as for methods; a missing property is cached as null.
                rv = type.GetProperty(propertyName);
                lock (sLock)
                {
                    memberCache[cacheKey] = rv;
                }
            }

            return rv;
        }

        #region 一些方法
        ///<Title>
        ///根据ID装载数据
        ///<para>根据某种条件装载当前对象的属性值。</para>
        ///</Title>
        ///<param name="obj">需要装载数据的实例</param>
        ///<returns>返回装载数据后的当前对象。</returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual object WS_LoadByID(string ipAddr, string PID, string user, string pwd, object obj)
        {
            this.ValidateIdentity(ipAddr, PID, user, pwd, obj);
            this.Validate(ipAddr, PID, user, pwd, obj);
            this.Begin(ipAddr, PID, user, pwd, "LoadByID", new object[] { obj });

            // obj must not be null; its runtime type, not the declared object type, decides which
            // Load runs.
            Type type = obj.GetType();
            const string methodName = "Load";
            MethodInfo loadMethod = this.GetCachedMethod(methodName, type);

            // Load's return value is ignored; the method returns the same obj after Load has
            // filled it, so Load has to work on the instance itself.
            loadMethod.Invoke(obj, null);
            this.End(ipAddr, PID, user, pwd, "LoadByID", new object[] { obj });
            return obj;
        }

        ///<Title>
        ///装载对象的所有数据
        ///</Title>
        ///<param name="obj">被装载数据对象</param>
        ///<returns>返回获得的所有数据对象</returns>
        ///<remarks>
        ///<para>使用 LoadAll 对象装载所有对象的数据。</para>
        ///</remarks>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual object[] WS_LoadAll(string ipAddr, string PID, string user, string pwd, object obj)
        {
            this.ValidateIdentity(ipAddr, PID, user, pwd, obj);
            this.Validate(ipAddr, PID, user, pwd, obj);
            this.Begin(ipAddr, PID, user, pwd, "LoadAll", new object[] { obj });
            Type type = obj.GetType();
            const string methodName = "LoadAll";
            MethodInfo method = this.GetCachedMethod(methodName, type);

            // LoadAll is called on obj only to reach the type's loader; obj itself is not
            // returned.
            object retObjs = method.Invoke(obj, null);

            this.End(ipAddr, PID, user, pwd, "LoadAll", new object[] { obj });
            // A null result casts to null; a reference-type array such as BaBarcodeTypeEx[] casts
            // to object[] through array covariance, while anything else throws
            // InvalidCastException.
            return (object[])retObjs;
        }

        ///<Title>
        ///根据存储过程装载数据
        ///<para>根据条件和该对象的字段类型装载该对象。</para>
        ///</Title>
        ///<param name="obj">装载数据对象</param>
        ///<param name="curPage">被显示的当前页数</param>
        ///<param name="rowsPerPage">每页显示的记录数</param>
        ///<param name="fieldValue">所有字段的值</param>
        ///<returns>返回符合条件的并且在curPage页的所有对象数组</returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual object[] WS_LoadByStoredProcedure(string ipAddr, string PID, string user, string pwd, object obj, int curPage, int rowsPerPage, string[] fieldValue)
        {
            this.ValidateIdentity(ipAddr, PID, user, pwd, obj);
            this.Validate(ipAddr, PID, user, pwd, obj);
            this.Begin(ipAddr, PID, user, pwd, "LoadByStoredProcedure", new object[] { obj });

            Type type = obj.GetType();
            const string methodName = "LoadByStoredProcedure";
            // The signature must match exactly: procedure name, current page, rows per page, then
            // field values.
            MethodInfo method = this.GetCachedMethod(methodName, type, new Type[] { typeof(string), typeof(int), typeof(int), typeof(string[]) });

            // The procedure name is built from the type: for BaBarcodeTypeEx it is
            // "prBaBarcodeTypeEx"; paging values and field values pass through unchanged.
            object retObjs = method.Invoke(obj, new object[] { "pr" + type.Name, curPage, rowsPerPage, fieldValue });


            this.End(ipAddr, PID, user, pwd, "LoadByStoredProcedure", new object[] { obj });
            return (object[])retObjs;
        }

        ///<Title>
        ///根据存储过程计算数据记录数
        ///<para>根据存储过程获得记录数</para>
        ///</Title>
        ///<param name="fieldValue">被查询记录对应的字段值，字段值包括如： "&lt;2005-12-30"、" like '1%'"、"Is null"、 " = '1'" 等</param>
        ///<returns>该对象的记录总数</returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int WS_CountByStoredProcedure(string ipAddr, string PID, string user, string pwd, object obj, string[] fieldValue)
        {
            this.ValidateIdentity(ipAddr, PID, user, pwd, obj);
            this.Validate(ipAddr, PID, user, pwd, obj);
            this.Begin(ipAddr, PID, user, pwd, "CountByStoredProcedure", new object[] { obj });
            Type type = obj.GetType();
            const string methodName = "CountByStoredProcedure";
            // The two-argument overload takes a procedure name and field values; it is given the
            // same "pr" + type name as WS_LoadByStoredProcedure, so counting and paging go through
            // one procedure per type.
            MethodInfo method = this.GetCachedMethod(methodName, type, new Type[] { typeof(string), typeof(string[]) });

            object ret = method.Invoke(obj, new object[] { "pr" + type.Name, fieldValue });
            this.End(ipAddr, PID, user, pwd, "CountByStoredProcedure", new object[] { obj });
            return ObjectExtend.ToInt32(ret);
        }

        ///<Title>
        ///根据查询条件计算记录数
        ///<para>根据查询条件计算记录数</para>
        ///</Title>
        ///<param name="obj">被计算数量</param>
        ///<param name="describes">查询条件集合</param>
        ///<returns>被计算数量</returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual int WS_CountByDescribe(string ipAddr, string PID, string user, string pwd, object obj, SqlDescribe[] describes)
        {
            this.ValidateIdentity(ipAddr, PID, user, pwd, obj);
            this.Validate(ipAddr, PID, user, pwd, obj);
            this.Begin(ipAddr, PID, user, pwd, "CountByDescribe", new object[] { obj });
            Type type = obj.GetType();
            // Looked up directly on each call rather than through memberCache; if the type has no
            // CountByDescribe(SqlDescribe[]), method is null and Invoke throws.
            MethodInfo method = type.GetMethod("CountByDescribe", new Type[] { typeof(SqlDescribe[]) });

            object ret = method.Invoke(obj, new object[] { describes });
            this.End(ipAddr, PID, user, pwd, "CountByDescribe", new object[] { obj });
            return ObjectExtend.ToInt32(ret);
        }

        ///<Title>
        ///分页装载数据
        ///<para>根据条件装载数据</para>
        ///</Title>
        ///<param name="obj">装载数据对象</param>
        ///<param name="curPage">当前页</param>
        ///<param name="rowsPerPage">每页的记录数</param>
        ///<param name="describes">查询条件集合</param>
        ///<returns>返回装载的当前对象集合。</returns>
        ///<remarks>
        ///<para>像 LoadByDescribe 那样根据查询条件装载数据，但是只装载符合条件的并且位于curPage页的对象</para>
        ///</remarks>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual object[] WS_LoadByDescribe(string ipAddr, string PID, string user, string pwd, object obj, int curPage, int rowsPerPage, SqlDescribe[] describes)
        {

            this.ValidateIdentity(ipAddr, PID, user, pwd, obj);
            this.Validate(ipAddr, PID, user, pwd, obj);
            this.Begin(ipAddr, PID, user, pwd, "LoadByDescribe", new object[] { obj });
            Type type = obj.GetType();
            MethodInfo method = type.GetMethod("LoadByDescribe", new Type[] { typeof(int), typeof(int), typeof(SqlDescribe[]) });

            // Argument order must follow the (int, int, SqlDescribe[]) signature looked up just
            // above; this lookup also bypasses the cache.
            object retObjs = method.Invoke(obj, new object[] { curPage, rowsPerPage, describes });

            this.End(ipAddr, PID, user, pwd, "LoadByDescribe", new object[] { obj });
            return (object[])retObjs;
        }


        ///<Title>
        ///保存多个对象状态
        ///<para>保存多个对象状态</para>
        ///</Title>
        ///<param name="objs">一个对象集合</param>
        ///<remarks>
        /// 保存多个具有相同类型的当前对象的状态。
        /// </remarks>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual object[] WS_SaveMore(string ipAddr, string PID, string user, string pwd, object[] objs)
        {
            // An empty batch returns at once, skipping validation and Begin/End; a null objs array
            // throws on Length.
            if (objs.Length == 0) return new object[0];
            this.ValidateIdentity(ipAddr, PID, user, pwd, objs[0]);
            this.Validate(ipAddr, PID, user, pwd, objs[0]);
            this.Begin(ipAddr, PID, user, pwd, "SaveMore", objs);
            List<object> rvObjs = new List<object>();
            // Save and Deleted are resolved once from the first element's type and used on every
            // element, so each element has to be of that type or derive from it; otherwise Invoke
            // throws partway through, after earlier elements were already saved.
            Type type = objs[0].GetType();
            const string methodName = "Save";
            const string propertyName = "Deleted";

            MethodInfo saveMethod = this.GetCachedMethod(methodName, type);
            PropertyInfo deletedMember = this.GetCachedProperty(propertyName, type);

            foreach (object obj in objs)
            {
                // Deleted is read before Save runs, so it reflects the flag the client sent and
                // needs to be a bool. Deleted objects are still saved but left out of the result:
                // for three objects with the second flagged, all three are saved and two are
                // returned.
                if (!(bool)deletedMember.GetValue(obj, null))
                    rvObjs.Add(obj);
                saveMethod.Invoke(obj, null);
            }

            this.End(ipAddr, PID, user, pwd, "SaveMore", objs);
            return rvObjs.ToArray();
        }

        ///<Title>
        ///添加多个对象记录
        ///<para>添加多个对象记录</para>
        ///</Title>
        ///<param name="objs">一个 DataObject 对象集合</param>
        ///<remarks>
        /// 添加多个具有相同类型的当前对象记录。
        /// </remarks>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual object[] WS_AddMore(string ipAddr, string PID, string user, string pwd, object[] objs)
        {
            // Same empty-batch rule as WS_SaveMore: no validation and no Begin/End for an empty
            // array.
            if (objs.Length == 0) return new object[0];
            this.ValidateIdentity(ipAddr, PID, user, pwd, objs[0]);
            this.Validate(ipAddr, PID, user, pwd, objs[0]);
            this.Begin(ipAddr, PID, user, pwd, "AddMore", objs);
            List<object> rvObjs = new List<object>();
            // As in WS_SaveMore, MarkAdded and Save come from the first element's type and are
            // invoked on every element.
            Type type = objs[0].GetType();
            const string markMethodName = "MarkAdded";
            const string saveMethodName = "Save";

            MethodInfo markMethod = this.GetCachedMethod(markMethodName, type);
            MethodInfo saveMethod = this.GetCachedMethod(saveMethodName, type);

            foreach (object obj in objs)
            {
                // Each object is marked and then saved before the next is touched; if one call
                // throws, the objects before it stay saved and none are returned.
                markMethod.Invoke(obj, null);
                saveMethod.Invoke(obj, null);
                // The returned array holds the same instances after Save has run on them, so any
                // values Save set reach the caller.
                rvObjs.Add(obj);
            }

            this.End(ipAddr, PID, user, pwd, "AddMore", objs);
            return rvObjs.ToArray();
        }

        ///<Title>
        ///修改多个对象记录
        ///<para>修改多个对象记录</para>
        ///</Title>
        ///<param name="objs">一个 DataObject 对象集合</param>
        ///<remarks>
        /// 修改多个具有相同类型的当前对象记录。
        /// </remarks>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual void WS_EditMore(string ipAddr, string PID, string user, string pwd, object[] objs)
        {
            // The method returns nothing, so values Save sets on these objects are not sent back
            // to the caller, unlike in WS_AddMore.
            if (objs.Length == 0) return;
            this.ValidateIdentity(ipAddr, PID, user, pwd, objs[0]);
            this.Validate(ipAddr, PID, user, pwd, objs[0]);
            this.Begin(ipAddr, PID, user, pwd, "EditMore", objs);
            Type type = objs[0].GetType();
            const string markMethodName = "MarkEdited";
            const string saveMethodName = "Save";

            MethodInfo markMethod = this.GetCachedMethod(markMethodName, type);
            MethodInfo saveMethod = this.GetCachedMethod(saveMethodName, type);

            foreach (object obj in objs)
            {
                // MarkEdited has to run before Save on each object; the pair is repeated per
                // element in array order.
                markMethod.Invoke(obj, null);
                saveMethod.Invoke(obj, null);
            }
            this.End(ipAddr, PID, user, pwd, "EditMore", objs);
        }

        ///<Title>
        ///删除多个对象记录
        ///<para>删除多个对象记录</para>
        ///</Title>
        ///<param name="objs">一个 ReadOnlyDataObject 对象集合</param>
        ///<remarks>
        /// 删除多个具有相同类型的当前对象记录。
        /// </remarks>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual void WS_DeleteMore(string ipAddr, string PID, string user, string pwd, object[] objs)
        {
            if (objs.Length == 0) return;
            this.ValidateIdentity(ipAddr, PID, user, pwd, objs[0]);
            this.Validate(ipAddr, PID, user, pwd, objs[0]);
            this.Begin(ipAddr, PID, user, pwd, "DeleteMore", objs);
            // As in the other batch methods, the first element's type decides which MarkDeleted
            // and Save are invoked on all elements.
            Type type = objs[0].GetType();
            const string markMethodName = "MarkDeleted";
            const string saveMethodName = "Save";

            MethodInfo markMethod = this.GetCachedMethod(markMethodName, type);
            MethodInfo saveMethod = this.GetCachedMethod(saveMethodName, type);

            foreach (object obj in objs)
            {
                // Mark then save per object, so a failure midway leaves earlier objects already
                // processed.
                markMethod.Invoke(obj, null);
                saveMethod.Invoke(obj, null);
            }
            this.End(ipAddr, PID, user, pwd, "DeleteMore", objs);
        }
        /// <summary>
        /// 判断数据是否已经在数据库中
        /// </summary>
        /// <returns>在数据库中则返回True，否则返回 False</returns>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public virtual bool WS_Exist(string ipAddr, string PID, string user, string pwd, object dataInstance, string columnName)
        {
            // This method calls no Begin or End around its work.
            this.ValidateIdentity(ipAddr, PID, user, pwd, dataInstance);
            this.Validate(ipAddr, PID, user, pwd, dataInstance);
            Type type = dataInstance.GetType();
            // With no column name, the empty Type array selects the parameterless Exist and pars
            // stays null, which Invoke accepts for a method with no parameters.
            Type[] types = new Type[] { };
            object[] pars = null;
            if (columnName != null)
            {
                // With a column name, the Exist(string) overload is used and receives that name.
                types = new Type[] { typeof(string) };
                pars = new object[] { columnName };
            }
            MethodInfo method = type.GetMethod("Exist", types);
            // A type lacking the matching Exist overload reports false instead of throwing; this
            // lookup does not use the cache.
            if (method == null) return false;
            object retObj = method.Invoke(dataInstance, pars);
            // Convert.ToBoolean turns a null return into false.
            return Convert.ToBoolean(retObj);
        }
        #endregion
    }
}
