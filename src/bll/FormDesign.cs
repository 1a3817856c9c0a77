/*
 * Builds the definitions a client needs to draw its screens, using entity classes from the data
 * layer. It covers the menu a login may open, toolbar functions per grid, column definitions with
 * their validators, form-level settings, and the ordering of each user's favourite forms. Each
 * public method queries afresh and fills a new result object, so the class holds no state between
 * calls. Private builders group and sort the loaded rows. The methods ending in 3 repeat the
 * two-grid logic with a third grid added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.dal;
using ga.log;

namespace ralmevik.mes.bll
{
    public class FormDesign
    {
        #region 加载菜单

        /// <summary>
        /// Runs the menu load inside the timing scope returned by Log.PerforBegin, which the using
        /// block disposes even when the load throws. Menus can be null when the user may open no
        /// forms.
        /// </summary>
        public MenuDefine GetMenuDefines(string loginid)
        {
            using (var timeTaken = Log.PerforBegin("获取主界面的菜单"))
            {
                var define = new MenuDefine();
                define.Menus = this.GetAllowMenusByLoginid(loginid);
                return define;
            }
        }

        /// <summary>
        /// Admins get every form not marked forbidden. Everyone else gets forms that are not
        /// forbidden and not admin-only, and that are either open to everyone or tied to a function
        /// code granted to this login through syUserAuthorization.
        /// </summary>
        public List<Menu> GetAllowMenusByLoginid(string loginid)
        {
            var user = new SyUserEx().LoadByLoginID(loginid);
            // An unknown login stops the load here rather than returning an empty menu.
            if (user == null) throw new Exception("无效的登录用户，拒绝加载菜单");

            SyFormEx[] forms;

            if (user.IsAdmin)
            {
                // IsForbidden is set to false on the template before LoadAll names that field, so
                // the load is filtered on that value.
                var formEx = new SyFormEx();
                formEx.IsForbidden = false;
                forms = formEx.LoadAll("IsForbidden");
            }
            else
            {
                var sql = "select a.* from syForm as a where a.IsForbidden = 0 and a.IsSystemAdminOnly = 0 and (a.IsEveryone = 1 or a.FunCode in " +
                          " (select d.FunCode from syUserAuthorization AS b " +
                          " INNER join  syFunTable as d ON b.FunCode = d.FunCode INNER JOIN syUser AS c ON c.id = b.UserID where c.LoginID='{0}'))";
                // Single quotes are doubled so the login stays inside the SQL literal; for example
                // O'Neil becomes O''Neil. A null loginid formats as an empty string.
                sql = string.Format(sql, loginid == null ? null : loginid.Replace("'", "''"));
                forms = new SyFormEx().LoadBySql(sql);
            }
            return this.BuilderMenus(forms);
        }

        /// <summary>
        /// Returns null when no forms are given. Otherwise it makes one Menu per model, with models
        /// keyed by ID, and puts each form under the model whose ID equals its ModelID. Models with
        /// no matching form still get an empty menu, and forms with no matching model are dropped.
        /// For example, models 1 and 2 with forms A (model 2, serial 5) and B (model 2, serial 1)
        /// give [1: none], [2: B, A].
        /// </summary>
        private List<Menu> BuilderMenus(SyFormEx[] forms)
        {
            if (forms == null || forms.Length == 0) return null;
            var menus = new List<Menu>();

            var models = new SyModelEx().LoadAll().OrderByEx(item => item.ID).ToList();
            foreach (var model in models)
            {
                var menu = new Menu();
                menu.Model = model;
                foreach (var form in forms)
                {
                    if (form.ModelID == model.ID)
                    {
                        menu.Forms.Add(form);
                    }
                }
                // Only lists with two or more forms need sorting by SerialNumber.
                if (menu.Forms.Count > 1)
                    menu.Forms = menu.Forms.OrderBy(item => item.SerialNumber).ToList();
                menus.Add(menu);
            }

            return menus;
        }

        #endregion

        #region 加载工具条

        /// <summary>
        /// Loads the functions placed on grid 1 and then grid 2 of the form, joining each syFun row
        /// with its per-form syFormFun row. Tool1 or Tool2 stays unset when that grid has no
        /// functions.
        /// </summary>
        public ToolFunctionDefine GetAllowToolFunctions(int formid)
        {
            var define = new ToolFunctionDefine();

            var sql = "select a.*,b.Text   NewText,b.ImageName   NewImage,b.FunCode   NewFunCode,b.IsAuthorzation from syFun   a inner join syFormFun   b on a.id=b.FunID where b.formid={0} and b.gridid={1}";
            sql = string.Format(sql, formid, 1);
            var fun1 = new SyFunEx().LoadBySql(sql);
            if (fun1 != null && fun1.Length > 0)
            {
                foreach (var item in fun1)
                {
                    // The per-form text and image replace the defaults only when they are
                    // non-empty.
                    if (!item.NewText.IsEmptyOrNull()) item.Text = item.NewText;
                    if (!item.NewImage.IsEmptyOrNull()) item.ImageName = item.NewImage;
                    // FunCode is always replaced by the per-form code, even when that code is
                    // empty.
                    item.FunCode = item.NewFunCode;
                }
                define.Tool1 = this.BuilderToolFunctions(fun1);
            }

            sql = "select a.*,b.Text   NewText,b.ImageName   NewImage,b.FunCode   NewFunCode,b.IsAuthorzation from syFun   a inner join syFormFun   b on a.id=b.FunID where b.formid={0} and b.gridid={1}";
            sql = string.Format(sql, formid, 2);
            var fun2 = new SyFunEx().LoadBySql(sql);
            if (fun2 != null && fun2.Length > 0)
            {
                foreach (var item in fun2)
                {
                    if (!item.NewText.IsEmptyOrNull()) item.Text = item.NewText;
                    if (!item.NewImage.IsEmptyOrNull()) item.ImageName = item.NewImage;
                    item.FunCode = item.NewFunCode;
                }
                define.Tool2 = this.BuilderToolFunctions(fun2);
            }

            return define;
        }

        /// <summary>
        /// Returns null on empty input. Rows are grouped by GroupOrder, each group's functions are
        /// sorted by SerialNumber, and the groups are returned in ascending GroupOrder. For
        /// example, (group 2, serial 1), (group 1, serial 3) and (group 1, serial 2) become [group
        /// 1: 2, 3] and [group 2: 1].
        /// </summary>
        private List<ToolFunction> BuilderToolFunctions(SyFunEx[] funs)
        {
            if (funs == null || funs.Length == 0) return null;
            var list = new List<ToolFunction>();
            var groups = funs.GroupBy(item => item.GroupOrder);
            foreach (var group in groups)
            {
                var toolfun = new ToolFunction();
                // Every member of a group shares the key, so taking it from the first member is
                // enough.
                toolfun.GroupOrder = group.First().GroupOrder;
                foreach (var fun in group.OrderBy(x => x.SerialNumber))
                {
                    toolfun.Functions.Add(fun);
                }
                list.Add(toolfun);
            }
            return list.OrderBy(item => item.GroupOrder).ToList();
        }

        #endregion

        #region 加载窗口

        /// <summary>
        /// Throws when formid is not positive or when the form has no column rows. Validators for
        /// all of the form's columns come back from one query and are then matched to each column
        /// by BuilderColumnDefine.
        /// </summary>
        public ColumnDefines GetColumnDefines(int formid)
        {
            if (formid <= 0) throw new Exception("SystemManage.GetColumnDefines : 无效的FormID");

            var define = new ColumnDefines();
            var cols = new SyFormColumnEx() { FormID = formid }.LoadAll("FormID");
            if (cols == null || cols.Length == 0) throw new Exception("SystemManage.GetColumnDefines : 没有找到该FormID " + formid + " 的列定义");
            // The join restricts validators to columns whose FormID equals the requested form.
            var sql = "select a.* from syFormColumnValidator   a inner join syFormColumn   b on a.FormColumnID=b.id where b.FormID='{0}'";
            sql = string.Format(sql, formid);
            var colvals = new SyFormColumnValidatorEx().LoadBySql(sql);

            foreach (var col in cols)
            {
                var colDef = this.BuilderColumnDefine(col, colvals);
                // Grid columns are routed by GridID, with 3 and 2 going to their own lists and any
                // other value, such as 0 or 4, going to grid 1. Non-grid columns go to PageColumn.
                if (col.IsGrid)
                {
                    if (col.GridID == 3) define.Grid3Column.Add(colDef);
                    else if (col.GridID == 2) define.Grid2Column.Add(colDef);
                    else define.Grid1Column.Add(colDef);
                }
                else define.PageColumn.Add(colDef);
            }
            // Only the three grid lists are sorted by OrderNumber; PageColumn keeps the order in
            // which the columns were loaded.
            if (define.Grid1Column.Count > 1) define.Grid1Column = define.Grid1Column.OrderBy(item => item.Column.OrderNumber).ToList();
            if (define.Grid2Column.Count > 1) define.Grid2Column = define.Grid2Column.OrderBy(item => item.Column.OrderNumber).ToList();
            if (define.Grid3Column.Count > 1) define.Grid3Column = define.Grid3Column.OrderBy(item => item.Column.OrderNumber).ToList();
            return define;
        }

        /// <summary>
        /// Pairs one column with the validators whose FormColumnID equals its ID. The validators
        /// are sorted by OrderNumber, and the list stays empty when none match. Because it scans
        /// the full validator array, each call costs one pass over it.
        /// </summary>
        public ColumnDefine BuilderColumnDefine(SyFormColumnEx col, SyFormColumnValidatorEx[] allColVals)
        {
            var colDef = new ColumnDefine();
            colDef.Column = col;
            if (allColVals == null || allColVals.Length == 0) return colDef;
            foreach (var colVal in allColVals)
            {
                if (colVal.FormColumnID == col.ID) colDef.Validators.Add(colVal);
            }
            if (colDef.Validators.Count > 1) colDef.Validators = colDef.Validators.OrderBy(item => item.OrderNumber).ToList();
            return colDef;
        }

        /// <summary>
        /// Throws when the form row does not exist. Every other part is loaded only when Exist
        /// finds a row for the listed key fields; otherwise that property of the result is left
        /// unassigned. Local methods, service methods and grid settings are looked up for grids 1
        /// and 2.
        /// </summary>
        public FormDefine GetFormDefines(int formid)
        {
            var define = new FormDefine();
            var form = new SyFormEx() { ID = formid };
            if (!form.Exist()) throw new Exception("SystemManage.GetFormDefines : 无效的FormID");
            form.Load();
            define.Form = form;

            #region 本地方法
            var localMethod = new SyFormLocalMethodEx() { FormID = formid, GridID = 1 };
            if (localMethod.Exist("FormID", "GridID"))
            {
                localMethod.Load("FormID", "GridID");
                define.LocalMethod = localMethod;
            }
            // A fresh instance is made for grid 2 so that the object already stored in
            // define.LocalMethod keeps its grid 1 values.
            localMethod = new SyFormLocalMethodEx() { FormID = formid, GridID = 2 };
            if (localMethod.Exist("FormID", "GridID"))
            {
                localMethod.Load("FormID", "GridID");
                define.LocalMethod2 = localMethod;
            }
            #endregion

            #region 服务方法
            var serviceMethod = new SyFormServiceMethodEx() { FormID = formid, GridID = 1 };
            if (serviceMethod.Exist("FormID", "GridID"))
            {
                serviceMethod.Load("FormID", "GridID");
                define.ServiceMethod = serviceMethod;
            }
            // A new instance again keeps ServiceMethod and ServiceMethod2 as separate objects.
            serviceMethod = new SyFormServiceMethodEx() { FormID = formid, GridID = 2 };
            if (serviceMethod.Exist("FormID", "GridID"))
            {
                serviceMethod.Load("FormID", "GridID");
                define.ServiceMethod2 = serviceMethod;
            }
            #endregion

            #region 树
            // The query tree and the edit tree are looked up by form only, with no grid key.
            var qtree = new SyFormQueryTreeEx() { FormID = formid };
            if (qtree.Exist("FormID"))
            {
                qtree.Load("FormID");
                define.QueryTree = qtree;
            }
            var etree = new SyFormEditTreeEx() { FormID = formid };
            if (etree.Exist("FormID"))
            {
                etree.Load("FormID");
                define.EditTree = etree;
            }
            #endregion

            #region Grid
            var grid = new SyFormGridEx() { FormID = formid, GridID = 1 };
            if (grid.Exist("FormID", "GridID"))
            {
                grid.Load("FormID", "GridID");
                define.FormGrid1 = grid;
            }
            var grid2 = new SyFormGridEx() { FormID = formid, GridID = 2 };
            if (grid2.Exist("FormID", "GridID"))
            {
                grid2.Load("FormID", "GridID");
                define.FormGrid2 = grid2;
            }
            #endregion

            #region FilterPanel
            var panel = new SyFormFilterPanelEx() { FormID = formid };
            if (panel.Exist("FormID"))
            {
                panel.Load("FormID");
                define.FilterPanel = panel;

                // Filter items are loaded only when the form has a filter panel, and are then
                // sorted by OrderNumber.
                var filterItem = new SyFormFilterItemEx() { FormID = formid };
                var items = filterItem.LoadAll("FormID");
                if (items != null && items.Length > 0)
                {
                    define.FilterItems = items.OrderBy(item => item.OrderNumber).ToList();
                }
            }
            #endregion
            return define;
        }

        #endregion

        #region 特别客户化功能
        /// <summary>
        /// Returns false and writes nothing when the user already has this form as a favourite. A
        /// new favourite gets the user's highest OrderNumber plus 5, so a highest value of 10 gives
        /// 15. The gap of 5 leaves room for the ±1 placements made by the move methods.
        /// </summary>
        public Boolean Favorite_Add(int userID, int formid)
        {
            var fav = new SyFavoriteEx();
            fav.UserID = userID;
            fav.FormID = formid;
            if (fav.Exist("UserID", "FormID")) return false;
            fav.OrderNumber = fav.GetMaxOrderNumber(userID) + 5;
            // Added is set before Save so that the new row is written.
            fav.Added = true;
            fav.Save();
            return true;
        }

        /// <summary>
        /// Does nothing when no favourite matches. Otherwise it loads the stored row so the record
        /// is complete, then marks it Deleted before Save.
        /// </summary>
        public void Favorite_Remove(int userID, int formid)
        {
            var fav = new SyFavoriteEx();
            fav.UserID = userID;
            fav.FormID = formid;
            if (!fav.Exist("UserID", "FormID")) return;
            fav.Load("UserID", "FormID");
            fav.Deleted = true;
            fav.Save();
        }

        /// <summary>
        /// Returns null rather than an empty array when the user has no favourites; otherwise
        /// favourites are sorted by ascending OrderNumber.
        /// </summary>
        public SyFavoriteEx[] Favorite_LoadByUserID(int userID)
        {
            var favorites = new SyFavoriteEx()
            .LoadAllByUserID(userID);
            if (favorites.IsEmptyOrNull()) return null;
            return favorites.OrderBy(item => item.OrderNumber).ToArray();
        }

        /// <summary>
        /// Does nothing for an unknown ID. The favourite gets one less than the value
        /// GetPrevOrderNumber returns for this user and position. If favourites sit at 5, 10 and 15
        /// and that call returns 10 for the one at 15, it becomes 9 and now sorts ahead of 10.
        /// </summary>
        public void Favorite_MoveUp(int id)
        {
            var fav = new SyFavoriteEx() { ID = id };
            if (!fav.Exist()) return;
            fav.Load();
            var newNo = fav.GetPrevOrderNumber(fav.UserID, fav.OrderNumber);
            fav.OrderNumber = newNo - 1;
            // MarkEdited comes before Update, and only the OrderNumber column is named in the
            // update.
            fav.MarkEdited();
            fav.Update("OrderNumber");
        }

        /// <summary>
        /// Mirrors the move up, setting one more than the value GetNextOrderNumber returns. With a
        /// returned value of 15, a favourite at 10 becomes 16 and sorts after 15.
        /// </summary>
        public void Favorite_MoveDown(int id)
        {
            var fav = new SyFavoriteEx() { ID = id };
            if (!fav.Exist()) return;
            fav.Load();
            var newNo = fav.GetNextOrderNumber(fav.UserID, fav.OrderNumber);
            fav.OrderNumber = newNo + 1;
            fav.MarkEdited();
            fav.Update("OrderNumber");
        }

        #endregion
        #region 加载工具条

        /// <summary>
        /// Does the same work as GetAllowToolFunctions for grids 1 and 2, and adds grid 3 into
        /// Tool3. Each Tool property stays unset when its grid has no functions.
        /// </summary>
        public ToolFunctionDefine3 GetAllowToolFunctions3(int formid)
        {
            var define = new ToolFunctionDefine3();

            var sql = "select a.*,b.Text   NewText,b.ImageName   NewImage,b.FunCode   NewFunCode,b.IsAuthorzation from syFun   a inner join syFormFun   b on a.id=b.FunID where b.formid={0} and b.gridid={1}";
            sql = string.Format(sql, formid, 1);
            var fun1 = new SyFunEx().LoadBySql(sql);
            if (fun1 != null && fun1.Length > 0)
            {
                foreach (var item in fun1)
                {
                    if (!item.NewText.IsEmptyOrNull()) item.Text = item.NewText;
                    if (!item.NewImage.IsEmptyOrNull()) item.ImageName = item.NewImage;
                    item.FunCode = item.NewFunCode;
                }
                define.Tool1 = this.BuilderToolFunctions(fun1);
            }

            sql = "select a.*,b.Text   NewText,b.ImageName   NewImage,b.FunCode   NewFunCode,b.IsAuthorzation from syFun   a inner join syFormFun   b on a.id=b.FunID where b.formid={0} and b.gridid={1}";
            sql = string.Format(sql, formid, 2);
            var fun2 = new SyFunEx().LoadBySql(sql);
            if (fun2 != null && fun2.Length > 0)
            {
                foreach (var item in fun2)
                {
                    if (!item.NewText.IsEmptyOrNull()) item.Text = item.NewText;
                    if (!item.NewImage.IsEmptyOrNull()) item.ImageName = item.NewImage;
                    item.FunCode = item.NewFunCode;
                }
                define.Tool2 = this.BuilderToolFunctions(fun2);
            }

            // Grid 3 uses the same override rules: text and image replace the defaults only when
            // non-empty, and FunCode is always replaced.
            sql = "select a.*,b.Text   NewText,b.ImageName   NewImage,b.FunCode   NewFunCode,b.IsAuthorzation from syFun   a inner join syFormFun   b on a.id=b.FunID where b.formid={0} and b.gridid={1}";
            sql = string.Format(sql, formid, 3);
            var fun3 = new SyFunEx().LoadBySql(sql);
            if (fun3 != null && fun3.Length > 0)
            {
                foreach (var item in fun3)
                {
                    if (!item.NewText.IsEmptyOrNull()) item.Text = item.NewText;
                    if (!item.NewImage.IsEmptyOrNull()) item.ImageName = item.NewImage;
                    item.FunCode = item.NewFunCode;
                }
                define.Tool3 = this.BuilderToolFunctions(fun3);
            }

            return define;
        }
        #endregion

        #region 加载窗口

        /// <summary>
        /// Uses the same routing and sorting as GetColumnDefines, filling a ColumnDefines3. GridID
        /// 3 goes to Grid3Column, 2 goes to Grid2Column, and any other grid ID goes to Grid1Column.
        /// The exception messages match those of the two-grid method.
        /// </summary>
        public ColumnDefines3 GetColumnDefines3(int formid)
        {
            if (formid <= 0) throw new Exception("SystemManage.GetColumnDefines : 无效的FormID");

            var define = new ColumnDefines3();
            var cols = new SyFormColumnEx() { FormID = formid }.LoadAll("FormID");
            if (cols == null || cols.Length == 0) throw new Exception("SystemManage.GetColumnDefines : 没有找到该FormID " + formid + " 的列定义");
            var sql = "select a.* from syFormColumnValidator   a inner join syFormColumn   b on a.FormColumnID=b.id where b.FormID='{0}'";
            sql = string.Format(sql, formid);
            var colvals = new SyFormColumnValidatorEx().LoadBySql(sql);

            foreach (var col in cols)
            {
                var colDef = this.BuilderColumnDefine(col, colvals);
                if (col.IsGrid)
                {
                    if (col.GridID == 3) define.Grid3Column.Add(colDef);
                    else if (col.GridID == 2) define.Grid2Column.Add(colDef);
                    else define.Grid1Column.Add(colDef);
                }
                else define.PageColumn.Add(colDef);
            }
            if (define.Grid1Column.Count > 1) define.Grid1Column = define.Grid1Column.OrderBy(item => item.Column.OrderNumber).ToList();
            if (define.Grid2Column.Count > 1) define.Grid2Column = define.Grid2Column.OrderBy(item => item.Column.OrderNumber).ToList();
            if (define.Grid3Column.Count > 1) define.Grid3Column = define.Grid3Column.OrderBy(item => item.Column.OrderNumber).ToList();
            return define;
        }

        /// <summary>
        /// Follows GetFormDefines and also looks up grid 3 for local methods, service methods and
        /// grid settings, filling LocalMethod3, ServiceMethod3 and FormGrid3 when rows exist. Trees
        /// and the filter panel are still keyed by form only.
        /// </summary>
        public FormDefine3 GetFormDefines3(int formid)
        {
            var define = new FormDefine3();
            var form = new SyFormEx() { ID = formid };
            if (!form.Exist()) throw new Exception("SystemManage.GetFormDefines : 无效的FormID");
            form.Load();
            define.Form = form;

            #region 本地方法
            var localMethod = new SyFormLocalMethodEx() { FormID = formid, GridID = 1 };
            if (localMethod.Exist("FormID", "GridID"))
            {
                localMethod.Load("FormID", "GridID");
                define.LocalMethod = localMethod;
            }
            localMethod = new SyFormLocalMethodEx() { FormID = formid, GridID = 2 };
            if (localMethod.Exist("FormID", "GridID"))
            {
                localMethod.Load("FormID", "GridID");
                define.LocalMethod2 = localMethod;
            }
            // A fresh instance per grid keeps LocalMethod, LocalMethod2 and LocalMethod3 as
            // distinct objects.
            localMethod = new SyFormLocalMethodEx() { FormID = formid, GridID = 3 };
            if (localMethod.Exist("FormID", "GridID"))
            {
                localMethod.Load("FormID", "GridID");
                define.LocalMethod3 = localMethod;
            }
            #endregion

            #region 服务方法
            var serviceMethod = new SyFormServiceMethodEx() { FormID = formid, GridID = 1 };
            if (serviceMethod.Exist("FormID", "GridID"))
            {
                serviceMethod.Load("FormID", "GridID");
                define.ServiceMethod = serviceMethod;
            }
            serviceMethod = new SyFormServiceMethodEx() { FormID = formid, GridID = 2 };
            if (serviceMethod.Exist("FormID", "GridID"))
            {
                serviceMethod.Load("FormID", "GridID");
                define.ServiceMethod2 = serviceMethod;
            }
            serviceMethod = new SyFormServiceMethodEx() { FormID = formid, GridID = 3 };
            if (serviceMethod.Exist("FormID", "GridID"))
            {
                serviceMethod.Load("FormID", "GridID");
                define.ServiceMethod3 = serviceMethod;
            }
            #endregion

            #region 树
            var qtree = new SyFormQueryTreeEx() { FormID = formid };
            if (qtree.Exist("FormID"))
            {
                qtree.Load("FormID");
                define.QueryTree = qtree;
            }
            var etree = new SyFormEditTreeEx() { FormID = formid };
            if (etree.Exist("FormID"))
            {
                etree.Load("FormID");
                define.EditTree = etree;
            }
            #endregion

            #region Grid
            var grid = new SyFormGridEx() { FormID = formid, GridID = 1 };
            if (grid.Exist("FormID", "GridID"))
            {
                grid.Load("FormID", "GridID");
                define.FormGrid1 = grid;
            }
            var grid2 = new SyFormGridEx() { FormID = formid, GridID = 2 };
            if (grid2.Exist("FormID", "GridID"))
            {
                grid2.Load("FormID", "GridID");
                define.FormGrid2 = grid2;
            }
            // Grid 3 settings are assigned only when a row with this form ID and grid ID 3 exists.
            var grid3 = new SyFormGridEx() { FormID = formid, GridID = 3 };
            if (grid3.Exist("FormID", "GridID"))
            {
                grid3.Load("FormID", "GridID");
                define.FormGrid3 = grid3;
            }
            #endregion

            #region FilterPanel
            var panel = new SyFormFilterPanelEx() { FormID = formid };
            if (panel.Exist("FormID"))
            {
                panel.Load("FormID");
                define.FilterPanel = panel;

                // Here too filter items are read only inside the panel branch, so a form without a
                // panel has no FilterItems even if item rows exist.
                var filterItem = new SyFormFilterItemEx() { FormID = formid };
                var items = filterItem.LoadAll("FormID");
                if (items != null && items.Length > 0)
                {
                    define.FilterItems = items.OrderBy(item => item.OrderNumber).ToList();
                }
            }
            #endregion
            return define;
        }
        #endregion
    }
}
