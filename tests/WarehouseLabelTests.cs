/*
 * Each test seeds rows marked with the i8- prefix so assertions can ignore other data in the
 * shared database, then calls the service svc and checks what it reads back. Rows go in through
 * Add or through the service's SaveToDB calls with Added set, which makes them inserts. The label
 * test needs the label service at LabelServiceUrl; StartLabelService launches it when nothing
 * answers, and the test kills only a process it launched itself. The client-file test writes real
 * files under the application's base directory.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>Jobs 39, 32, 22, 40, 2, 29, 13 and 31 of WebServiceEx.WarehouseLabels.cs: warehouse in and out,
    /// customer labels, station test data, generic SQL, client files, unpacking, routing and
    /// product template lookups.</summary>
    public class WarehouseLabelTests : ServiceTest
    {
        [Fact]
        public void Warehouse_ReceiptsBarcodesStockCountsAndPicking()
        {
            // IN2 falls on a later day than the filter range below, so only IN1 should match.
            BillMaterialInSotreEx bill = Add(new BillMaterialInSotreEx { BillNo = "i8-IN1", BillDate = "2031-03-04" },
                new BillMaterialInSotreEx { BillNo = "i8-IN2", BillDate = "2031-03-06 10:00:00" })[0];
            // An empty BillNo leaves the bill number unfiltered; results are narrowed to i8- rows
            // to ignore other data.
            Filter filter = Filter("StartDate", "2031-03-03", "EndDate", "2031-03-05", "BillNo", "");
            Assert.Equal(new[] { "i8-IN1" }, svc.BillMaterialInSotreEx_LoadAll(filter, "admin").Select(b => b.BillNo).Where(n => n.StartsWith("i8-")));
            Assert.Contains(svc.BillMaterialInSotreEx_LoadAll(Filter("StartDate", "2031-03-03", "EndDate", "2031-03-05"), "admin"), b => b.BillNo == "i8-IN1");
            // Item 2 is the BillNo entry; a number that matches nothing yields null, not an empty
            // array.
            filter.FilterItems[2].Value = "i8-none";
            Assert.Null(svc.BillMaterialInSotreEx_LoadAll(filter, "admin"));
            svc.BillMaterialInSotreDetailEx_SaveToDB(new BillMaterialInSotreDetailEx { Added = true, BillMainID = bill.ID });
            Assert.Single(svc.BillMaterialInSotreDetailEx_LoadAll(bill, "admin"));

            // Each row is barcode, material, name, warehouse, creation time: B1 and B2 are M1 in
            // 8801 one day apart, and B3 is M2 in 8802 from a day earlier.
            foreach (string[] b in new[] { new[] { "i8-B1", "i8-M1", "Bolt", "8801", "2031-03-04 08:00:00" }, new[] { "i8-B2", "i8-M1", "Bolt", "8801", "2031-03-05 08:00:00" },
                new[] { "i8-B3", "i8-M2", "Nut", "8802", "2031-03-03 08:00:00" } })
            {
                svc.WmBarcodeInfo_SaveToDB(new WmBarcodeInfoEx { Added = true, BarCodeInfo = b[0], OrderNo = "i8-PO1", MaterialCode = b[1], MaterialName = b[2],
                    Quantity = 5, WarehouseID = int.Parse(b[3]), StatusID = 1, CreateDate = b[4] });
            }
            Assert.Equal(3, svc.WmBarcodeInfoEx_LoadByOrder("i8-PO1").Length);
            WmBarcodeInfoEx b1 = svc.WmBarcodeInfoEx_LoadByBarCodeInfo("i8-B1").Single();
            // Before any status change both M1 barcodes are listed, in creation order.
            Assert.Equal(new[] { "i8-B1", "i8-B2" }, svc.WmBarcodeInfoEx_LoadByMaterial("i8-M1").Select(b => b.BarCodeInfo));
            // B1 moves from status 1 to 2, and every stock query below then leaves it out.
            svc.WmBarcodeInfoEx_UpdateOne(b1.ID, 2);
            Assert.Equal(2, svc.WmBarcodeInfoEx_LoadByBarCodeInfo("i8-B1").Single().StatusID);

            // Stock counts list only what is still in stock, by part of the code and name, and by warehouse up to a day.
            Assert.Equal(new[] { "i8-B2" }, svc.WmBarcodeInfoEx_LoadByMaterial("i8-M1").Select(b => b.BarCodeInfo));
            // The prefix i8-M matches both materials; the order is sorted here because the call
            // does not fix it.
            Assert.Equal(new[] { "i8-B2", "i8-B3" }, svc.WmBarcodeInfoEx_LoadByMaterial1("i8-M").Select(b => b.BarCodeInfo).OrderBy(c => c));
            // Code part i8- and name part Nu narrow the list to the nut barcode B3.
            Assert.Equal("i8-B3", svc.WmBarcodeInfoEx_LoadByMaterialAndName("i8-", "Nu").Single().BarCodeInfo);
            // Up to B1's day nothing remains in 8801, since B1 has left stock and B2 is a day
            // later; with B2's day B2 counts although it was made at 08:00, so the day bound
            // includes that whole day.
            Assert.Empty(svc.WmBarcodeInfoEx_LoadByWhID(8801, "2031-03-04"));
            Assert.Equal("i8-B2", svc.WmBarcodeInfoEx_LoadByWhID(8801, "2031-03-05").Single().BarCodeInfo);

            svc.BillMaterialOutSotreEx_SaveToDB(new BillMaterialOutSotreEx { Added = true, BillNo = "i8-OUT1", BillDate = "2031-03-06" });
            // The saved bill's ID is read back by its number before the detail lines are attached.
            int outId = new BillMaterialOutSotreEx().LoadAll().Single(o => o.BillNo == "i8-OUT1").ID;
            // M1 is fully issued (5 of 5), while M2 stays open at 5 of 10.
            svc.BillMaterialOutSotreDetialEx_SaveToDB(new BillMaterialOutSotreDetialEx { Added = true, BillMainID = outId, MaterialCode = "i8-M1", Quantity = 5, OutQuantity = 5 });
            svc.BillMaterialOutSotreDetialEx_SaveToDB(new BillMaterialOutSotreDetialEx { Added = true, BillMainID = outId, MaterialCode = "i8-M2", Quantity = 10, OutQuantity = 5 });
            // With false every detail line comes back; with true only lines still short of their
            // quantity, joined with the bill's number.
            Assert.Equal(2, svc.BillMaterialOutSotreDetialEx_LoadUnion("i8-OUT1", false).Length);
            BillMaterialOutSotreDetialEx open = svc.BillMaterialOutSotreDetialEx_LoadUnion("i8-OUT1", true).Single();
            Assert.Equal("i8-M2", open.MaterialCode);
            Assert.Equal("i8-OUT1", open.BillNo);

            // Picking B3 against the open line; the union load fills MaterialCode and MaterialName
            // from the barcode row.
            svc.WmBarcodeOutStockEx_SaveToDB(new WmBarcodeOutStockEx { Added = true, BillDetailID = open.ID, BarCodeInfo = "i8-B3", Quantity = 5 });
            WmBarcodeOutStockEx picked = svc.WmBarcodeOutStockEx_LoadUnion(open.ID).Single();
            Assert.Equal("i8-M2", picked.MaterialCode);
            Assert.Equal("Nut", picked.MaterialName);
        }

        [Fact]
        public void CustomerLabels_CreateAndBindThroughTheLabelService()
        {
            // started stays null when the service was already answering.
            Process started = StartLabelService();
            try
            {
                // Two calls with the same arguments must give different 24-character codes, so
                // each call issues a new inner label.
                string inner1 = svc.HW_CreateOrUpdateInnerLabel("i8-ITEM01", "20", "Ralmevik", "2425", "L01");
                string inner2 = svc.HW_CreateOrUpdateInnerLabel("i8-ITEM01", "20", "Ralmevik", "2425", "L01");
                Assert.Equal(24, inner1.Length);
                Assert.NotEqual(inner1, inner2);

                // The outer pack label is an 18-character code.
                string pack = svc.HW_UpdateLabel("i8-ITEM01", "盒", "Box", "40", "1.2", "1.5", "2425", "20250617", "N");
                Assert.Equal(18, pack.Length);

                Assert.NotEmpty(svc.HW_BindInnerLabel(new List<string> { inner1, inner2 }, pack));
                // A list containing an unknown inner label is refused as a whole; the service's
                // error reaches the caller as an Exception whose message carries the 400 text.
                Exception refused = Assert.Throws<Exception>(() => svc.HW_BindInnerLabel(new List<string> { inner1, "i8-UNKNOWN" }, pack));
                Assert.Contains("400", refused.Message);
            }
            finally
            {
                if (started != null) started.Kill();
            }
        }

        [Fact]
        public void SiteData_SavesRowsAndCollectsThemPerStation()
        {
            foreach (string code in new[] { "WL002", "WL003", "WL004", "WL005", "WL006", "WL011", "WL009", "XNYL202" })
            {
                // Each procedure code is created once with three display fields; rows already
                // there are left untouched.
                if (!new BoProcedureDetailEx { Code = code }.Exist("Code")) Add(new BoProcedureDetailEx { Code = code, ShowField = "Type,Result,SN" });
            }
            Assert.True(svc.SaveSiteData("sdFuDongLiang", new[] { "i8-A", "OK", "i8-SN1" }));
            // The second station gets two values, one containing an apostrophe, which must come
            // back unchanged.
            Assert.True(svc.SaveSiteData("sdSGZJ", new[] { "i8-SN1", "it's fine" }));

            // Rows come back in station order: row 0 holds the first station's name, row 1 its
            // three values in F1 to F3, and row 2 the second station's name beside its values.
            DataRow[] rows = svc.GetSiteData("i8-SN1").Rows.Cast<DataRow>().ToArray();
            Assert.Equal(3, rows.Length);
            Assert.Equal("浮动量", rows[0]["sitename"]);
            Assert.Equal(new object[] { "i8-A", "OK", "i8-SN1" }, new[] { rows[1]["F1"], rows[1]["F2"], rows[1]["F3"] });
            Assert.Equal("手工质检", rows[2]["sitename"]);
            Assert.Equal("it's fine", rows[2]["F2"]);
        }

        [Fact]
        public void GenericSql_RunsStatementsAndReportsErrors()
        {
            // The call returns the affected row count, 1 for the insert.
            Assert.Equal(1, svc.UpdateDataBySql("insert into BaWarehouse (ID) values (8818)"));
            Assert.Equal(8818, Convert.ToInt32(svc.GetDataTableBySql("select ID from BaWarehouse where ID = 8818").Rows[0]["ID"]));
            // Repeating the insert with the same ID yields 0 instead of an exception.
            Assert.Equal(0, svc.UpdateDataBySql("insert into BaWarehouse (ID) values (8818)"));
            // Reading a missing table does throw, unlike the update path.
            Assert.ThrowsAny<Exception>(() => svc.GetDataTableBySql("select * from NoSuchTable"));
            // The lock-listing query comes back as a table with no columns, which the test pins.
            Assert.Equal(0, svc.GetDataTableBySql("select request_session_id ,count(*) as sl from sys.dm_tran_locks where resource_type='OBJECT' group by request_session_id order by sl desc").Columns.Count);
        }

        [Fact]
        public void ClientFiles_UploadAndListVersions()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory + "updater/i8-line";
            // The folder is emptied first so the version list below holds only these two uploads.
            if (Directory.Exists(folder)) Directory.Delete(folder, true);
            Directory.CreateDirectory(folder);
            // The target folder is given relative to the base directory, with a backslash
            // separator.
            Assert.True(svc.UploadFile(new byte[] { 1 }, "1.0.1.zip", @"updater\i8-line"));
            Assert.True(svc.UploadFile(new byte[] { 2 }, "1.0.2.zip", @"updater\i8-line"));
            Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(folder + "/1.0.2.zip"));
            // Versions are file names without .zip, highest first.
            Assert.Equal(new[] { "1.0.2", "1.0.1" }, svc.GetVersions("i8-line"));
            // A folder that does not exist is refused rather than created.
            Assert.False(svc.UploadFile(new byte[] { 3 }, "1.zip", @"updater\i8-none"));
            // A target that climbs out of the base directory is refused, and the next line checks
            // no file landed in the parent.
            Assert.False(svc.UploadFile(new byte[] { 4 }, "i8-outside.zip", @"\.."));
            Assert.False(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "i8-outside.zip")));
        }

        [Fact]
        public void Packing_UnpackClearsOneBoxAndPackOrdersNameTheirWorkOrder()
        {
            PlAssemblyPlanDetailEx plan = Add(new PlAssemblyPlanDetailEx { AssemblyPlanID = 880001, WorOrder = "i8-WO1" })[0];
            OpPackageMainEx main = Add(new OpPackageMainEx { AssemblyPlanDetailID = plan.ID, ProductName = "i8-Prod" })[0];
            OpPackageDetailEx[] boxes = Add(new OpPackageDetailEx { PackMainID = main.ID, BoxNumber = 1, BoxBarcode = "i8-BOX1", IsHasPrint = true },
                new OpPackageDetailEx { PackMainID = main.ID, BoxNumber = 2, BoxBarcode = "i8-BOX2", IsHasPrint = true });
            Add(new OpPackageChildEx { PackDetailID = boxes[0].ID, SNCode = "i8-SN1" }, new OpPackageChildEx { PackDetailID = boxes[1].ID, SNCode = "i8-SN2" });

            // Each pack order row is keyed by its plan detail; ListName is the work order in
            // brackets followed by the product name.
            DataRow order = svc.GetPackOrder().Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["AssemblyPlanDetailID"]) == plan.ID);
            Assert.Equal("[i8-WO1]i8-Prod", order["ListName"]);

            // Unpacking by box barcode answers fixed message strings, one for success and one for
            // an unknown box.
            Assert.Equal("拆箱成功!", svc.UnPack("", "i8-BOX1"));
            Assert.Equal("箱子不存在!", svc.UnPack("", "i8-none"));
            // Box 1's row stays but loses its barcode and print flag and its serial rows, while
            // box 2 keeps all of them.
            OpPackageDetailEx[] after = new OpPackageDetailEx { PackMainID = main.ID }.LoadAll("PackMainID");
            Assert.Equal(new[] { null, "i8-BOX2" }, after.Select(d => d.BoxBarcode));
            Assert.Equal(new[] { false, true }, after.Select(d => d.IsHasPrint));
            Assert.Equal(0, new OpPackageChildEx { PackDetailID = boxes[0].ID }.Count("PackDetailID"));
            Assert.Equal(1, new OpPackageChildEx { PackDetailID = boxes[1].ID }.Count("PackDetailID"));
        }

        [Fact]
        public void Routing_ByProductCodeAndOutputStepsOfAMaterial()
        {
            BaMaterialEx product = Add(new BaMaterialEx { MaterialCode = "i8-P1", MaterialName = "Product" })[0];
            // R2 is stored first, yet the default R1 is listed first below.
            BoRoutingEx[] routings = Add(new BoRoutingEx { ProductID = product.ID, RoutingName = "i8-R2" }, new BoRoutingEx { ProductID = product.ID, RoutingName = "i8-R1", IsDefault = true });
            BoProcedureEx op = Add(new BoProcedureEx { Code = "i8-OP", Name = "Pack" })[0];
            // On R1: step 2 outputs P1, step 1 is an output with no material, and step 3 is no
            // output.
            Add(new BoRoutingProcedureEx { boRoutingID = routings[1].ID, boProcedureID = op.ID, OrderNum = 2, IsOutput = true, MaterialCode = "i8-P1" },
                new BoRoutingProcedureEx { boRoutingID = routings[1].ID, boProcedureID = op.ID, OrderNum = 1, IsOutput = true },
                new BoRoutingProcedureEx { boRoutingID = routings[1].ID, boProcedureID = op.ID, OrderNum = 3 });

            Assert.Equal(new[] { "i8-R1", "i8-R2" }, svc.BoRoutingEx_LoadAllByProductCode("i8-P1").Select(r => r.RoutingName));
            // Output steps whose material is P1 or unset come back by OrderNum, with ProcedureCode
            // filled from the procedure.
            BoRoutingProcedureEx[] steps = svc.BoRoutingProcedureEx_LoadAllByRoutingIDAndIsOutput2(routings[1].ID, true, "i8-P1");
            Assert.Equal(new[] { 1, 2 }, steps.Select(s => s.OrderNum));
            Assert.Equal("i8-OP", steps[0].ProcedureCode);
            // For P2 only the step without a material qualifies.
            Assert.Equal(new[] { 1 }, svc.BoRoutingProcedureEx_LoadAllByRoutingIDAndIsOutput2(routings[1].ID, true, "i8-P2").Select(s => s.OrderNum));
        }

        [Fact]
        public void ProductTemplates_ByBarcodeTypeAndCustomer()
        {
            BaBarcodeTypeEx type = Add(new BaBarcodeTypeEx { TypeCode = "i8-T", TypeName = "Box" })[0];
            BaBarcodeTemplateEx template = Add(new BaBarcodeTemplateEx { TypeID = type.ID, TemplateCode = "i8-TPL" })[0];
            BaSendPlaceEx[] customers = Add(new BaSendPlaceEx { Code = "i8-C1" }, new BaSendPlaceEx { Code = "i8-C2" });
            // Both products share one template but point at different customers.
            Add(new BaProductTemplateEx { ProductId = 8801, CustomAddr = customers[0].ID, TemplateID = template.ID },
                new BaProductTemplateEx { ProductId = 8802, CustomAddr = customers[1].ID, TemplateID = template.ID });

            Assert.Equal(8801, svc.BaProductTemplate_LoadByCustomerCode("i8-T", "i8-C1").Single().ProductId);
            // An empty customer code drops that filter and lists every product template for the
            // barcode type.
            Assert.Equal(new[] { 8801, 8802 }, svc.BaProductTemplate_LoadByCustomerCode("i8-T", "").Select(t => t.ProductId));
        }

        /// <summary>Starts the label service stand-in (stubs/LabelService) when LabelServiceUrl does not answer,
        /// and answers the process it started (null when one was already running).</summary>
        private static Process StartLabelService()
        {
            // Only the host and port of the configured URL are used, for a raw TCP check.
            Uri url = new Uri(ConfigurationManager.AppSettings["LabelServiceUrl"]);
            string exe = Path.Combine(DatabaseFixture.Root, "stubs", "LabelService", "bin", "LabelService.exe");
            Process started = null;
            // Up to 30 checks one second apart give the service about 30 seconds to come up.
            for (int i = 0; i < 30; i++)
            {
                try
                {
                    // A successful connection means something is listening, so the process started
                    // so far (or null) is returned.
                    using (new TcpClient(url.Host, url.Port)) return started;
                }
                catch (SocketException)
                {
                    // The executable is launched through mono on the first failed check only; the
                    // path is quoted so spaces survive.
                    if (i == 0) started = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false });
                    Thread.Sleep(1000);
                }
            }
            // If nothing answers after every try, the process is returned anyway and the label
            // calls then fail inside the test.
            return started;
        }
    }
}
