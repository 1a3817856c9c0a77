/*
 * Exercises the master data calls of svc: lines, material types and materials, customers,
 * suppliers, send places, routings and their steps, shifts and rest times, and plans. Each test
 * seeds rows through Add, with codes that start with "i3-" and dates in 2031, so that queries over
 * the shared fixture database match its own rows. The DeleteValidate calls return quietly while
 * nothing refers to a row and throw once something does. The tests therefore call them before and
 * after adding the referring row, and Fails checks the message fragment of each refusal. Node and
 * PlanFilter build the query arguments the calls take.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>Jobs 5, 10-14, 16, 19 and 20 as WebServiceEx.MasterData.cs offers them: lines, materials,
    /// customers, routings, shifts, plans and the plan lookups of the station and handheld scans.</summary>
    public class MasterDataTests : ServiceTest
    {
        /// <summary>
        /// The same string is passed as the trailing argument of every LoadAll-style call in these
        /// tests.
        /// </summary>
        private const string A = "admin";

        private static QueryTreeNode Node(object original)
        {
            // The ID is always 1. The entity travels in Original, and the man-hours and shift
            // loads receive their line through it.
            return new QueryTreeNode { ID = 1, Original = original };
        }

        private static void Fails(string message, Action call)
        {
            // Assert.Throws matches the exact type Exception, so a subclass thrown by the call
            // would fail the test. The message only has to contain the fragment.
            Assert.Contains(message, Assert.Throws<Exception>(call).Message);
        }

        private static Filter PlanFilter(string date, bool allDates, BaAssemblyLineEx line)
        {
            // The filter always carries three items. A null date combined with IsAll true asks for
            // plans of the line on any date.
            return new Filter { FilterItems = new List<FilterItem> { new FilterItem { Code = "Date", Value = date },
                new FilterItem { Code = "IsAll", Value = allDates }, new FilterItem { Code = "AssembleLine", Value = line } } };
        }

        [Fact]
        public void Lines_ListedAndWithBlankFirstRow()
        {
            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = "i3-L5" })[0];
            List<BaAssemblyLineEx> all = svc.GetAssemblyLine_LoadAll(A);
            Assert.Contains(all, l => l.ID == line.ID);
            Assert.Equal(all.Select(l => l.ID), svc.GetAssemblyLine_LoadAll2(A).Select(l => l.ID));
            // LoadAll1 returns the same rows as LoadAll, in the same order, with an extra row of
            // ID -1 in front. LoadAll2 matches LoadAll exactly.
            Assert.Equal(new[] { -1 }.Concat(all.Select(l => l.ID)), svc.GetAssemblyLine_LoadAll1(A).Select(l => l.ID));
        }

        [Fact]
        public void Materials_TypeTreeLevelsProductsAndChecks()
        {
            int top = svc.MaterialType_Exist("SYFL", "");
            // A negative result from MaterialType_Exist means no type has that code. The top type
            // SYFL is added only in that case and reused otherwise.
            if (top < 0) top = Add(new BaMaterialTypeEx { TypeCode = "SYFL", LevelCode = "" })[0].ID;
            BaMaterialTypeEx type = Add(new BaMaterialTypeEx { PID = top, TypeCode = "i3-T1", TypeName = "i3 parts", LevelCode = "i3-01" })[0];
            // The leaf's LevelCode extends its parent's LevelCode, and LastLayerFlag marks it as
            // the bottom of the tree.
            BaMaterialTypeEx leaf = Add(new BaMaterialTypeEx { PID = type.ID, TypeCode = "i3-T11", LevelCode = "i3-0101", LastLayerFlag = true })[0];
            BaMaterialEx[] mats = Add(new BaMaterialEx { MaterialCode = "i3-M1", MaterialTypeID = leaf.ID, IsProduct = true },
                new BaMaterialEx { MaterialCode = "i3-M2", MaterialTypeID = leaf.ID });

            QueryTreeNode node = svc.MaterialTypeTree_LoadAll(A).ChildNodes.Single(n => n.ID == type.ID);
            Assert.True(node.ChildNodes.Single(n => n.ID == leaf.ID).IsLastLayer);
            // The node passed is the middle type, not the leaf. The list still returns the
            // materials of the leaf beneath it, ordered by code.
            Assert.Equal(new[] { "i3-M1", "i3-M2" }, svc.BaMaterial_LoadAll(node, A).Select(m => m.MaterialCode).ToArray());
            Assert.Equal(leaf.ID, svc.MaterialType_Exist("i3-T11", "i3 parts"));
            // When the code "none" matches nothing, the name "i3 parts" still finds the middle
            // type.
            Assert.Equal(type.ID, svc.MaterialType_Exist("none", "i3 parts"));
            Assert.Equal(mats[1].ID, svc.Material_ExistCode("i3-M2"));

            // Only materials with IsProduct set appear in the product list and tree, so M2 is left
            // out while M1 is named there.
            Assert.DoesNotContain(svc.Material_LoadAllCP(), m => m.ID == mats[1].ID);
            Assert.Equal("i3-M1", svc.BaMaterialCPTree_LoadAll(A).ChildNodes.Single(n => n.ID == mats[0].ID).Name);
            BaCustomEx customer = Add(new BaCustomEx { Code = "i3-C10" })[0];
            Add(new PlAssemblyPlanDetailEx { MaterialID = mats[1].ID, CustomerID = customer.ID, WorOrder = "i3-WO10" });
            Assert.Equal(mats[1].ID, svc.BaMaterialEx_LoadAllPlanMaterial(customer.ID).Single().ID);

            // A type with a child type is refused, a leaf that holds materials is refused, and a
            // material used in a plan is refused. M1 passes until a routing names it as its
            // product.
            Fails("下级", () => svc.MaterialType_DeleteValidate(type.ID));
            Fails("物料档案", () => svc.MaterialType_DeleteValidate(leaf.ID));
            svc.Material_DeleteValidate(mats[0].ID);
            Fails("计划编制", () => svc.Material_DeleteValidate(mats[1].ID));
            Add(new BoRoutingEx { ProductID = mats[0].ID, RoutingName = "i3-R10" });
            Fails("产品工艺", () => svc.Material_DeleteValidate(mats[0].ID));
        }

        [Fact]
        public void Partners_CustomersSuppliersAndSendPlaces()
        {
            BaCustomEx[] customers = Add(new BaCustomEx { Code = "i3-C2" }, new BaCustomEx { Code = "i3-C1" });
            // The customers were added as C2 and then C1 but are listed C1 first, so the list is
            // ordered by code. The Where keeps only this test's two customers.
            Assert.Equal(new[] { customers[1].ID, customers[0].ID },
                svc.BaCustom_LoadAll(A).Select(c => c.ID).Where(id => customers.Any(c => c.ID == id)).ToArray());
            Add(new BaProviderEx { Code = "i3-V1" });
            Assert.Contains(svc.BaProvider_LoadAll(A), p => p.Code == "i3-V1");

            BaSendPlaceEx[] places = Add(new BaSendPlaceEx { Code = "i3-S1", IsDefault = true }, new BaSendPlaceEx { Code = "i3-S2" });
            Assert.True(svc.BaSendPlace_LoadAll(A).Single(p => p.ID == places[0].ID).IsDefault);
            // The list reads after this call show that no send place keeps IsDefault.
            svc.BaSendPlace_DisableAllDefault();
            Assert.DoesNotContain(svc.BaSendPlace_LoadAll(A), p => p.IsDefault);

            // Both checks pass before anything refers to these rows. After a package refers to
            // customer 0 and place 1, and a TANAPA row refers to place 0, each check is refused
            // with its own fragment.
            svc.BaCustom_DeleteValidate(customers[0].ID);
            svc.BaSendPlace_DeleteValidate(places[0].ID);
            Add(new OpPackageMainEx { CustomID = customers[0].ID, SendPlaceID = places[1].ID });
            Add(new BaTanapaEx { SendPlaceID = places[0].ID });
            Fails("产品包装", () => svc.BaCustom_DeleteValidate(customers[0].ID));
            Fails("TANAPA", () => svc.BaSendPlace_DeleteValidate(places[0].ID));
            Fails("产品包装", () => svc.BaSendPlace_DeleteValidate(places[1].ID));
        }

        [Fact]
        public void Routings_TreeStepsStationsHoursDevicesAndDeleteChecks()
        {
            BaMaterialEx product = Add(new BaMaterialEx { MaterialCode = "i3-P12", IsProduct = true })[0];
            BoRoutingEx[] routes = Add(new BoRoutingEx { ProductID = product.ID, RoutingName = "i3-R1", IsDefault = true },
                new BoRoutingEx { ProductID = product.ID, RoutingName = "i3-R2", IsDefault = true });
            BoProcedureEx[] procs = Add(new BoProcedureEx { Code = "i3-PR2", Name = "Test" }, new BoProcedureEx { Code = "i3-PR1" }, new BoProcedureEx { Code = "i3-PR3" });
            BoRoutingProcedureEx[] steps = Add(new BoRoutingProcedureEx { boRoutingID = routes[0].ID, boProcedureID = procs[1].ID, OrderNum = 10 },
                new BoRoutingProcedureEx { boRoutingID = routes[0].ID, boProcedureID = procs[0].ID, OrderNum = 20 });
            BoWorkPartEx part = Add(new BoWorkPartEx { RoutingProcedureID = steps[0].ID, WorkPartCode = "i3-W1" })[0];
            Add(new BoProcedureDetailEx { Code = "i3-PD1", ShowField = "Voltage" });

            QueryTreeNode productNode = svc.BoRoutingTree_LoadAll(A).ChildNodes.Single(n => n.ID == product.ID);
            QueryTreeNode routeNode = productNode.ChildNodes.Single(n => n.ID == routes[0].ID);
            // Both routings were saved as default. After this call, every routing of the product
            // shows IsDefault false.
            svc.BoRouting_DeleteAllProductDefault(product.ID);
            Assert.Equal(new[] { false, false }, svc.BoRouting_LoadAllRouting(productNode, A).Select(r => r.IsDefault).ToArray());

            // The procedures were added as PR2, PR1, PR3 and come back ordered by code.
            Assert.Equal(new[] { "i3-PR1", "i3-PR2", "i3-PR3" }, svc.BoProcedure_LoadAll().Select(p => p.Code).Where(c => c.StartsWith("i3-PR")).ToArray());
            Assert.Equal(procs[2].ID, svc.GetProcedureByCode("i3-PR3").ID);
            Assert.Equal("Voltage", svc.GetProcedureDetailByCode("i3-PD1").ShowField);
            // Steps are listed by OrderNum, so 10 (PR1) comes before 20 (PR2). LoadAll1 keeps that
            // order and its second row carries the procedure name "Test".
            Assert.Equal(new[] { "i3-PR1", "i3-PR2" }, svc.BoRoutingProcedure_LoadAll(routeNode, A).Select(s => s.ProcedureCode).ToArray());
            Assert.Equal("Test", svc.BoRoutingProcedure_LoadAll1(routeNode, A)[1].ProcedureName);
            Assert.Equal("i3-W1", svc.BoWorkdPart_LoadAll(steps[0], A).Single().WorkPartCode);
            // Among this test's procedures, only PR3 is not used by a step of routing 0.
            Assert.Equal(procs[2].ID, svc.BoProcedure_LoadAllNotAttachtoRoutingID(routes[0].ID).Single(p => p.Code.StartsWith("i3-PR")).ID);

            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = "i3-L12" })[0];
            Add(new BoStandardManHoursEx { ProductID = product.ID, LineID = line.ID, ManHours = 42 });
            Assert.Equal(42, svc.BoStandardManHours_LoadAll(Node(line), A).Single().ManHours);
            Add(new BoDeviceMaintainInfoEx { MaintainTime = "2031-02-02 08:00" }, new BoDeviceMaintainInfoEx { MaintainTime = "2031-01-01 08:00" });
            string[] times = svc.BoDeviceMaintainInfo_LoadAll(A).Select(d => d.MaintainTime).Where(t => t.StartsWith("2031")).ToArray();
            // The maintenance records were added with the later time first and are listed in
            // ascending time order.
            Assert.Equal(new[] { "2031-01-01 08:00", "2031-02-02 08:00" }, times);

            // Routing 0 has steps and is refused, while routing 1 has none and passes. Procedure 1
            // is used by a step and is refused, while procedure 2 is free. Step 0 has a work part
            // and is refused, while step 1 passes. The free work part passes until a QC row refers
            // to it and to procedure 2.
            Fails("工艺", () => svc.BoRouting_DeleteValidate(routes[0].ID));
            svc.BoRouting_DeleteValidate(routes[1].ID);
            Fails("工序设置", () => svc.BoProcedure_DeleteValidate(procs[1].ID));
            svc.BoProcedure_DeleteValidate(procs[2].ID);
            Fails("工位", () => svc.BoRoutingProcedure_DeleteValidate(steps[0].ID));
            svc.BoRoutingProcedure_DeleteValidate(steps[1].ID);
            svc.BoWorkPart_DeleteValidate(part.ID);
            Add(new QlBadAcquisitionEx { ProcedureID = procs[2].ID, WorkPartID = part.ID });
            Fails("QC", () => svc.BoWorkPart_DeleteValidate(part.ID));
            Fails("QC", () => svc.BoProcedure_DeleteValidate(procs[2].ID));
        }

        [Fact]
        public void StationRoutingLookup_RoutingsStepsAndStations()
        {
            BaMaterialEx product = Add(new BaMaterialEx { MaterialCode = "i3-P13", IsProduct = true })[0];
            BoRoutingEx[] routes = Add(new BoRoutingEx { ProductID = product.ID }, new BoRoutingEx { ProductID = product.ID, IsDefault = true });
            BoProcedureEx proc = Add(new BoProcedureEx { Code = "i3-PR13" })[0];
            BoRoutingProcedureEx[] steps = Add(new BoRoutingProcedureEx { boRoutingID = routes[1].ID, boProcedureID = proc.ID, OrderNum = 2 },
                new BoRoutingProcedureEx { boRoutingID = routes[1].ID, boProcedureID = proc.ID, OrderNum = 1 });
            Add(new BoWorkPartEx { RoutingProcedureID = steps[1].ID, WorkPartCode = "i3-W13" });

            // The default routing, routes[1], is listed before the other one even though it was
            // added second.
            Assert.Equal(new[] { routes[1].ID, routes[0].ID }, svc.BoRoutingEx_LoadAllByProductID(product.ID).Select(r => r.ID).ToArray());
            Assert.Equal(2, svc.BoRoutingEx_LoadAllByProductID2(product.ID).Length);
            BoRoutingProcedureEx[] loaded = svc.BoRoutingProcedureEx_LoadAllByRoutingID(routes[1].ID);
            // The steps come back by OrderNum, so steps[1] (1) comes before steps[0] (2). The work
            // part hangs on that first step.
            Assert.Equal(new[] { steps[1].ID, steps[0].ID }, loaded.Select(s => s.ID).ToArray());
            Assert.Equal("i3-PR13", loaded[0].ProcedureCode);
            Assert.Equal("i3-W13", svc.BoWorkdPartEx_LoadAll(loaded[0]).Single().WorkPartCode);
        }

        [Fact]
        public void Shifts_PerLineWithRestTimesAndChecks()
        {
            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = "i3-L14" })[0];
            BoShiftsEx day = new BoShiftsEx { LineID = line.ID, Name = "Day", StartTime = "08:00:00", EndTime = "16:00:00" };
            svc.BoShifts_ValidateBeforeSave(line.ID, day);
            // Day passes validation before it is saved. Night runs from 22:00 to 06:00 and so
            // crosses midnight.
            day = Add(day)[0];
            Add(new BoShiftsEx { LineID = line.ID, Name = "Night", StartTime = "22:00:00", EndTime = "06:00:00" });
            Assert.Equal(new[] { "Day", "Night" }, svc.BaShifts_LoadAll(Node(line), A).Select(s => s.Name).ToArray());

            Func<string, string, string, Action> shift = (name, from, to) => () => svc.BoShifts_ValidateBeforeSave(line.ID,
                new BoShiftsEx { Name = name, StartTime = from, EndTime = to });
            // 15:00–20:00 overlaps Day (08:00–16:00). 05:00–07:00 falls inside Night, which wraps
            // past midnight until 06:00.
            Fails("重叠", shift("Late", "15:00:00", "20:00:00"));
            Fails("重叠", shift("Early", "05:00:00", "07:00:00"));
            // 17:00–20:00 overlaps neither shift, so the refusal is for reusing the name "Day".
            // "8:00" is refused for not matching HH:mm:ss.
            Fails("同名", shift("Day", "17:00:00", "20:00:00"));
            Fails("HH:mm:ss", shift("Odd", "8:00", "09:00:00"));
            // The saved Day, which carries its ID, validates again without clashing with itself.
            svc.BoShifts_ValidateBeforeSave(line.ID, day);

            BoShiftsRestTimeEx lunch = new BoShiftsRestTimeEx { ShiftsID = day.ID, StartTime = "12:00:00", EndTime = "12:30:00" };
            svc.BoShiftsRestTime_ValidateBeforeSave(lunch);
            Add(lunch);
            Assert.Equal("12:00:00", svc.BaShiftsRestTime_LoadAll(day, A).Single().StartTime);
            Func<string, string, Action> rest = (from, to) => () => svc.BoShiftsRestTime_ValidateBeforeSave(
                new BoShiftsRestTimeEx { ShiftsID = day.ID, StartTime = from, EndTime = to });
            // 12:15–12:45 overlaps the 12:00–12:30 lunch. 17:00–17:30 lies outside the 08:00–16:00
            // shift.
            Fails("重叠", rest("12:15:00", "12:45:00"));
            Fails("班次时间", rest("17:00:00", "17:30:00"));
        }

        [Fact]
        public void Plans_SavedUnderOneHeaderListedAndLocked()
        {
            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = "i3-L16", Name = "Line 16" })[0];
            // Two details for the same date and line are saved one after the other. GetInf must
            // find exactly one header, which both details share.
            svc.PlanManager_SaveToDB(new PlAssemblyPlanDetailEx { AssemblyDate = "2031-03-05", AssemblyLineID = line.ID, WorOrder = "i3-WO1", Quantity = 5, Added = true });
            svc.PlanManager_SaveToDB(new PlAssemblyPlanDetailEx { AssemblyDate = "2031-03-05", AssemblyLineID = line.ID, WorOrder = "i3-WO2", Added = true });

            PlAssemblyPlanEx header = svc.PlAssemblyPlanEx_GetInf("2031-03-05", line.ID, "").Single();
            Assert.Equal("Line 16", header.AssemblyLineName);
            Filter filter = PlanFilter("2031-03-05", false, line);
            Assert.Equal(header.ID, svc.PlAssemblyPlanEx_LoadAll(filter, A).Single().ID);
            Assert.Equal(new[] { "i3-WO1", "i3-WO2" }, svc.PlAssemblyPlanDetailEx_LoadAll(header, A).Select(d => d.WorOrder).ToArray());

            PlAssemblyPlanDetailEx wo1 = svc.GetPlanByWorOrder("i3-WO1");
            Assert.Equal(header.ID, wo1.AssemblyPlanID);
            Assert.Equal(2, svc.GetPlan_All(filter, A).Count);
            Assert.Equal(2, svc.GetPlan_All1(filter, A).Count);
            Assert.Equal(2, svc.GetPlan_All2(filter, A).Count);
            Assert.Contains(svc.GetPlan_All(PlanFilter(null, true, line), A), d => d.ID == wo1.ID);
            // For a date with no plans, GetPlan_All returns null, not an empty list.
            Assert.Null(svc.GetPlan_All(PlanFilter("2031-03-06", false, line), A));

            wo1.Quantity = 8;
            svc.PlAssemblyPlanDetailEx_Save(wo1);
            // The quantity change is saved first and the lock is set afterwards. The reload shows
            // both.
            svc.PlAssemblyPlanDetail_UpdateOne(wo1.ID, true);
            PlAssemblyPlanDetailEx saved = svc.GetPlanByWorOrder("i3-WO1");
            Assert.Equal(8, saved.Quantity);
            Assert.True(saved.IsLock);
        }

        [Fact]
        public void StationAndHandheldScan_PlansOfLineLessLocked()
        {
            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = "i3-L20" })[0];
            PlAssemblyPlanDetailEx[] plans = Add(new PlAssemblyPlanDetailEx { AssemblyDate = "2031-05-01", AssemblyLineID = line.ID },
                new PlAssemblyPlanDetailEx { AssemblyDate = "2031-05-01", AssemblyLineID = line.ID, IsLock = true },
                new PlAssemblyPlanDetailEx { AssemblyDate = "2031-05-02", AssemblyLineID = line.ID });
            // The locked plan is left out of both scans for that date.
            Assert.Equal(plans[0].ID, svc.PlPlanDetail_LoadAll(PlanFilter("2031-05-01", false, line), A).Single().ID);
            Assert.Equal(plans[0].ID, svc.PlPlanDetail_LoadAllHH(PlanFilter("2031-05-01", false, line), A).Single().ID);
            // With IsAll, plans of both dates are listed and the locked one is still excluded.
            Assert.Equal(new[] { plans[0].ID, plans[2].ID }, svc.PlPlanDetail_LoadAllHH(PlanFilter(null, true, line), A).Select(p => p.ID).ToArray());
        }
    }
}
