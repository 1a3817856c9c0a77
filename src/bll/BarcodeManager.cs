/*
 * Builds a two-level tree of barcode types for a picker and, given a node picked from it, loads
 * the barcode templates or product templates of that type. Each leaf node keeps its loaded type
 * record in Original, and both loaders read the type ID from that record after checking the node
 * ID is positive, so they work on nodes built by the tree loader. When nothing is found, each
 * method returns null rather than an empty tree or list.
 */
using System;
using System.Collections.Generic;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll
{
    public class BarcodeManager
    {
        /// <summary>
        /// 加载标签类型
        /// </summary>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public QueryTree BarcodeTypeTree_LoadAll(string loginid)
        {

            QueryTree tree = new QueryTree();
            //构造根节点
            tree.TopNode = new QueryTreeNode() { ID = -1, Code = "", Name = "所有标签类型" };
            //构造子节点
            ralmevik.mes.dal.BaBarcodeTypeEx[] barcodeTypes = new ralmevik.mes.dal.BaBarcodeTypeEx().LoadAll();
            // No types at all gives the caller null, not a root with no children.
            if (barcodeTypes == null || barcodeTypes.Length == 0) return null;
            foreach (ralmevik.mes.dal.BaBarcodeTypeEx barcodeType in barcodeTypes)
            {
                QueryTreeNode node = new QueryTreeNode();
                node.ID = barcodeType.ID;
                node.Name = barcodeType.TypeName.DropNullAndEmpty();
                node.Code = barcodeType.TypeCode.DropNullAndEmpty();
                // Original keeps the whole type record so the loaders can recover its ID from the
                // node alone.
                node.Original = barcodeType;
                // Each type is a leaf, so the tree never grows past two levels.
                node.IsLastLayer = true;
                tree.ChildNodes.Add(node);
            }
            return tree;
        }
        /// <summary>
        /// 加载标签模板
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<dal.BaBarcodeTemplateEx> BarcodeTemplateEx_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            int typeID = 0;
            dal.BaBarcodeTypeEx barcodeType = null;
            if (queryTreeNode == null) return null;
            // The root (ID -1), a node with no Original, or an Original that is not a
            // BaBarcodeTypeEx with a positive ID all return null, so picking the root never lists
            // every template.
            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                barcodeType = queryTreeNode.Original as dal.BaBarcodeTypeEx;
                if (barcodeType != null && barcodeType.ID > 0)
                {
                    typeID = barcodeType.ID;
                }
                else return null;
            }
            else return null;
            dal.BaBarcodeTemplateEx[] templates = new dal.BaBarcodeTemplateEx().GetByTypeID(typeID);
            // An empty or null result also yields null, not an empty list.
            if (templates == null || templates.Length < 1) return null;
            List<dal.BaBarcodeTemplateEx> list = new List<dal.BaBarcodeTemplateEx>();
            foreach (dal.BaBarcodeTemplateEx template in templates)
            {
                list.Add(template);
            }
            return list;
        }
        /// <summary>
        /// 加载标签模板对应共享类型
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<dal.BaProductTemplateEx> BaProductTemplateEx_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            int typeID = 0;
            dal.BaBarcodeTypeEx barcodeType = null;
            if (queryTreeNode == null) return null;
            // Unlike the barcode template loader, a node with a non-positive ID or no Original
            // does not return here: typeID stays 0, so picking the root (ID -1) runs
            // GetByTypeID(0). Only an attached Original that is not a BaBarcodeTypeEx, or has an
            // ID of 0 or less, returns null.
            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                barcodeType = queryTreeNode.Original as dal.BaBarcodeTypeEx;
                if (barcodeType != null && barcodeType.ID > 0)
                {
                    typeID = barcodeType.ID;
                }
                else return null;
            }
            dal.BaProductTemplateEx[] templates = new dal.BaProductTemplateEx().GetByTypeID(typeID);
            // As with barcode templates, nothing found returns null instead of an empty list.
            if (templates == null || templates.Length < 1) return null;
            List<dal.BaProductTemplateEx> list = new List<dal.BaProductTemplateEx>();
            foreach (dal.BaProductTemplateEx template in templates)
            {
                list.Add(template);
            }
            return list;
        }
    }
}
