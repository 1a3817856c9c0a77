/*
 * Each test seeds rows through the base class's Add helper, which hands back the saved entities
 * with IDs filled in, then drives the service object svc and asserts on what it returns. Generic
 * WS_ calls take four empty strings, then an entity used as a prototype whose set fields pick the
 * rows. Several service calls signal refusal by throwing a plain Exception, and
 * Assert.Throws<Exception> matches that exact type only, not subclasses.
 */
using System;
using System.Linq;
using ga.dal;
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>Jobs 1 and 3-9: generic CRUD, users, permissions and log, organisation,
    /// parameters, menus and forms, favourites, defect codes.</summary>
    public class SystemTests : ServiceTest
    {
        [Fact]
        public void GenericCrud_AddsLoadsEditsAndDeletesAnyEntity()
        {
            // An ID above zero shows the insert was given a database identity.
            SyConfigItemEx item = Add(new SyConfigItemEx { Code = "crud", Name = "first" })[0];
            Assert.True(item.ID > 0);

            // Only ID is set on the prototype, so the lookup goes by key; the call returns object,
            // hence the cast.
            SyConfigItemEx byId = (SyConfigItemEx)svc.WS_LoadByID("", "", "", "", new SyConfigItemEx { ID = item.ID });
            Assert.Equal("first", byId.Name);

            byId.Name = "second";
            svc.WS_EditMore("", "", "", "", new object[] { byId });
            // The edit is checked through a fresh LoadAll rather than the edited instance, so it
            // proves the change reached the store.
            Assert.Contains(svc.WS_LoadAll("", "", "", "", new SyConfigItemEx()).Cast<SyConfigItemEx>(), x => x.ID == item.ID && x.Name == "second");
            // Page 1 of size 10, filtered by Code equal to crud; Single below needs that code to
            // be unique among config items.
            object[] page = svc.WS_LoadByDescribe("", "", "", "", new SyConfigItemEx(), 1, 10,
                new[] { new SqlDescribe { Column = "Code", Operator = "=", Value = "crud" } });
            Assert.Equal(item.ID, ((SyConfigItemEx)page.Single()).ID);

            // The last argument names the column to match on; on the next check it is null and the
            // prototype carries only the deleted ID, which must then be reported absent.
            Assert.True(svc.WS_Exist("", "", "", "", new SyConfigItemEx { Code = "crud" }, "Code"));
            svc.WS_DeleteMore("", "", "", "", new object[] { byId });
            Assert.False(svc.WS_Exist("", "", "", "", new SyConfigItemEx { ID = item.ID }, null));
        }

        [Fact]
        public void Login_ChecksPasswordFreezeAndSite()
        {
            Add(new SyUserEx { LoginID = "op1", Password = "pw", UserName = "Operator" },
                new SyUserEx { LoginID = "frozen", Password = "pw", IsFreezed = true });

            Assert.Equal("Operator", svc.SyUserEx_Login("op1", "pw").UserName);
            // Both a wrong password and a frozen account are refused by throwing.
            Assert.Throws<Exception>(() => svc.SyUserEx_Login("op1", "wrong"));
            Assert.Throws<Exception>(() => svc.SyUserEx_Login("frozen", "pw"));

            svc.SyUserEx_ChangePassword("op1", "new");
            Assert.Equal("Operator", svc.SyUserEx_Login("op1", "new").UserName);
            // After the change only the new password works.
            Assert.Throws<Exception>(() => svc.SyUserEx_Login("op1", "pw"));
            Assert.True(svc.User_ExistLoginID("op1") > 0);

            // Site login for WL002 is refused until the user holds an authorization row with that
            // FunCode; the next two lines add it and retry.
            Assert.Throws<Exception>(() => svc.SyUserEx_Site_Login("op1", "L1", "WL002"));
            Add(new SyUserAuthorizationEx { UserID = svc.LoadByLoginID("op1").ID, FunCode = "WL002" });
            Assert.Equal("op1", svc.SyUserEx_Site_Login("op1", "L1", "WL002").LoginID);
        }

        [Fact]
        public void Permissions_GrantCancelCopyAndUserLog()
        {
            SyOrganizationEx dept = Add(new SyOrganizationEx { DepartCode = "PERM", DepartName = "Perm", PID = -1 })[0];
            SyUserEx[] users = Add(new SyUserEx { LoginID = "perm1" }, new SyUserEx { LoginID = "perm2" });
            Add(new SyFunTableEx { FunCode = "F-A", Description = "Function A" }, new SyFunTableEx { FunCode = "F-B", Description = "Function B" });
            // The department is wrapped as a tree node with the entity in Original, the form the
            // permission calls expect.
            QueryTreeNode node = new QueryTreeNode { ID = dept.ID, Original = dept };

            // AuthAll grants the user functions including both seeded ones, as the F-B check
            // shows.
            svc.UserAuthorization_AuthAll(node, users[0], "admin");
            Assert.True(svc.UserAuthorizationEx_IsUserFunCode(users[0].ID, "F-B"));
            // Cancelling one code leaves the other grant in place.
            svc.UserAuthorization_CancelOne(node, users[0], "F-B", "admin");
            string[] granted = svc.UserAuthorization_LoadAll(node, users[0], "admin").Select(a => a.FunCode).ToArray();
            Assert.Contains("F-A", granted);
            Assert.DoesNotContain("F-B", granted);

            // Copy carries over the source user's current grants, so the revoked F-B does not
            // reach the second user.
            svc.UserAuthorization_Copy(users[0], users[1], "admin");
            Assert.True(svc.UserAuthorizationEx_IsUserFunCode(users[1].ID, "F-A"));
            Assert.False(svc.UserAuthorizationEx_IsUserFunCode(users[1].ID, "F-B"));

            DateTime day = new DateTime(2020, 5, 4);
            // The log entry sits at 15:00 on the chosen day.
            Add(new SyUserLogEx { FunCode = "F-A", TS = day.AddHours(15) });
            // Start and end on the same midnight still find the 15:00 entry, so this range covers
            // that whole day; the Filter helper on the next line builds the same shape from name
            // and value pairs.
            Filter filter = new Filter { FilterItems = new[] { new FilterItem { Code = "StartDate", Value = day }, new FilterItem { Code = "EndDate", Value = day } }.ToList() };
            Filter firstHalfHour = Filter("StartDate", day, "EndDate", day.AddMinutes(30));
            // A range ending half an hour after midnight finds nothing, and an empty result comes
            // back as null rather than an empty array.
            Assert.Null(svc.UserLog_LoadAll(firstHalfHour, "admin"));
            // Clearing by that narrow range must leave the 15:00 entry, as the next line proves.
            svc.UserLogEx_ClearUserLogByDate(firstHalfHour);
            // Description comes from the matching SyFunTable row for F-A.
            Assert.Equal("Function A", svc.UserLog_LoadAll(filter, "admin").Single().Description);
            svc.UserLogEx_ClearUserLogByDate(filter);
            Assert.Null(svc.UserLog_LoadAll(filter, "admin"));
        }

        [Fact]
        public void Organisation_TreeChecksAndLines()
        {
            // PID -1 marks a root; the top department uses the code the service treats as the
            // company top.
            SyOrganizationEx top = Add(new SyOrganizationEx { DepartCode = BasicSystem.TopDepartCode, DepartName = "Company", PID = -1 })[0];
            SyOrganizationEx shop = Add(new SyOrganizationEx { DepartCode = "WS1", DepartName = "Workshop 1", PID = top.ID, LastLayerFlag = true })[0];
            Add(new BaAssemblyLineEx { Code = "L1", Name = "Line 1", OrganizationID = shop.ID });

            QueryTree tree = svc.DepartMentTree_LoadAll("admin");
            // The tree's IsLastLayer mirrors the department's LastLayerFlag.
            Assert.Contains(tree.TopNode.ChildNodes, n => n.ID == shop.ID && n.IsLastLayer);
            // ExistCode returns the matching ID, or -1 when no department has the code.
            Assert.Equal(shop.ID, svc.DepartMent_ExistCode("WS1"));
            Assert.Equal(-1, svc.DepartMent_ExistCode("none"));
            Assert.Contains(svc.ProviderTree_LoadAll("admin").ChildNodes, n => n.ID == shop.ID);

            Assert.Equal("L1", svc.BaAssemblyLine_LoadAll(new QueryTreeNode { ID = shop.ID, Original = shop }, "admin").Single().Code);
            Assert.True(svc.BaAssemblyLine_ExistCode("L1") > 0);
            // Deletion is refused while an assembly line belongs to the workshop; the message must
            // contain the fixed text checked next.
            Exception ex = Assert.Throws<Exception>(() => svc.Organization_DeleteValidate(shop.ID));
            Assert.Contains("生产线", ex.Message);
            // The top department, which has the workshop as a child, is refused as well.
            Assert.Throws<Exception>(() => svc.Organization_DeleteValidate(top.ID));
        }

        [Fact]
        public void Parameters_ItemTreeValuesAndChecks()
        {
            SyConfigItemEx item = Add(new SyConfigItemEx { Code = "PRINTER", Name = "Printers" })[0];
            // P2 is stored before P1, so the ordered result below proves sorting by OrderID rather
            // than insert order.
            Add(new SyConfigParEx { ItemID = item.ID, ParaCode = "P2", OrderID = 2 }, new SyConfigParEx { ItemID = item.ID, ParaCode = "P1", OrderID = 1 });

            QueryTreeNode node = svc.SyConfitItemTree_LoadAll("admin").ChildNodes.Single(n => n.ID == item.ID);
            Assert.Equal(2, svc.SyConfigPar_LoadAll(node, "admin").Length);
            Assert.Equal(new[] { "P1", "P2" }, svc.SyConfigPar_GetAllByItemCode("PRINTER").Select(p => p.ParaCode).ToArray());
            Assert.True(svc.SyConfigPar_ExistCode(item.ID, "P1") > 0);
            // -1 means no parameter of this item uses order 3.
            Assert.Equal(-1, svc.SyConfigPar_ExistOrder(item.ID, 3));
            Assert.True(svc.SyConfigItem_ExistConfPar(item.ID));
        }

        [Fact]
        public void Menus_FormsByRightsAndToolbars()
        {
            SyModelEx model = Add(new SyModelEx())[0];
            // Form 0 is open to everyone, form 1 needs F-MENU, form 2 is open to everyone but
            // forbidden.
            SyFormEx[] forms = Add(new SyFormEx { ModelID = model.ID, SerialNumber = 2, IsEveryone = true },
                new SyFormEx { ModelID = model.ID, SerialNumber = 1, FunCode = "F-MENU" },
                new SyFormEx { ModelID = model.ID, SerialNumber = 3, IsForbidden = true, IsEveryone = true });
            SyUserEx user = Add(new SyUserEx { LoginID = "menu1" })[0];
            Add(new SyFunTableEx { FunCode = "F-MENU" });

            Func<SyFormEx[]> allowed = () => svc.GetMenuDefines("menu1").Menus.Single(m => m.Model.ID == model.ID).Forms.ToArray();
            // Without the grant only form 0 shows: the forbidden flag wins over IsEveryone.
            Assert.Equal(new[] { forms[0].ID }, allowed().Select(f => f.ID).ToArray());
            Add(new SyUserAuthorizationEx { UserID = user.ID, FunCode = "F-MENU" });
            // Once granted, form 1 comes first because menu forms are ordered by SerialNumber (1
            // before 2).
            Assert.Equal(new[] { forms[1].ID, forms[0].ID }, allowed().Select(f => f.ID).ToArray());
            Assert.Throws<Exception>(() => svc.GetMenuDefines("nobody"));

            SyFunEx fun = Add(new SyFunEx { Text = "Save", FunCode = "SAVE", GroupOrder = 1 })[0];
            // The form-level entry registered on GridID 1 overrides the base function's Text and
            // FunCode; the button below must show "Save plan", not "Save".
            Add(new SyFormFunEx { FunID = fun.ID, FormID = forms[0].ID, GridID = 1, Text = "Save plan", FunCode = "PLAN_SAVE" });
            SyFunEx button = svc.GetAllowToolFunctions("menu1", forms[0].ID).Tool1.Single().Functions.Single();
            Assert.Equal("Save plan", button.Text);
            Assert.Equal("PLAN_SAVE", button.FunCode);

            Add(new SyFormGridEx { FormID = forms[0].ID, GridID = 1 });
            Assert.Equal(forms[0].ID, svc.GetFormDefines(forms[0].ID).FormGrid1.FormID);
            // An unknown form ID is refused by throwing.
            Assert.Throws<Exception>(() => svc.GetFormDefines(-5));
        }

        [Fact]
        public void Favourites_AddOrderMoveAndHome()
        {
            SyFormEx[] forms = Add(new SyFormEx(), new SyFormEx());
            // User 77 needs no user row; favourites are keyed only by the number.
            Assert.True(svc.Favorite_Add(77, forms[0].ID));
            Assert.True(svc.Favorite_Add(77, forms[1].ID));
            // Adding the same form twice returns false instead of a second row.
            Assert.False(svc.Favorite_Add(77, forms[1].ID));

            SyFavoriteEx[] favs = svc.Favorite_LoadByUserID(77);
            Assert.Equal(new[] { forms[0].ID, forms[1].ID }, favs.Select(f => f.FormID).ToArray());
            // Moving the second favourite up swaps the pair; favs still holds the old order but
            // its IDs stay valid.
            svc.Favorite_MoveUp(favs[1].ID);
            Assert.Equal(new[] { forms[1].ID, forms[0].ID }, svc.Favorite_LoadByUserID(77).Select(f => f.FormID).ToArray());

            // favs[0] is still form 0's favourite, saved through the generic edit call.
            favs[0].IsHomePage = true;
            svc.WS_EditMore("", "", "", "", new object[] { favs[0] });
            Assert.Equal(forms[0].ID, svc.SyForm_GetHomeByFavorite(77).ID);
            svc.Favorite_DeletAllHomePage(77);
            // After all home-page flags are cleared, the lookup returns null.
            Assert.Null(svc.SyForm_GetHomeByFavorite(77));

            svc.Favorite_Remove(77, forms[0].ID);
            Assert.Single(svc.Favorite_LoadByUserID(77));
        }

        [Fact]
        public void DefectCodes_LayersTreesAndChecks()
        {
            // Three layers are linked by PID: Q1, then Q11, then Q111.
            SyQPoorEx root = Add(new SyQPoorEx { Code = "Q1", Name = "Solder", Layer = 1, PID = -1 })[0];
            SyQPoorEx second = Add(new SyQPoorEx { Code = "Q11", Name = "Bridge", Layer = 2, PID = root.ID })[0];
            Add(new SyQPoorEx { Code = "Q111", Name = "Wide", Layer = 3, PID = second.ID });

            QueryTreeNode node = svc.SyQPoor1thLayerTree_LoadAll("admin").ChildNodes.Single(n => n.ID == root.ID);
            // The tree node's Name carries the Code, not the Name field.
            Assert.Equal("Q1", node.Name);
            Assert.Equal(second.ID, svc.SyQPoor2thLayer_LoadAll(node, "admin").Single().ID);
            // The third-layer call takes the layer-2 entity itself rather than a tree node.
            Assert.Equal("Q111", svc.SyQPoor3thLayer_LoadAll(second, "admin").Single().Code);
            Assert.True(svc.SyQPoor_ExistNextLayer(root.ID));
            // Returns the ID of the child with that code under the given parent.
            Assert.Equal(second.ID, svc.SyQPoor_ExistPIDAndCode(root.ID, "Q11"));

            SyRPoorEx cause = Add(new SyRPoorEx { Code = "R1", Name = "Man", Layer = 1, PID = -1 })[0];
            SyRPoorEx cause2 = Add(new SyRPoorEx { Code = "R11", Name = "Training", Layer = 2, PID = cause.ID })[0];
            Add(new SyRPoorEx { Code = "R111", Name = "New hire", Layer = 3, PID = cause2.ID });
            // The cause tree nests layer 2 as child nodes of layer 1, so its single child is R11,
            // and the "2th layer" call on that node yields the layer-3 cause R111.
            QueryTreeNode rnode = svc.SyRPoor1thLayerTree_LoadAll("admin").ChildNodes.Single(n => n.ID == cause.ID).ChildNodes.Single();
            Assert.Equal("R111", svc.SyRPoor2thLayer_LoadAll(rnode, "admin").Single().Code);
        }
    }
}
