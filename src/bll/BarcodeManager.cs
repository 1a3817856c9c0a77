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

            QueryTree rv = new QueryTree();
            //构造根节点
            rv.TopNode = new QueryTreeNode() { ID = -1, Code = "", Name = "所有标签类型" };
            //构造子节点
            ralmevik.mes.dal.BaBarcodeTypeEx[] objs = new ralmevik.mes.dal.BaBarcodeTypeEx().LoadAll();
            if (objs == null || objs.Length == 0) return null;
            foreach (ralmevik.mes.dal.BaBarcodeTypeEx myBarcodeTypetemp in objs)
            {
                QueryTreeNode newTN = new QueryTreeNode();
                newTN.ID = myBarcodeTypetemp.ID;
                newTN.Name = myBarcodeTypetemp.TypeName.DropNullAndEmpty();
                newTN.Code = myBarcodeTypetemp.TypeCode.DropNullAndEmpty();
                newTN.Original = myBarcodeTypetemp;
                newTN.IsLastLayer = true;
                rv.ChildNodes.Add(newTN);
            }
            return rv;
        }
        /// <summary>
        /// 加载标签模板
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<dal.BaBarcodeTemplateEx> BarcodeTemplateEx_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            int n = 0;
            dal.BaBarcodeTypeEx myBaBarcodeTypeEx = null;
            if (queryTreeNode == null) return null;
            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                myBaBarcodeTypeEx = queryTreeNode.Original as dal.BaBarcodeTypeEx;
                if (myBaBarcodeTypeEx != null && myBaBarcodeTypeEx.ID > 0)
                {
                    n = myBaBarcodeTypeEx.ID;
                }
                else return null;
            }
            else return null;
            dal.BaBarcodeTemplateEx[] objs = new dal.BaBarcodeTemplateEx().GetByTypeID(n);
            if (objs == null || objs.Length < 1) return null;
            List<dal.BaBarcodeTemplateEx> rv = new List<dal.BaBarcodeTemplateEx>();
            foreach (dal.BaBarcodeTemplateEx obj in objs)
            {
                rv.Add(obj);
            }
            return rv;
        }
        /// <summary>
        /// 加载标签模板对应共享类型
        /// </summary>
        /// <param name="queryTreeNode"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public List<dal.BaProductTemplateEx> BaProductTemplateEx_LoadAll(QueryTreeNode queryTreeNode, string loginid)
        {
            int n = 0;
            dal.BaBarcodeTypeEx myBaBarcodeTypeEx = null;
            if (queryTreeNode == null) return null;
            if (queryTreeNode.ID > 0 && queryTreeNode.Original != null)
            {
                myBaBarcodeTypeEx = queryTreeNode.Original as dal.BaBarcodeTypeEx;
                if (myBaBarcodeTypeEx != null && myBaBarcodeTypeEx.ID > 0)
                {
                    n = myBaBarcodeTypeEx.ID;
                }
                else return null;
            }
            dal.BaProductTemplateEx[] objs = new dal.BaProductTemplateEx().GetByTypeID(n);
            if (objs == null || objs.Length < 1) return null;
            List<dal.BaProductTemplateEx> rv = new List<dal.BaProductTemplateEx>();
            foreach (dal.BaProductTemplateEx obj in objs)
            {
                rv.Add(obj);
            }
            return rv;
        }
    }
}
