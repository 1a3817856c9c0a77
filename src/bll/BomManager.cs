/*
 * Backs the routing, procedure, work-station, standard-hour, equipment and shift screens with tree
 * building, node-driven loads and pre-delete checks. BoRoutingTree_LoadAll builds a
 * product-over-routing tree whose routing leaves carry the BoRoutingEx in Original. Most load
 * methods take a selected QueryTreeNode, test what type its Original holds, and return null when
 * it is not the expected kind. The DeleteValidate methods that have a body build a DAL probe with
 * one key set, ask Exist for that column, and throw an Exception with a user-facing message when a
 * referencing record is found, so they must run before the delete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    /// <summary>
    /// 包含工艺路线、工序、工位、标准工时、设备与模具的管理类
    /// </summary>
    public class BomManager
    {
        #region 工艺操作

        /// <summary>
        /// 执行删除时的验证工作，不通过则抛出异常
        /// </summary>
        /// <param name="routingID"></param>
        public void BoRouting_DeleteValidate(int routingID)
        {
            // The probe carries only the routing ID, and Exist is given that column's name, so any
            // routing-procedure row that references this routing blocks the delete.
            BoRoutingProcedureEx routingProcedure = new BoRoutingProcedureEx { boRoutingID = routingID };
            if (routingProcedure.Exist("boRoutingID")) throw new Exception("工序设置中已使用此工艺，不能删除!");
        }

        /// <summary>
        /// 根据树节点加载所有的工艺信息
        /// </summary>
        /// <returns></returns>
        public BoRoutingEx[] BoRouting_LoadAllRouting(QueryTreeNode queryTreeNode, string loginID)
        {
            // 判断传入节点是否为待查找的工艺，工艺存在于最后一级节点
            BaMaterialEx material = queryTreeNode.Original as BaMaterialEx;
            // Only a product node qualifies: its Original must be a BaMaterialEx with a positive
            // ID. A routing leaf, or a material with ID 0 or less, yields null rather than an
            // empty array.
            if (material == null || material.ID <= 0) return null;
            return new BoRoutingEx().LoadAllByProductID(material.ID);
        }

        #endregion

        #region 工艺路线的操作

        /// <summary>
        /// 执行删除时的验证工作，不通过则抛出异常
        /// </summary>
        /// <param name="procedureID"></param>
        public void BoProcedure_DeleteValidate(int procedureID)
        {
            // The three checks run in order and stop at the first hit: routing-procedure settings,
            // then assembly execution details, then QC defect records. The message tells the user
            // which one references the procedure.
            BoRoutingProcedureEx routingProcedure = new BoRoutingProcedureEx { boProcedureID = procedureID };
            if (routingProcedure.Exist("boProcedureID"))
                throw new Exception("工序设置中已使用此工序，不能删除!");

            OpPlanExecutDetailEx planExecutDetail = new OpPlanExecutDetailEx { ProcedureID = procedureID };
            if (planExecutDetail.Exist("ProcedureID"))
                throw new Exception("产品装配中已使用此工序，不能删除!");

            QlBadAcquisitionEx badAcquisition = new QlBadAcquisitionEx { ProcedureID = procedureID };
            if (badAcquisition.Exist("ProcedureID"))
                throw new Exception("QC不良信息采集中已使用此工序，不能删除!");
        }

        /// <summary>
        /// 工艺路线树加载
        /// </summary>
        /// <returns></returns>
        public QueryTree BoRoutingTree_LoadAll(string loginid)
        {
            QueryTree queryTree = new QueryTree();
            // The top node is a placeholder with ID -1 and an empty code. Product nodes are added
            // to queryTree.ChildNodes, not under TopNode.
            queryTree.TopNode = new QueryTreeNode { ID = -1, Code = "", Name = "所有产品" };
            BaMaterialEx[] materials = new BaMaterialEx().LoadAllCP();
            // With no products, or with no routings at all, only the top node is returned.
            // Products without a routing therefore appear only when at least one routing exists
            // somewhere.
            if (materials == null || materials.Length == 0) return queryTree;

            BoRoutingEx[] routes = new BoRoutingEx().LoadAllRouting();
            if (routes == null || routes.Length == 0) return queryTree;

            foreach (BaMaterialEx mat in materials)
            {
                // 第一级：产品
                QueryTreeNode materialNode = new QueryTreeNode();
                materialNode.ID = mat.ID;
                materialNode.Name = mat.MaterialName;
                materialNode.Code = mat.MaterialCode;
                materialNode.Original = mat;
                materialNode.IsLastLayer = false;
                materialNode.ChildNodes = new List<QueryTreeNode>();

                // Routings are matched to each product by ProductID in memory over the single
                // LoadAllRouting result, so the database is read once rather than once per
                // product. A product with no match keeps an empty ChildNodes list.
                var routeDatas = from item in routes where item.ProductID == mat.ID select item;
                if (routeDatas != null && routeDatas.Count() > 0)
                {
                    foreach (BoRoutingEx routing in routeDatas)
                    {
                        QueryTreeNode node = new QueryTreeNode();
                        node.ID = routing.ID;
                        // Name and Code both hold the trimmed routing name, and Original and Tag
                        // both hold the routing. IsLastLayer true marks it as the leaf that
                        // BoRoutingProcedure_LoadAll expects.
                        node.Name = routing.RoutingName.Trim();
                        node.Code = routing.RoutingName.Trim();
                        node.Original = routing;
                        node.Tag = routing;
                        node.IsLastLayer = true;
                        materialNode.ChildNodes.Add(node);
                    }
                }
                queryTree.ChildNodes.Add(materialNode);
            }
            return queryTree;
        }

        #endregion

        #region 工序的操作

        /// <summary>
        /// 查找所有工序，根据传入的工艺路线节点
        /// 如果传入的节点不为工艺，返回null
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public BoRoutingProcedureEx[] BoRoutingProcedure_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            // 判断传入节点是否为待查找的工艺，工艺存在于最后一级节点
            BoRoutingEx routing = queryTreeNode.Original as BoRoutingEx;
            // Any node not built from a BoRoutingEx, including a product node, returns null.
            if (routing == null) return null;
            return new BoRoutingProcedureEx().LoadAllByRoutingID(routing.ID); // 自定义存储过程能对转序进行过滤；
        }

        /// <summary>
        /// 查找所有工序，根据传入的工艺路线节点
        /// 如果传入的节点不为工艺，返回null
        /// 
        /// 版本二的方法，对工艺的取得也取得其编码
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public BoRoutingProcedureEx[] BoRoutingProcedure_LoadAll1(QueryTreeNode queryTreeNode, string loginid)
        {
            // 判断传入节点是否为待查找的工艺，工艺存在于最后一级节点
            BoRoutingEx routing = queryTreeNode.Original as BoRoutingEx;
            // Same node check as BoRoutingProcedure_LoadAll; only the DAL call differs.
            if (routing == null) return null;
            return new BoRoutingProcedureEx().LoadAllByRoutingID1(routing.ID); // 自定义存储过程能对转序进行过滤；
        }


        /// <summary>
        /// 根据选定的工序加载所有的工位信息
        /// </summary>
        /// <returns></returns>
        public BoWorkPartEx[] BoWorkdPart_LoadAll(BoRoutingProcedureEx routingProcedure, string loginid)
        {
            BoWorkPartEx workPart = new BoWorkPartEx { RoutingProcedureID = routingProcedure.ID };
            // Work stations are loaded by matching the single RoutingProcedureID column set on the
            // probe, the same one-field pattern the Exist checks use.
            return workPart.LoadAll("RoutingProcedureID");
        }

        /// <summary>
        /// 工序删除判断
        /// </summary>
        /// <param name="boRoutingProcedureID"></param>
        public void BoRoutingProcedure_DeleteValidate(int boRoutingProcedureID)
        {
            BoWorkPartEx workPart = new BoWorkPartEx { RoutingProcedureID = boRoutingProcedureID };
            // Blocks deleting a routing procedure while any work station still points at it, so
            // its stations must be deleted first.
            if (workPart.Exist("RoutingProcedureID"))
                throw new Exception("请先删除其对应的工位信息！");
        }

        #endregion

        #region 工位的操作

        /// <summary>
        /// 工位删除判断
        /// </summary>
        /// <param name="boworkPartID"></param>
        public void BoWorkPart_DeleteValidate(int boworkPartID)
        {
            // Checked in order, assembly execution details first and then QC defect records; the
            // first hit throws.
            OpPlanExecutDetailEx planExecutDetail = new OpPlanExecutDetailEx { WorkPartID = boworkPartID };
            if (planExecutDetail.Exist("WorkPartID"))
                throw new Exception("工单装配功能已使用该工位，不能删除！");

            QlBadAcquisitionEx badAcquisition = new QlBadAcquisitionEx { WorkPartID = boworkPartID };
            if (badAcquisition.Exist("WorkPartID"))
                throw new Exception("QC不良信息采集功能已使用该工位，不能删除！");
        }
        #endregion

        #region 标准工时的操作

        /// <summary>
        /// 根据传入的线别节点，一次取回所有的工时记录
        /// 使用存储过程
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public BoStandardManHoursEx[] BoStandardManHours_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            // A null node, or a node whose Original is not a BaAssemblyLineEx, such as a product
            // or routing node, gives null.
            if (queryTreeNode == null) return null;
            BaAssemblyLineEx line = queryTreeNode.Original as BaAssemblyLineEx;
            if (line == null) return null;
            return new BoStandardManHoursEx().LoadAllByLineID(line.ID);
        }

        /// <summary>
        /// 工时记录删除前可能进行的操作
        /// </summary>
        /// <param name="standardHourID"></param>
        public void BoStandardManHours_DeleteValidate(int standardHourID)
        {
        }

        #endregion

        #region 设备的操作

        /// <summary>
        /// 取回所有的设备维护记录，按维护时间排序
        /// </summary>
        /// <param name="loginID"></param>
        /// <returns></returns>
        public BoDeviceMaintainInfoEx[] BoDeviceMaintainInfo_LoadAll(string loginID)
        {
            BoDeviceMaintainInfoEx[] list = new BoDeviceMaintainInfoEx().LoadAll();
            // An empty result becomes null, not an empty array. Otherwise records are sorted
            // ascending by MaintainTime, and OrderBy keeps the load order for equal times.
            if (list == null || list.Length == 0) return null;
            return list.OrderBy(item => item.MaintainTime).ToArray();
        }

        #endregion

        #region 班次的操作--2014-11-6

        /// <summary>
        /// 根据传入的线别节点，一次取回所有的班次记录
        /// 使用存储过程
        /// </summary>
        /// <param name="TreeNode"></param>
        /// <param name="LoginID"></param>
        /// <returns></returns>
        public BoShiftsEx[] BaShifts_LoadAll(QueryTreeNode TreeNode, string LoginID)
        {
            if (TreeNode == null || TreeNode.Original == null) return null;
            BaAssemblyLineEx line = TreeNode.Original as BaAssemblyLineEx;
            // Unlike the standard-hour load, this also requires a positive line ID, so a line with
            // ID 0 returns null without querying.
            return line != null && line.ID > 0 ? new BoShiftsEx().LoadByLineID(line.ID) : null;
        }

        #endregion
    }
}
