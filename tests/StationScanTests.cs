/*
 * Integration tests that drive the station-scan service: putting units on line, passing steps,
 * step-order checks, rework, counters over a time window, defects and repairs, unit trace, ATE
 * results, OQC, print data, packing and weights. NewLine builds a whole line per test under its
 * tag and binds each unit's internal code to an SN. Online, Pass, Defect and Pack wrap the service
 * calls that the tests repeat. Start and End bound today, and the counter tests compare that
 * window with one ending at today's start, which must count nothing.
 */
using System;
using System.Linq;
using System.Threading;
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>Jobs 19, 24, 33 and 34 (station scans, counters, ATE, unit trace) and the methods of
    /// jobs 11, 13, 16, 25, 26, 28, 29 and 30 in WebServiceEx.StationScan.cs.</summary>
    public class StationScanTests : ServiceTest
    {
        private static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");
        /// <summary>
        /// End is the last second of today, so the window runs from 00:00:00 to 23:59:59.
        /// </summary>
        private static readonly DateTime Start = DateTime.Today, End = DateTime.Today.AddDays(1).AddSeconds(-1);

        /// <summary>Steps Assemble (bench 1) and Test (bench 2); plan of 10 for TAG-WO; units TAG-ICn / TAG-SNn.</summary>
        private class Line
        {
            /// <summary>
            /// Op is the scanner's login; User is its saved row, whose ID the service stores as
            /// operator and whose UserName the trace shows.
            /// </summary>
            public string Op;
            public SyUserEx User;
            public BaAssemblyLineEx AssemblyLine;
            public BoRoutingEx Routing;
            public BoRoutingProcedureEx[] Steps;
            public BoWorkPartEx[] Benches;
            public PlAssemblyPlanDetailEx Plan;
        }

        /// <summary>
        /// Builds everything under tag t; units are numbered from 1, each with internal code, SN
        /// and ColorBoxPrintNum equal to its number.
        /// </summary>
        private Line NewLine(string t, int units)
        {
            Line l = new Line { Op = t + "-op" };
            l.User = Add(new SyUserEx { LoginID = l.Op, UserName = t + " scanner" })[0];
            l.AssemblyLine = Add(new BaAssemblyLineEx { Code = t + "-L", Name = t + " line" })[0];
            int m = Add(new BaMaterialEx { MaterialCode = t + "-M", IsProduct = true })[0].ID;
            BoProcedureEx[] p = Add(new BoProcedureEx { Code = t + "-P1", Name = "Assemble" }, new BoProcedureEx { Code = t + "-P2", Name = "Test" });
            l.Benches = Add(new BoWorkPartEx { WorkPartCode = t + "-W1", WorkPartName = "Bench 1" }, new BoWorkPartEx { WorkPartCode = t + "-W2", WorkPartName = "Bench 2" });
            l.Routing = Add(new BoRoutingEx { ProductID = m, RoutingName = t + "-R", IsDefault = true })[0];
            l.Steps = Add(new BoRoutingProcedureEx { boRoutingID = l.Routing.ID, boProcedureID = p[0].ID, OrderNum = 1, WorkPartID = l.Benches[0].ID },
                new BoRoutingProcedureEx { boRoutingID = l.Routing.ID, boProcedureID = p[1].ID, OrderNum = 2, WorkPartID = l.Benches[1].ID });
            // Plan header for today on the line, then a detail of 10 for work order t-WO, which
            // the counters report as plan quantity.
            int plan = Add(new PlAssemblyPlanEx { AssemblyDate = Today, AssemblyLineID = l.AssemblyLine.ID, AssemblyLineName = l.AssemblyLine.Name })[0].ID;
            l.Plan = Add(new PlAssemblyPlanDetailEx { AssemblyPlanID = plan, AssemblyDate = Today, AssemblyLineID = l.AssemblyLine.ID, MaterialID = m,
                MaterialCode = t + "-M", Quantity = 10, WorOrder = t + "-WO" })[0];
            for (int i = 1; i <= units; i++)
                Add(new BaInternalAndSNCodeEx { InternalCode = t + "-IC" + i, SNCode = t + "-SN" + i, ColorBoxPrintNum = i });
            return l;
        }

        private int Online(Line l, int step, string code)
        {
            return svc.OperationManager_SaveToDB(l.Plan, l.Routing, l.Steps[step], l.Benches[step], code, l.Op);
        }

        private int Pass(Line l, int step, string code)
        {
            // Returns 1 when the step is passed and 0 when the unit has no row for it.
            return svc.OperationManager_UpdateToDB(l.Plan, l.Routing, l.Steps[step], l.Benches[step], code, l.Op);
        }

        private QlBadAcquisitionEx Defect(Line l, string code)
        {
            // Files the defect at the Test step on bench 2 with reason "dark"; tests later set
            // IsRepair on the same object and save it again.
            QlBadAcquisitionEx bad = new QlBadAcquisitionEx { InternalCode = code, ProcedureID = l.Steps[1].boProcedureID, ProcedureName = "Test",
                WorkPartID = l.Benches[1].ID, WorkPartName = "Bench 2", CreateUserID = l.User.ID, PoorReason = "dark" };
            svc.Edit2DB_QlBadAcquisitionEx(bad);
            return bad;
        }

        private OpPackageDetailEx Pack(Line l, string sn)
        {
            int main = Add(new OpPackageMainEx { AssemblyPlanDetailID = l.Plan.ID, CustomName = "Buyer" })[0].ID;
            // The saved object's ID is not read; the box is loaded back as the first box of the
            // main.
            svc.OpPackageDetailEx_Save(new OpPackageDetailEx { PackMainID = main, BoxNumber = 1, PalletCode = svc.BaPalletCodeEx_CreatePalletCode() }, true);
            OpPackageDetailEx box = svc.LoadByMaxAndMinByPackMainId(main)[0];
            // Stamped with the current time so that today's window counts the packing.
            Add(new OpPackageChildEx { PackDetailID = box.ID, SNCode = sn, CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            return box;
        }

        [Fact]
        public void Scan_ValidatesStepOrderThenRecordsEachPass()
        {
            Line l = NewLine("i4-scan", 1);
            const string c = "i4-scan-IC1";
            // Before any scan, validation at order 1 returns 0 and no execute-main row exists.
            Assert.Equal(0, svc.WorkOrderOnline_Validate(c, 1, l.Routing));
            Assert.Null(svc.PlanExecutMain_LoadAll(l.Plan, ""));
            // Going on line returns 1, stores a main with the routing and records both steps with
            // only the first passed; validation at order 1 then returns 1.
            Assert.Equal(1, Online(l, 0, c));
            Assert.Equal(l.Routing.ID, svc.PlanExecutMain_LoadAll(l.Plan, "").Single().RoutingID);
            Assert.Equal(1, svc.WorkOrderOnline_Validate(c, 1, l.Routing));
            Assert.Equal(new[] { true, false }, svc.LoadByInternalCode(c).Select(d => d.IsPass));

            // Order 2 validates to 0 once the first step is passed.
            Assert.Equal(0, svc.WorkOrderAssy_Validate(c, 2));
            Assert.Equal(1, Pass(l, 1, c));
            OpPlanExecutDetailEx[] passed = svc.LoadByInternalCode_AllPass(c);
            Assert.Equal(new[] { "Assemble", "Test" }, passed.Select(d => d.ProcedureName));
            // The stored operator is the user ID found from the login.
            Assert.All(passed, d => Assert.Equal(l.User.ID, d.OperatorID));
            // Plan quantity 10, and 1 finished once both steps pass.
            Assert.Equal(new[] { 10, 1 }, new[] { svc.CountPlanQuantity(c, 0), svc.CountFinishQuantity(c, 0) });
            Assert.Equal(l.Plan.ID, svc.GetProductType("i4-scan-SN1").Single().ID);
        }

        [Fact]
        public void StepOrder_SkippedStepsAreRefusedAndNamed()
        {
            Line l = NewLine("i4-ord", 1);
            const string c = "i4-ord-IC1";
            // With no rows, validation at order 2 returns 2 and passing the second step returns 0.
            Assert.Equal(2, svc.WorkOrderOnline_Validate(c, 2, l.Routing));
            Assert.Equal(0, Pass(l, 1, c));

            // on line at the second station by an unknown login: the first step stays open
            svc.OperationManager_SaveToDB(l.Plan, l.Routing, l.Steps[1], l.Benches[1], c, "nobody");
            // Every step row of the unit has operator 0.
            Assert.All(svc.GetCurrentWorkSerial("", c), d => Assert.Equal(0, d.OperatorID));
            // WorkOrderAssy_Validate throws with the open step's name in brackets followed by
            // CRLF; Validate1 returns the same text instead.
            Exception ex = Assert.Throws<Exception>(() => svc.WorkOrderAssy_Validate(c, 2));
            Assert.Equal("前工序【Assemble】未过序\r\n", ex.Message);
            Assert.Equal(ex.Message, svc.WorkOrderAssy_Validate1(c, 2));
            // For this state, order 1 on bench W1 gives 2 and order 2 on bench W2 gives 0.
            Assert.Equal(2, svc.OperationManager_LoadByInternalCodeAndOrderNum(c, 1, "i4-ord-W1"));
            Assert.Equal(0, svc.OperationManager_LoadByInternalCodeAndOrderNum(c, 2, "i4-ord-W2"));
        }

        [Fact]
        public void Rework_ReRecordsTheRouteAndKeepsTheOldRows()
        {
            Line l = NewLine("i4-rw", 1);
            const string code = "i4-rw-IC1";
            Online(l, 0, code);
            Pass(l, 1, code);

            // Re-recording at the second step adds two fresh rows: four are stored, while the
            // current route shows the first step passed and the second open.
            svc.OpPlanExecutDetailEx_ModifyAndNew_Assembly(l.Plan, l.Routing, l.Steps[1], l.Benches[1], code, l.Op);
            Assert.Equal(new[] { true, false }, svc.GetAllProcedure(code).Select(d => d.IsPass));
            Assert.Equal(4, svc.LoadByInternalCode(code).Length);
            // Passes the open step, found by procedure and bench.
            svc.OpPlanExecutDetail_Edit(code, l.Steps[1].boProcedureID, l.Benches[1].ID);
            Assert.Equal(new[] { true, true }, svc.GetAllProcedure(code).Select(d => d.IsPass));

            // a step kept for another material: ModifyAndNew records it, ModifyAndNew10 leaves it out
            Add(new BoRoutingProcedureEx { boRoutingID = l.Routing.ID, boProcedureID = l.Steps[1].boProcedureID, OrderNum = 3, WorkPartID = l.Benches[1].ID, MaterialCode = "i4-other" });
            // ModifyAndNew now records three current rows, including the step for another
            // material, with only the first open.
            svc.OpPlanExecutDetailEx_ModifyAndNew(l.Plan, l.Routing, l.Steps[1], l.Benches[1], code, l.Op);
            Assert.Equal(new[] { false, true, true }, svc.GetAllProcedure(code).Select(d => d.IsPass));
            // ModifyAndNew10 at the first step leaves that row out: two current rows, the first
            // passed.
            svc.OpPlanExecutDetailEx_ModifyAndNew10(l.Plan, l.Routing, l.Steps[0], l.Benches[0], code, l.Op);
            Assert.Equal(new[] { true, false }, svc.GetAllProcedure(code).Select(d => d.IsPass));
        }

        [Fact]
        public void Counters_OnlineFinishedGoodBadAndPackedInAWindow()
        {
            Line l = NewLine("i4-cnt", 2);
            const string w = "i4-cnt-WO";
            int pd = l.Plan.ID, p1 = l.Steps[0].boProcedureID, p2 = l.Steps[1].boProcedureID;
            DateTime s = Start, e = End, old = Start.AddDays(-1);
            // IC1 passes both steps; IC2 goes on line with a defect at Test; SN1 is packed today.
            Online(l, 0, "i4-cnt-IC1");
            Pass(l, 1, "i4-cnt-IC1");
            Online(l, 0, "i4-cnt-IC2");
            Defect(l, "i4-cnt-IC2");
            Pack(l, "i4-cnt-SN1");

            // Whole-plan counts match today's window, and the window from yesterday to today's
            // start counts 0.
            Assert.Equal(new[] { 2, 2, 0 }, new[] { svc.CountOnLineQuantity(pd), svc.CountOnLineQuantity_DZKB(pd, s, e), svc.CountOnLineQuantity_DZKB(pd, old, s) });
            Assert.Equal(new[] { 1, 1, 0 }, new[] { svc.CountFinishQuantityByPlanId(pd, 0), svc.CountFinishQuantityByPlanId_DZKB(pd, 0, s, e), svc.CountFinishQuantityByPlanId_DZKB(pd, 0, old, s) });
            Assert.Equal(new[] { 1, 1, 0 }, new[] { svc.GetPackageCount(pd, 0), svc.GetPackageCount_DZKB(pd, 0, s, e), svc.GetPackageCount_DZKB(pd, 0, old, s) });
            // Assemble counts and the online count include both units (2); Test counts include
            // only IC1 (1), and 0 before today.
            Assert.Equal(new[] { 1, 0, 2, 2, 1, 1, 2 }, new[] { svc.WorkCountQuantity_Load(w, p2, s, e), svc.WorkCountQuantity_Load(w, p2, old, s),
                svc.WorkCountQuantity_LoadAtAssembly(w, p1), svc.WorkCountQuantity_Load_0714(pd, p1), svc.WorkCountQuantity_Load_DZKB(w, p2),
                svc.WorkCountQuantity_Load_DZKB_0714(pd, p2, s, e), svc.WorkCountQuantity_Online(w) });
            // The defect counts at Test only: 1 there, 0 at Assemble and 0 in yesterday's window.
            Assert.Equal(new[] { 1, 0, 1, 1, 1, 0 }, new[] { svc.BadWork_Load(w, p2), svc.BadWork_Load(w, p1), svc.BadWork_Load_0714(w, p2, pd),
                svc.BadWork_Load_DZKB(w, p2), svc.BadWork_Load_DZKB_0714(w, p2, pd, s, e), svc.BadWork_Load_DZKB_0714(w, p2, pd, old, s) });
            // Each bad-product count for the order is 1, the defect on IC2.
            Assert.Equal(new[] { 1, 1, 1, 1 }, new[] { svc.GetBadProduct_By(w), svc.GetBadProduct_ByOrderAndPlanId(w, pd), svc.GetBadProduct_By_DZKB(w),
                svc.GetBadProduct_By_DZKB_0714(w, pd, s, e) });

            svc.SyDZKBFreshTimeExSave(new SyDZKBFreshTimeEx { FreshTime = 37, Added = true });
            Assert.Contains(svc.GetFreshTimeEx(), f => f.FreshTime == 37);
        }

        [Fact]
        public void Trace_ShowsStepsDefectsRepairsPackingAndPlan()
        {
            Line l = NewLine("i4-tr", 1);
            const string c = "i4-tr-IC1";
            Online(l, 0, c);
            Thread.Sleep(1100); // the trace keeps one step per operation time
            Pass(l, 1, c);
            Temp_ShowEx[] steps = svc.OpPlanExecutDetail_LoadBy(c, "");
            // Steps come in scan order, each with the scanner's user name.
            Assert.Equal(new[] { "Assemble", "Test" }, steps.Select(s => s.Procedure));
            Assert.All(steps, s => Assert.Equal("i4-tr scanner", s.Optr));
            Temp_ShowEx[] history = svc.Temp_Show_LoadbySN(Filter("SNCode", "i4-tr-SN1"), l.Op);
            // The history by SN includes a PASS entry for the Test step.
            Assert.Contains(history, h => h.InternalCode == c && h.InfoName == "Test-测试结果" && h.InfoValue == "PASS");
            Assert.Equal("i4-tr-WO", svc.plAssemblyPlanDetail_Load(c).WorOrder);
            OpPlanExecutMainEx byHand = Add(new OpPlanExecutMainEx { InternalCode = "i4-tr-IC2" })[0]; // a step with no operator
            Add(new OpPlanExecutDetailEx { PlanExecutMainID = byHand.ID, ProcedureName = "Hand check", IsPass = true, OperatorDate = Today + " 08:00:00" });
            // A step with no operator still shows in the trace and in the history.
            Assert.Equal("Hand check", svc.OpPlanExecutDetail_LoadBy("i4-tr-IC2", "").Single().Procedure);
            Assert.Contains(svc.Temp_Show_LoadbySN(Filter("InternalCode", "i4-tr-IC2"), l.Op), h => h.InfoValue == "Hand check");

            QlBadAcquisitionEx bad = Defect(l, c);
            // An open defect lists under its step name; once saved as repaired it leaves that list
            // and shows as a repair with result OK.
            Assert.Equal("Test", svc.Bad_LoadBy(c, "").Single()._Bad_GX);
            bad.IsRepair = true;
            svc.Edit2DB_QlBadAcquisitionEx(bad);
            Assert.Empty(svc.Bad_LoadBy(c, ""));
            Temp_ShowEx repair = svc.RepairInfo_LoadBy(c, "").Single();
            Assert.Equal(new[] { "OK", "Test", "i4-tr scanner" }, new[] { repair._Rep_Result, repair._Rep_Procedure, repair._Rep_Optr });
            // A second repaired defect on the same unit adds a second repair row, so both reasons
            // are listed.
            QlBadAcquisitionEx again = Defect(l, c);
            again.PoorReason = "loose";
            again.IsRepair = true;
            svc.Edit2DB_QlBadAcquisitionEx(again);
            Assert.Equal(new[] { "dark", "loose" }, svc.RepairInfo_LoadBy(c, "").Select(r => r._Rep_UnRepair).OrderBy(x => x));

            OpPackageDetailEx box = Pack(l, "i4-tr-SN1");
            // Packing info by internal code and SN gives the pallet, the work order and the line
            // name.
            Temp_ShowEx pack = svc.PackageInfo_LoadBy(c, "i4-tr-SN1").Single();
            Assert.Equal(new[] { box.PalletCode, "i4-tr-WO", "i4-tr line" }, new[] { pack._Pack_PalletCode, pack._Pack_WorOrder, pack._Pack_Line });
        }

        [Fact]
        public void Ate_SavesResultsAndTellsWhetherTheUnitPassed()
        {
            // Counts the detail rows first, since the table also holds rows from other tests.
            int lines = new OpAteTestDetailEx().LoadAll().Length;
            OpAteTestMainEx head = new OpAteTestMainEx();
            OpAteTestDetailEx[] rows = { new OpAteTestDetailEx(), new OpAteTestDetailEx() };
            svc.OpAteTestMainEx_SaveOne(head);
            svc.OpAteTestDetailEx_SaveOne(rows);
            svc.OpAteTestMainEx_SaveOne(head); // stored rows saved again: nothing to write, no fault
            svc.OpAteTestDetailEx_SaveOne(rows);
            // Only the first saves add rows, two more than before.
            Assert.Equal(lines + 2, new OpAteTestDetailEx().LoadAll().Length);

            Add(new AtetestEx { InternalCode = "i4-ate", ProductType = "T1", IsPass = false, CreateDate = Today + " 09:00:00" },
                new AtetestEx { InternalCode = "i4-ate", ProductType = "T1", IsPass = true, CreateDate = Today + " 10:00:00" });
            // True for T1 after a failed and a later passed result; false for a product type or
            // unit with no result.
            Assert.True(svc.GetAteStatus("i4-ate", "T1"));
            Assert.False(svc.GetAteStatus("i4-ate", "T2"));
            Assert.False(svc.GetAteStatus("i4-none", "T1"));
        }

        [Fact]
        public void RoutingLookup_StepsByOrderAndUnit()
        {
            Line l = NewLine("i4-rt", 1);
            // Order 2 of the routing is the step on bench W2.
            Assert.Equal("i4-rt-W2", svc.BoRoutingProcedureEx_LoadByRouting(l.Routing.ID, 2).Single().WorkPartCode);
            Online(l, 0, "i4-rt-IC1");
            // Once the unit is on line, its routing steps are found from the internal code alone,
            // in order.
            Assert.Equal(l.Steps.Select(s => s.ID), svc.BoRoutingProcedureEx_LoadByInternal("i4-rt-IC1").Select(s => s.ID));
        }

        [Fact]
        public void Plans_ByLineAndDate_ImportedPlansAndStartTime()
        {
            Line l = NewLine("i4-pl", 1);
            Assert.Equal("i4-pl-WO", svc.GetPlAssemblyPlanDetailEx_LoadByLineAndDate(Today, l.AssemblyLine.ID).Single().WorOrder);
            svc.ImpPlan_Save(new ImpPlanEx { AssemblyDate = Today, WorOrder = "i4-imp", Quantity = 7 });
            Assert.Contains(svc.ImpPlan_LoadAll(l.Op), p => p.WorOrder == "i4-imp" && p.Quantity == 7);
            // Deletes every imported plan, so the list is empty afterwards.
            svc.ImpPlan_DeldAll(l.Op);
            Assert.Empty(svc.ImpPlan_LoadAll(l.Op));

            Online(l, 0, "i4-pl-IC1");
            // Stamps today as the real start of the unit's plan.
            svc.PlAssemblyPlanDetailEx_ModifyTime("i4-pl-IC1");
            Assert.StartsWith(Today, svc.plAssemblyPlanDetail_Load("i4-pl-IC1").RealStartDate);
        }

        [Fact]
        public void Defects_SavedListedMarkedAndRepaired()
        {
            Line l = NewLine("i4-bad", 1);
            const string c = "i4-bad-IC1";
            string p2 = l.Steps[1].boProcedureID.ToString();
            Online(l, 0, c);
            QlBadAcquisitionEx bad = Defect(l, c);
            // ByInternal2 lists the unit's unrepaired defects.
            Assert.Equal("dark", svc.QlBadAcquisitionEx_ByInternal2(c).Single().PoorReason);
            // Takes the procedure ID as a string and marks that step's row with RepairMarket "1".
            svc.SetRepairMarket(p2, c);
            Assert.Equal("1", svc.GetCurrentWorkSerial(p2, c).Single().RepairMarket);

            bad.IsRepair = true;
            svc.Edit2DB_QlBadAcquisitionEx(bad);
            // Once repaired, the defect leaves ByInternal2 but stays in ByInternal with today's
            // repair time.
            Assert.Empty(svc.QlBadAcquisitionEx_ByInternal2(c));
            Assert.StartsWith(Today, svc.QlBadAcquisitionEx_ByInternal(c).Single().RepairTime);
        }

        [Fact]
        public void Oqc_LinesOfAPalletAndBadSteps()
        {
            Line l = NewLine("i4-oqc", 2);
            // Only IC2 goes on line, so only it has step rows.
            Online(l, 0, "i4-oqc-IC2");
            svc.OQCSave(new QlCheckMainEx { PalletCode = "i4-PAL", WorOrder = "i4-oqc-WO", AssemblyLineName = "i4-oqc line" }, new[] {
                new QlCheckParEx { InternalCode = "i4-oqc-IC1", SNCode = "i4-oqc-SN1", IsCheckOk = true },
                new QlCheckParEx { InternalCode = "i4-oqc-IC2", SNCode = "i4-oqc-SN2", IsCheckOk = false } });
            Filter f = Filter("StartDate", DateTime.Today, "EndDate", DateTime.Today, "PalletCode", "i4-PAL", "AssembleLine", l.AssemblyLine);
            // Filtered by today, pallet and line; parts come in SN order.
            Assert.Equal(new[] { "i4-oqc-SN1", "i4-oqc-SN2" }, svc.QlCheckParEx_LoadAll(f, l.Op).Select(p => p.SNCode));
            Assert.Contains(svc.QlCheckParEx_LoadAll(null, l.Op), p => p.SNCode == "i4-oqc-SN1");
            // The failed unit returns its two step rows and the passed unit none.
            Assert.Equal(2, svc.GetOQC_Bad("", "i4-oqc-IC2").Length);
            Assert.Empty(svc.GetOQC_Bad("", "i4-oqc-IC1"));
        }

        [Fact]
        public void PrintData_OfTheUnitAndColourBoxPrints()
        {
            NewLine("i4-prt", 2);
            Assert.Equal("i4-prt-SN1", svc.GetPrintInfo_ByInternal("i4-prt-IC1").Single().SNCode);
            // SN2 was bound with ColorBoxPrintNum 2; an unknown SN gives 0.
            Assert.Equal(2, svc.GetColorBoxPrintNum("i4-prt-SN2"));
            Assert.Equal(0, svc.GetColorBoxPrintNum("i4-none"));
        }

        [Fact]
        public void Packing_BoxesPalletCodesAndSNs()
        {
            Line l = NewLine("i4-pk", 1);
            OpPackageDetailEx box = Pack(l, "i4-pk-SN1");
            // Each call makes a new pallet code.
            Assert.NotEqual(box.PalletCode, svc.BaPalletCodeEx_CreatePalletCode());
            svc.OpPackageDetailEx_Save(new OpPackageDetailEx { PackMainID = box.PackMainID, BoxNumber = 2 }, true);
            svc.OpPackageDetailEx_Save(new OpPackageDetailEx { PackMainID = box.PackMainID, BoxNumber = 3 }, true);
            OpPackageDetailEx[] ends = svc.LoadByMaxAndMinByPackMainId(box.PackMainID);
            // Only the first and last box of the main come back: numbers 1 and 3.
            Assert.Equal(new[] { 1, 3 }, ends.Select(b => b.BoxNumber));
            box.IsHasPrint = true;
            // Saving with false updates box 1 in place.
            svc.OpPackageDetailEx_Save(box, false);
            Assert.True(svc.LoadByMaxAndMinByPackMainId(box.PackMainID)[0].IsHasPrint);

            // Finds the child between the first and last box IDs, and also by the box ID alone.
            Assert.Equal("i4-pk-SN1", svc.GetChildByPackDetailId(ends[0].ID, ends[1].ID).Single().SNCode);
            Assert.Equal("i4-pk-SN1", svc.GetChildByPackageCode(box.ID).Single().SNCode);
            // True only when the SN lies in a box with that pallet code.
            Assert.True(svc.CompareSNandPalletCode("i4-pk-SN1", box.PalletCode));
            Assert.False(svc.CompareSNandPalletCode("i4-pk-SN2", box.PalletCode));
        }

        [Fact]
        public void Weights_ByDayLineAndWorkOrder()
        {
            Line l = NewLine("i4-wt", 1);
            Online(l, 0, "i4-wt-IC1");
            Add(new OpProductWeightEx { SNCode = "i4-wt-SN1", Weight = 1.25m, CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            // Filters by today, line entity and work order; the unit's plan links the SN to the
            // line and the order.
            Filter f = Filter("StartDate", DateTime.Today, "EndDate", DateTime.Today, "AssembleLine", l.AssemblyLine, "WorOrder", "i4-wt-WO");
            Assert.Equal(1.25m, svc.OpProductWeightEx_LoadAll(f, l.Op).Single().Weight);
            // Replaces the WorOrder value, the fourth item, with an unknown order.
            f.FilterItems[3].Value = "i4-none";
            Assert.Empty(svc.OpProductWeightEx_LoadAll(f, l.Op));
        }
    }
}
