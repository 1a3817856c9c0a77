/*
 * Exercises the handheld, quality, warehouse, plan and packing calls of svc against the fixture's
 * database. Each test seeds its own rows through Add and reads the returned IDs. It uses codes
 * that start with "i7-" and fixed or current dates, so that queries over the shared database match
 * only its own rows. Plan builds a line, two procedures, a routing, two work parts, two ordered
 * steps and a plan of quantity 5. StationUnit adds a station execution header with two step rows.
 * Most tests chain several calls and assert the state between them, so the order of the calls
 * inside a test matters.
 */
using System;
using System.Linq;
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>Jobs 15, 20, 27, 37, 38 and WebServiceEx.Handheld.cs's methods of jobs 16, 19, 24, 26, 28, 29, 31, 33.</summary>
    public class HandheldWarehouseTests : ServiceTest
    {
        /// <summary>
        /// The value is computed once when the class loads, so every test in a run uses the same
        /// date string, even if the run crosses midnight.
        /// </summary>
        private static readonly string Today = DateTime.Today.ToString("yyyy-MM-dd");

        /// <summary>A plan of work order wo on a new line, and its routing of two steps at two benches.</summary>
        private (PlAssemblyPlanDetailEx, BoRoutingEx, BoRoutingProcedureEx[], BoWorkPartEx[]) Plan(string wo)
        {
            // The line's Name becomes wo + " line", for example "i7-OQ line", and the OQC test
            // filters by that name.
            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = wo, Name = wo + " line" })[0];
            BoProcedureEx[] p = Add(new BoProcedureEx { Code = wo + "-P1", Name = "Solder" }, new BoProcedureEx { Code = wo + "-P2", Name = "Inspect" });
            BoRoutingEx r = Add(new BoRoutingEx { RoutingName = wo })[0];
            BoWorkPartEx[] w = Add(new BoWorkPartEx { WorkPartCode = wo + "-W1" }, new BoWorkPartEx { WorkPartCode = wo + "-W2" });
            // Step s[0] has OrderNum 1 and step s[1] has OrderNum 2, each with its own work part.
            // The tests index these arrays to pick the first or second step.
            BoRoutingProcedureEx[] s = Add(new BoRoutingProcedureEx { boRoutingID = r.ID, boProcedureID = p[0].ID, OrderNum = 1, WorkPartID = w[0].ID },
                new BoRoutingProcedureEx { boRoutingID = r.ID, boProcedureID = p[1].ID, OrderNum = 2, WorkPartID = w[1].ID });
            // The plan is dated Today and has Quantity 5 on the new line. The routing, steps and
            // work parts are returned with it so callers can pass them to the save calls.
            return (Add(new PlAssemblyPlanDetailEx { AssemblyDate = Today, AssemblyLineID = line.ID, Quantity = 5, WorOrder = wo })[0], r, s, w);
        }

        [Fact]
        public void OperatorCards_SavedInPlaceListedByDayAndRange_ExceptionsByCard()
        {
            svc.OpUserCardInputEx_SaveOne(new OpUserCardInputEx { AssemblyDate = "2019-07-15", AssemblyLineID = 715 });
            OpUserCardInputEx card = svc.OpUserCardInputEx_LoadByAssemblyDate("2019-07-15", 715).Single();
            svc.OpUserCardInputEx_SaveOne(card);
            Assert.Equal(card.ID, svc.OpUserCardInputEx_LoadByDateAndLine("2019-07-14", "2019-07-15", 715).Single().ID);

            svc.OpUserCardAuidtEx_UserCardAuidtSave(new OpUserCardAuidtEx { AssemblyDate = "2019-07-15", AssemblyLineID = 715 });
            Assert.Single(svc.OpUserCardAuidtEx_LoadByDateAndLine("2019-07-15", "2019-07-15", 715));

            // Both records fall on the same day, and Bob's is at 23:30. The query with EndDate
            // equal to that day must still return it, so the end bound covers the whole day. The
            // empty UserName leaves the card code as the only narrowing term.
            Add(new OpExpetionDatetimeEx { UserName = "i7-Ann", CardCode = "i7-C1", CreateDate = "2019-07-15 09:00:00" },
                new OpExpetionDatetimeEx { UserName = "i7-Bob", CardCode = "i7-C2", CreateDate = "2019-07-15 23:30:00" });
            DateTime day = new DateTime(2019, 7, 15);
            Assert.Equal("i7-Bob", svc.OpExpetionDatetime_LoadAll(Filter("StartDate", day, "EndDate", day, "UserName", "", "CardCode", "i7-C2"), "").Single().UserName);
        }

        [Fact]
        public void Handheld_ValidatesSavesPassesAndCountsAUnit()
        {
            var (plan, r, s, w) = Plan("i7-HH");
            // The login "i7-hh" passed to the saves exists here. The rework test uses the unknown
            // login "nobody", and its row ends up with OperatorID 0.
            Add(new SyUserEx { LoginID = "i7-hh" });

            // These are the asserted codes: 0 for step 1 and 2 for step 2 before anything is saved
            // for unit i7-HH1. After step 1 is saved, the step 1 check returns 1.
            Assert.Equal(0, svc.WorkOrderOnline_ValidateHH("i7-HH1", 1, r));
            Assert.Equal(2, svc.WorkOrderOnline_ValidateHH("i7-HH1", 2, r));
            svc.OperationManager_SaveToDBHH(plan, r, s[0], w[0], "i7-HH1", "i7-hh");
            Assert.Equal(1, svc.WorkOrderOnline_ValidateHH("i7-HH1", 1, r));
            // One row comes back per step, in step order. Only the first row has passed so far.
            Assert.Equal(new[] { true, false }, svc.GetAllProcedureHH("i7-HH1").Select(d => d.IsPass));
            // An empty string means there is no message for step 2 once step 1 has passed. The
            // rework test shows the message that appears when it has not.
            Assert.Equal("", svc.WorkOrderAssy_Validate1HH("i7-HH1", 2));
            Assert.Equal(2, svc.OperationManager_LoadByInternalCodeAndOrderNumHH("i7-HH1", 2, "i7-HH-W2"));
            // The finish count stays 0 until the last step of the unit passes.
            Assert.Equal(0, svc.OpPlanExecutMainHHEx_GetFinishCount(plan.ID));

            // The second step is recorded with UpdateToDBHH rather than a second SaveToDBHH. After
            // it, the unit counts as finished, and both per-line counters show 1.
            svc.OperationManager_UpdateToDBHH(plan, r, s[1], w[1], "i7-HH1", "i7-hh");
            Assert.True(svc.GetCurrentWorkSerialHH(s[1].boProcedureID.ToString(), "i7-HH1").Single().IsPass);
            Assert.Equal(1, svc.OpPlanExecutMainHHEx_GetFinishCount(plan.ID));
            Assert.Equal(1, svc.WorkCountQuantity_LoadAtAssemblyHH("i7-HH", s[1].boProcedureID));
            Assert.Equal(1, svc.WorkCountQuantity_OnlineHH("i7-HH"));
        }

        [Fact]
        public void Handheld_ReworkSavesRetireCurrentRowsAndMarkRepair()
        {
            var (plan, r, s, w) = Plan("i7-RW");
            string p1 = s[0].boProcedureID.ToString(), p2 = s[1].boProcedureID.ToString();

            // An unknown login leaves OperatorID at 0. This save marks the step 1 row as a repair
            // that has not passed.
            svc.OperationManager_SaveToDB2HH(plan, r, s[0], w[0], "i7-RW1", "nobody");
            OpPlanExecutDetailHHEx first = svc.GetCurrentWorkSerialHH(p1, "i7-RW1").Single();
            Assert.True(first.IsRepair && !first.IsPass);
            Assert.Equal(0, first.OperatorID);
            // The message for step 2 names the first procedure, "Solder", because that procedure
            // has not passed.
            Assert.Equal("前工序【Solder】未过序\r\n", svc.WorkOrderAssy_Validate1HH("i7-RW1", 2));

            // After ModifyAndNew at step 1, the list still has two rows, and the first one now
            // passes.
            svc.OpPlanExecutDetailHHEx_ModifyAndNew(plan, r, s[0], w[0], "i7-RW1", "");
            Assert.Equal(new[] { true, false }, svc.GetAllProcedureHH("i7-RW1").Select(d => d.IsPass));
            // SaveToDB3HH at step 2 puts the repair flag on the second row only.
            svc.OperationManager_SaveToDB3HH(plan, r, s[1], w[1], "i7-RW1", "");
            Assert.Equal(new[] { false, true }, svc.GetAllProcedureHH("i7-RW1").Select(d => d.IsRepair));

            // A row at step 2 with ExtendOne and ExtendTwo set to "1" is what GetOQC_BadHH then
            // finds. The row count goes from 2 to 3 with this row and to 4 after OQCBadHH. The
            // unit still does not count as finished.
            Add(new OpPlanExecutDetailHHEx { PlanExecutMainID = first.PlanExecutMainID, ProcedureID = s[1].boProcedureID, ExtendOne = "1", ExtendTwo = "1", TS = DateTime.Today });
            Assert.Single(svc.GetOQC_BadHH(p2, "i7-RW1"));
            svc.OperationManager_OpPlanExecuteDetailEx_OQCBadHH(plan, r, s[1], w[1], "i7-RW1", "");
            Assert.Equal(4, svc.GetAllProcedureHH("i7-RW1").Length);
            Assert.Equal(0, svc.OpPlanExecutMainHHEx_GetFinishCount(plan.ID));
        }

        [Fact]
        public void CompleteRpt_ReachesU9AndItsAnswerIsStoredOnTheHeader()
        {
            QlCheckMainEx added = Add(new QlCheckMainEx { PalletCode = "i7-PAL27", WorOrder = "i7-WO27", Quantity = 3, CreateDate = "2019-07-27 08:00:00" })[0];
            // Only the ID is set on the probe, and the four leading strings are empty. The header
            // that comes back is the one passed to the report call.
            QlCheckMainEx header = (QlCheckMainEx)svc.WS_LoadByID("", "", "", "", new QlCheckMainEx { ID = added.ID });

            // The answer text is expected to contain the work order i7-WO27, the quantity 3, and
            // the fixed WG01 and 1001 values.
            string answer = svc.QualityManager_CreateCompleteRpt(header, "i7-WO27", 3);
            Assert.Contains("：工单i7-WO27，数量3，单据类型WG01，组织1001", answer);

            // Reloading the header shows that the call set IsComit and kept the answer text in
            // Item1.
            QlCheckMainEx stored = (QlCheckMainEx)svc.WS_LoadByID("", "", "", "", new QlCheckMainEx { ID = added.ID });
            Assert.True(stored.IsComit);
            Assert.Equal(answer, stored.Item1);
        }

        [Fact]
        public void CompleteRpt_RefusedLoginThrowsAndLeavesTheHeader()
        {
            QlCheckMainEx header = Add(new QlCheckMainEx { PalletCode = "i7-PAL28", CreateDate = "2019-07-28 08:00:00" })[0];
            // U9Config.Instance is shared by every test. The finally block restores the password
            // even if the assertion fails, so later U9 calls can still log in.
            string password = U9Config.Instance.U9PassWord;
            U9Config.Instance.U9PassWord = "wrong";
            try
            {
                // Assert.Throws matches the exact type Exception, not a subclass of it.
                Exception ex = Assert.Throws<Exception>(() => svc.QualityManager_CreateCompleteRpt(header, "i7-WO28", 1));
                Assert.Contains("登录U9", ex.Message);
            }
            finally
            {
                U9Config.Instance.U9PassWord = password;
            }
            // After the refused login, the header is reloaded and must still have IsComit false.
            Assert.False(((QlCheckMainEx)svc.WS_LoadByID("", "", "", "", header)).IsComit);
        }

        [Fact]
        public void IncomingDefectsAndFullBoards_SavedAndQueried()
        {
            // One row is saved singly and two are saved in bulk. LoadUnion over the 30th to the
            // 31st returns L1 and L2, including L2 with its 10:00 time, but not L3 dated August 1.
            svc.QlBadRegisterEx_SaveToDB(new QlBadRegisterEx { Added = true, RecordDate = "2019-07-30", MaterialCode = "i7-RM1", LotNumber = "i7-L1" });
            svc.QlBadRegisterEx_SaveMoreToDB(new[] { new QlBadRegisterEx { Added = true, RecordDate = "2019-07-31 10:00:00", MaterialCode = "i7-RM2", LotNumber = "i7-L2" },
                new QlBadRegisterEx { Added = true, RecordDate = "2019-08-01", MaterialCode = "i7-RM2", LotNumber = "i7-L3" } }.ToList());
            Assert.Equal(new[] { "i7-L1", "i7-L2" }, svc.QlBadRegisterEx_LoadUnion("2019-07-30", "2019-07-31", "", "").Select(b => b.LotNumber));
            DateTime from = new DateTime(2019, 7, 30), to = new DateTime(2019, 8, 1);
            // The Filter range of 30 July to 1 August, narrowed to material i7-RM2, returns L2 and
            // L3 in date order.
            Assert.Equal(new[] { "i7-L2", "i7-L3" }, svc.QlBadRegisterEx_Query(Filter("StartDate", from, "EndDate", to, "MaterialCode", "i7-RM2"), "").Select(b => b.LotNumber));

            // The third entry of the list is used in two places: its showValue text is saved as
            // the Yield of CARD2, and the entry itself is passed as the Yield filter. CARD1, saved
            // with "空板", is not matched.
            ShowValue finished = svc.Yield_LoadAll("")[2];
            svc.QlFullBoardMainEx_SaveToDB(new QlFullBoardMainEx { Added = true, RecordDate = "2019-07-30", CardNo = "i7-CARD1", Yield = "空板" });
            svc.QlFullBoardDetailEx_SaveMoreToDB(new QlFullBoardMainEx { Added = true, RecordDate = "2019-07-30", FacNumber = "F", LevelCode = "A", CardNo = "i7-CARD2", Yield = finished.showValue },
                new[] { new QlFullBoardDetailEx(), new QlFullBoardDetailEx() }.ToList());
            QlFullBoardMainEx board = svc.QlFullBoardMainEx_Query(Filter("StartDate", from, "EndDate", from, "Yield", finished), "").Single();
            Assert.Equal("i7-CARD2", board.CardNo);
            // Details are counted by MainID because LoadAll may return rows that belong to other
            // headers.
            Assert.Equal(2, svc.QlFullBoardDetail_LoadAll(board, "").Count(d => d.MainID == board.ID));
        }

        [Fact]
        public void Warehouses_TreeLocationsAndLabelPrints()
        {
            BaWarehouseEx[] wh = Add(new BaWarehouseEx { Code = "i7-WH1", Name = "Raw" }, new BaWarehouseEx { Code = "i7-WH2", Name = "Finished" });
            BaWarehousePositionEx[] pos = Add(new BaWarehousePositionEx { WarehouseID = wh[0].ID }, new BaWarehousePositionEx { WarehouseID = wh[1].ID });

            // Each child node of the tree stands for one warehouse, carries the warehouse ID, and
            // has the warehouse code as its Name.
            QueryTreeNode node = svc.BaWarehouseTree_LoadAll("").ChildNodes.Single(n => n.ID == wh[1].ID);
            Assert.Equal("i7-WH2", node.Name);
            Assert.Equal(pos[1].ID, svc.BaWarehousePosition_LoadAll(node, "").Single().ID);
            // A node with ID -1 is expected to list positions across warehouses, including the
            // position of i7-WH1.
            Assert.Contains(svc.BaWarehousePosition_LoadAll(new QueryTreeNode { ID = -1 }, ""), p => p.ID == pos[0].ID);
            // The ?? "" keeps StartsWith from being called on a warehouse that has no code.
            Assert.Equal(2, svc.BaWarehouseEx_LoadAll().Count(w => (w.Code ?? "").StartsWith("i7-WH")));
            Assert.Equal(pos[0].ID, svc.BaWarehousePositionEx_GetInf("i7-WH1").Single().ID);

            // The same position is printed twice with user 38. PrintNum then reads 2, so each call
            // adds one.
            svc.BaWarehousePositionEx_UpdatePrintMsg(pos[0].ID, new SyUserEx { ID = 38 });
            svc.BaWarehousePositionEx_UpdatePrintMsg(pos[0].ID, new SyUserEx { ID = 38 });
            Assert.Equal(2, svc.BaWarehousePositionEx_GetInfByID(pos[0].ID).Single().PrintNum);
        }

        [Fact]
        public void Plans_ForFgAndLinesByDay_NextListNumber()
        {
            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = "i7-PL" })[0];
            // The stored ListNo 20190716007 makes CreateListNo for that date return 20190716008,
            // one past it.
            PlAssemblyPlanDetailEx plan = Add(new PlAssemblyPlanDetailEx { AssemblyDate = "2019-07-16", AssemblyLineID = line.ID, WorOrder = "i7-WO16", ListNo = "20190716007" })[0];
            Assert.Equal(plan.ID, svc.PlAssemblyPlanDetailEx_GetPlanByDateAndLineForFG("2019-07-16", line.ID).Single().ID);
            Assert.Equal(plan.ID, svc.PlAssemblyPlanDetailEx_ForDayAssemblyLine(line.ID, "i7-WO16", "2019-07-15", "2019-07-16").Single().ID);
            // The pack-line query for the 17th to the 18th matches no plan, because the only plan
            // is dated the 16th.
            Assert.Empty(svc.PlAssemblyPlanDetailEx_ForDayPackLine(line.ID, "", "2019-07-17", "2019-07-18"));
            Assert.Equal("20190716008", svc.PlAssemblyPlanDetailEx_CreateListNo("2019-07-16"));
        }

        /// <summary>A station unit of plan at two steps, the first passed.</summary>
        private void StationUnit(PlAssemblyPlanDetailEx plan, BoRoutingProcedureEx[] s, string code)
        {
            // The header is dated Today. Step 1 is passed at 08:00 and step 2 is left open, so the
            // whole unit is not finished.
            OpPlanExecutMainEx main = Add(new OpPlanExecutMainEx { InternalCode = code, AssemblyPlanDetailID = plan.ID, CreateDate = Today })[0];
            Add(new OpPlanExecutDetailEx { PlanExecutMainID = main.ID, ProcedureID = s[0].boProcedureID, OrderNum = 1, IsPass = true, PassTime = Today + " 08:00:00", ExtendOne = "0", TS = DateTime.Today },
                new OpPlanExecutDetailEx { PlanExecutMainID = main.ID, ProcedureID = s[1].boProcedureID, OrderNum = 2, ExtendOne = "0", TS = DateTime.Today });
        }

        [Fact]
        public void StationUnit_UpdateSnwgPassesEveryOpenStep()
        {
            var (plan, r, s, w) = Plan("i7-WG");
            StationUnit(plan, s, "i7-WG1");
            StationUnit(plan, s, "i7-WG2");
            // Only i7-WG1 is updated, and the finish count becomes 1. So updateSNWG passes the
            // open step of that unit and leaves i7-WG2 unfinished.
            svc.OpPlanExecutDetailEx_updateSNWG("i7-WG1");
            Assert.Equal(1, svc.OpPlanExecutMainEx_GetFinishCount(plan.ID));
        }

        [Fact]
        public void Counters_FinishedAndPassedInATimeWindow()
        {
            var (plan, r, s, w) = Plan("i7-DZ");
            StationUnit(plan, s, "i7-DZ1");
            Assert.Equal(0, svc.OpPlanExecutMainEx_GetFinishCount(plan.ID));
            // DateTime.MinValue and DateTime.MaxValue make the window exclude nothing. The passed
            // first step counts 1, and the open second step counts 0 packages.
            Assert.Equal(1, svc.OpPlanExecutMainEx_GetFinishCount_DZKB(plan.ID, s[0].boProcedureID, DateTime.MinValue, DateTime.MaxValue));
            Assert.Equal(0, svc.GetPackageCountByRouting_DZKB(plan.ID, s[1].boProcedureID, DateTime.MinValue, DateTime.MaxValue));
        }

        [Fact]
        public void OqcResults_PerWorkOrderWithPassRate()
        {
            var (plan, r, s, w) = Plan("i7-OQ");
            StationUnit(plan, s, "i7-OQ1");
            StationUnit(plan, s, "i7-OQ2");
            Add(new QlCheckParEx { InternalCode = "i7-OQ1", IsCheckOk = true, CreateDate = "2019-07-26 09:00:00" },
                new QlCheckParEx { InternalCode = "i7-OQ2", IsCheckOk = false, CreateDate = "2019-07-26 10:00:00" });
            // The line name "i7-OQ line" comes from Plan. There are two checks, one OK and one
            // not, so PassRate is 1 / 2 × 100 = 50.
            OqcCheckResult result = svc.OqcCheckResult_LoadByDate("2019-07-26", "2019-07-26", 0, 0, "i7-OQ line").Single();
            Assert.Equal("i7-OQ", result.WorOrder);
            Assert.Equal(new[] { 2, 1, 1 }, new[] { result.CheckQuantity, result.OkQuantity, result.NgQuantity });
            Assert.Equal(50m, result.PassRate);
        }

        [Fact]
        public void SnPairs_SavedDeletedBySnOrCode_ExternalPairsQueried()
        {
            svc.BaInternalAndSNCodeEx_Save(new BaInternalAndSNCodeEx { Added = true, InternalCode = "i7-IC28", SNCode = "i7-SN28" });
            // Each delete removes the whole pair. Deleting by SN leaves nothing to find by the
            // internal code, and deleting by the internal code leaves nothing to find by SN.
            Assert.True(svc.WS_Exist("", "", "", "", new BaInternalAndSNCodeEx { SNCode = "i7-SN28" }, "SNCode"));
            svc.BaInternalAndSNCodeEx_Del_SNCODE(new BaInternalAndSNCodeEx { SNCode = "i7-SN28" });
            Assert.False(svc.WS_Exist("", "", "", "", new BaInternalAndSNCodeEx { InternalCode = "i7-IC28" }, "InternalCode"));
            svc.BaInternalAndSNCodeEx_Save(new BaInternalAndSNCodeEx { Added = true, InternalCode = "i7-IC28", SNCode = "i7-SN28" });
            svc.BaInternalAndSNCodeEx_Del_INTERNAL(new BaInternalAndSNCodeEx { InternalCode = "i7-IC28" });
            Assert.False(svc.WS_Exist("", "", "", "", new BaInternalAndSNCodeEx { SNCode = "i7-SN28" }, "SNCode"));

            Add(new BaExSNAndInternalEx { InternalCode = "i7-EX1", SNCode = "i7-ESN1", CreateDate = "2019-07-28 08:00:00" },
                new BaExSNAndInternalEx { InternalCode = "i7-EX2", SNCode = "i7-ESN2", CreateDate = "2019-07-28 09:00:00" });
            DateTime day = new DateTime(2019, 7, 28);
            // The blank InternalCode leaves SNCode as the only narrowing term, so the query picks
            // EX2 out of that day's two rows.
            Assert.Equal("i7-EX2", svc.BaExSNAndInternalEx_Query(Filter("StartDate", day, "EndDate", day, "InternalCode", "", "SNCode", "i7-ESN2"), "").Single().InternalCode);
            Add(new BaExSNAndInternalEx { InternalCode = "i7-EX3", SNCode = "i7-ESN3", CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            // A null filter still returns the row stamped with the current time.
            Assert.Contains(svc.BaExSNAndInternalEx_Query(null, ""), x => x.InternalCode == "i7-EX3");
        }

        [Fact]
        public void Packing_RepackReplacesBoxes_LookupsByOrderPalletAndSn()
        {
            PlAssemblyPlanDetailEx plan = Add(new PlAssemblyPlanDetailEx { WorOrder = "i7-WO29", CustomerOrder = "i7-SO29" })[0];
            // The first save sets Added and stores box B09. The second save reuses the plan
            // without Added and sends boxes 1 and 2.
            svc.OperationManager_SaveToDBPack(new OpPackageMainEx { Added = true, AssemblyPlanDetailID = plan.ID },
                new[] { new OpPackageDetailEx { BoxNumber = 1, BoxBarcode = "i7-B09", PalletCode = "i7-PAL29" } });
            svc.OperationManager_SaveToDBPack(new OpPackageMainEx { AssemblyPlanDetailID = plan.ID },
                new[] { new OpPackageDetailEx { BoxNumber = 1, BoxBarcode = "i7-B10", PalletCode = "i7-PAL29" }, new OpPackageDetailEx { BoxNumber = 2, BoxBarcode = "i7-B11", PalletCode = "i7-PAL29" } });
            // Exactly one "max" box is expected: B11, with BoxNumber 2. The customer-order lookup
            // finds the same box.
            OpPackageDetailEx box = svc.OpPackageDetailEx_LoadMaxByErpNo("i7-WO29").Single();
            Assert.Equal("i7-B11", box.BoxBarcode);
            Assert.Equal(box.ID, svc.OpPackageDetailEx_LoadMaxBySoorder("i7-SO29").Single().ID);

            Add(new OpPackageChildEx { PackDetailID = box.ID, SNCode = "i7-SN29a" }, new OpPackageChildEx { PackDetailID = box.ID, SNCode = "i7-SN29b" });
            // Two SN children on a box of pallet i7-PAL29 give two entries. Looking up by one of
            // those SNs leads back to the plan.
            Assert.Equal(2, svc.OpPackageChildEx_LoadPalletCount("i7-PAL29").Length);
            Assert.Equal(plan.ID, svc.OpPackageMainEx_loadbySo("i7-SN29b").Single().AssemblyPlanDetailID);
        }

        [Fact]
        public void BarcodeTemplates_ByConditionAndFieldsByType()
        {
            BaBarcodeTypeEx type = Add(new BaBarcodeTypeEx { TypeCode = "i7-BOX" })[0];
            BaBarcodeTemplateEx[] t = Add(new BaBarcodeTemplateEx { TypeID = type.ID, TemplateCode = "i7-T1" }, new BaBarcodeTemplateEx { TypeID = type.ID, TemplateCode = "i7-T2" });
            Add(new BaBarcodeFieldEx { TypeID = type.ID });
            // Given the type code and the template code, with zeros in the two numeric slots, the
            // lookup returns only T2.
            Assert.Equal(t[1].ID, svc.BaBarcodeTemplateEx_LoadByCondition(0, "i7-BOX", 0, "i7-T2", "").Single().ID);
            Assert.Single(svc.BarcodeField_LoadByTypeID(type.ID));
        }

        [Fact]
        public void AteResults_ByBoardAndByLineAndWorkOrder()
        {
            Add(new AtetestEx { BSN = "i7-BSN1", LineName = "i7 ATE", WorOrder = "i7-WO33", CreateDate = "2019-07-23 08:00:00" },
                new AtetestEx { BSN = "i7-BSN2", LineName = "other", WorOrder = "i7-WO33", CreateDate = "2019-07-23 09:00:00" });
            Assert.Equal("i7 ATE", svc.AtetestEx_GetByTypeID("i7-BSN1").Single().LineName);
            DateTime day = new DateTime(2019, 7, 23);
            // Both rows share work order i7-WO33. The line object's Name, "i7 ATE", is what keeps
            // BSN2 out of the result.
            Filter f = Filter("StartDate", day, "EndDate", day, "WorOrder", "i7-WO33", "InternalCode", "", "AssembleLine", new BaAssemblyLineEx { Name = "i7 ATE" });
            Assert.Equal("i7-BSN1", svc.AtetestEx_LoadAll(f, "").Single().BSN);
            Add(new AtetestEx { BSN = "i7-BSN3", CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
            // A null filter still returns the row stamped with the current time.
            Assert.Contains(svc.AtetestEx_LoadAll(null, ""), a => a.BSN == "i7-BSN3");
        }
    }
}
