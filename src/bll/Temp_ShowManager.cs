/*
 * Looks up a manufactured unit by its internal code or its serial (SN) code and gathers, from
 * several related records, the rows that a test station screen shows. Temp_Show_LoadbySN first
 * fills in whichever code is missing from the code-mapping record, then hands both codes to
 * Temp_Show_LoadbySN1, which builds flat name/value rows for packaging, assembly plan, customer
 * and process history. The other public methods each fill one section of Temp_ShowEx fields from
 * the same records: process steps, open defects, repair history, packaging, and the assembly plan
 * detail. Every lookup follows the same pattern on the data classes: set a key property, call
 * Exist with that key's name, and call Load only if a record exists. A missing record at any level
 * leaves the deeper fields unset instead of raising an error.
 */
using System.Collections.Generic;
using ralmevik.mes.dal;
using System.Data.SqlClient;
using ga.dal;

namespace ralmevik.mes.bll
{
    /// <summary>
    /// Has no fields, so every call builds its own entity objects and no state is shared between
    /// calls or threads.
    /// </summary>
    public class Temp_ShowManager
    {
        #region 安测界面显示
        /// <summary>
        /// 安测界面显示
        /// </summary>
        /// <param name="filter"></param>
        /// <param name="loginid"></param>
        /// <returns></returns>
        public Temp_ShowEx[] Temp_Show_LoadbySN(Filter filter, string loginid)
        {
            // The checks below treat an empty string as a code that was not supplied.
            string strInternal = filter.Get("InternalCode").DropNullAndEmpty();
            string strSN = filter.Get("SNCode").DropNullAndEmpty();
            #region

            // When neither code is given, the result is null rather than an empty array, so
            // callers must check for null.
            if (strInternal == "" && strSN == "")
            {
                return null;
            }
            else
            {
                // Only the SN was given, so the internal code is read from the mapping record for
                // that SN; if no mapping exists, strInternal stays empty.
                if (strInternal == "")
                {
                    BaInternalAndSNCodeEx BaSNAndInterEx = new BaInternalAndSNCodeEx();
                    BaSNAndInterEx.SNCode = strSN;
                    if (BaSNAndInterEx.Exist("SNCode"))
                    {
                        BaSNAndInterEx.Load("SNCode");
                        strInternal = BaSNAndInterEx.InternalCode;
                    }
                }
                // Runs only when the SN was not supplied, because the block above always leaves a
                // supplied SN unchanged; if no mapping exists for the internal code, strSN stays
                // empty.
                if (strSN == "")
                {
                    BaInternalAndSNCodeEx BaSNAndInterEx = new BaInternalAndSNCodeEx();
                    BaSNAndInterEx.InternalCode = strInternal;
                    if (BaSNAndInterEx.Exist("InternalCode"))
                    {
                        BaSNAndInterEx.Load("InternalCode");
                        strSN = BaSNAndInterEx.SNCode;
                    }

                }
                // When both codes are now known, the SN is read again from the mapping by internal
                // code, so the mapped SN replaces the one from the filter. For example, filter SN
                // "A" with internal code "X" mapped to SN "B" continues with "B"; if "X" has no
                // mapping, "A" is kept.
                if (strInternal != "" && strSN != "")
                {
                    BaInternalAndSNCodeEx BaSNAndInterEx = new BaInternalAndSNCodeEx();
                    BaSNAndInterEx.InternalCode = strInternal;
                    if (BaSNAndInterEx.Exist("InternalCode"))
                    {
                        BaSNAndInterEx.Load("InternalCode");
                        strSN = BaSNAndInterEx.SNCode;
                    }
                }

                // Either code may still be empty here; the lookups that use an empty code then
                // find nothing and add no rows.
                return Temp_Show_LoadbySN1(strSN, strInternal);
            }
            #endregion
        }

        /// <summary>
        /// 安测界面显示
        /// </summary>
        /// <param name="strInternal"></param>
        /// <param name="strSN"></param>
        /// <returns></returns>
        public Temp_ShowEx[] Temp_Show_LoadbySN1(string strSN, string strInternal)
        {
            // Each section fills its own list, and the lists are joined at the end in a fixed
            // order (process, packaging, assembly, customer), which does not depend on the order
            // in which they are filled.
            List<Temp_ShowEx> lstPackage = new List<Temp_ShowEx>();
            List<Temp_ShowEx> lstProcedure = new List<Temp_ShowEx>();
            List<Temp_ShowEx> lstCustomer = new List<Temp_ShowEx>();
            List<Temp_ShowEx> lstAssembly = new List<Temp_ShowEx>();
            // One variable is reused, but each row is a new Temp_ShowEx instance, so the rows
            // already added are not changed.
            Temp_ShowEx bo = null;
            OpPackageChildEx PackageChildEx = new OpPackageChildEx();
            PackageChildEx.SNCode = strSN;
            // Packaging chain: package child by SN, then package detail, package main, assembly
            // plan detail and assembly plan. Each level is read only if the level before it was
            // found, and rows from the levels already read are kept.
            if (PackageChildEx.Exist("SNCode"))
            {
                PackageChildEx.Load("SNCode");
                bo = new Temp_ShowEx();
                bo.InternalCode = strInternal;
                bo.SNCode = strSN;
                bo.InfoName = "装箱时间";
                bo.InfoValue = PackageChildEx.CreateDate;
                lstPackage.Add(bo);

                OpPackageDetailEx PackageDetailEx = new OpPackageDetailEx();
                PackageDetailEx.ID = PackageChildEx.PackDetailID;
                if (PackageDetailEx.Exist("ID"))
                {
                    PackageDetailEx.Load("ID");
                    bo = new Temp_ShowEx();
                    bo.InternalCode = strInternal;
                    bo.SNCode = strSN;
                    bo.InfoName = "栈板号";
                    bo.InfoValue = PackageDetailEx.PalletCode;
                    lstPackage.Add(bo);
                    bo = new Temp_ShowEx();
                    bo.InternalCode = strInternal;
                    bo.SNCode = strSN;
                    bo.InfoName = "箱号";
                    // BoxNumber is turned into text because InfoValue holds strings.
                    bo.InfoValue = PackageDetailEx.BoxNumber.ToString();
                    lstPackage.Add(bo);
                    OpPackageMainEx PackageMainEx = new OpPackageMainEx();
                    PackageMainEx.ID = PackageDetailEx.PackMainID;
                    if (PackageMainEx.Exist("ID"))
                    {
                        PackageMainEx.Load("ID");
                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = "产品名称";
                        bo.InfoValue = PackageMainEx.ProductName;
                        lstCustomer.Add(bo);
                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = "客户名称";
                        bo.InfoValue = PackageMainEx.CustomName;
                        lstCustomer.Add(bo);
                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = "到货地址";
                        bo.InfoValue = PackageMainEx.SendPlaceName;
                        lstCustomer.Add(bo);

                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = "计划数量";
                        bo.InfoValue = PackageMainEx.PlanQuantity.ToString();
                        lstCustomer.Add(bo);
                        // The assembly plan detail is reached through the package main record's
                        // AssemblyPlanDetailID, not through the process records below.
                        PlAssemblyPlanDetailEx PlanDetailEx = new PlAssemblyPlanDetailEx();
                        PlanDetailEx.ID = PackageMainEx.AssemblyPlanDetailID;
                        if (PlanDetailEx.Exist("ID"))
                        {
                            PlanDetailEx.Load("ID");
                            bo = new Temp_ShowEx();
                            bo.InternalCode = strInternal;
                            bo.SNCode = strSN;
                            bo.InfoName = "工单号";
                            bo.InfoValue = PlanDetailEx.WorOrder;
                            lstAssembly.Add(bo);
                            PlAssemblyPlanEx PlanEx = new PlAssemblyPlanEx();
                            PlanEx.ID = PlanDetailEx.AssemblyPlanID;
                            if (PlanEx.Exist("ID"))
                            {
                                PlanEx.Load("ID");
                                bo = new Temp_ShowEx();
                                bo.InternalCode = strInternal;
                                bo.SNCode = strSN;
                                bo.InfoName = "线别";
                                bo.InfoValue = PlanEx.AssemblyLineName;
                                lstAssembly.Add(bo);
                            }
                        }
                    }
                }
            }
            // The process section is keyed by the internal code alone and does not depend on the
            // packaging chain, so its rows appear even when the SN matches no package record.
            OpPlanExecutMainEx OpPlanExecutMainEx = new OpPlanExecutMainEx();
            OpPlanExecutMainEx.InternalCode = strInternal;
            if (OpPlanExecutMainEx.Exist("InternalCode"))
            {
                OpPlanExecutMainEx.Load("InternalCode");
                OpPlanExecutDetailEx OpPlanExecutDetailEx = new OpPlanExecutDetailEx();
                OpPlanExecutDetailEx.PlanExecutMainID = OpPlanExecutMainEx.ID;
                if (OpPlanExecutDetailEx.Exist("PlanExecutMainID"))
                {
                    // Exist only shows that at least one detail record exists; LoadAll with the
                    // same key then returns all of them.
                    OpPlanExecutDetailEx[] DetailEx = OpPlanExecutDetailEx.LoadAll("PlanExecutMainID");
                    // Each detail record adds up to six rows. Every label after the first two is
                    // prefixed with ProcedureName, so two records for the same procedure produce
                    // rows with the same labels.
                    for (int i = 0; i < DetailEx.Length; i++)
                    {
                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = "工序名称";
                        bo.InfoValue = DetailEx[i].ProcedureName;
                        lstProcedure.Add(bo);
                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = "工位名称";
                        bo.InfoValue = DetailEx[i].WorkPartName;
                        lstProcedure.Add(bo);

                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = DetailEx[i].ProcedureName + "-测试结果";
                        // Comparing with true sends every value other than true, including null if
                        // the flag is nullable, to "NG".
                        bo.InfoValue = DetailEx[i].IsPass == true ? "PASS" : "NG";
                        lstProcedure.Add(bo);

                        SyUserEx OperatorIDEx = new SyUserEx();
                        // A null OperatorID becomes 0, and the operator row is left out whenever
                        // no user record exists for the resulting ID.
                        OperatorIDEx.ID = DetailEx[i].OperatorID.GetValueOrDefault();
                        if (OperatorIDEx.Exist("ID"))
                        {
                            OperatorIDEx.Load("ID");
                            bo = new Temp_ShowEx();
                            bo.InternalCode = strInternal;
                            bo.SNCode = strSN;
                            bo.InfoName = DetailEx[i].ProcedureName + "-操作员";
                            bo.InfoValue = OperatorIDEx.UserName;
                            lstProcedure.Add(bo);
                        }

                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = DetailEx[i].ProcedureName + "-是否返修";
                        bo.InfoValue = DetailEx[i].IsRepair == true ? "是" : "否";
                        lstProcedure.Add(bo);
                        bo = new Temp_ShowEx();
                        bo.InternalCode = strInternal;
                        bo.SNCode = strSN;
                        bo.InfoName = DetailEx[i].ProcedureName + "-操作时间";
                        bo.InfoValue = DetailEx[i].OperatorDate;
                        lstProcedure.Add(bo);
                    }
                }
            }
            List<Temp_ShowEx> lstAll = new List<Temp_ShowEx>();
            lstAll.AddRange(lstProcedure);
            lstAll.AddRange(lstPackage);
            lstAll.AddRange(lstAssembly);
            lstAll.AddRange(lstCustomer);
            return lstAll.ToArray();
        }
        #endregion

        //测试信息
        private bool IsExist(List<Temp_ShowEx> rows, string pTime)
        {
            if (rows == null)
            {
                return false;
            }
            bool found = false;
            for (int i = 0; i < rows.Count; i++)
            {
                if (rows[i].Time == pTime)
                {
                    found = true;
                }
            }
            return found;
        }

        /// <summary>
        /// Builds one process row for each execution detail record of the internal code whose pass
        /// or repair flag is true, dropping any record whose OperatorDate repeats the time of a row
        /// already added.
        /// </summary>
        public Temp_ShowEx[] OpPlanExecutDetail_LoadBy(string strInternal, string strSN)
        {
            List<Temp_ShowEx> ltBProcedure = new List<Temp_ShowEx>();
            Temp_ShowEx bBProcedure = null;
            OpPlanExecutMainEx bOpPlanExecutMainEx = new OpPlanExecutMainEx();
            // The main-record lookup acts as a gate: if it returns nothing, the method returns
            // null and no detail records are read.
            OpPlanExecutMainEx[] dmOpPlanExecutMainEx = new OpPlanExecutMainEx().OpPlanExecutMainEx_LoadUnion(strInternal);
            if (dmOpPlanExecutMainEx == null || dmOpPlanExecutMainEx.Length < 1)
                return null;
            bOpPlanExecutMainEx = dmOpPlanExecutMainEx[0];
            // The detail records are loaded by the same internal code through a separate query,
            // not through the main record taken above.
            OpPlanExecutDetailEx[] bOpPlanExecutDetailExArr = new OpPlanExecutDetailEx().OpPlanExecutDetailEx_LoadByUnion(strInternal);

            for (int i = 0; i < bOpPlanExecutDetailExArr.Length; i++)
            {
                // A row object is created before the duplicate check, and a skipped record simply
                // leaves it unused.
                bBProcedure = new Temp_ShowEx();
                // Only rows that were actually added take part in the check. For example, if
                // record A at time T is added, a later record B at time T is skipped even when its
                // procedure differs; but if A failed the flag test, B is still considered.
                if (IsExist(ltBProcedure, bOpPlanExecutDetailExArr[i].OperatorDate))
                {
                    continue;
                }
                // A record where neither flag is true produces no row.
                if (bOpPlanExecutDetailExArr[i].IsPass == true || bOpPlanExecutDetailExArr[i].IsRepair == true)
                {
                    bBProcedure.Procedure = bOpPlanExecutDetailExArr[i].ProcedureName;
                    bBProcedure.Part = bOpPlanExecutDetailExArr[i].WorkPartName;
                    bBProcedure.Pass = bOpPlanExecutDetailExArr[i].IsPass == true ? "是" : "否";
                    SyUserEx bSyUserEx = new SyUserEx();
                    // As in the process section above, a missing operator ID falls back to 0 and
                    // leaves Optr unset if no user exists for it.
                    bSyUserEx.ID = bOpPlanExecutDetailExArr[i].OperatorID.GetValueOrDefault();
                    if (bSyUserEx.Exist("ID"))
                    {
                        bSyUserEx.Load("ID");
                        bBProcedure.Optr = bSyUserEx.UserName;
                    }

                    bBProcedure.Repair = bOpPlanExecutDetailExArr[i].IsRepair == true ? "是" : "否";
                    bBProcedure.Time = bOpPlanExecutDetailExArr[i].OperatorDate;
                    ltBProcedure.Add(bBProcedure);
                }
            }

            return ltBProcedure.ToArray();
        }

        /// <summary>
        /// Builds one defect row for each record returned by LoadByInternal1 that is not marked as
        /// repaired; a null result gives an empty array.
        /// </summary>
        public Temp_ShowEx[] Bad_LoadBy(string strInternal, string strSN)
        {
            List<Temp_ShowEx> ltBBad = new List<Temp_ShowEx>();
            Temp_ShowEx bBBad = null;
            QlBadAcquisitionEx[] badRecords = new QlBadAcquisitionEx().LoadByInternal1(strInternal);
            if (badRecords != null)
            {
                for (int i = 0; i < badRecords.Length; i++)
                {
                    if (badRecords[i].IsRepair) continue;
                    bBBad = new Temp_ShowEx();
                    SyQPoorEx bSyQPoorEx = new SyQPoorEx();
                    // The first-level defect name is looked up by FirstPoor; if no record exists
                    // for it, _Bad_Type stays unset.
                    bSyQPoorEx.ID = badRecords[i].FirstPoor;
                    if (bSyQPoorEx.Exist("ID"))
                    {
                        bSyQPoorEx.Load("ID");
                        bBBad._Bad_Type = bSyQPoorEx.Name;
                    }
                    // The same object is reused with a new ID, and Exist checks that new ID, so
                    // _Bad_YY is set only when the SecondPoor record exists, whatever the first
                    // lookup found.
                    bSyQPoorEx.ID = badRecords[i].SecondPoor;
                    if (bSyQPoorEx.Exist("ID"))
                    {
                        bSyQPoorEx.Load("ID");
                        bBBad._Bad_YY = bSyQPoorEx.Name;
                    }


                    // Procedure, station, time and reason come straight from the defect record and
                    // need no lookup.
                    bBBad._Bad_GX = badRecords[i].ProcedureName;
                    bBBad._Bad_GW = badRecords[i].WorkPartName;

                    SyUserEx bSyUserEx = new SyUserEx();
                    bSyUserEx.ID = badRecords[i].CreateUserID;
                    if (bSyUserEx.Exist("ID"))
                    {
                        bSyUserEx.Load("ID");
                        bBBad._Bad_Opt = bSyUserEx.UserName;
                    }

                    bBBad._Bad_Time = badRecords[i].CreateDate;
                    bBBad._Bad_Memo = badRecords[i].PoorReason;

                    ltBBad.Add(bBBad);
                }

            }
            return ltBBad.ToArray();
        }

        /// <summary>
        /// Builds one repair row for every record that LoadByInternal returns, repaired or not; a
        /// null result gives an empty array.
        /// </summary>
        public Temp_ShowEx[] RepairInfo_LoadBy(string strInternal, string strSN)
        {
            List<Temp_ShowEx> ltBRepair = new List<Temp_ShowEx>();
            Temp_ShowEx bBRepair = null;

            QlBadAcquisitionEx[] badRecords = new QlBadAcquisitionEx().LoadByInternal(strInternal);
            if (badRecords != null)
            {
                for (int i = 0; i < badRecords.Length; i++)
                {
                    bBRepair = new Temp_ShowEx();

                    // One row is produced per record, each from its own record.
                    bBRepair._Rep_Result = badRecords[i].IsRepair == true ? "OK" : "FAIL";
                    // Every row carries the total number of records, not a per-record count: with
                    // three records, each of the three rows holds "3".
                    bBRepair._Rep_RepTimes = badRecords.Length.ToString();
                    bBRepair._Rep_Procedure = badRecords[i].ProcedureName;
                    bBRepair._Rep_Procedure1 = badRecords[i].WorkPartName;
                    // The defect reason is shown as the unrepaired description for every record,
                    // including those whose result is "OK".
                    bBRepair._Rep_UnRepair = badRecords[i].PoorReason;
                    SyUserEx bSyUserEx = new SyUserEx();
                    bSyUserEx.ID = badRecords[i].CreateUserID;
                    if (bSyUserEx.Exist("ID"))
                    {
                        bSyUserEx.Load("ID");
                        bBRepair._Rep_Optr = bSyUserEx.UserName;
                    }

                    // The time shown is RepairTime, whereas the defect section uses CreateDate.
                    bBRepair._Rep_Time = badRecords[i].RepairTime;

                    ltBRepair.Add(bBRepair);
                }

            }
            return ltBRepair.ToArray();
        }

        /// <summary>
        /// 包装
        /// </summary>
        /// <param name="strInternal"></param>
        /// <param name="strSN"></param>
        /// <returns></returns>
        public Temp_ShowEx[] PackageInfo_LoadBy(string strInternal, string strSN)
        {
            // An empty SN returns null. The internal code is not checked here because every lookup
            // below is keyed by the SN.
            if (strSN == "")
                return null;
            #region
            List<Temp_ShowEx> ltBPackage = new List<Temp_ShowEx>();
            Temp_ShowEx bBPackage = null;
            OpPackageChildEx dmOpPackageChildEx = new OpPackageChildEx();
            dmOpPackageChildEx.SNCode = strSN;
            // Produces at most one row. If the package child record is not found, the result is an
            // empty array.
            if (dmOpPackageChildEx.Exist("SNCode"))
            {
                dmOpPackageChildEx.Load("SNCode");
                bBPackage = new Temp_ShowEx();
                bBPackage._Pack_Time = dmOpPackageChildEx.CreateDate;

                OpPackageDetailEx OpPackageDetailEx = new OpPackageDetailEx();
                OpPackageDetailEx.ID = dmOpPackageChildEx.PackDetailID;
                if (OpPackageDetailEx.Exist("ID"))
                {
                    OpPackageDetailEx.Load("ID");
                    bBPackage._Pack_PalletCode = OpPackageDetailEx.PalletCode;
                    bBPackage._Pack_BoxCode = OpPackageDetailEx.BoxNumber.ToString();
                    // Unlike the flat rows in Temp_Show_LoadbySN1, this row also carries the box
                    // barcode and, below, the product code.
                    bBPackage._Pack_BoxBarCode = OpPackageDetailEx.BoxBarcode;

                    OpPackageMainEx OpPackageMainEx = new OpPackageMainEx();
                    OpPackageMainEx.ID = OpPackageDetailEx.PackMainID;
                    if (OpPackageMainEx.Exist("ID"))
                    {
                        OpPackageMainEx.Load("ID");
                        bBPackage._Pack_ProductName = OpPackageMainEx.ProductName;
                        bBPackage._Pack_ProductCode = OpPackageMainEx.ProductCode;
                        bBPackage._Pack_CustomName = OpPackageMainEx.CustomName;
                        bBPackage._Pack_SendPlace = OpPackageMainEx.SendPlaceName;
                        bBPackage._Pack_PlanQuantity = OpPackageMainEx.PlanQuantity.ToString();
                        PlAssemblyPlanDetailEx PlAssemblyPlanDetailEx = new PlAssemblyPlanDetailEx();
                        PlAssemblyPlanDetailEx.ID = OpPackageMainEx.AssemblyPlanDetailID;
                        if (PlAssemblyPlanDetailEx.Exist("ID"))
                        {
                            PlAssemblyPlanDetailEx.Load("ID");
                            bBPackage._Pack_WorOrder = PlAssemblyPlanDetailEx.WorOrder;
                            PlAssemblyPlanEx PlAssemblyPlanEx = new PlAssemblyPlanEx();
                            PlAssemblyPlanEx.ID = PlAssemblyPlanDetailEx.AssemblyPlanID;
                            if (PlAssemblyPlanEx.Exist("ID"))
                            {
                                PlAssemblyPlanEx.Load("ID");
                                bBPackage._Pack_Line = PlAssemblyPlanEx.AssemblyLineName;
                            }
                        }
                    }
                }
                // The row is added once the child record exists, even if deeper levels are
                // missing; their fields then stay unset.
                ltBPackage.Add(bBPackage);
            }
            return ltBPackage.ToArray();
            #endregion
        }

        /// <summary>
        /// Follows the execution main record for the internal code to its assembly plan detail. It
        /// always returns an object, never null.
        /// </summary>
        public PlAssemblyPlanDetailEx plAssemblyPlanDetail_Load(string strInternal)
        {
            PlAssemblyPlanDetailEx bPlAssemblyPlanDetail = new PlAssemblyPlanDetailEx();
            OpPlanExecutMainEx OpPlanExecutMainEx = new OpPlanExecutMainEx();
            OpPlanExecutMainEx.InternalCode = strInternal;
            if (OpPlanExecutMainEx.Exist("InternalCode"))
            {
                OpPlanExecutMainEx.Load("InternalCode");

                // If the main record exists but its AssemblyPlanDetailID matches no detail, the
                // returned object has only this ID set; if the main record is missing, the object
                // is returned as freshly constructed.
                bPlAssemblyPlanDetail.ID = OpPlanExecutMainEx.AssemblyPlanDetailID;
                if (bPlAssemblyPlanDetail.Exist("ID"))
                {
                    bPlAssemblyPlanDetail.Load("ID");
                }
            }
            return bPlAssemblyPlanDetail;
        }
    }
}
