/*
 * Tests the planning and report service methods (svc) against a MySQL database, using records
 * created per test through Add, whose returned records supply the IDs later rows refer to. The
 * helpers Line, Plan and Units build the shared fixtures in that order: a line, optionally with
 * two shifts and a rest, then a plan with its own material, then units with passed details at
 * given times. Each test then calls svc and asserts on its rows. The test for expected times and
 * man hours wraps its body in InOwnDatabase, which points the DAL connection string at a freshly
 * built database and restores the shared one afterwards.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using MySqlConnector;
using ralmevik.mes.bll;
using ralmevik.mes.dal;
using Xunit;

namespace ralmevik.mes.tests
{
    /// <summary>Jobs 14, 17, 21, 23, 29, 35, 36 and this piece's lookups of jobs 10, 13, 16, 19, 26
    /// (WebServiceEx.PlanningReports.cs): shifts and calendar, expected times, box routing, packing, reports.</summary>
    public class PlanningReportTests : ServiceTest
    {
        /// <summary>A line with shifts 08:00-12:00 (rest 10:00-10:30) and 13:00-17:00: 7.5 working hours a day.</summary>
        private BaAssemblyLineEx Line(string code, bool shifts = true)
        {
            // Add returns the saved records as an array, so [0] is the single line just added, now
            // carrying its ID.
            BaAssemblyLineEx line = Add(new BaAssemblyLineEx { Code = code, Name = code })[0];
            // Tests that need no calendar pass shifts: false and get a line with no shifts or
            // rests.
            if (!shifts) return line;
            // s[0] is shift A because it is added first, so the rest below falls inside the
            // morning shift.
            BoShiftsEx[] s = Add(new BoShiftsEx { LineID = line.ID, OrderNum = 1, Name = "A", StartTime = "08:00:00", EndTime = "12:00:00" },
                new BoShiftsEx { LineID = line.ID, OrderNum = 2, Name = "B", StartTime = "13:00:00", EndTime = "17:00:00" });
            // The morning gives 240 - 30 = 210 working minutes and the afternoon 240, for 450
            // minutes a day.
            Add(new BoShiftsRestTimeEx { ShiftsID = s[0].ID, StartTime = "10:00:00", EndTime = "10:30:00" });
            return line;
        }

        private PlAssemblyPlanDetailEx Plan(BaAssemblyLineEx line, string order, int quantity, string product = null)
        {
            // Every call adds a new material, so two plans given the same product code get
            // separate material IDs with that same code.
            BaMaterialEx m = Add(new BaMaterialEx { MaterialCode = product ?? order + "-P", MaterialName = "Lamp" })[0];
            return Add(new PlAssemblyPlanDetailEx { AssemblyLineID = line.ID, MaterialID = m.ID, MaterialCode = m.MaterialCode, WorOrder = order, Quantity = quantity, AssemblyDate = "2031-03-03" })[0];
        }

        /// <summary>Units of a plan created at the given times, each with one passed detail a step at that time.</summary>
        private OpPlanExecutMainEx[] Units(PlAssemblyPlanDetailEx plan, string prefix, BoProcedureEx[] steps, params string[] times)
        {
            // InternalCode is the prefix plus the unit's index; for example, prefix "i6-F" with
            // two times gives i6-F0 and i6-F1. CreateDate is the matching time.
            OpPlanExecutMainEx[] units = Add(times.Select((t, i) => new OpPlanExecutMainEx { InternalCode = prefix + i, AssemblyPlanDetailID = plan.ID, CreateDate = t }).ToArray());
            // One detail is added per unit per step, numbered from 1, with PassTime and
            // OperatorDate set to that unit's time. An empty steps array leaves the units without
            // details.
            if (steps.Length > 0) Add(units.SelectMany((u, i) => steps.Select((p, k) => new OpPlanExecutDetailEx { PlanExecutMainID = u.ID, ProcedureID = p.ID,
                ProcedureName = p.Name, OrderNum = k + 1, IsPass = true, PassTime = times[i], OperatorDate = times[i] })).ToArray());
            return units;
        }

        /// <summary>
        /// Shared empty step list for tests whose units need no pass details.
        /// </summary>
        private static BoProcedureEx[] None = new BoProcedureEx[0];

        [Fact]
        public void Shifts_TreeGroupsMembersCalendarAndWorkSpans()
        {
            BaAssemblyLineEx line = Line("i6-SH");
            // The line's node is picked from the root's children by ID; its children are the
            // shifts, with Code written as start-end.
            QueryTreeNode node = svc.BaShiftsTree_LoadAll("admin").ChildNodes.Single(n => n.ID == line.ID);
            Assert.Equal(new[] { "08:00:00-12:00:00", "13:00:00-17:00:00" }, node.ChildNodes.Select(n => n.Code).ToArray());
            // The first group hangs on a shift node's ID as its work centre and the second on the
            // line.
            BaShiftGroupEx[] groups = Add(new BaShiftGroupEx { WorkCenterID = node.ChildNodes[0].ID }, new BaShiftGroupEx { LineID = line.ID });
            Assert.Contains(svc.BaShiftGroup_LoadAll(node.ChildNodes[0], "admin"), g => g.ID == groups[1].ID);
            // Loading groups for the line node itself gives null rather than an empty array.
            Assert.Null(svc.BaShiftGroup_LoadAll(node, "admin"));
            Assert.Contains(svc.BaShiftGroup_LoadAllByLine(line.ID), g => g.ID == groups[1].ID);

            BaShiftDetailEx[] staff = Add(new BaShiftDetailEx { GroupID = groups[1].ID, EmployeeID = 1 }, new BaShiftDetailEx { GroupID = groups[1].ID, EmployeeID = 2 });
            Assert.Equal(2, svc.BaShiftDetail_LoadAll(groups[1], "admin").Length);
            svc.BaShiftDetail_ValidateForEditAndDelete(staff[0].ID);
            // An ID that matches no record makes validation throw, and the message carries the
            // text checked here.
            Assert.Contains("记录不存在", Assert.Throws<Exception>(() => svc.BaShiftDetail_ValidateForEditAndDelete(-1)).Message);
            SyOrganizationEx org = Add(new SyOrganizationEx { DepartCode = "i6-ORG", LevelCode = "i6.01" })[0];
            Add(new SyUserEx { LoginID = "i6-worker", OrganizationID = org.ID }, new SyUserEx { LoginID = "i6-boss", OrganizationID = org.ID, IsAdmin = true });
            // Both users share the organization's level code, and only the non-admin one is
            // returned.
            Assert.Equal("i6-worker", svc.SyUserEx_LoadAllWithOutAdmin("i6.01").Single().LoginID);

            svc.BaWorkDayPlanEx_SaveByTrans(new[] { new BaWorkDayPlanEx { Date = "2031-12-24", IsWork = false }, new BaWorkDayPlanEx { Date = "2031-12-27", IsWork = true } });
            // The second save turns the 24th into a working day and deletes the 27th. The single
            // row expected below shows the 24th is updated, not duplicated.
            svc.BaWorkDayPlanEx_SaveByTrans1(new[] { new BaWorkDayPlanEx { Date = "2031-12-24", IsWork = true }, new BaWorkDayPlanEx { Date = "2031-12-27", Deleted = true } });
            Assert.Equal(new[] { "2031-12-24 True" }, svc.BaWorkDayPlanEx_LoadAll().Where(d => d.Date.StartsWith("2031-12")).Select(d => d.Date + " " + d.IsWork).ToArray());
            // Shift A comes back split around its rest into two spans; shift B stays whole.
            Assert.Equal(new[] { "08:00:00-10:00:00", "10:30:00-12:00:00", "13:00:00-17:00:00" },
                svc.BoShiftsRestTimeEx_LoadByLineId(line.ID).Select(s => s.StartTime + "-" + s.EndTime).ToArray());
        }

        /// <summary>Runs body on a database of its own: the recalculation reads every line's orders and replaces whole tables.</summary>
        private static void InOwnDatabase(Action body)
        {
            string shared = ga.config.ConfigFactory.DalConfig.ConnectionString;
            // For example, with MES_TEST_DB unset the database is named mes_test_plan.
            string name = (Environment.GetEnvironmentVariable("MES_TEST_DB") ?? "mes_test") + "_plan";
            // The shared connection string is used to drop and recreate the database, then the
            // whole schema.sql from the repository root is run in one command.
            using (MySqlConnection conn = new MySqlConnection(shared))
            using (MySqlCommand cmd = new MySqlCommand("DROP DATABASE IF EXISTS " + name + "; CREATE DATABASE " + name + "; USE " + name + ";"
                + File.ReadAllText(Path.Combine(DatabaseFixture.Root, "src", "db", "schema.sql")), conn))
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            // Only the Database=word part changes; for example, Database=mes_test becomes
            // Database=mes_test_plan.
            ga.config.ConfigFactory.DalConfig.ConnectionString = Regex.Replace(shared, @"Database=\w+", "Database=" + name);
            // The finally block restores the shared connection string even if body throws, so
            // later tests do not run against the private database.
            try { body(); }
            finally { ga.config.ConfigFactory.DalConfig.ConnectionString = shared; }
        }

        [Fact]
        public void ExpectedTimesAndManHours_FollowShiftsRestsCalendarAndDateFilter()
        {
            InOwnDatabase(() =>
            {
                BaAssemblyLineEx line = Line("i6-EX");
                BoProcedureEx[] step = Add(new BoProcedureEx { Code = "i6-E1" });
                // Plan i6-F has quantity 2 and gets two units below; it does not appear in the
                // expected list asserted later.
                PlAssemblyPlanDetailEx done = Plan(line, "i6-F", 2, "i6-EXP"), a = Plan(line, "i6-A", 10, "i6-EXP");
                // 600 per unit matches the minutes traced below: 10 units give 6000 seconds, or
                // 100 minutes; 12 give 120 and 30 give 300.
                Add(new BoStandardManHoursEx { LineID = line.ID, ProductID = a.MaterialID, ManHours = 600 });
                // These two plans reuse a's material ID, so the standard man hours above apply to
                // them too.
                foreach (int q in new[] { 12, 30 }) Add(new PlAssemblyPlanDetailEx { AssemblyLineID = line.ID, MaterialID = a.MaterialID, WorOrder = "i6-Q" + q, Quantity = q, AssemblyDate = "2031-03-03" });
                svc.BaWorkDayPlanEx_SaveByTrans(new[] { new BaWorkDayPlanEx { Date = "2031-03-04", IsWork = false } });
                Units(done, "i6-F", step, "2031-02-27 09:00:00", "2031-02-28 14:00:00");
                Units(a, "i6-A", step, "2031-03-03 09:00:00");

                // From the line's last pass (Mon 09:00), 100, 120 and 300 minutes over rests, lunch and the day off on Tuesday.
                svc.AutoCalculateExpectWorkerTime1("admin");
                // The second run must leave exactly the three rows asserted below, so
                // recalculating again adds no rows.
                svc.AutoCalculateExpectWorkerTime1("admin");
                // Trace: 09:00 plus 60 minutes reaches the 10:00 rest, and 40 more from 10:30 ends
                // at 11:10. Q30 runs 170 minutes to 17:00, skips the 4th, works 120 minutes from
                // 08:00 on the 5th and ends 10 minutes after the 10:30 rest. Substring(11, 5)
                // takes the start's hh:mm, and Substring(8, 8) takes the end's day and hh:mm.
                Assert.Equal(new[] { "i6-A 09:00-03 11:10", "i6-Q12 11:10-03 14:10", "i6-Q30 14:10-05 10:40" },
                    svc.PlAssemblyExpect_GetData(Filter("Date", new DateTime(2031, 3, 3), "All", false, "AssembleLine", line), "admin")
                    .Select(e => e.WorOrder + " " + e.ExpectStartDate.Substring(11, 5) + "-" + e.ExpectEndDate.Substring(8, 8)).ToArray());

                // Thu 09:00 to Fri 14:00 holds 390 + 270 working minutes: 660 * 60 / 2 units a unit. From Thu 18:00,
                // after the last shift, to Fri 09:00: 60; from Thu 12:30, at lunch, to 14:00: 60; today's order is listed unfiltered.
                Units(Plan(line, "i6-L", 2, "i6-EXP"), "i6-L", step, "2031-02-27 18:00:00", "2031-02-28 09:00:00");
                Units(Plan(line, "i6-M", 2, "i6-EXP"), "i6-M", step, "2031-02-27 12:30:00", "2031-02-27 14:00:00");
                Units(Plan(line, "i6-T", 2, "i6-EXP"), "i6-T", step, DateTime.Today.ToString("yyyy-MM-dd 00:00:01"), DateTime.Today.ToString("yyyy-MM-dd 23:59:00"));
                // Man hours are worked out from each order's first and last pass times.
                svc.AutoCalculateAssemblyManHours1("admin");
                // The real-date filter from 2027-02-27 to 2027-03-01 leaves out i6-A, whose pass
                // is on 03-03, and i6-T, dated today.
                plAssemblyManHoursEx[] hours = svc.PlAssemblyManHours_GetData(Filter("RealStartDate", new DateTime(2031, 2, 27), "RealEndDate", new DateTime(2031, 3, 1),
                    "AssembleLine", line, "All", false, "WorOrder", ""), "admin").OrderBy(h => h.WorOrder).ToArray();
                Assert.Equal(new object[] { "i6-F", 660m, 19800m }, new object[] { hours[0].WorOrder, hours[0].RealWorkHours, hours[0].RealManHours });
                // Work hours are cast to int for the check, so 60m compares as "60".
                Assert.Equal(new[] { "i6-L 60", "i6-M 60" }, hours.Skip(1).Select(h => h.WorOrder + " " + (int)h.RealWorkHours));
                // Single here also shows that i6-F, i6-L and i6-M are absent from the unfiltered
                // result.
                Assert.Equal("i6-T", svc.PlAssemblyManHours_GetData(null, "admin").Single().WorOrder);
            });
        }

        [Fact]
        public void UpphReport_FromStaffShiftsCalendarAndPasses()
        {
            BaAssemblyLineEx line = Line("i6-UP");
            PlAssemblyPlanDetailEx plan = Plan(line, "i6-UPWO", 100);
            BoProcedureEx[] step = Add(new BoProcedureEx { Code = "i6-U1", Name = "Solder" });
            BoRoutingEx routing = Add(new BoRoutingEx { ProductID = plan.MaterialID, IsDefault = true })[0];
            // The standard capacity of 60 for the step is shared among the staff counted below.
            Add(new BoRoutingProcedureEx { boRoutingID = routing.ID, boProcedureID = step[0].ID, OrderNum = 1, StandardCapacity = 60, Unit = "pcs" });
            BaShiftGroupEx group = Add(new BaShiftGroupEx { LineID = line.ID })[0];
            // Both employees are scheduled on the step across all three days, giving a head count
            // of 2.
            Add(new[] { 1, 2 }.Select(e => new BaShiftDetailEx { GroupID = group.ID, ProcedureID = step[0].ID, EmployeeID = e,
                ExpStartDate = "2031-03-03 08:00:00", ExpEndDate = "2031-03-05 17:00:00" }).ToArray());
            // Times run from i = 0 to 14: the hour is 9 + i / 2 and the minutes are 10 or 40. For
            // example, i = 0 gives 09:10, i = 1 gives 09:40 and i = 14 gives 16:10, so all 15 fall
            // on the 3rd.
            Units(plan, "i6-UP", step, Enumerable.Range(0, 15).Select(i => "2031-03-03 " + (9 + i / 2).ToString("00") + ":" + (i % 2 * 30 + 10) + ":00").ToArray());
            // Three more passes on the 5th, before 11:00, so only the three-day window below
            // counts them.
            Units(plan, "i6-UQ", step, "2031-03-05 10:45:00", "2031-03-05 10:50:00", "2031-03-05 10:55:00");
            svc.BaWorkDayPlanEx_SaveByTrans(new[] { new BaWorkDayPlanEx { Date = "2031-03-04", IsWork = false } });

            // Two staff, capacity 60: 30 standard; 15 passed in 7.5 hours by 2: 1 real.
            UPPHReport day = svc.UPPHReport_LoadByCondition(line.ID, "2031-03-03 08:00:00", "2031-03-03 17:00:00", plan.MaterialID).Single();
            Assert.Equal(new object[] { "Solder", plan.MaterialCode, 2, 30.0, 7.5, 15, 1.0 },
                new object[] { day.ProcedureName, day.MaterialCode, day.PeopleNUm, day.StandUPPH, day.WorkHours, day.InputQty, day.RealUPPH });
            // 6.5 hours on the 3rd, none on the 4th (a day off), 2.5 on the 5th: 18 passed.
            UPPHReport days = svc.UPPHReport_LoadByCondition(line.ID, "2031-03-03 09:00:00", "2031-03-05 11:00:00", plan.MaterialID).Single();
            // Trace of the hours: on the 3rd, 09:00 to 10:00 plus 10:30 to 12:00 plus 13:00 to
            // 17:00 gives 6.5. On the 5th, 08:00 to 10:00 plus 10:30 to 11:00 gives 2.5. Real UPPH
            // is then 18 / (9 * 2) = 1.0.
            Assert.Equal(new object[] { 9.0, 18, 1.0 }, new object[] { days.WorkHours, days.InputQty, days.RealUPPH });
            // A range with no passes gives null, not an empty array.
            Assert.Null(svc.UPPHReport_LoadByCondition(line.ID, "2031-04-01 08:00:00", "2031-04-01 17:00:00", plan.MaterialID));
        }

        [Fact]
        public void PassRateAndRepairReports_ByProductProcedureDefectAndStation()
        {
            PlAssemblyPlanDetailEx plan = Plan(Line("i6-ZT", false), "i6-ZTWO", 10, "i6-ZTP");
            plan.CustomerOrder = "i6-ZTCO";
            plan.CustomerName = "Acme";
            // Update is given the names of the fields to write, and the repair reports below read
            // them back.
            plan.Update("CustomerOrder", "CustomerName");
            BoProcedureEx[] steps = Add(new BoProcedureEx { Code = "i6-Z1", Name = "i6-Mount" }, new BoProcedureEx { Code = "i6-Z2", Name = "i6-Test" });
            SyQPoorEx[] defects = Add(new SyQPoorEx { Code = "i6-D1", Name = "Scratch" }, new SyQPoorEx { Code = "i6-D2", Name = "Short" });
            // Ten units, all passed at both steps at the same time.
            OpPlanExecutMainEx[] units = Units(plan, "i6-ZT", steps, Enumerable.Repeat("2031-05-06 10:00:00", 10).ToArray());
            // The index s picks both the step and the defect: units 1 and 2 are bad at Mount with
            // Scratch, and unit 3 is bad at Test with Short.
            Add(new[] { 0, 0, 1 }.Select((s, i) => new QlBadAcquisitionEx { InternalCode = units[i + 1].InternalCode, ProcedureID = steps[s].ID,
                ProcedureCode = steps[s].Code, ProcedureName = steps[s].Name, SecondPoor = defects[s].ID, CreateDate = "2031-05-06 10:30:00" }).ToArray());
            // Mode "0" rows are kept only for the product under test. Each row is shown as name,
            // input/bad/out and GL.
            Func<int, string, string[]> report = (product, market) => svc.ZTLReport_LoadByCondition("2031-05-06", "2031-05-06", product, 0, 0, market)
                .Where(r => market != "0" || r.ShowID == product).Select(r => r.ShowName + " " + r.InputQty + "/" + r.BadQty + "/" + r.OutQty + " " + r.GL).ToArray();

            // 10 units, 2 bad at Mount, 1 at Test: 0.8 * 0.9 overall.
            Assert.Equal(new[] { "Lamp 10/3/7 72" }, report(plan.MaterialID, "0"));
            // Per step, GL is out over input as a percentage; for example, 8 / 10 gives 80.
            Assert.Equal(new[] { "i6-Mount 10/2/8 80", "i6-Test 10/1/9 90" }, report(plan.MaterialID, "1"));
            Assert.Equal(new[] { "Scratch 10/2/8 80", "Short 10/1/9 90" }, report(plan.MaterialID, "2"));
            Assert.Equal(new[] { "i6-Mount 10/2/8 20", "i6-Test 10/1/9 10" }, report(plan.MaterialID, "3")); // by station: the bad share
            // A date with no data gives null.
            Assert.Null(svc.ZTLReport_LoadByCondition("2031-05-07", "2031-05-07", plan.MaterialID, 0, 0, "1"));
            // A station with defects but no passes of its own in the range has no input.
            PlAssemblyPlanDetailEx other = Plan(Line("i6-ZU", false), "i6-ZUWO", 2, "i6-ZUP");
            // Only Mount gets passes here, so Test has no input for this product.
            OpPlanExecutMainEx[] two = Units(other, "i6-ZU", steps.Take(1).ToArray(), "2031-05-06 10:00:00", "2031-05-06 10:00:00");
            // Unit 0 is recorded bad at Mount with Scratch, and unit 1 bad at Test with Short.
            Add(steps.Select((s, i) => new QlBadAcquisitionEx { InternalCode = two[i].InternalCode, ProcedureID = s.ID, ProcedureCode = s.Code,
                ProcedureName = s.Name, SecondPoor = defects[i].ID, CreateDate = "2031-05-06 10:30:00" }).ToArray());
            // Output is input minus bad, so Test shows 0 - 1 = -1, and its GL is left empty when
            // the input is zero.
            Assert.Equal(new[] { "i6-Mount 2/1/1 50", "i6-Test 0/1/-1 " }, report(other.MaterialID, "3"));

            // Joins column c over rows whose InternalCode starts with i6-ZT. A null code counts as
            // "", so those rows, and the i6-ZU units, are skipped.
            Func<DataTable, string, string> col = (t, c) => string.Join(",", t.Rows.Cast<DataRow>().Where(r => (r["InternalCode"] as string ?? "").StartsWith("i6-ZT")).Select(r => r[c]));
            Assert.Equal("Scratch,Scratch,Short", col(svc.GetRepairReportData("i6-ZTP", "i6-ZTWO", "2031-05-06", "2031-05-06"), "BadName"));
            // The second argument matches the work order here and the customer order on the next
            // line.
            Assert.Equal("i6-ZT1,i6-ZT2,i6-ZT3", col(svc.GetRepairReportData1("", "i6-ZTWO", "2031-05-06", "2031-05-06"), "InternalCode"));
            Assert.Equal("i6-ZTCO,i6-ZTCO,i6-ZTCO", col(svc.GetRepairReportData1("", "i6-ZTCO", "2031-05-06", "2031-05-06"), "CustomerOrder"));
            Assert.Equal("Acme,Acme,Acme", col(svc.GetRepairReportData2("i6-ZTP", "", "2031-05-06", "2031-05-06"), "CustomerName"));
            // GetAteData takes a table name and returns its rows in the date range.
            Assert.Equal("i6-Mount,i6-Mount,i6-Test", col(svc.GetAteData("QlBadAcquisition", "2031-05-06", "2031-05-06"), "ProcedureName"));
            Add(new Temp_ShowEx { Procedure = "i6-P1", _Pack_WorOrder = "i6-ZTWO" }, new Temp_ShowEx { Procedure = "i6-P2", _Pack_WorOrder = "i6-ZTCO" });
            Assert.True(svc.WS_Exist("", "", "", "", new Temp_ShowEx { Procedure = "i6-P1" }, "Procedure"));
            // Deletes only rows whose _Pack_WorOrder is i6-ZTWO; the i6-ZTCO row stays, as the
            // last check shows.
            svc.DelWorOrder("i6-ZTWO");
            Assert.False(svc.WS_Exist("", "", "", "", new Temp_ShowEx { Procedure = "i6-P1" }, "Procedure"));
            Assert.True(svc.WS_Exist("", "", "", "", new Temp_ShowEx { _Pack_WorOrder = "i6-ZTCO" }, "_Pack_WorOrder"));
        }

        [Fact]
        public void BoxRouting_ValidatesAndSavesPassOrFail()
        {
            PlAssemblyPlanDetailEx plan = Plan(Line("i6-BX", false), "i6-BXWO", 5);
            BoRoutingEx routing = Add(new BoRoutingEx { ProductID = plan.MaterialID })[0];
            // The routing step is never added; its values, including procedure ID 7, are copied
            // into the saved row.
            BoRoutingProcedureEx step = new BoRoutingProcedureEx { boRoutingID = routing.ID, boProcedureID = 7, ProcedureName = "Box", OrderNum = 3 };
            BoWorkPartEx part = Add(new BoWorkPartEx { WorkPartCode = "i6-W", WorkPartName = "Bench" })[0];
            SyUserEx user = Add(new SyUserEx { LoginID = "i6-mot" })[0];

            // The validation counts saved routing rows for the code: 0 before the save and 1
            // after.
            Assert.Equal(0, svc.WorkRouting_Validate("i6-BOX1", routing));
            // The operator login i6-mot resolves to user.ID, as the assertion below shows.
            svc.SaveWorkRouting_ToDB(plan, routing, step, part, "i6-BOX1", "i6-mot", true, null);
            Assert.Equal(1, svc.WorkRouting_Validate("i6-BOX1", routing));
            WorkRoutingEx passed = svc.WorkRoutingEx_LoadByInternalCode("i6-BOX1").Single();
            Assert.Equal(new object[] { plan.ID, 7, "Box", part.ID, true, user.ID },
                new object[] { passed.AssemblyPlanDetailID, passed.ProcedureID, passed.ProcedureName, passed.WorkPartID, passed.IsPass, passed.OperatorID });

            // A login with no user gives OperatorID 0, and a failed pass keeps PassTime empty. The
            // bad-acquisition record given with Added set is saved too.
            svc.SaveWorkRouting_ToDB(plan, routing, step, part, "i6-BOX2", "nobody", false, new QlBadAcquisitionEx { InternalCode = "i6-BOX2", Added = true });
            WorkRoutingEx failed = svc.WorkRoutingEx_LoadByInternalCode("i6-BOX2").Single();
            Assert.Equal(new object[] { false, "", 0 }, new object[] { failed.IsPass, failed.PassTime, failed.OperatorID });
            Assert.True(svc.WS_Exist("", "", "", "", new QlBadAcquisitionEx { InternalCode = "i6-BOX2" }, "InternalCode"));
            failed.IsPass = true;
            // Saving the edited row flips the stored IsPass to true.
            svc.WorkRoutingEx_WorkRoutingSaveOne(failed);
            Assert.True(svc.WorkRoutingEx_LoadByInternalCode("i6-BOX2").Single().IsPass);
        }

        [Fact]
        public void ChangeWorkOrder_FindsPlanAndFirstAndLastPass()
        {
            PlAssemblyPlanDetailEx plan = Plan(Line("i6-CW", false), "i6-CWWO", 3);
            BoProcedureEx[] step = Add(new BoProcedureEx { Code = "i6-C1" });
            OpPlanExecutMainEx[] units = Units(plan, "i6-CW", step, "2031-06-02 09:00:00", "2031-06-02 11:00:00", "2031-06-02 15:00:00");
            Assert.Equal(plan.ID, svc.PlAssemblyPlanDetailEx_byWorOrder("i6-CWWO").Single().ID);
            // The unit loaded for the plan is units[0], the earliest one.
            Assert.Equal(units[0].ID, svc.OpPlanExecutMainEx_LoadOne(plan.ID).ID);
            DateTime from = new DateTime(2031, 6, 2, 10, 0, 0), to = from.AddHours(6);
            // The window runs from 10:00 to 16:00, so the 09:00 pass is left out; Top gives the
            // earliest pass inside it and End the latest.
            Assert.Equal("2031-06-02 11:00:00", svc.OpPlanExecutMainEx_LoadOneTop(plan.ID, step[0].ID, from, to).PassTime);
            Assert.Equal("2031-06-02 15:00:00", svc.OpPlanExecutMainEx_LoadOneEnd(plan.ID, step[0].ID, from, to).PassTime);
            // 16:00 to 17:00 holds no pass, so the result is null.
            Assert.Null(svc.OpPlanExecutMainEx_LoadOneTop(plan.ID, step[0].ID, to, to.AddHours(1)));
        }

        [Fact]
        public void Packing_BoxesCountsMergesAndVirtualPallet()
        {
            BaAssemblyLineEx line = Line("i6-PK", false);
            PlAssemblyPlanDetailEx src = Plan(line, "i6-PKA", 4), dest = Plan(line, "i6-PKB", 4);
            OpPackageMainEx main = new OpPackageMainEx { AssemblyPlanDetailID = src.ID, PackListNo = "A31060201" };
            svc.OpPackageMainEx_Save(main);
            main.PackListNo = "A31060202";
            main.Edited = true;
            // After the edit, a search by the prefix A310602 finds the record through its new
            // number, A31060202.
            svc.OpPackageMainEx_Edit(main);
            Assert.Equal(main.ID, svc.GetMaxPackListNoByCode("A310602").Single().ID);
            OpPackageMainEx destMain = Add(new OpPackageMainEx { AssemblyPlanDetailID = dest.ID })[0];
            OpPackageDetailEx[] boxes = Add(new OpPackageDetailEx { PackMainID = main.ID, BoxNumber = 1, IsHasPrint = true },
                new OpPackageDetailEx { PackMainID = main.ID, BoxNumber = 2 }, new OpPackageDetailEx { PackMainID = destMain.ID, BoxNumber = 1 });
            OpPlanExecutMainEx[] units = Units(src, "i6-PK", None, "2031-06-03 09:00:00", "2031-06-03 09:01:00", "2031-06-03 09:02:00", "2031-06-03 09:03:00");
            // i / 2 puts units 0 and 1 in box 1 and units 2 and 3 in box 2.
            Add(units.Select((u, i) => new OpPackageChildEx { PackDetailID = boxes[i / 2].ID, SNCode = u.InternalCode }).ToArray());

            Assert.Equal(boxes[1].ID, svc.OpPackageChildEx_GetMaxPackageID(main.ID));
            Assert.Equal(4, svc.OpPackageChildEx_GetPackageCount(src.ID));
            Assert.Equal(4, svc.OpPackageChildEx_LoadByOrder(Filter("WorOrder", "i6-PKA"), "admin").Length);
            // Box 1 is marked printed, so box 2 is the unprinted box with the highest ID.
            Assert.Equal(boxes[1].ID, svc.OpPackageDetailEx_LoadByNoPrintMaxId(src.ID).Single().ID);
            Assert.Equal(boxes[1].ID, svc.OpPackageDetailEx_byPackMainIdAndNumberBox(main.ID, 2).Single().ID);
            // Box 2 holds i6-PK2 and i6-PK3; with a last argument of 1, only i6-PK3 is returned.
            Assert.Equal("i6-PK3", svc.OpPackageChildEx_LoadbyPackMainIdAndNumbox(main.ID, 2, 1).Single().SNCode);

            // After the change, the first unit of the destination plan is i6-PK2.
            svc.OpPlanExecutMainEx_Change("i6-PKA", 2, dest.ID);
            Assert.Equal("i6-PK2", svc.OpPlanExecutMainEx_LoadOne(dest.ID).InternalCode);
            svc.OpPackageDetailEx_Update(2, 1, src.ID, dest.ID);
            Assert.Equal(2, svc.OpPackageChildEx_GetPackageCount(dest.ID));
            // Moving box 1 under the destination main leaves 4 units counted for dest and none for
            // src.
            svc.OpPackageDetailEx_SaveByID(destMain.ID, boxes[0].ID);
            Assert.Equal(new[] { 4, 0 }, new[] { svc.OpPackageChildEx_GetPackageCount(dest.ID), svc.OpPackageChildEx_GetPackageCount(src.ID) });
        }

        [Fact]
        public void DayChecks_SaveEditListAndDelete()
        {
            BaAssemblyLineEx line = Line("i6-DC", false);
            svc.DayCheck_SaveToDB(new OpDayCheckMainEx { AssemblyLineID = line.ID, CheckDate = "2031-07-01", Added = true }, new[] { new OpDayCheckDetailEx(), new OpDayCheckDetailEx() });
            OpDayCheckMainEx main = svc.OpDayCheckMainEx_LoadByLineAndDate(line.ID, "2031-07-01", "2031-07-01").Single();
            Assert.Equal(2, svc.OpDayCheckDetailEx_GetByCheckMainID(main.ID).Length);
            main.Edited = true;
            // Editing with one new detail leaves a single detail for the line and date, so the
            // edit replaces the two earlier ones.
            svc.DayCheck_SaveToDB(main, new[] { new OpDayCheckDetailEx() });
            OpDayCheckDetailEx detail = svc.OpDayCheckDetailEx_LoadByLineAndDate(line.ID, "2031-07-01", "2031-07-01").Single();
            svc.OpDayCheckDetailEx_SaveOne(new OpDayCheckDetailEx { CheckMainID = main.ID });
            main.CheckDate = "2031-07-02";
            // Both details follow the main record to the new date.
            svc.OpDayCheckMainEx_SaveOne(main);
            Assert.Equal(2, svc.OpDayCheckDetailEx_LoadByLineAndDate(line.ID, "2031-07-02", "2031-07-02").Length);
            svc.OpDayCheckDetailEx_DeleteByID(detail.ID);
            Assert.Single(svc.OpDayCheckDetailEx_GetByCheckMainID(main.ID));
            svc.OpDayCheckMainEx_DeleteByID(main.ID);
            Assert.Empty(svc.OpDayCheckMainEx_LoadByLineAndDate(line.ID, "2031-07-01", "2031-07-02"));
            // Deleting the main record also leaves no details under its ID.
            Assert.Empty(svc.OpDayCheckDetailEx_GetByCheckMainID(main.ID));
        }

        [Fact]
        public void Materials_ListAndFindByCode()
        {
            Add(new BaMaterialEx { MaterialCode = "i6-M10", MaterialName = "Board" });
            Assert.Contains(svc.LoadAll_MaterialCode(), m => m.MaterialCode == "i6-M10");
            // The code is found despite its surrounding spaces.
            Assert.Equal("Board", svc.BaMaterialEx_LoadByMaterialCode(" i6-M10 ").Single().MaterialName);
        }

        [Fact]
        public void Routing_OutputStepsOfARouting()
        {
            BoRoutingEx routing = Add(new BoRoutingEx { RoutingName = "i6-R13" })[0];
            Add(new BoRoutingProcedureEx { boRoutingID = routing.ID, OrderNum = 2, IsOutput = true }, new BoRoutingProcedureEx { boRoutingID = routing.ID, OrderNum = 1 });
            // The flag picks rows by IsOutput: true gives the OrderNum 2 step and false the
            // OrderNum 1 step.
            Assert.Equal(2, svc.BoRoutingProcedureEx_LoadAllByRoutingIDAndIsOutput(routing.ID, true).Single().OrderNum);
            Assert.Equal(1, svc.BoRoutingProcedureEx_LoadAllByRoutingIDAndIsOutput(routing.ID, false).Single().OrderNum);
        }

        [Fact]
        public void Plans_OpenPlansOfALineAndOnlineTime()
        {
            BaAssemblyLineEx line = Line("i6-PL", false);
            PlAssemblyPlanDetailEx open = Plan(line, "i6-PL1", 2, "i6-PLP"), oem = Plan(line, "i6-PL2", 1, "i6-PLP");
            Units(oem, "i6-PL", Add(new BoProcedureEx { Code = "i6-PLS" }), "2031-06-04 08:00:00");
            // Sets the plan's RealStartDate to the current date, checked on the next line.
            svc.PlAssemblyPlanDetailEx_ModifyTimeById(open.ID);
            Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), svc.PlAssemblyPlanDetailEx_byWorOrder("i6-PL1").Single().RealStartDate);
            Assert.True(svc.PlAssemblyPlanDetailEx_Find("i6-PL1", line.ID));
            // A work order on another line, here -1, is not found.
            Assert.False(svc.PlAssemblyPlanDetailEx_Find("i6-PL1", -1));
            Assert.Equal(2, svc.PlAssemblyPlanDetailEx_LoadByMaterialCode("i6-PLP").Length);
            // Only the plan without units is listed before the edit.
            Assert.Equal(open.ID, svc.GetPlan_All_ByLine(line.ID).Single().ID);
            oem.Quantity = 5;
            oem.WorOrderType = "95";
            // After oem's quantity and type are edited, GetPlan_All_ByLine lists both plans, while
            // the 0918 variant still lists only the open one.
            svc.WS_EditMore("", "", "", "", new object[] { oem });
            Assert.Equal(2, svc.GetPlan_All_ByLine(line.ID).Length);
            Assert.Equal(open.ID, svc.GetPlan_All_ByLine0918(line.ID).Single().ID);
        }

        [Fact]
        public void StationScan_LastUnitOfALine()
        {
            BaAssemblyLineEx line = Line("i6-SC", false);
            Units(Plan(line, "i6-SCWO", 3), "i6-SC", None, "2031-06-05 09:00:00", "2031-06-05 08:00:00");
            // i6-SC0 was added first but has the later CreateDate, and it is the one returned.
            Assert.Equal("i6-SC0", svc.OpPlanExecutMainEx_GetLast(line.ID).InternalCode);
            // A line with no units gives null.
            Assert.Null(svc.OpPlanExecutMainEx_GetLast(-1));
        }

        [Fact]
        public void Oqc_ChecksByDate()
        {
            Add(new QlCheckMainEx { PalletCode = "i6-OQC", CreateDate = "2031-08-01 10:00:00" });
            // A range given as dates includes the record's 10:00 time on that day.
            Assert.Equal("i6-OQC", svc.QlCheckMainEx_LoadByDate("2031-08-01", "2031-08-01").Single().PalletCode);
        }
    }
}
