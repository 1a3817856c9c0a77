/*
 * Integration tests that drive the service's station-scan, defect, OQC, serial-number, packing,
 * label, batch, weight and work-order-change methods against the test database, then check the
 * stored rows through its load methods. Route builds a fresh line, product, plan and two-step
 * routing and leaves them in the shared fields. At hands those fields to a station method, so
 * Route must run before At in a test, and a later Route replaces what an earlier one left. Sn
 * builds a unit and asks for its serial number, and AssertNext checks that two such numbers share
 * a prefix and count up by one. Keys carry "i5-" plus a per-test tag, which keeps each test's rows
 * apart.
 */
using System;
using System.Linq;
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>Jobs 18, 23, 25, 26, 28, 29, 31 and the WebServiceEx.QualityPacking.cs methods of jobs 9, 10, 19, 30.</summary>
    public class QualityPackingTests : ServiceTest
    {
        /// <summary>
        /// Login used for every station call and load; Route adds a user with this login each time
        /// it runs.
        /// </summary>
        private const string Op = "i5-op";
        /// <summary>
        /// Set by Route and read by At and the tests; each Route call overwrites all four, which
        /// WorkOrderChange relies on by copying plan before its second Route.
        /// </summary>
        private PlAssemblyPlanDetailEx plan;
        private BoRoutingEx routing;
        /// <summary>
        /// steps[i] runs on bench parts[i], so At indexes both arrays with the same i.
        /// </summary>
        private BoRoutingProcedureEx[] steps;
        private BoWorkPartEx[] parts;

        /// <summary>A plan of material on a new line, with a two-step routing (Assemble at bench 1, Test at bench 2).</summary>
        private void Route(string tag, string material = "i5-MAT")
        {
            Add(new SyUserEx { LoginID = Op });
            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = "i5-L" + tag, Name = "i5-Line " + tag })[0];
            BaMaterialEx mat = Add(new BaMaterialEx { MaterialCode = material, IsProduct = true })[0];
            // Quantity 25 is the plan size that the packing test divides into boxes of 10.
            plan = Add(new PlAssemblyPlanDetailEx { WorOrder = "i5-WO" + tag, AssemblyDate = "2024-05-08", AssemblyLineID = line.ID, MaterialID = mat.ID, MaterialCode = material, Quantity = 25 })[0];
            BoProcedureEx[] procs = Add(new BoProcedureEx { Code = "i5-P1", Name = "Assemble" }, new BoProcedureEx { Code = "i5-P2", Name = "Test" });
            parts = Add(new BoWorkPartEx { WorkPartCode = "i5-B1" }, new BoWorkPartEx { WorkPartCode = "i5-B2" });
            routing = Add(new BoRoutingEx { ProductID = mat.ID, RoutingName = "i5-R" + tag })[0];
            // The second step carries MaterialCode "i5-OTHER", unlike the default plan material,
            // so the variants ending in 10 leave it out (one row in the repair test). A plan of
            // material "i5-OTHER", as in the OQC test, matches it, so there both steps count.
            steps = Add(new BoRoutingProcedureEx { boRoutingID = routing.ID, boProcedureID = procs[0].ID, OrderNum = 1, WorkPartID = parts[0].ID },
                new BoRoutingProcedureEx { boRoutingID = routing.ID, boProcedureID = procs[1].ID, OrderNum = 2, WorkPartID = parts[1].ID, MaterialCode = "i5-OTHER" });
        }

        /// <summary>
        /// Shaped like the service's station methods so At can take them as method groups; station
        /// methods whose count the test checks are called directly instead.
        /// </summary>
        private delegate void StationCall(PlAssemblyPlanDetailEx p, BoRoutingEx r, BoRoutingProcedureEx s, BoWorkPartEx w, string code, string login);

        /// <summary>Calls a station method for the unit at step i of the routing.</summary>
        private void At(int i, StationCall call, string code)
        {
            // Passes the step and bench at the same index, always under the login Op.
            call(plan, routing, steps[i], parts[i], code, Op);
        }

        [Fact]
        public void InternalCodes_PublishListAndDeleteByWorkOrder()
        {
            // The expected codes show the third argument as a count: calls with 2 and 1 give three
            // ten-character codes numbered on from one another, and Publish1 with 12 as its last
            // argument gives one twelve-character code.
            svc.BaInternalCodePublish_Publish("I5", "2024-05-06", 2, 1);
            svc.BaInternalCodePublish_Publish("I5", "2024-05-06", 1, 1);
            svc.BaInternalCodePublish_Publish1("I5", "2024-05-06", 1, 1, 12);
            string[] codes = svc.BaInternalPublish_GetByDate("2024-05-06").Where(c => c.ProviderCode == "I5").Select(c => c.InternalCode).OrderBy(c => c).ToArray();
            Assert.Equal(new[] { "NE6I50000001", "NE6I500001", "NE6I500002", "NE6I500003" }, codes);
            // The 9:00 time in the filter value does not narrow the match: all four codes of that
            // day are counted.
            Assert.Equal(4, svc.BaInternalPublish_LoadAll(Filter("Date", new DateTime(2024, 5, 6, 9, 0, 0)), Op).Count(c => c.ProviderCode == "I5"));

            Add(new BaInternalCodePublishEx { InternalCode = "i5-D1", WorOrder = "i5-WODEL", LineID = 3, PublishDate = "2024-05-05" },
                new BaInternalCodePublishEx { InternalCode = "i5-D2", WorOrder = "i5-WODEL", LineID = 4, PublishDate = "2024-05-05" });
            // Deletes by work order and LineID 3 together, so the code on LineID 4 under the same
            // order is kept.
            svc.DeleteWorOrder("i5-WODEL", 3);
            Assert.Equal("i5-D2", svc.BaInternalPublish_GetByDate("2024-05-05").Single(c => c.WorOrder == "i5-WODEL").InternalCode);
        }

        [Fact]
        public void StationScan_SavesStepsValidatesOrderAndPasses()
        {
            Route("19");
            // Scanning at the first step records both routing steps and passes only the scanned
            // one.
            At(0, svc.OperationManager_SaveToDB1, "i5-U19");
            Assert.Equal(new[] { true, false }, svc.GetAllProcedure("i5-U19").Select(d => d.IsPass).ToArray());
            Assert.Equal(plan.ID, svc.PlAssemblyPlanDetail_GetPlanByInternalCode("i5-U19").Single().ID);
            // Validation at order 3 reports the second step, Test, as still open, with the step
            // name in brackets.
            Assert.Contains("前工序【Test】未过序", svc.WorkOrderAssy_Validate1("i5-U19", 3));

            // Passing Test returns 1 and turns the validation result into an empty string; a code
            // with no rows returns 0.
            Assert.Equal(1, svc.OperationManager_UpdateToDB(plan, routing, steps[1], parts[1], "i5-U19", Op));
            Assert.Equal("", svc.WorkOrderAssy_Validate1("i5-U19", 3));
            Assert.Equal(0, svc.OperationManager_UpdateToDB(plan, routing, steps[1], parts[1], "i5-none", Op));
        }

        [Fact]
        public void StationScan_RepairRedoAndMaterialStepVariants()
        {
            Route("19b");
            // SaveToDB2 marks the scanned first step for repair without passing either step.
            At(0, svc.OperationManager_SaveToDB2, "i5-U19b");
            OpPlanExecutDetailEx[] rows = svc.GetAllProcedure("i5-U19b");
            Assert.Equal(new[] { true, false }, rows.Select(d => d.IsRepair).ToArray());
            Assert.True(rows.All(d => !d.IsPass));

            // SaveToDB3 at the second step moves the repair mark onto that step.
            At(1, svc.OperationManager_SaveToDB3, "i5-U19b");
            rows = svc.GetAllProcedure("i5-U19b");
            Assert.Equal(new[] { false, true }, rows.Select(d => d.IsRepair).ToArray());

            // "i5-U19c" has no rows yet; SaveToDB10 skips the second step because its material
            // differs from the plan's, so the single row is both first and last step and is
            // already passed.
            Assert.Equal(1, svc.OperationManager_SaveToDB10(plan, routing, steps[0], parts[0], "i5-U19c", Op));
            OpPlanExecutDetailEx only = svc.GetAllProcedure("i5-U19c").Single();
            Assert.True(only.IsPass && only.F_IsFirstProcedure == 1 && only.F_IsLastProcedure == 1);
        }

        [Fact]
        public void Defects_SaveMarkRepairAndList()
        {
            Route("25");
            // Two-level defect tree: root at layer 1 with PID -1 and a child at layer 2 under it;
            // the lookup by layer and parent returns only the child.
            SyQPoorEx root = Add(new SyQPoorEx { Code = "i5-Q", Layer = 1, PID = -1 })[0];
            SyQPoorEx bridge = Add(new SyQPoorEx { Code = "i5-Q1", Layer = 2, PID = root.ID })[0];
            Assert.Equal(bridge.ID, svc.SyQPoor_LoadByLayerAndPID(2, root.ID).Single().ID);

            At(0, svc.OperationManager_SaveToDB1, "i5-U25");
            QlBadAcquisitionEx qc = new QlBadAcquisitionEx { InternalCode = "i5-U25", ProcedureID = steps[0].boProcedureID, WorkPartID = parts[0].ID,
                FirstPoor = root.ID, SecondPoor = bridge.ID, CreateDate = "2024-05-07 10:00:00", Added = true };
            svc.QlBadAcquisition_Save(plan, routing, steps[0], parts[0], "i5-U25", qc, Op);
            // updateRepair sets the first step's row to repair and not passed.
            svc.OpPlanExecutDetailEx_updateRepair(qc);
            OpPlanExecutDetailEx first = svc.GetAllProcedure("i5-U25")[0];
            Assert.True(first.IsRepair && !first.IsPass);

            // SaveRepair_ToDB at the same step reverses that: passed and no longer in repair.
            At(0, svc.SaveRepair_ToDB, "i5-U25");
            first = svc.GetAllProcedure("i5-U25")[0];
            Assert.True(first.IsPass && !first.IsRepair);

            // StartDate and EndDate are the same day, so the range must take in that whole day for
            // the 10:00 record to match.
            Filter day = Filter("StartDate", new DateTime(2024, 5, 7), "EndDate", new DateTime(2024, 5, 7), "InternalCode", "i5-U25");
            Assert.Equal(qc.ID, svc.QlBadAcquisition_LoadAll(day, Op).Single(q => q.InternalCode == "i5-U25").ID);
            qc.IsRepair = true;
            qc.RepairTime = "2024-05-07 11:00:00";
            // Once the repair flag and time are stored through the generic edit method,
            // LoadAllRepair lists the record.
            svc.WS_EditMore("", "", "", "", new object[] { qc });
            // Only the line's Name is set on this filter value, and the record is still found.
            day.FilterItems.Add(new FilterItem { Code = "AssembleLine", Value = new BaAssemblyLineEx { Name = "i5-Line 25" } });
            Assert.Equal(qc.ID, svc.QlBadAcquisition_LoadAllRepair(day, Op).Single().ID);
        }

        [Fact]
        public void Oqc_SaveFlagsBadUnitsReaddsStepsAndDeletes()
        {
            // Material "i5-OTHER" matches the second step's MaterialCode, so for this plan both
            // steps apply even in the 10 variants.
            Route("26", "i5-OTHER");
            foreach (string u in new[] { "a", "b" })
            {
                // Scanning at the second step still records both steps; each unit is then bound to
                // the SN its box child refers to.
                At(1, svc.OperationManager_SaveToDB1, "i5-U26" + u);
                Add(new BaInternalAndSNCodeEx { InternalCode = "i5-U26" + u, SNCode = "i5-SN26" + u });
            }
            OpPackageMainEx pm = Add(new OpPackageMainEx { AssemblyPlanDetailID = plan.ID })[0];
            OpPackageDetailEx box = Add(new OpPackageDetailEx { PackMainID = pm.ID, BoxNumber = 1, PalletCode = "i5-PAL26" })[0];
            Add(new OpPackageChildEx { PackDetailID = box.ID, SNCode = "i5-SN26a" }, new OpPackageChildEx { PackDetailID = box.ID, SNCode = "i5-SN26b" });

            // Built from the pallet: the work order of the plan behind the box, and quantity 2
            // from the two SNs in it.
            QlCheckMainEx main = svc.QlCheckMain_BuildHalfInfoByPalletCode("i5-PAL26");
            Assert.Equal("i5-WO26", main.WorOrder);
            Assert.Equal(2, main.Quantity);
            QlCheckParEx good = svc.QlCheckPar_BuildHalfInfoBySNCode("i5-SN26a"), bad = svc.QlCheckPar_BuildHalfInfoBySNCode("i5-SN26b");
            bad.IsCheckOk = false;
            // With one failed part, OQCSave stores the head dated today (found by the Date filter
            // on DateTime.Now) and both part rows, marks every step row of the failed unit with
            // ExtendTwo "1" and flags its box child IsOQCBad.
            main = svc.OQCSave(main, new[] { good, bad });
            Assert.Contains(svc.QlCheckMain_LoadAll(Filter("Date", DateTime.Now), Op), m => m.ID == main.ID);
            Assert.Equal(2, svc.QlCheckPar_LoadAll(main, Op).Length);
            Assert.All(svc.GetAllProcedure("i5-U26b"), d => Assert.Equal("1", d.ExtendTwo));
            Assert.True(svc.OpPackageChildEx_LoadByPackMainID(pm.ID).Single(c => c.SNCode == "i5-SN26b").IsOQCBad);

            // Saving the same head with only the good part replaces its part rows rather than
            // adding to them.
            main = svc.OQCSave(main, new[] { good });
            Assert.Equal("i5-SN26a", svc.QlCheckPar_LoadAll(main, Op).Single().SNCode);

            // OQCBad re-adds the two routing steps for the failed unit, from 2 to 4 rows; OQCBad10
            // adds two more, since no step of this plan is left out for its material.
            At(0, svc.OperationManager_OpPlanExecuteDetailEx_OQCBad, "i5-U26b");
            Assert.Equal(4, svc.GetAllProcedure("i5-U26b").Length);
            At(0, svc.OperationManager_OpPlanExecuteDetailEx_OQCBad10, "i5-U26b");
            Assert.Equal(6, svc.GetAllProcedure("i5-U26b").Length);

            // Deleting by head ID removes the part rows and the head.
            svc.OQCDeleteByMainID(main.ID);
            Assert.Empty(svc.QlCheckPar_LoadAll(main, Op));
            Assert.DoesNotContain(svc.QlCheckMain_LoadAll(Filter("Date", DateTime.Now), Op), m => m.ID == main.ID);
        }

        /// <summary>A unit of a new plan of material (with an SN rule when partA is given); answers its new SN.</summary>
        private string Sn(string code, string material, string partA = null, string partB = "Z", bool createId = false)
        {
            // Each call makes its own material and plan, so the SN depends only on the material
            // code and its rule, if any.
            BaMaterialEx mat = Add(new BaMaterialEx { MaterialCode = material })[0];
            PlAssemblyPlanDetailEx p = Add(new PlAssemblyPlanDetailEx { MaterialID = mat.ID, MaterialCode = material, WorOrder = "i5-WO" + code })[0];
            if (partA != null) Add(new BaSnRuleEx { MaterialID = mat.ID, PartA = partA, PartB = partB, IsCreateID = createId });
            // The execute-main row links the internal code to the plan; a code without one gets ""
            // back, as "i5-nounit" shows.
            Add(new OpPlanExecutMainEx { InternalCode = code, AssemblyPlanDetailID = p.ID });
            // 7 is the creating user ID, which reappears as CreateUserID on the binding row.
            return svc.OperationManager_CreateSNCodeByInternalCode(code, 7);
        }

        private static void AssertNext(string prefix, int length, string first, string second)
        {
            // Both codes must have the same length and the first the given prefix; the message
            // shows both when not.
            Assert.True(first.StartsWith(prefix) && first.Length == length && second.Length == length, first + " " + second);
            // The digits after the prefix must count up by one, e.g. prefix "2405" with
            // "2405000007" then "2405000008".
            Assert.Equal(long.Parse(first.Substring(prefix.Length)) + 1, long.Parse(second.Substring(prefix.Length)));
        }

        [Fact]
        public void SerialNumbers_FiveFormatsRulesAndBinding()
        {
            DateTime now = DateTime.Now;
            // Rule PartA "I5" with the default PartB "Z" gives I5Z, a month letter from the
            // twelve-letter table and a counter; in May, Month 5 picks index 4, "G", giving
            // "I5ZG010001".
            Assert.Equal("I5Z" + "CDEFGHIJKLMN"[now.Month - 1] + "010001", Sn("i5-S1", "VZ-80-U", "I5"));
            // A second material under the same rule parts continues the counter to 010002.
            Assert.Equal("I5Z" + "CDEFGHIJKLMN"[now.Month - 1] + "010002", Sn("i5-S2", "VZ-9", "I5"));
            // Without a rule a VD005 material gets yyMM and a counter, ten characters in all.
            AssertNext(now.ToString("yyMM"), 10, Sn("i5-S3", "VD005"), Sn("i5-S4", "VD005"));
            // UH35 materials get the last digit of the year then 3, nine characters in all; in
            // 2024 "24".Substring(1) is "4", so the prefix is "43".
            AssertNext(now.ToString("yy").Substring(1) + "3", 9, Sn("i5-S5", "UH35"), Sn("i5-S6", "UH35-2"));
            // Rule PartA "Cobra SN" gives "A", the last year digit and the month, e.g. "A405" in
            // May 2024, then a counter up to ten characters.
            AssertNext("A" + now.Year % 10 + now.ToString("MM"), 10, Sn("i5-S7", "i5-M", "Cobra SN"), Sn("i5-S8", "i5-M", "Cobra SN"));
            // With IsCreateID the SN has nine characters ending in "0000"; the next unit of that
            // material without it takes the same first five characters plus "0001".
            string plain = Sn("NE6I50042", "i5-M", "I5", "Y", true);
            Assert.True(plain.StartsWith("I5Y") && plain.EndsWith("0000") && plain.Length == 9, plain);
            Assert.Equal(plain.Substring(0, 5) + "0001", Sn("i5-S9", "i5-M", "I5", "Y"));
            // A unit that already has an SN gets the same one back.
            Assert.Equal(plain, svc.OperationManager_CreateSNCodeByInternalCode("NE6I50042", 7));
            Assert.Equal("", svc.OperationManager_CreateSNCodeByInternalCode("i5-nounit", 7));

            // Today's range with the internal code finds the single binding made above; a null
            // filter lists all bindings.
            Filter today = Filter("StartDate", now, "EndDate", now, "InternalCode", "NE6I50042");
            BaInternalAndSNCodeEx bound = svc.ChartQuery_LoadInternalAndSNCode(today, Op).Single();
            Assert.Contains(svc.ChartQuery_LoadInternalAndSNCode(null, Op), b => b.InternalCode == "NE6I50042");
            Assert.Equal("506 I50 042", bound.IDCode1);
            Assert.Equal(7, bound.CreateUserID);
            // With an empty first argument the lookup goes by SN alone; the work order is Sn's
            // "i5-WO" plus the code.
            OpPlanExecutMainEx print = svc.OpPlanExecutMainEx_GetSNCodePrintData("", plain).Single();
            Assert.Equal("i5-WONE6I50042", print.WorOrder);

            BaMaterialEx mat = Add(new BaMaterialEx { MaterialCode = "i5-RULE" })[0];
            Add(new BaSnRuleEx { MaterialID = mat.ID, PartA = "i5" });
            // The node carries the material's ID and entity; a blank node yields null, not an
            // empty list.
            Assert.Equal("i5", svc.BaSnRule_LoadAllSnRule(new QueryTreeNode { ID = mat.ID, Original = mat }, Op).Single().PartA);
            Assert.Null(svc.BaSnRule_LoadAllSnRule(new QueryTreeNode(), Op));
        }

        [Fact]
        public void Packing_ListNumbersBoxesChildrenPalletsAndBoxLabel()
        {
            Route("29");
            // Pack list numbers are "A", yyMMdd and a two-digit counter; once a main holds number
            // no, the next is one higher, e.g. "A24050803" then "A24050804".
            string no = svc.OperationManager_CreatePackListNo("2024-05-08");
            OpPackageMainEx pm = Add(new OpPackageMainEx { AssemblyPlanDetailID = plan.ID, PlanQuantity = 25, PerBoxQuantity = 10, PackListNo = no })[0];
            Assert.Equal("A240508" + (int.Parse(no.Substring(7)) + 1).ToString("00"), svc.OperationManager_CreatePackListNo("2024-05-08"));

            // With 25 planned and 10 per box, three boxes of 10, 10 and 5 are made; the second
            // call also returns 0 and adds no boxes.
            Assert.Equal(0, svc.OperationManager_UpdateBoxCount(pm));
            Assert.Equal(0, svc.OperationManager_UpdateBoxCount(pm));
            OpPackageDetailEx[] boxes = svc.OpPackageDetailEx_LoadByPalletcode("").Where(b => b.PackMainID == pm.ID).ToArray();
            Assert.Equal(new[] { 10, 10, 5 }, boxes.Select(b => b.ProductCount).ToArray());
            // A main with no ID or quantities returns 2 instead of 0.
            Assert.Equal(2, svc.OperationManager_UpdateBoxCount(new OpPackageMainEx()));

            Filter filter = Filter("Date", new DateTime(2024, 5, 8), "All", false, "AssembleLine", new BaAssemblyLineEx { ID = plan.AssemblyLineID });
            Assert.Equal(plan.ID, svc.PlanDetailForPackage_LoadAll(filter, Op).Single().ID);
            Assert.Equal(pm.ID, svc.PackageMain_LoadAll(plan, Op).Single().ID);
            Assert.Equal(pm.ID, svc.OpPackageMain_LoadAll(filter, Op).Single().ID);

            // true adds a child to box 1; false deletes by SN alone, so i5-SN29a goes although no
            // box is given.
            svc.opPackageChild_SaveOne(new OpPackageChildEx { PackDetailID = boxes[0].ID, SNCode = "i5-SN29a" }, true);
            svc.opPackageChild_SaveOne(new OpPackageChildEx { PackDetailID = boxes[0].ID, SNCode = "i5-SN29b" }, true);
            svc.opPackageChild_SaveOne(new OpPackageChildEx { SNCode = "i5-SN29a" }, false);
            Assert.Equal("i5-SN29b", svc.OpPackageChildEx_LoadByPackMainID(pm.ID).Single().SNCode);
            // Box 1's label joins the remaining child with the plan's work order and the pack list
            // number.
            ViLablePrintEx label = svc.ViLablePrintEx_GetByPlanAndBoxNumber(plan.ID, 1, 0).Single();
            Assert.True(label.SNCode == "i5-SN29b" && label.WorOrder == "i5-WO29" && label.PackListNo == no, label.PackListNo);

            boxes[2].PalletCode = "i5-PAL29";
            // Saving with false updates box 3 in place with its new pallet code.
            svc.opPackageDetail_SaveOne(boxes[2], false);
            Assert.Equal(3, svc.OpPackageDetailEx_LoadByPalletcode("i5-PAL29").Single().BoxNumber);
            // Box number 3 exists for the plan and returns its main; 4 is past the three boxes and
            // gives null.
            Assert.Equal(pm.ID, svc.OpPackageMainEx_GetOnePackByPlanId(plan.ID, 3).ID);
            Assert.Null(svc.OpPackageMainEx_GetOnePackByPlanId(plan.ID, 4));
        }

        [Fact]
        public void Labels_TypesTemplatesFieldsAndProductTemplates()
        {
            int product = Add(new BaMaterialEx { MaterialCode = "i5-LBL" })[0].ID;
            BaBarcodeTypeEx type = Add(new BaBarcodeTypeEx { TypeCode = "i5-BOX", TypeName = "Box" })[0];
            // The new type appears as a child node of the barcode type tree, and that node then
            // selects its templates.
            QueryTreeNode node = svc.BarcodeTypeTree_LoadAll(Op).ChildNodes.Single(n => n.ID == type.ID);
            svc.BaBarcodeTemplate_Save(new BaBarcodeTemplateEx { TypeID = type.ID, TemplateCode = "i5-T1", TemplateName = "i5-label" });
            BaBarcodeTemplateEx template = svc.BarcodeTemplate_LoadAll(node, Op).Single();
            template.TemplateName = "i5-label2";
            // Saving the loaded template again updates it: the renamed template keeps its ID.
            svc.BaBarcodeTemplate_Save(template);
            Assert.Equal(template.ID, svc.BarcodeTemplate_LoadByName("i5-label2").Single().ID);

            svc.BaBarcodeField_Save(new BaBarcodeFieldEx { TypeID = type.ID });
            Assert.Single(svc.BaBarcodeField_LoadAll(Op), f => f.TypeID == type.ID);
            BaSendPlaceEx place = Add(new BaSendPlaceEx { Code = "i5-SP" })[0];
            // Ties product, send place and template; the template is then found by product, place
            // and type code, and nothing is found for a type code without templates.
            svc.BaProductTemplate_Save(new BaProductTemplateEx { ProductId = product, CustomAddr = place.ID, TemplateID = template.ID });
            Assert.Equal(template.ID, svc.BaProductTemplateEx_LoadAll(node, Op).Single().TemplateID);
            Assert.Equal(template.ID, svc.BaBarcodeTemplateEx_LoadBySendPlaceAndID(product, place.ID, "i5-BOX").Single().ID);
            Assert.Empty(svc.BaBarcodeTemplateEx_LoadBySendPlaceAndID(product, place.ID, "i5-PALLET"));

        }

        [Fact]
        public void Batches_LoadByMaterialNodeAndSendPlace()
        {
            BaMaterialEx mat = Add(new BaMaterialEx { MaterialCode = "i5-TAN" })[0];
            BaSendPlaceEx[] places = Add(new BaSendPlaceEx { Code = "i5-TSP1" }, new BaSendPlaceEx { Code = "i5-TSP2" });
            // Two batch rows for one material at two send places; the node lookup returns both and
            // the product-and-place lookup only the second.
            Add(new BaTanapaEx { MaterialID = mat.ID, SendPlaceID = places[0].ID }, new BaTanapaEx { MaterialID = mat.ID, SendPlaceID = places[1].ID });
            Assert.Equal(2, svc.BaTanapa_LoadAllTanapa(new QueryTreeNode { ID = mat.ID, Original = mat }, Op).Length);
            Assert.Equal(places[1].ID, svc.BaTanapaEx_LoadAllByProductID(mat.ID, places[1].ID).Single().SendPlaceID);
            // A node with no ID and a blank material yields null.
            Assert.Null(svc.BaTanapa_LoadAllTanapa(new QueryTreeNode { Original = new BaMaterialEx() }, Op));
        }

        [Fact]
        public void Weight_SavesOncePerSnAndUpdates()
        {
            // The first save for an SN returns 0; the second updates that row, so one row with
            // 2.25 remains.
            Assert.Equal(0, svc.ProductWeight_Save("i5-SN30", 1.5m));
            svc.ProductWeight_Save("i5-SN30", 2.25m);
            // Today's range with the SN; a null filter lists every weight.
            Filter today = Filter("StartDate", DateTime.Now, "EndDate", DateTime.Now, "SNCode", "i5-SN30");
            Assert.Equal(2.25m, svc.OpProductWeightEx_LoadAll(today, Op).Single().Weight);
            Assert.Contains(svc.OpProductWeightEx_LoadAll(null, Op), w => w.SNCode == "i5-SN30");
        }

        [Fact]
        public void WorkOrderChange_MovesUnitToThePlanOfTheOrder()
        {
            Route("23");
            PlAssemblyPlanDetailEx first = plan;
            At(0, svc.OperationManager_SaveToDB1, "i5-U23");
            Route("23b");
            // Moves the unit to the plan of work order i5-WO23b, which the second Route made.
            svc.OperationManager_BarcodeChangeWO1("i5-WO23b", "i5-U23");
            Assert.Equal(plan.ID, svc.PlAssemblyPlanDetail_GetPlanByInternalCode("i5-U23").Single().ID);
            Assert.NotEqual(first.ID, plan.ID);
            // An unknown work order throws a plain Exception whose message carries the text
            // checked here.
            Assert.Contains("工单不存在", Assert.Throws<Exception>(() => svc.OperationManager_BarcodeChangeWO1("i5-none", "i5-U23")).Message);
        }
    }
}
