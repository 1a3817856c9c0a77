/*
 * Plain serializable data holders for a form-driven UI: menus grouping forms under models, toolbar
 * function groups, grid and page column definitions with their validators, the parts that make up
 * one form, a query tree, and a filter of coded values. Only Filter has behaviour, a lookup of an
 * item's value by code or by ID. The types marked with 3 repeat the shapes of the other
 * definitions, with room for a third tool list, grid or method pair.
 */
using System;
using System.Collections.Generic;
using ralmevik.mes.dal;

namespace ralmevik.mes.bll {
    [Serializable]
    public class MenuDefine {
        public List<Menu> Menus = new List<Menu>();
    }

    [Serializable]
    public class Menu {
        public SyModelEx Model;
        public List<SyFormEx> Forms = new List<SyFormEx>();
    }

    [Serializable]
    public class ToolFunctionDefine {
        public List<ToolFunction> Tool1 = new List<ToolFunction>();
        public List<ToolFunction> Tool2 = new List<ToolFunction>();
    }

    [Serializable]
    public class ToolFunction {
        /// <summary>
        /// Nothing here sorts by GroupOrder, so the ToolFunction lists keep whatever order they
        /// were filled in.
        /// </summary>
        public int GroupOrder;
        public List<SyFunEx> Functions = new List<SyFunEx>();
    }

    [Serializable]
    public class ColumnDefines {
        public List<ColumnDefine> Grid1Column = new List<ColumnDefine>();
        public List<ColumnDefine> Grid2Column = new List<ColumnDefine>();
        public List<ColumnDefine> Grid3Column = new List<ColumnDefine>();
        public List<ColumnDefine> PageColumn = new List<ColumnDefine>();
    }

    [Serializable]
    public class ColumnDefine {
        public SyFormColumnEx Column;
        public List<SyFormColumnValidatorEx> Validators = new List<SyFormColumnValidatorEx>();
    }

    [Serializable]
    public class FormDefine {
        public SyFormEx Form;
        public SyFormLocalMethodEx LocalMethod;
        public SyFormServiceMethodEx ServiceMethod;
        public SyFormLocalMethodEx LocalMethod2;
        public SyFormServiceMethodEx ServiceMethod2;
        public SyFormQueryTreeEx QueryTree;
        public SyFormEditTreeEx EditTree;
        public SyFormGridEx FormGrid1;
        public SyFormGridEx FormGrid2;
        public SyFormFilterPanelEx FilterPanel;
        /// <summary>
        /// Unlike most lists in this file, FilterItems starts out null and must be assigned before
        /// it is used.
        /// </summary>
        public List<SyFormFilterItemEx> FilterItems;
    }

    [Serializable]
    public class QueryTree {
        public QueryTreeNode TopNode;
        public List<QueryTreeNode> ChildNodes = new List<QueryTreeNode>();
    }

    [Serializable]
    public class QueryTreeNode {
        public int ID;
        public int PlanDetailID = 0;
        public bool IsPrevention = false;
        public string Code;
        public string Name;
        public bool IsLastLayer;
        /// <summary>
        /// These are typed as object, so serializing a node only works if the runtime types stored
        /// here are serializable.
        /// </summary>
        public object Original;
        public object Tag;
        public decimal DifferenceQty = 0;
        /// <summary>
        /// Left null by default, unlike QueryTree.ChildNodes, so code walking the tree must test
        /// for null before descending.
        /// </summary>
        public List<QueryTreeNode> ChildNodes;
    }

    [Serializable]
    public class Filter {
        public List<FilterItem> FilterItems;

        /// <summary>
        /// Returns null when there are no items, when no code matches, or when the matching item's
        /// Value is null, and callers cannot tell these cases apart. Find returns the first match,
        /// so with two items coded "A" holding 1 and 2, Get("A") yields 1.
        /// </summary>
        public object Get(string itemCode) {
            if (this.FilterItems == null || this.FilterItems.Count == 0) return null;
            FilterItem match = this.FilterItems.Find(item => item.Code == itemCode);
            if (match == null) return null;
            return match.Value;
        }

        /// <summary>
        /// Same lookup keyed on ID, with the same null results and the same first-match rule for
        /// duplicate IDs.
        /// </summary>
        public object Get(int itemID) {
            if (this.FilterItems == null || this.FilterItems.Count == 0) return null;
            FilterItem match = this.FilterItems.Find(item => item.ID == itemID);
            if (match == null) return null;
            return match.Value;
        }
    }

    [Serializable]
    public class FilterItem {
        public int ID;
        public string Code;
        public object Value;
    }

    /// <summary>
    /// Same shape as ToolFunctionDefine with a third list, Tool3.
    /// </summary>
    [Serializable]
    public class ToolFunctionDefine3 {
        public List<ToolFunction> Tool1 = new List<ToolFunction>();
        public List<ToolFunction> Tool2 = new List<ToolFunction>();
        public List<ToolFunction> Tool3 = new List<ToolFunction>();
    }

    /// <summary>
    /// Holds the same four column lists as ColumnDefines.
    /// </summary>
    [Serializable]
    public class ColumnDefines3 {
        public List<ColumnDefine> Grid1Column = new List<ColumnDefine>();
        public List<ColumnDefine> Grid2Column = new List<ColumnDefine>();
        public List<ColumnDefine> Grid3Column = new List<ColumnDefine>();
        public List<ColumnDefine> PageColumn = new List<ColumnDefine>();
    }

    /// <summary>
    /// FormDefine with a third local/service method pair and a third grid added.
    /// </summary>
    [Serializable]
    public class FormDefine3 {
        public SyFormEx Form;
        public SyFormLocalMethodEx LocalMethod;
        public SyFormServiceMethodEx ServiceMethod;
        public SyFormLocalMethodEx LocalMethod2;
        public SyFormServiceMethodEx ServiceMethod2;
        public SyFormLocalMethodEx LocalMethod3;
        public SyFormServiceMethodEx ServiceMethod3;
        public SyFormQueryTreeEx QueryTree;
        public SyFormEditTreeEx EditTree;
        public SyFormGridEx FormGrid1;
        public SyFormGridEx FormGrid2;
        public SyFormGridEx FormGrid3;
        public SyFormFilterPanelEx FilterPanel;
        public List<SyFormFilterItemEx> FilterItems;
    }

}
