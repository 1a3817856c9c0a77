/*
 * Supplies UI screens with base data for materials, products, customers, providers, addresses,
 * assembly lines, shifts and warehouses, mostly as QueryTree structures whose nodes keep the
 * source entity in Original. The per-node loaders read Original back from a node the caller
 * picked, so a tree is built first and one of its nodes is passed in later. Delete validators
 * throw an Exception at the first referring record their Exist probes find, so a normal return
 * means the delete may go ahead. The class holds no state besides one constant, and each method
 * creates its own data-access entities.
 */
using ralmevik.mes.dal;
using ga.dal;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralmevik.mes.bll
{
    public class BaseManager
    {
        /// <summary>
        /// Type code that marks the root row among all material types; MaterialTypeTree_LoadAll
        /// returns null when no row has exactly this code.
        /// </summary>
        private const string TopLayerCode = "SYFL";


        #region 当前层界面加载

        /// <summary>
        /// Loads the material types one layer below the selected node. A node with ID 0 or less, no
        /// Original, or an Original that is not a BaMaterialTypeEx falls back to id 0; for example,
        /// a synthetic top node with ID -1 queries id 0. An empty result is turned into null, so
        /// callers check only for null.
        /// </summary>
        public BaMaterialTypeEx[] BaMaterialType_LoadAllByLevel(QueryTreeNode queryTreeNode, string loginid)
        {
            int id = 0;
            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                BaMaterialTypeEx item = queryTreeNode.Original as BaMaterialTypeEx;
                if (item != null)
                {
                    id = item.ID;
                }
            }
            BaMaterialTypeEx entity = new BaMaterialTypeEx();
            BaMaterialTypeEx[] baMaterialTypes = entity.LoadUnderLayerNodes(id);

            if (baMaterialTypes == null || baMaterialTypes.Length == 0)
                return null;
            else
                return baMaterialTypes;

        }

        #endregion


        #region 第一层界面加载
        /// <summary>
        /// Builds the whole material-type tree from a single LoadAll query. The row coded
        /// TopLayerCode becomes TopNode, and BuildNextLevel attaches its descendants by PID.
        /// Returns null when the table is empty or has no root row.
        /// </summary>
        public QueryTree MaterialTypeTree_LoadAll(string loginid)
        {
            BaMaterialTypeEx entity = new BaMaterialTypeEx();
            BaMaterialTypeEx[] baMaterialTypes = entity.LoadAll();

            if (baMaterialTypes == null || baMaterialTypes.Length == 0)
                return null;

            QueryTree queryTree = new QueryTree();

            BaMaterialTypeEx topMaterialType = baMaterialTypes.FirstOrDefault(item => item.TypeCode == TopLayerCode);
            if (topMaterialType == null)
                return null;
            queryTree.TopNode = new QueryTreeNode() { ID = topMaterialType.ID, Code = topMaterialType.TypeCode, Name = topMaterialType.TypeName, Original = topMaterialType };
            BuildNextLevel(queryTree.TopNode, baMaterialTypes);
            // queryTree.ChildNodes gets the same node objects as TopNode.ChildNodes, the first
            // level under the root, so a change to a node shows in both lists.
            queryTree.ChildNodes = new List<QueryTreeNode>();
            if (queryTree.TopNode.ChildNodes != null && queryTree.TopNode.ChildNodes.Count > 0)
                queryTree.ChildNodes.AddRange(queryTree.TopNode.ChildNodes);
            return queryTree;
        }


        /// <summary>
        /// Recursively attaches each type whose PID equals node.ID and marks nodes without children
        /// as IsLastLayer. Every level scans the whole matTypes sequence again. children is a lazy
        /// LINQ query, so Count() and the foreach each enumerate it separately.
        /// </summary>
        public void BuildNextLevel(QueryTreeNode node, IEnumerable<BaMaterialTypeEx> matTypes)
        {
            var children = matTypes.Where(item => item.PID == node.ID);
            node.ChildNodes = new List<QueryTreeNode>();
            if (children == null || children.Count() == 0)
            {
                node.IsLastLayer = true;
                return;
            }
            node.IsLastLayer = false;

            QueryTreeNode subnode;
            foreach (var item in children)
            {
                subnode = new QueryTreeNode() { ID = item.ID, Code = item.TypeCode, Name = item.TypeName, Original = item };
                BuildNextLevel(subnode, matTypes);
                node.ChildNodes.Add(subnode);
            }
        }

        #endregion


        #region 删除验证

        /// <summary>
        /// Throws unless the type exists, is flagged as last layer, and no material refers to it.
        /// The order makes an unknown ID report an invalid operation before the other checks run.
        /// LastLayerFlag comes from the stored row, not from the tree's IsLastLayer.
        /// </summary>
        public void MaterialType_DeleteValidate(int materialTypeID)
        {
            //1.1检查物料类是否是末级
            BaMaterialTypeEx baMaterialType = new BaMaterialTypeEx();
            baMaterialType.ID = materialTypeID;
            if (!baMaterialType.Exist())
                throw new Exception("无效的操作!");
            // Load runs only after Exist has confirmed the row, and it must run before
            // LastLayerFlag is read.
            baMaterialType.Load();
            if (!baMaterialType.LastLayerFlag)
                throw new Exception("请先删除下级分类!");

            //1.2检查物料类下是否已经挂有物料
            BaMaterialEx baMaterial = new BaMaterialEx();
            baMaterial.MaterialTypeID = materialTypeID;
            if (baMaterial.Exist("MaterialTypeID"))
                throw new Exception("物料档案中已使用此分类，不能删除!");
        }

        #endregion


        #region 存在验证
        /// <summary>
        /// Returns the ID of an existing type matching typeCode first, else one matching typeName,
        /// else -1. A code match wins even when the name belongs to another type. The same entity
        /// is reused, so TypeCode stays set while the second probe passes only "TypeName".
        /// </summary>
        public int MaterialType_Exist(string typeCode, string typeName)
        {
            //检查物料类是已经存在
            BaMaterialTypeEx baMaterialType = new BaMaterialTypeEx();
            baMaterialType.TypeCode = typeCode;
            if (baMaterialType.Exist("TypeCode"))
            {
                baMaterialType.Load("TypeCode");
                return baMaterialType.ID;

            }
            //检查物料类是已经存在
            baMaterialType.TypeName = typeName;
            if (baMaterialType.Exist("TypeName"))
            {
                baMaterialType.Load("TypeName");
                return baMaterialType.ID;

            }
            else
            {

                return -1;
            }


        }
        #endregion




        #region 根据当前层级加载该层级下的所有物料
        /// <summary>
        /// 根据当前层级加载该层级下的所有物料
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <returns></returns>
        public BaMaterialEx[] BaMaterial_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            // A selected BaMaterialTypeEx supplies its trimmed LevelCode to GetLevelCodeDs. Any
            // other node, such as one with ID -1, leaves levelCode as "".
            string levelCode = "";

            BaMaterialTypeEx baMaterialType = null;

            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                baMaterialType = queryTreeNode.Original as BaMaterialTypeEx;
                if (baMaterialType != null)
                {
                    levelCode = baMaterialType.LevelCode.Trim();
                }
            }

            BaMaterialEx baMaterial = new BaMaterialEx();

            return baMaterial.GetLevelCodeDs(levelCode);

        }

        #endregion


        #region 物料删除验证

        /// <summary>
        /// Probes seven tables in turn (routing, standard hours, label templates, SN rules, TANAPA,
        /// packages, plan details) for rows that refer to materialID, and throws on the first
        /// match. Only the first blocking reference is reported. The column name passed to Exist
        /// differs per table: ProductID, ProductId or MaterialID.
        /// </summary>
        public void Material_DeleteValidate(int materialID)
        {
            #region 1. 检查被参照产品删除
            //1.1检查产品工艺
            BoRoutingEx boRouting = new BoRoutingEx();
            boRouting.ProductID = materialID;
            if (boRouting.Exist("ProductID"))
                throw new Exception("产品工艺中已经使用该产品，不能删除!");

            //1.2检查标准工时
            BoStandardManHoursEx boStandardManHour = new BoStandardManHoursEx();
            boStandardManHour.ProductID = materialID;
            if (boStandardManHour.Exist("ProductID"))
                throw new Exception("标准工时中已使用该产品，不能删除!");

            //1.3检查标签模板
            BaProductTemplateEx baProductTemplate = new BaProductTemplateEx();
            baProductTemplate.ProductId = materialID;
            if (baProductTemplate.Exist("ProductId"))
                throw new Exception("标签模板中已使用该产品，不能删除!");

            //1.4检查SN规则
            BaSnRuleEx baSnRule = new BaSnRuleEx();
            baSnRule.MaterialID = materialID;
            if (baSnRule.Exist("MaterialID"))
                throw new Exception("SN规则中已使用该产品，不能删除!");

            //1.5TANAPA管理
            BaTanapaEx baTanapa = new BaTanapaEx();
            baTanapa.MaterialID = materialID;
            if (baTanapa.Exist("MaterialID"))
                throw new Exception("TANAPA管理中已使用该产品，不能删除!");

            //1.6检查产品包装
            OpPackageMainEx opPackageMain = new OpPackageMainEx();
            opPackageMain.ProductID = materialID;
            if (opPackageMain.Exist("ProductID"))
                throw new Exception("产品包装中已使用该产品，不能删除!");

            //1.7计划编制
            PlAssemblyPlanDetailEx plAssemblyPlanDetail = new PlAssemblyPlanDetailEx();
            plAssemblyPlanDetail.MaterialID = materialID;
            if (plAssemblyPlanDetail.Exist("MaterialID"))
                throw new Exception("计划编制中已使用该产品，不能删除!");

            #endregion



        }
        #endregion


        //存在验证=》
        public int Material_ExistCode(string materialCode)
        {
            // Looks the material up by MaterialCode only and returns its ID or -1, the same
            // sentinel that MaterialType_Exist uses.
            BaMaterialEx baMaterial = new BaMaterialEx();
            baMaterial.MaterialCode = materialCode;
            if (baMaterial.Exist("MaterialCode"))
            {
                baMaterial.Load("MaterialCode");
                return baMaterial.ID;
            }
            else
                return -1;
        }


        #region 产品业务树加载
        /// <summary>
        /// Flat product tree: a synthetic top node with ID -1 and one leaf per row from LoadAllCP.
        /// When there are no rows, this method returns before assigning ChildNodes.
        /// </summary>
        public QueryTree BaMaterialCPTree_LoadAll(string loginID)
        {
            QueryTree queryTree = new QueryTree();

            queryTree.TopNode = new QueryTreeNode() { ID = -1, Code = "", Name = "所有产品" };

            BaMaterialEx[] material = new BaMaterialEx().LoadAllCP();
            if (material == null || material.Length == 0)
                return queryTree;

            queryTree.ChildNodes = new List<QueryTreeNode>();
            foreach (var item in material)
            {
                QueryTreeNode node = new QueryTreeNode();
                node.ID = item.ID;
                // Here Name receives the material code and Code receives the material name.
                node.Name = item.MaterialCode.DropNullAndEmpty();
                node.Code = item.MaterialName.DropNullAndEmpty();
                node.Original = item;
                node.IsLastLayer = true;
                queryTree.ChildNodes.Add(node);
            }
            return queryTree;
        }


        #endregion

        #region 客户档案

        /// <summary>
        /// Returns customers sorted by Code with the default string comparer, or null instead of an
        /// empty array.
        /// </summary>
        public BaCustomEx[] BaCustom_LoadAll(string loginid)
        {
            BaCustomEx entity = new BaCustomEx();

            BaCustomEx[] baCustoms = entity.LoadAll();

            if (baCustoms == null || baCustoms.Length == 0)
                return null;
            else
                return baCustoms.OrderBy(item => item.Code).ToArray();


        }


        /// <summary>
        /// 验证客户在该功能下关联情况
        /// </summary>
        /// <returns></returns>
        public void BaCustom_DeleteValidate(int customID)
        {
            //1.1产品包装中检测客户ID是否已被使用
            OpPackageMainEx opPackageMain = new OpPackageMainEx();
            // Packages are checked before plan details. The two tables name the column
            // differently, CustomID versus CustomerID, and each Exist call must use its own
            // table's name.
            opPackageMain.CustomID = customID;
            if (opPackageMain.Exist("CustomID"))
                throw new Exception("产品包装中已经使用该客户信息，不能删除!");

            //1.2计划编制
            PlAssemblyPlanDetailEx plAssemblyPlanDetail = new PlAssemblyPlanDetailEx();
            plAssemblyPlanDetail.CustomerID = customID;
            if (plAssemblyPlanDetail.Exist("CustomerID"))
                throw new Exception("计划编制中已经使用该客户信息，不能删除!");
        }



        #endregion


        #region 供应商档案
        /// <summary>
        /// Follows the same pattern as the customer list: sorted by Code, null when empty.
        /// </summary>
        public BaProviderEx[] BaProvider_LoadAll(string loginid)
        {
            BaProviderEx entity = new BaProviderEx();

            BaProviderEx[] baProviders = entity.LoadAll();

            if (baProviders == null || baProviders.Length == 0)
                return null;
            else
                return baProviders.OrderBy(item => item.Code).ToArray();
        }


        public void BaProvider_DeleteValidate(int providerID)
        {

        }

        #endregion

        #region 地址档案
        /// <summary>
        /// Address records, sorted by Code, or null when there are none.
        /// </summary>
        public BaSendPlaceEx[] BaSendPlace_LoadAll(string loginid)
        {
            BaSendPlaceEx entity = new BaSendPlaceEx();

            BaSendPlaceEx[] baSendPlaces = entity.LoadAll();

            if (baSendPlaces == null || baSendPlaces.Length == 0)
                return null;
            else
                return baSendPlaces.OrderBy(item => item.Code).ToArray();
        }


        /// <summary>
        /// 地址档案关联检查
        /// </summary>
        /// <param name="sendplaceID"></param>
        /// <returns></returns>
        public void BaSendPlace_DeleteValidate(int sendplaceID)
        {

            // Probes four tables in order: TANAPA, product packages, product templates and plan
            // details. The first table that holds sendplaceID throws. In the template table the
            // address ID sits in the CustomAddr column.
            BaTanapaEx baTanapa = new BaTanapaEx();
            baTanapa.SendPlaceID = sendplaceID;
            if (baTanapa.Exist("SendPlaceID"))
                throw new Exception("TANAPA管理中已经使用该客户信息，不能删除!");


            //1.2产品包装中检测地址ID是否已被使用
            OpPackageMainEx opPackageMain = new OpPackageMainEx();
            opPackageMain.SendPlaceID = sendplaceID;
            if (opPackageMain.Exist("SendPlaceID"))
                throw new Exception("产品包装中已经使用该客户信息，不能删除!");

            //1.3产品模板关联查询地址是否被使用
            BaProductTemplateEx baProductTemplate = new BaProductTemplateEx();
            baProductTemplate.CustomAddr = sendplaceID;
            if (baProductTemplate.Exist("CustomAddr"))
                throw new Exception("产品模板关联中已经使用该客户信息，不能删除!");

            //1.4计划编制
            PlAssemblyPlanDetailEx plAssemblyPlanDetail = new PlAssemblyPlanDetailEx();
            plAssemblyPlanDetail.SendPlaceID = sendplaceID;
            if (plAssemblyPlanDetail.Exist("SendPlaceID"))
                throw new Exception("计划编制中已经使用该客户信息，不能删除!");
        }

        #endregion

        #region 生产线业务树加载

        /// <summary>
        /// One leaf per assembly line under a synthetic top node with ID -1, with the same shape as
        /// the product and warehouse trees.
        /// </summary>
        public QueryTree BaAssembleLineTree_LoadAll(string loginID)
        {
            QueryTree queryTree = new QueryTree();

            queryTree.TopNode = new QueryTreeNode() { ID = -1, Code = "", Name = "所有生产线" };

            BaAssemblyLineEx[] baAssemblyLine = new BaAssemblyLineEx().LoadAllLine();
            if (baAssemblyLine == null || baAssemblyLine.Length == 0)
                return queryTree;

            queryTree.ChildNodes = new List<QueryTreeNode>();
            foreach (var item in baAssemblyLine)
            {
                QueryTreeNode node = new QueryTreeNode();
                node.ID = item.ID;
                //CODE==》NAME,Name==》CODE，修改日期：20131126
                node.Name = item.Code.DropNullAndEmpty();
                node.Code = item.Name.DropNullAndEmpty();
                node.Original = item;
                node.IsLastLayer = true;
                queryTree.ChildNodes.Add(node);
            }
            return queryTree;
        }

        #endregion

        #region 班次业务树加载

        /// <summary>
        /// Two-level tree: each assembly line becomes a non-leaf node, and its children are the
        /// shifts returned by LoadByLineID, one query per line. Unlike BaAssembleLineTree_LoadAll,
        /// this method copies the line's Name and Code straight across.
        /// </summary>
        public QueryTree BaShiftsTree_LoadAll(string loginID)
        {
            QueryTree queryTree = new QueryTree();

            queryTree.TopNode = new QueryTreeNode() { ID = -1, Code = "", Name = "所有生产线" };

            BaAssemblyLineEx[] lines = new BaAssemblyLineEx().LoadAllLine();
            if (lines == null || lines.Length == 0)
                return queryTree;

            foreach (var line in lines)
            {
                QueryTreeNode lineNode = new QueryTreeNode();
                lineNode.ID = line.ID;
                lineNode.Name = line.Name.DropNullAndEmpty();
                lineNode.Code = line.Code.DropNullAndEmpty();
                lineNode.Original = line;
                // A line is marked as a non-leaf even when it has no shifts, so it can end up with
                // an empty child list.
                lineNode.IsLastLayer = false;
                lineNode.ChildNodes = new List<QueryTreeNode>();
                BoShiftsEx[] shifts = new BoShiftsEx().LoadByLineID(line.ID);
                if (shifts != null && shifts.Length > 0)
                {
                    foreach (var shift in shifts)
                    {
                        QueryTreeNode shiftNode = new QueryTreeNode();
                        shiftNode.ID = shift.ID;
                        shiftNode.Name = shift.Name.Trim();
                        // Code shows the shift's time span; for example, a StartTime of "08:00"
                        // and an EndTime of "16:00" give "08:00-16:00".
                        shiftNode.Code = shift.StartTime.Trim() + "-" + shift.EndTime.Trim();
                        shiftNode.Original = shift;
                        // Tag keeps the owning line entity, so a handler for a shift node can
                        // reach its line without another lookup.
                        shiftNode.Tag = line;
                        shiftNode.IsLastLayer = true;
                        lineNode.ChildNodes.Add(shiftNode);
                    }
                }
                queryTree.ChildNodes.Add(lineNode);
            }
            return queryTree;
        }


        #endregion

        #region 班组加载

        /// <summary>
        /// Only a shift node yields groups, and they are looked up by the shift's LineID. A line
        /// node or the top node, whose Original is not a BoShiftsEx, gives null.
        /// </summary>
        public BaShiftGroupEx[] BaShiftGroup_LoadAll(QueryTreeNode treeNode, string LoginID)
        {
            if (treeNode == null)
                return null;
            BoShiftsEx boShift = treeNode.Original as BoShiftsEx;
            if (boShift != null)
            {
                // The groups of the line that owns the shift.
                return new BaShiftGroupEx().LoadAllByWorkCenterIDOrLineID(boShift.LineID);
            }
            return null;
        }

        /// <summary>
        /// 生产线加载班组
        /// </summary>
        /// <param name="LineID"></param>
        /// <returns></returns>
        public BaShiftGroupEx[] BaShiftGroup_LoadAllByLine(int LineID)
        {
            // Runs the same query as BaShiftGroup_LoadAll, but takes the line ID directly instead
            // of from a tree node.
            return new BaShiftGroupEx().LoadAllByWorkCenterIDOrLineID(LineID);
        }
        #endregion

        #region 班组人员加载

        /// <summary>
        /// Loads the members of the selected group by its ID; a null group gives null.
        /// </summary>
        public BaShiftDetailEx[] BaShiftDetail_LoadAll(BaShiftGroupEx group, string LoginID)
        {
            if (group == null)
                return null;
            return new BaShiftDetailEx().BaShiftDetail_LoadByGroupID(group.ID);
        }


        /// <summary>
        /// Throws when BaShiftDetail_LoadAll finds no row for ID, so edit and delete go ahead only
        /// for an existing record.
        /// </summary>
        public void BaShiftDetail_ValidateForEditAndDelete(int ID)
        {
            BaShiftDetailEx[] baShiftDetails = new BaShiftDetailEx().BaShiftDetail_LoadAll(ID);
            if (baShiftDetails.Count() < 1)
                throw new Exception("记录不存在");
        }

        public void BaShiftDetail_ValidateForEdit(int ID,DateTime WorkDate, int EmployeeID)
        {
            
        }

        public void BaShiftDetail_ValidateForAdd(DateTime WorkDate, int EmployeeID)
        {
            
        }

        #endregion

        #region 仓库类型

        /// <summary>
        /// Warehouse tree: a synthetic top node with ID -1 and one leaf per warehouse. ChildNodes
        /// is left unassigned when there are no warehouses.
        /// </summary>
        public QueryTree BaWarehouseTree_LoadAll(string loginID)
        {
            QueryTree queryTree = new QueryTree();

            queryTree.TopNode = new QueryTreeNode() { ID = -1, Code = "", Name = "所有仓库" };
            BaWarehouseEx[] warehouses = new BaWarehouseEx().LoadAll();
            if (warehouses == null || warehouses.Length == 0)
                return queryTree;

            queryTree.ChildNodes = new List<QueryTreeNode>();
            foreach (var item in warehouses)
            {
                QueryTreeNode node = new QueryTreeNode();
                node.ID = item.ID;
                //将仓库档案中的Code==》Name,Name==》Code，修改日期：20131126
                node.Name = item.Code.DropNullAndEmpty();
                node.Code = item.Name.DropNullAndEmpty();
                node.Original = item;
                node.IsLastLayer = true;
                queryTree.ChildNodes.Add(node);
            }
            return queryTree;
        }
        #endregion

        #region 通过仓库ID加载该仓库中的所有库位

        /// <summary>
        /// A selected BaWarehouseEx supplies its trimmed Code to GetInf. Any other node leaves the
        /// key as "". Despite its name, levelCode holds a warehouse code here.
        /// </summary>
        public BaWarehousePositionEx[] BaWarehousePosition_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            string levelCode = "";
            BaWarehouseEx warehouse = null;
            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                warehouse = queryTreeNode.Original as BaWarehouseEx;
                if (warehouse != null)
                {
                    levelCode = warehouse.Code.Trim();
                }
            }
            return new BaWarehousePositionEx().GetInf(levelCode);
        }

        #endregion


    }
}
