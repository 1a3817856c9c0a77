/*
 * Turns data-layer entities into QueryTree and QueryTreeNode structures for UI trees, and runs the
 * lookups and checks that go with editing those records. Tree builders put each source entity into
 * a node's Original. The per-node loaders later read Original back with an "as" cast, so they only
 * work with nodes built by the matching builder. Existence checks return the matching record's ID
 * or -1. Delete validators throw an Exception whose message explains the refusal. Authorization
 * methods silently return on bad input. The user-log methods build SQL text for Oracle or another
 * database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
	/// <summary>
	/// Holds no fields apart from one constant, so each method works only on the entity objects it
	/// creates during that call.
	/// </summary>
	public class BasicSystem
	{
        #region 部门

        /// <summary>
        /// Code of the root department. DepartMentTree_LoadAll looks for a record with exactly this
        /// DepartCode and returns null if there is none.
        /// </summary>
        public const string TopDepartCode = "RALMEVIK";

        /// <summary>
        /// Loads every organization in one query and links them into a tree in memory through PID,
        /// rather than querying once per node as LoadAllByPID does. Returns null when there are no
        /// records or no root record. loginid is not read.
        /// </summary>
        public QueryTree DepartMentTree_LoadAll(string loginid)
        {
            SyOrganizationEx[] normalDepartments = new SyOrganizationEx().LoadAll();
            if (normalDepartments == null || normalDepartments.Length == 0)
                return null;
            else
            {
                //创建树结构
                QueryTree queryTree = new QueryTree();
                // With FirstOrDefault, if several records share the root code, the first one in
                // load order becomes the root.
                SyOrganizationEx top = normalDepartments.FirstOrDefault(item => item.DepartCode == TopDepartCode);
                if (top == null) return null;
                queryTree.TopNode = new QueryTreeNode()
                {
                    ID = top.ID,
                    Code = top.DepartCode,
                    Name = top.DepartName,
                    Original = top
                };

                //构建下级节点信息
                BuildNextLevel(queryTree.TopNode, normalDepartments);
                // The root's direct children are also listed at tree level, so callers see the
                // first level both under TopNode and in queryTree.ChildNodes.
                queryTree.ChildNodes = new List<QueryTreeNode>();
                // BuildNextLevel always assigns a new list to ChildNodes, so after it only the
                // Count test matters here.
                if (queryTree.TopNode.ChildNodes != null && queryTree.TopNode.ChildNodes.Count > 0)
                    queryTree.ChildNodes.AddRange(queryTree.TopNode.ChildNodes);
                return queryTree;
            }
        }

        /// <summary>
        /// 创建下级节点树
        /// </summary>
        /// <param name="node"></param>
        public void BuildNextLevel(QueryTreeNode node, IEnumerable<SyOrganizationEx> departments)
        {
            // Where is lazy: Count() and the foreach each scan the whole sequence again. A full
            // build therefore compares every record with every node, about n*n checks for n
            // departments. PID links must form a tree: a record that is its own ancestor would
            // recurse without end. Records whose PID chain never reaches the root are left out.
            IEnumerable<SyOrganizationEx> childOnes = departments.Where(item => item.PID == node.ID);
            node.ChildNodes = new List<QueryTreeNode>();
            // Where never returns null, so a leaf is recognised only by Count() being 0.
            if (childOnes == null || childOnes.Count() == 0)
            {
                node.IsLastLayer = true;
            }
            else
            {
                node.IsLastLayer = false;
                foreach (SyOrganizationEx item in childOnes)
                {
                    QueryTreeNode newOneNode = new QueryTreeNode()
                    {
                        ID = item.ID,
                        Code = item.DepartCode,
                        Name=item.DepartName,
                        Original=item
                    };
                    // Depth first: the child's whole subtree is built before the child is attached
                    // to its parent.
                    BuildNextLevel(newOneNode, departments);
                    node.ChildNodes.Add(newOneNode);
                }
            }
        }

        /// <summary>
        /// Queries the database once per node, and appends each child to the ChildNodes list of the
        /// node passed in. The caller must give a node whose ChildNodes is already a list.
        /// Recursion stops at nodes for which GetByPID returns null or an empty array.
        /// </summary>
        public QueryTreeNode LoadAllByPID(QueryTreeNode tree)
        {
            SyOrganizationEx[] normalDepartments = new SyOrganizationEx().GetByPID(tree.ID);
            if (normalDepartments != null && normalDepartments.Length > 0)
            {
                foreach (SyOrganizationEx item in normalDepartments)
                {
                    QueryTreeNode treeInfo = new QueryTreeNode();
                    treeInfo.ID = item.ID;

                    // A null DepartName or DepartCode throws here, because Trim is called
                    // directly.
                    treeInfo.Name = item.DepartName.Trim();
                    treeInfo.Code = item.DepartCode.Trim();
                    treeInfo.Original = item;
                    // Tag and Original both hold the same record.
                    treeInfo.Tag = item;
                    treeInfo.IsLastLayer = false;
                    treeInfo.ChildNodes = new List<QueryTreeNode>();

                    // The recursive call returns the node it was given, now filled with its own
                    // children.
                    treeInfo = LoadAllByPID(treeInfo);
                    if (treeInfo != null)
                    {                       
                        tree.ChildNodes.Add(treeInfo);
                        
                    }
                    else
                        treeInfo.IsLastLayer = true;
                }
            }
            return tree;
        }

        /// <summary>
        /// 加载指定树节点
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <returns></returns>
        public List<SyOrganizationEx> OrganizationDepart_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            int pid = 0;
            SyOrganizationEx node = null;
            if (queryTreeNode == null)
                return null;
            else
            {
                if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
                {
                    node = queryTreeNode.Original as SyOrganizationEx;
                    if (node != null && node.ID > 0)
                    {
                        pid = node.ID;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }

            SyOrganizationEx[] datas = new SyOrganizationEx().GetByPID(pid);
            // No children gives null rather than an empty list, so callers must test for null.
            if (datas == null || datas.Length < 1) return null;
            List<SyOrganizationEx> departments = new List<SyOrganizationEx>();
            foreach (SyOrganizationEx data in datas)
            {
                departments.Add(data);
            }
            return departments;
        }

        /// <summary>
        /// 判断某个节点是否存在
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public int OrganizationDepart_ExistCode(string code)
        {
            SyOrganizationEx data = new SyOrganizationEx();
            data.DepartCode = code.Trim() ;
            if (data.Exist("DepartCode"))
            {
                data.Load("DepartCode");
                return data.ID;
            }
            else
                return -1;
        }

        /// <summary>
        /// 判断某个节点是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int OrganizationDepart_ExistName(string name)
        {
            SyOrganizationEx data = new SyOrganizationEx();
            data.DepartName = name;
            if (data.Exist("DepartName"))
            {
                data.Load("DepartName");
                return data.ID;
            }
            else
                return -1;
        }

        /// <summary>
        /// 校验部门删除的有效性
        /// </summary>
        /// <param name="pid"></param>
        public void OrganizationDepart_ValidateDelete(int pid)
        {
            SyOrganizationEx data = new SyOrganizationEx();
            data.ID = pid;
            if (!data.Exist())
                throw new Exception("无效的部门信息，不能删除！");
            data.Load();

            SyUserEx cond = new SyUserEx();
            List<SyUserEx> datas = cond.LoadAllByOrgizationid(pid);
            if (datas != null && datas.Count > 0)
                throw new Exception("部门：【" + data.DepartName + "】已定义了用户信息，不能删除！");
        }

        /// <summary>
        /// 部门删除
        /// </summary>
        /// <param name="organizationID"></param>
        public void Organization_DeleteValidate(int organizationID)
        {
            SyOrganizationEx organizationEx = new SyOrganizationEx { ID = organizationID };
            if (!organizationEx.Exist())
                throw new Exception("无效的操作");

            organizationEx.Load();

            //检查部门是否是最后一级部门
            if (!organizationEx.LastLayerFlag)
                throw new Exception("请先删除下级部门");

            //如果该组织或部门内包括用户，则提示删除用，删除用户绑定之后在进行删除部门工作

            SyUserEx userEx = new SyUserEx();
            // Exist matches only on the OrganizationID column, so any single user record pointing
            // at this department blocks the delete.
            userEx.OrganizationID = organizationID;
            if (userEx.Exist("OrganizationID"))
                throw new Exception("用户已经关联到该部门，不允许删除");

            BaAssemblyLineEx lineEx = new BaAssemblyLineEx();
            lineEx.OrganizationID =organizationEx.ID;
            // lineEx gets the ID from the loaded record; since the record was loaded by
            // organizationID, this is the same value.
            if (lineEx.Exist("OrganizationID"))
                throw new Exception("生产线已经关联到该部门，不允许删除");
        }

        /// <summary>
        /// 判断某个节点是否存在
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public int DepartMent_ExistCode(string code)
        {
            SyOrganizationEx data = new SyOrganizationEx();
            data.DepartCode = code;
            if (data.Exist("DepartCode"))
            {
                data.Load("DepartCode");
                return data.ID;
            }
            else
                return -1;
        }
        #endregion

        #region 用户信息
        /// <summary>
        /// 根据部门信息加载本部门及下级部门的授权用户
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<SyUserEx> User_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            string level = "";
            SyOrganizationEx node = null;
            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                node = queryTreeNode.Original as SyOrganizationEx;
                if (node != null)
                {
                    level = node.LevelCode.DropNullAndEmpty();
                }
            }

            List<SyUserEx> users = new SyUserEx().LoadAllByLevelCode(level);
            // An empty result is turned into null.
            if (users == null || users.Count == 0) return null;
            return users;
        }

        #endregion

        #region 用户权限

        /// <summary>
        /// The tree node is only checked for validity and is not used as a filter; the result
        /// depends on user.ID alone. A user ID of 0 passes, because only negative IDs are refused,
        /// while the node ID must be above 0.
        /// </summary>
        public List<SyUserAuthorizationEx> UserAuthorization_LoadAll(QueryTreeNode queryTreeNode, SyUserEx user, string loginid)
        {
            if (queryTreeNode == null) return null;
            if (queryTreeNode.ID <= 0 || queryTreeNode.Original == null) return null;
            if (user == null) return null;
            if (user.ID < 0) return null;
            return new SyUserAuthorizationEx().LoadAllByUserID(user.ID);
        }


        /// <summary>
        /// 将所有拥有权限赋给某个用户
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="user"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public void UserAuthorization_AuthAll(QueryTreeNode queryTreeNode, SyUserEx user, string loginid)
        {
            if (queryTreeNode == null) return;
            if (queryTreeNode.ID <= 0 || queryTreeNode.Original == null) return;
            if (user == null) return;
            if (user.ID < 0) return;
            new SyUserAuthorizationEx().AuthAll(user.ID);
        }

        /// <summary>
        /// 将所有已经赋给某个用户的权限全部取消
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="user"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public void UserAuthorization_CacelAll(QueryTreeNode queryTreeNode, SyUserEx user, string loginid)
        {
            if (queryTreeNode == null) return;
            if (queryTreeNode.ID <= 0 || queryTreeNode.Original == null) return;
            if (user == null) return;
            if (user.ID < 0) return;
            new SyUserAuthorizationEx().CancelAll(user.ID);
        }

        /// <summary>
        /// 将指定权限赋给某个用户
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="user"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public void UserAuthorization_AuthOne(QueryTreeNode queryTreeNode, SyUserEx user, string funCode, string loginid)
        {
            if (queryTreeNode == null) return;
            if (queryTreeNode.ID <= 0 || queryTreeNode.Original == null) return;
            if (user == null) return;
            if (user.ID < 0) return;
            if (funCode.IsEmptyOrNull()) return;
            new SyUserAuthorizationEx().AuthOne(user.ID, funCode);
        }

        /// <summary>
        /// 将指定权限从某个用户中取消
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="user"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public void UserAuthorization_CancelOne(QueryTreeNode queryTreeNode, SyUserEx user, string funCode, string loginid)
        {
            if (queryTreeNode == null) return;
            if (queryTreeNode.ID <= 0 || queryTreeNode.Original == null) return;
            if (user == null) return;
            if (user.ID < 0) return;
            if (funCode.IsEmptyOrNull()) return;
            new SyUserAuthorizationEx().CancelOne(user.ID, funCode);
        }

        /// <summary>
        /// 进行权限复制
        /// </summary>
        /// <param name="sourceUser"></param>
        /// <param name="targetUser"></param>
        /// <returns></returns>
        public void UserAuthorization_Copy(SyUserEx sourceUser, SyUserEx targetUser, string loginid)
        {
            if (sourceUser == null) return;
            if (sourceUser.ID < 0) return;
            if (targetUser == null) return;
            if (targetUser.ID < 0) return;
            if (sourceUser.ID == targetUser.ID) return;
            new SyUserAuthorizationEx().Copy(sourceUser, targetUser, loginid);
        }
        #endregion

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="userID"></param>
        public void User_DeleteValidate(int userID)
        {

        }

        /// <summary>
        /// 加载所有部门
        /// </summary>
        /// <returns></returns>
        public List<SyOrganizationEx> Organization_LoadList( string loginid)
        {
            SyOrganizationEx[] dataSource =(new SyOrganizationEx()).LoadAll();
            if (dataSource == null || dataSource.Length == 0) return null;
            return dataSource.ToList();
        }

        /// <summary>
        /// 判断某个用户是否存在
        /// </summary>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public int User_ExistLoginID(string loginid)
        {
            SyUserEx data = new SyUserEx();
            data.LoginID = loginid;
            if (data.Exist("LoginID"))
            {
                data.Load("LoginID");
                return data.ID;
            }
            else
                return -1;
        }
        #region 系统配置

        /// <summary>
        /// 指定系统参数加载
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public SyConfigParEx[] SyConfigPar_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            int itemID = -1;            
            SyConfigItemEx node = null;
            if (queryTreeNode == null)
                return null;
            else
            {
                if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
                {
                    node = queryTreeNode.Original as SyConfigItemEx;
                    if (node != null && node.ID > 0)
                    {
                        itemID = node.ID;
                    }
                    else
                        return null;
                }
                else
                    return null;
            }

            SyConfigParEx cond = new SyConfigParEx();
            cond.ItemID = itemID;

            // LoadAll("ItemID") filters only on the ItemID column set on cond.
            return cond.LoadAll("ItemID");
        }

        /// <summary>
        /// 加载系统所有参数项
        /// </summary>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public QueryTree SyConfitItemTree_LoadAll(string loginid)
        {           
            QueryTree tree = new QueryTree();
            tree.TopNode = new QueryTreeNode
            {
                ID = -1,
                Code = "",
                Name = "所有配置项"
            };

            SyConfigItemEx[] datas = new SyConfigItemEx().LoadAllShow();
            if (datas == null || datas.Length == 0) return tree;
            tree.ChildNodes = new List<QueryTreeNode>();
            foreach (SyConfigItemEx item in datas)
            {
                QueryTreeNode node = new QueryTreeNode();
                node.ID = item.ID;
                // The node's Name is taken from the item's Code, and its Code from the item's
                // Name.
                node.Name = item.Code.DropNullAndEmpty();
                node.Code = item.Name.DropNullAndEmpty();
                node.Original = item;
                node.IsLastLayer = true;
                tree.ChildNodes.Add(node);
            }
            return tree;
        }
        /// <summary>
        /// 判断某系统参数编码的编码是否合法
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="code"></param>
        /// <returns></returns>
        public int SyConfigPar_ExistCode(int itemID, string code)
        {
            SyConfigParEx data = new SyConfigParEx();
            data.ItemID = itemID;
            data.ParaCode = code;
            if (data.Exist("ItemID", "ParaCode"))
            {
                data.Load("ItemID", "ParaCode");
                return data.ID;
            }
            else
                return -1;
        }

        /// <summary>
        /// 指定系统参数序号排序判断
        /// </summary>
        /// <param name="itemID"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public int SyConfigPar_ExistOrder(int itemID, int order)
        {
            SyConfigParEx data = new SyConfigParEx();
            data.ItemID = itemID;
            data.OrderID = order;
            if (data.Exist("ItemID", "OrderID"))
            {
                data.Load("ItemID", "OrderID");
                return data.ID;
            }
            else
                return -1;
        }
        #endregion

        #region 不良类别

        /// <summary>
        /// 加载最后一级
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public SyQPoorEx[] SyQPoor2thLayer_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            if (queryTreeNode == null || queryTreeNode.Original == null) return null;
            SyQPoorEx mainData = queryTreeNode.Original as SyQPoorEx;
            if(mainData ==null ) return null;
            return mainData.LoadByLayerAndPID(2, mainData.ID);
        }

        /// <summary>
        /// Returns the layer-3 records under a layer-2 record; null input gives null.
        /// </summary>
        public SyQPoorEx[] SyQPoor3thLayer_LoadAll(SyQPoorEx mainData, string loginid)
        {
            if (mainData == null) return null;
            return mainData.LoadByLayerAndPID(3, mainData.ID);
        }
        /// <summary>
        /// 加载不良树
        /// </summary>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public QueryTree SyQPoor1thLayerTree_LoadAll(string loginid)
        {
            QueryTree tree = new QueryTree();
            tree.TopNode = new QueryTreeNode
            {
                ID = -1,
                Code = "",
                Name = "所有不良类别"
            };

            // A PID of -1 is passed together with layer 1 to fetch the first-level rows.
            SyQPoorEx[] datas = new SyQPoorEx().LoadByLayerAndPID(1, -1);
            if (datas == null || datas.Length == 0) return tree;
            tree.ChildNodes = new List<QueryTreeNode>();
            foreach (SyQPoorEx item in datas)
            {
                QueryTreeNode node = new QueryTreeNode();
                node.ID = item.ID;
                node.Name = item.Code.DropNullAndEmpty();
                node.Code = item.Name.DropNullAndEmpty();
                node.Original = item;
                node.IsLastLayer = true;
                tree.ChildNodes.Add(node);
            }
            return tree;
        }
        #endregion

        #region 因素代码

        /// <summary>
        /// 加载最后一级
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public SyRPoorEx[] SyRPoor2thLayer_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            if (queryTreeNode == null || queryTreeNode.Original == null) return null;
            SyRPoorEx mainData = queryTreeNode.Original as SyRPoorEx;
            if (mainData == null) return null;
            return mainData.LoadByLayerAndPID(3, mainData.ID);
        }

        public SyRPoorEx[] SyRPoor3thLayer_LoadAll(SyRPoorEx mainData, string loginid)
        {
            if (mainData == null) return null;
            return mainData.LoadByLayerAndPID(3, mainData.ID);
        }
        /// <summary>
        /// 加载因素代码树
        /// </summary>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public QueryTree SyRPoor1thLayerTree_LoadAll(string loginid)
        {
            QueryTree tree = new QueryTree();
            tree.TopNode = new QueryTreeNode
            {
                ID = -1,
                Code = "",
                Name = "所有不良类别"
            };

            SyRPoorEx[] datas = new SyRPoorEx().LoadByLayerAndPID(1, -1);
            if (datas == null || datas.Length == 0) return tree;
            tree.ChildNodes = new List<QueryTreeNode>();
            foreach (SyRPoorEx item in datas)
            {
                QueryTreeNode node = new QueryTreeNode();
                node.ID = item.ID;
                node.Name = item.Code.DropNullAndEmpty();
                node.Code = item.Name.DropNullAndEmpty();
                node.Original = item;

                SyRPoorEx[] datas2 = new SyRPoorEx().LoadByLayerAndPID(2, item.ID);
                if (datas2 != null && datas2.Length > 0)
                {
                    node.ChildNodes = new List<QueryTreeNode>();
                    foreach (SyRPoorEx item2 in datas2)
                    {
                        QueryTreeNode node2 = new QueryTreeNode();
                        node2.ID = item2.ID;
                        node2.Name = item2.Code.DropNullAndEmpty();
                        node2.Code = item2.Name.DropNullAndEmpty();
                        node2.Original = item2;
                        node2.IsLastLayer = true;
                        node.ChildNodes.Add(node2);
                    }
                }
                tree.ChildNodes.Add(node);
            }
            return tree;
        }
        #endregion

        #region 用户日志信息

        /// <summary>
        /// 根据时间段加载日志数据
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<SyUserLogEx> UserLog_LoadAll(Filter filter, string loginid)
        {

            DateTime startTime; DateTime endTime;

            if (filter == null || filter.Get("StartDate") == null || filter.Get("EndDate") == null)
            {
                // With no filter, or with either date missing, both bounds are the current moment.
                // Unless this runs at exactly midnight, the range is then a single instant.
                startTime = endTime = DateTime.Now;
            }
            else
            {
                // Convert.ToDateTime on the stored object parses strings with the current culture
                // and throws FormatException on text it cannot read.
                startTime = Convert.ToDateTime(filter.Get("StartDate"));
                endTime = Convert.ToDateTime(filter.Get("EndDate"));
            }


            // An end time of exactly midnight gets 86399 seconds (one day less one second) added,
            // so an end of 00:00:00 becomes 23:59:59 of the same day and the whole day is included.
            if (endTime.TimeOfDay == TimeSpan.Zero)
                endTime = endTime.AddSeconds(86399);//  将结束时间设置为  23：59：59

            string sql = "select a.*,b.description Description from syuserlog a inner join syfuntable b on a.funcode = b.funcode";

            // The connection type is compared after ToUpper, so any letter case of "oracle"
            // matches. Oracle gets to_date around each bound. Other databases get plain quoted
            // text and convert it themselves.
            if (ga.config.ConfigFactory.DalConfig.ConnectionType.ToUpper() == "ORACLE")
            {
                sql = sql + " where a.TS >= to_date('" + startTime.ToString("yyyy-MM-dd HH:mm:ss") +
                      "','YYYY-MM-DD hh24:mi:ss') and a.TS <= to_date('" + endTime.ToString("yyyy-MM-dd  HH:mm:ss") + "','YYYY-MM-DD hh24:mi:ss') order by a.TS";
            }
            else
            {
                sql = sql + " where a.TS >= '" + startTime.ToString("yyyy-MM-dd HH:mm:ss") +
                    "' and a.TS <= '" + endTime.ToString("yyyy-MM-dd  HH:mm:ss") + "' order by a.TS";
            }

            SyUserLogEx[] datas = new SyUserLogEx().LoadBySql(sql);
            if (datas == null || datas.Length == 0) return null;
            return datas.ToList();
        }

        /// <summary>
        /// 根据时间段删除用户操作日志
        /// </summary>
        /// <param name="filter"></param>
        public void ClearUserLogByDate(Filter filter)
        {
            try
            {
                DateTime startTime; DateTime endTime;
                if (filter == null || filter.Get("StartDate") == null || filter.Get("EndDate") == null)
                {
                    startTime = DateTime.Now;
                    endTime = DateTime.Now;
                }
                else
                {
                    startTime = Convert.ToDateTime(filter.Get("StartDate"));
                    endTime = Convert.ToDateTime(filter.Get("EndDate"));
                }

                // The same rule as in UserLog_LoadAll: an end time of exactly midnight has 86399
                // seconds added, so a bare date covers that whole day up to 23:59:59. Both methods must
                // keep this rule the same, or a purge would cover a different range than the list
                // shown to the user.
                if (endTime.TimeOfDay == TimeSpan.Zero)
                    endTime = endTime.AddSeconds(86399);//  将结束时间设置为  23：59：59

                string sql = string.Empty;

                // Same dialect switch as in UserLog_LoadAll: to_date for Oracle, and quoted text
                // otherwise.
                if (ga.config.ConfigFactory.DalConfig.ConnectionType.ToUpper() == "ORACLE")
                {
                    sql = "delete from SyUserLog where TS >= to_date('" + startTime.ToString("yyyy-MM-dd HH:mm:ss") 
                            + "','YYYY-MM-DD hh24:mi:ss') and TS <= to_date('" + endTime.ToString("yyyy-MM-dd  HH:mm:ss") + "','YYYY-MM-DD hh24:mi:ss') ";
                }
                else
                {
                    sql = "delete from SyUserLog where TS >= '" + startTime.ToString("yyyy-MM-dd HH:mm:ss") + "' and TS <= '" + endTime.ToString("yyyy-MM-dd  HH:mm:ss") + "'";
                }
                // The delete runs as a single raw statement through DbOperationHelper, with no
                // entity layer in between.
                new ga.dal.DbOperationHelper().ExcuteNonQuery(sql);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 加载所有车间
        /// </summary>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public QueryTree ProviderTree_LoadAll(string loginid)
        {
            QueryTree tree = new QueryTree();
            tree.TopNode = new QueryTreeNode
            {
                ID = -1,
                Code = "",
                Name = "所有车间"
            };

            SyOrganizationEx[] datas = new SyOrganizationEx().GetDepartment(true, false);
            if (datas == null || datas.Length == 0) return null;
            List<SyOrganizationEx> departments = datas.ToList();
            foreach (SyOrganizationEx item in departments)
            {
                QueryTreeNode node = new QueryTreeNode();
                node.ID = item.ID;

                node.Name = item.DepartName.Trim();
                node.Code = item.DepartCode.Trim();
                node.Original = item;
                node.IsLastLayer = true;
                tree.ChildNodes.Add(node);
            }
            return tree;
        }

        /// <summary>
        /// 根据部门信息加载本部门的生产线
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<BaAssemblyLineEx> BaAssemblyLine_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            int orgID = 0;
            SyOrganizationEx node = null;
            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                node = queryTreeNode.Original as SyOrganizationEx;
                if (node != null)
                {
                    orgID = node.ID;
                }
            }

            BaAssemblyLineEx[] datas = new BaAssemblyLineEx().LoadAllByOrgizationid(orgID);
            if (datas == null || datas.Length == 0) return null;
            return datas.ToList();
        }

        #endregion
    }
}
