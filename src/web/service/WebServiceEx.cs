/*
 * Publishes server operations as SOAP web methods, and almost every one is a thin pass-through to
 * a business-layer object. Form, menu, toolbar, column and favorite calls go to FormDesign;
 * organization, user, authorization, configuration, quality, log and provider calls go to
 * BasicSystem; assembly-line trees and material groups go to BaseManager. Each call builds its own
 * service or entity object, so this class keeps no state between requests. Wrappers around a
 * service object log any exception through Log.WriteException and rethrow it to the client as a
 * SOAP fault, while the methods that work on entity objects directly, including login and password
 * changes, do no logging here.
 */
using System;
using System.Collections.Generic;
using System.Web.Services;
using System.Web.Services.Protocols;
using ga.dal;
using ralmevik.mes.dal;
using ralmevik.mes.bll;
using ga.log;

namespace ralmevik.mes.web.service
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [SoapDocumentService(RoutingStyle = SoapServiceRoutingStyle.RequestElement)]   //设置WebService传输格式，设置为此属性的格式在注释中有详述
    public partial class WebServiceEx : AutoGeneration
    {
        /// <summary>
        /// Returns the server's local clock from DateTime.Now, not UTC, so a client reads the
        /// server's time rather than its own machine's.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public DateTime GetCurrDateTime()
        {
            return DateTime.Now;
        }

        #region Formdesign
        /// <summary>
        /// Hands the login ID to FormDesign.GetMenuDefines and returns its MenuDefine unchanged, so
        /// menu content is decided there and not here.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public MenuDefine GetMenuDefines(string loginid)
        {
            // This try/catch is the pattern the wrappers below repeat: a new service object per
            // request, and any exception is written to the server log before the same exception
            // object is rethrown, so the failure is both recorded and returned to the SOAP caller.
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.GetMenuDefines(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// GetFormDefines and GetFormDefines3 take the same form id but call separate FormDesign
        /// methods with different result types, so a change to one shape does not carry over to the
        /// other.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public FormDefine GetFormDefines(int formid)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.GetFormDefines(formid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public FormDefine3 GetFormDefines3(int formid)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.GetFormDefines3(formid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Returns the ToolFunctionDefine that FormDesign.GetAllowToolFunctions builds from the
        /// form id.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public ToolFunctionDefine GetAllowToolFunctions(string loginid, int formid)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.GetAllowToolFunctions(formid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// 获取窗体中的工具栏
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public ToolFunctionDefine3 GetAllowToolFunctions3(string loginid, int formid)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.GetAllowToolFunctions3(formid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns FormDesign's column definitions for the form id; GetColumnDefines3 below is the
        /// parallel call returning ColumnDefines3.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public ColumnDefines GetColumnDefines(int formid)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.GetColumnDefines(formid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public ColumnDefines3 GetColumnDefines3(int formid)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.GetColumnDefines3(formid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 窗体类
        #region SyFavorite
        /// <summary>
        /// Adds a favorite for the user and form pair and returns FormDesign's Boolean result
        /// unchanged to the client.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public Boolean Favorite_Add(Int32 userID, Int32 formid)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.Favorite_Add(userID, formid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Removes the favorite identified by the user and form pair; having no return value, it
        /// reports failure only through the logged and rethrown exception.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void Favorite_Remove(Int32 userID, Int32 formid)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                formDesignSvr.Favorite_Remove(userID, formid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Returns the user's favorites as an array, the form in which the SOAP serializer sends
        /// them.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyFavoriteEx[] Favorite_LoadByUserID(Int32 userID)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                return formDesignSvr.Favorite_LoadByUserID(userID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// MoveUp and MoveDown take one favorite id rather than a user and form pair, and leave the
        /// reordering to FormDesign.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void Favorite_MoveUp(Int32 id)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                formDesignSvr.Favorite_MoveUp(id);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void Favorite_MoveDown(Int32 id)
        {
            try
            {
                FormDesign formDesignSvr = new FormDesign();
                formDesignSvr.Favorite_MoveDown(id);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Calls the SyFavoriteEx entity directly, with no try/catch, so an error here reaches the
        /// client without a Log.WriteException entry.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void Favorite_DeletAllHomePage(Int32 userID)
        {
            SyFavoriteEx _SyFavoriteEx = new SyFavoriteEx();
            _SyFavoriteEx.DeletAllHomePage(userID);
        }

        /// <summary>
        /// Also goes straight to an entity object, SyFormEx, and returns whatever GetHomeByFavorite
        /// yields for the user, without logging on failure.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyFormEx SyForm_GetHomeByFavorite(Int32 userID)
        {
            SyFormEx _SyFormEx = new SyFormEx();
            return _SyFormEx.GetHomeByFavorite(userID);
        }
        #endregion

        #endregion

        #region 系统基础类
        /// <summary>
        /// The new SyUserEx only serves to call LoadByLoginID; the method returns that call's
        /// result, not the instance it created.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyUserEx LoadByLoginID(string loginID)
        {
            SyUserEx user = new SyUserEx();
            return user.LoadByLoginID(loginID);
        }

        /// <summary>
        /// Login runs three checks in order: a match on both login ID and password, then a load of
        /// the record, then the freeze flag; the first failing check throws with a message for the
        /// client.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyUserEx SyUserEx_Login(string strLoginID, string strPassword)
        {
            SyUserEx user = new SyUserEx()
            {
                LoginID = strLoginID,
                Password = strPassword
            };

            // Count is given the names of the two properties just set; a result of zero refuses
            // the login before any Load runs, so a wrong password and an unknown login ID produce
            // the same message.
            if (user.Count("LoginID", "Password") == 0)
            {
                throw new Exception("无效的登录ID或密码!");
            }

            // Load with the same two property names fills the object, which is what gives
            // IsFreezed and the other returned fields their stored values.
            user.Load("LoginID", "Password");

            // The freeze check needs the loaded record, so it must stay after Load; a frozen
            // account is refused even when ID and password matched.
            if (user.IsFreezed)
            {
                throw new Exception("该用户已冻结，无法登录!");
            }

            return user;
        }

        /// <summary>
        /// Finds the user by LoginID alone, puts the new password on the loaded object and saves
        /// it; the caller does not supply the old password.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void SyUserEx_ChangePassword(string strLoginID, string strNewPassword)
        {
            SyUserEx user = new SyUserEx()
            {
                LoginID = strLoginID
            };
            // Load runs before the assignment so the object holds the stored record when Password
            // is replaced with the new value.
            user.Load("LoginID");
            user.Password = strNewPassword;
            // MarkEdited is called on the changed object before Save writes it.
            user.MarkEdited();
            user.Save();
        }

        /// <summary>
        /// A second password path: user name and password go straight to
        /// SyUserEx.UpdateUserPassword instead of the load, edit and save sequence used just above.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void SyUserEx_UpdateUserPassword(string strUserName, string strPassword)
        {
            SyUserEx _SyUserEx = new SyUserEx();
            _SyUserEx.UpdateUserPassword(strUserName, strPassword);
        }

        /// <summary>
        /// Site login takes no password; it accepts a user on three checks in order: the login ID
        /// exists, the account is not frozen, and, when a site is given, the user belongs to it.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyUserEx SyUserEx_Site_Login(string strLoginID, string assemblyLine, string currentSite)
        {
            SyUserEx user = new SyUserEx()
            {
                LoginID = strLoginID
            };

            // Count over LoginID alone; zero means the login ID is unknown and the method throws
            // before loading anything.
            if (user.Count("LoginID") == 0)
            {
                throw new Exception("无效的登录ID!");
            }

            user.Load("LoginID");

            // As in SyUserEx_Login, the freeze test depends on the Load just above.
            if (user.IsFreezed)
            {
                throw new Exception("该用户已冻结，无法登录!");
            }
            // A null or empty currentSite skips the site check, so the user is then accepted on
            // login ID and freeze state alone.
            if(!String.IsNullOrEmpty(currentSite))
            {
                // IsInSite receives the login ID string rather than the loaded user's numeric ID.
                if (!user.IsInSite(strLoginID, currentSite))
                {
                    throw new Exception("该用户无权登录本站点!");
                }
            }

            return user;
        }

        #region 部门
        /// <summary>
        /// Returns the department tree for the login ID from BasicSystem; the BasicSystem wrappers
        /// below follow the same new-object, log and rethrow pattern.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QueryTree DepartMentTree_LoadAll(string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.DepartMentTree_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the organization and department list under the tree node the client sends,
        /// together with the login ID.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<SyOrganizationEx> OrganizationDepart_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.OrganizationDepart_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// OrganizationDepart_ExistCode and OrganizationDepart_ExistName return BasicSystem's
        /// integer unchanged; what a match or a miss returns is decided in BasicSystem, not in this
        /// wrapper.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int OrganizationDepart_ExistCode(string code)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.OrganizationDepart_ExistCode(code);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int OrganizationDepart_ExistName(string name)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.OrganizationDepart_ExistName(name);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Has no return value, so any rejection of the delete can reach the client only as an
        /// exception, which is logged here first.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void OrganizationDepart_ValidateDelete(int pid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.OrganizationDepart_ValidateDelete(pid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same shape as OrganizationDepart_ValidateDelete but takes an organization ID and calls
        /// BasicSystem.Organization_DeleteValidate.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void Organization_DeleteValidate(int organizationID)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.Organization_DeleteValidate(organizationID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns BasicSystem's integer for the department code unchanged.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int DepartMent_ExistCode(string code)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.DepartMent_ExistCode(code);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 用户
        /// <summary>
        /// Returns users under the selected tree node for the login ID as a List, which the SOAP
        /// serializer sends as an array.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<SyUserEx> User_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.User_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The authorization calls take a tree node, the target user object sent by the client, and
        /// the login ID.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<SyUserAuthorizationEx> UserAuthorization_LoadAll(QueryTreeNode queryTreeNode, SyUserEx user, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.UserAuthorization_LoadAll(queryTreeNode, user, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// AuthAll and CacelAll are a pair applied to every function under the node for the given
        /// user; both return nothing, so success is the absence of a fault.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void UserAuthorization_AuthAll(QueryTreeNode queryTreeNode, SyUserEx user, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.UserAuthorization_AuthAll(queryTreeNode, user, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void UserAuthorization_CacelAll(QueryTreeNode queryTreeNode, SyUserEx user, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.UserAuthorization_CacelAll(queryTreeNode, user, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// AuthOne and CancelOne act on a single function code instead of the whole node.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void UserAuthorization_AuthOne(QueryTreeNode queryTreeNode, SyUserEx user, string funCode, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.UserAuthorization_AuthOne(queryTreeNode, user, funCode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void UserAuthorization_CancelOne(QueryTreeNode queryTreeNode, SyUserEx user, string funCode, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.UserAuthorization_CancelOne(queryTreeNode, user, funCode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        /// <summary>
        /// Passes both users and the login ID to BasicSystem.UserAuthorization_Copy, with
        /// sourceUser as the first argument and targetUser as the second.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void UserAuthorization_Copy(SyUserEx sourceUser, SyUserEx targetUser, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.UserAuthorization_Copy(sourceUser, targetUser, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Delete check for a user ID; as with the other validate calls, a refusal arrives as a
        /// logged and rethrown exception.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void User_DeleteValidate(int userID)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.User_DeleteValidate(userID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the organization list for the login ID.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<SyOrganizationEx> Organization_LoadList(string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.Organization_LoadList(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns BasicSystem's integer result for the login ID.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int User_ExistLoginID(string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.User_ExistLoginID(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Asks the SyUserAuthorizationEx entity directly whether the user has the function code;
        /// it has no try/catch, so failures here are not logged.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public bool UserAuthorizationEx_IsUserFunCode(Int32 userID, string FunCode)
        {
            SyUserAuthorizationEx _SyUserAuthorizationEx = new SyUserAuthorizationEx();
            return _SyUserAuthorizationEx.IsUserFunCode(userID, FunCode);
        }

        #endregion

        #region 参数配置类
        #region 参数定义
        /// <summary>
        /// Returns configuration parameters under the selected tree node as an array.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyConfigParEx[] SyConfigPar_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyConfigPar_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the configuration item tree for the login ID.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QueryTree SyConfitItemTree_LoadAll(string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyConfitItemTree_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Both existence checks are scoped by itemID, so a code or order number is checked within
        /// one configuration item.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int SyConfigPar_ExistCode(int itemID, string code)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyConfigPar_ExistCode(itemID, code);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int SyConfigPar_ExistOrder(int itemID, int orderID)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyConfigPar_ExistOrder(itemID, orderID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 参数配置项
        /// <summary>
        /// Returns true when SyConfigParEx.ExistPar reports parameters under the item ID.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public bool SyConfigItem_ExistConfPar(Int32 itemid)
        {
            SyConfigParEx _SyConfigParEx = new SyConfigParEx();
            return _SyConfigParEx.ExistPar(itemid);
        }

        /// <summary>
        /// Returns the ID of the configuration item whose code matches, or -1 when none does; for
        /// example, a code held by the item with ID 12 returns 12, and an unknown code returns -1.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int SyConfigItem_ExistCode(string code)
        {
            SyConfigItemEx _SyConfigItemEx = new SyConfigItemEx();
            _SyConfigItemEx.Code = code;
            // Exist and then Load both name the Code property just set, so the lookup key is the
            // code alone; Load is needed because Exist yields only a Boolean.
            if (_SyConfigItemEx.Exist("Code"))
            {
                _SyConfigItemEx.Load("Code");
                return _SyConfigItemEx.ID;
            }
            else
                return -1;
        }
        #endregion

        /// <summary>
        /// Builds a throwaway SyConfigParEx only to call GetAllByItemCode, and returns its array.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyConfigParEx[] SyConfigPar_GetAllByItemCode(string itemCode)
        {
            return new SyConfigParEx().GetAllByItemCode(itemCode);
        }
        #endregion

        #region 品质控制
        #region 品质不良现象
        /// <summary>
        /// Quality defects are read in three layers: the first-layer tree, then second-layer
        /// records for the node the client picked, then third-layer records under one second-layer
        /// record.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyQPoorEx[] SyQPoor2thLayer_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyQPoor2thLayer_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// The third layer is keyed by a whole SyQPoorEx record sent by the client, not by an ID.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyQPoorEx[] SyQPoor3thLayer_LoadAll(SyQPoorEx mainData, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyQPoor3thLayer_LoadAll(mainData, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Builds the first-layer tree that supplies the QueryTreeNode passed to
        /// SyQPoor2thLayer_LoadAll.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QueryTree SyQPoor1thLayerTree_LoadAll(string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyQPoor1thLayerTree_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }


        /// <summary>
        /// Returns the entity's answer on whether the record with this id has records in the layer
        /// below.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public bool SyQPoor_ExistNextLayer(int id)
        {
            SyQPoorEx _SyQPoorEx = new SyQPoorEx();
            return _SyQPoorEx.ExistNextLayer(id);
        }

        /// <summary>
        /// Checks a code within one parent id and returns the entity's integer result directly.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int SyQPoor_ExistPIDAndCode(int pid, string code)
        {
            SyQPoorEx _SyQPoorEx = new SyQPoorEx();
            return _SyQPoorEx.ExistPIDAndCode(pid, code);
        }
        #endregion

        #region 责任归属部门
        /// <summary>
        /// The responsible-department methods mirror the SyQPoor ones layer for layer, using
        /// SyRPoorEx in place of SyQPoorEx.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyRPoorEx[] SyRPoor2thLayer_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyRPoor2thLayer_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Third layer under the SyRPoorEx record the client sends.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public SyRPoorEx[] SyRPoor3thLayer_LoadAll(SyRPoorEx mainData, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyRPoor3thLayer_LoadAll(mainData, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// First-layer tree feeding SyRPoor2thLayer_LoadAll.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QueryTree SyRPoor1thLayerTree_LoadAll(string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.SyRPoor1thLayerTree_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Same next-layer check as SyQPoor_ExistNextLayer, on SyRPoorEx.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public bool SyRPoor_ExistNextLayer(int id)
        {
            SyRPoorEx _SyRPoorEx = new SyRPoorEx();
            return _SyRPoorEx.ExistNextLayer(id);
        }

        /// <summary>
        /// Same parent and code check as SyQPoor_ExistPIDAndCode, on SyRPoorEx.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int SyRPoor_ExistPIDAndCode(int pid, string code)
        {
            SyRPoorEx _SyRPoorEx = new SyRPoorEx();
            return _SyRPoorEx.ExistPIDAndCode(pid, code);
        }
        #endregion
        #endregion

        #region 用户日志

        /// <summary>
        /// Returns user log entries matching the Filter for the login ID.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<SyUserLogEx> UserLog_LoadAll(Filter filter, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.UserLog_LoadAll(filter, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Passes the whole Filter to BasicSystem.ClearUserLogByDate, which decides which entries
        /// are removed.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public void UserLogEx_ClearUserLogByDate(Filter filter)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                basicSvr.ClearUserLogByDate(filter);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 供应商
        /// <summary>
        /// Returns the provider tree for the login ID from BasicSystem.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QueryTree ProviderTree_LoadAll(string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.ProviderTree_LoadAll(loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 生产线
        /// <summary>
        /// Returns assembly lines under the selected tree node.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public List<BaAssemblyLineEx> BaAssemblyLine_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            try
            {
                BasicSystem basicSvr = new BasicSystem();
                return basicSvr.BaAssemblyLine_LoadAll(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }

        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int BaAssemblyLine_ExistCode(string code)
        {
            BaAssemblyLineEx _BaAssemblyLineEx = new BaAssemblyLineEx();
            _BaAssemblyLineEx.Code = code;
            // Exist and Load both use the Code property set just above; Load runs only after a
            // positive Exist, so the -1 branch never loads.
            if (_BaAssemblyLineEx.Exist("Code"))
            {
                _BaAssemblyLineEx.Load("Code");
                return _BaAssemblyLineEx.ID;
            }
            else
                return -1;

        }

        /// <summary>
        /// Same lookup keyed on Name: a matching line's ID, otherwise -1.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public int BaAssemblyLine_ExistName(string name)
        {
            BaAssemblyLineEx _BaAssemblyLineEx = new BaAssemblyLineEx();
            _BaAssemblyLineEx.Name = name;
            if (_BaAssemblyLineEx.Exist("Name"))
            {
                _BaAssemblyLineEx.Load("Name");
                return _BaAssemblyLineEx.ID;
            }
            else
                return -1;

        }

        /// <summary>
        /// Assembly-line trees come from BaseManager rather than BasicSystem, with the same logging
        /// and rethrow.
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public QueryTree BaAssembleLineTree_LoadAll(string loginID)
        {
            try
            {
                BaseManager manager = new BaseManager();
                return manager.BaAssembleLineTree_LoadAll(loginID);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion

        #region 物料组
        /// <summary>
        /// 根据级别加载物料组
        /// </summary>
        [WebMethod(TransactionOption = System.EnterpriseServices.TransactionOption.Disabled)]
        public BaMaterialTypeEx[] BaMaterialType_LoadAllByLevel(QueryTreeNode queryTreeNode, string loginid)
        {
            // Though named basicSvr, the local holds a BaseManager, which loads the material
            // groups for the level of the selected tree node.
            try
            {
                 BaseManager basicSvr = new BaseManager();
                return basicSvr.BaMaterialType_LoadAllByLevel(queryTreeNode, loginid);
            }
            catch (Exception ex)
            {
                Log.WriteException(ex);
                throw ex;
            }
        }
        #endregion
        #endregion
    }
}
