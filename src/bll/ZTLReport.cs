/*
 * Builds report rows of input, defective and output counts with a rounded percentage for a date
 * range, grouped one of four ways by the market code. The four groupings are per material, per
 * execution-detail procedure, per defect name, and per bad procedure record. Each row is a new
 * ZTLReport filled from QlBadAcquisitionEx, OpPlanExecutDetailEx and OpPlanExecutMainEx lookups.
 * In the material and bad-procedure branches some of these lookups are repeated for every row.
 * GetBadQtyByProcedure joins defect records to rows by name. GetZTL multiplies per-procedure pass
 * rates into one combined percentage for the material branch.
 */
namespace ralmevik.mes.bll
{
    using System;
    using System.Collections.Generic;
    using ralmevik.mes.dal;

    /// <summary>
    /// Holds one report row; the loading methods return arrays of new instances rather than filling
    /// the instance they are called on.
    /// </summary>
    public class ZTLReport {
        protected int _ShowID;
        protected string _ShowCode;
        protected string _ShowName;
        protected int _InputQty;
        protected int _BadQty;
        protected int _OutQty;
        protected string _GL;

        #region 属性

        public int ShowID
        {
            get { return _ShowID; }
            set { _ShowID = value; }
        }

        public string ShowCode
        {
            get { return _ShowCode; }
            set { _ShowCode = value; }
        }

        public string ShowName
        {
            get { return _ShowName; }
            set { _ShowName = value; }
        }

        public int InputQty
        {
            get { return _InputQty; }
            set { _InputQty = value; }
        }

        public int BadQty
        {
            get { return _BadQty; }
            set { _BadQty = value; }
        }

        public int OutQty
        {
            get { return _OutQty; }
            set { _OutQty = value; }
        }

        public string GL
        {
            get { return _GL; }
            set { _GL = value; }
        }

        #endregion

        #region 方法

        /// <summary>
        /// Picks a layout by market: "0" per material, "1" per execution-detail procedure, "2" per
        /// defect name, "3" per bad procedure record. When a branch's first lookup finds nothing
        /// the method returns null, while any other market code returns an empty array.
        /// </summary>
        public ZTLReport[] ZTLReport_LoadByCondition(string startdate, string enddate, int productid, int customID, int stationid, string market)
        {
            List<ZTLReport> reportList = new List<ZTLReport>();
            //缺陷类别
            if (StringExtend.DropNullAndEmpty(market).Equals("0"))
            {
                //填充产品名到机台名
                QlBadAcquisitionEx[] bads = new QlBadAcquisitionEx().GetBadProduct_By_ZTL(startdate, enddate);
                //不良资料集合为空
                if (bads == null || bads.Length < 1) return null;
                //初始化集合对象
                for (int i = 0; i < bads.Length; i++)
                {
                    ZTLReport clsReport = new ZTLReport();
                    clsReport.ShowID = bads[i].MaterialID;
                    clsReport.ShowCode = StringExtend.DropNullAndEmpty(bads[i].Materialcode);
                    clsReport.ShowName = StringExtend.DropNullAndEmpty(bads[i].MaterialName);
                    // Input is counted per material with customer 0, and GL comes from GetZTL for
                    // the same material and the given station.
                    int inputQty = new OpPlanExecutMainEx().GetInputCount_ZTL(bads[i].MaterialID, 0, startdate, enddate);
                    clsReport.InputQty = inputQty;
                    clsReport.BadQty = bads[i].BadQuantity;
                    // OutQty goes negative when the defect count exceeds the counted input.
                    clsReport.OutQty = inputQty - bads[i].BadQuantity;
                    clsReport.GL = GetZTL(startdate, enddate, bads[i].MaterialID, 0, stationid, market);
                    reportList.Add(clsReport);
                }
            }
            else
            {
                //机台名
                if (StringExtend.DropNullAndEmpty(market).Equals("1"))
                {
                    //获取不良机台
                    OpPlanExecutDetailEx[] execDetails =
                        new OpPlanExecutDetailEx().OpPlanExecutMainEx_LoadForZTL(productid, customID, startdate, enddate,stationid);
                    // No detail rows means no report rows, so null is returned even if defects
                    // exist.
                    if (execDetails == null || execDetails.Length < 1) return null;

                    // Defects are fetched once for the whole range and matched to each detail row
                    // by procedure name in GetBadQtyByProcedure.
                    QlBadAcquisitionEx[] bads =
                        new QlBadAcquisitionEx().GetBadProduct_By_ZTL(productid, customID, startdate, enddate, stationid);
                    float percentage = 0f;
                    for (int i = 0; i < execDetails.Length; i++)
                    {
                        percentage = 0f;
                        ZTLReport clsReport = new ZTLReport();
                        clsReport.ShowName = StringExtend.DropNullAndEmpty(execDetails[i].ProcedureName);
                        clsReport.InputQty = execDetails[i].WorkQuantity;
                        int badQty = GetBadQtyByProcedure(StringExtend.DropNullAndEmpty(execDetails[i].ProcedureName), bads);
                        clsReport.BadQty = badQty;
                        int outQty = execDetails[i].WorkQuantity - badQty;
                        clsReport.OutQty = outQty;
                        // GL is set only when the row has work quantity; otherwise it stays null.
                        // Example: 200 worked and 5 bad gives 195 / 200 * 100 = 97.5, formatted as
                        // "97.5" under the current culture.
                        if (execDetails[i].WorkQuantity > 0)
                        {
                            percentage = (float)outQty / (float)execDetails[i].WorkQuantity * 100;
                            clsReport.GL = Math.Round(percentage,2).ToString();

                        }
                        if (clsReport.GL == "正无穷大") clsReport.GL = "100";
                        reportList.Add(clsReport);
                    }
                }
                //不良工序
                else if (StringExtend.DropNullAndEmpty(market).Equals("2"))
                {
                    //获取不良工序
                    QlBadAcquisitionEx[] bads =
                        new QlBadAcquisitionEx().GetBadProcedure_By_ZTL(productid, customID, startdate, enddate,stationid);
                    if (bads == null || bads.Length < 1) return null;


                    //产品总数量
                    int productQty = new OpPlanExecutMainEx().GetInputCount_ZTL(productid, customID, startdate, enddate);

                    float percentage = 0f;
                    for (int i = 0; i < bads.Length; i++)
                    {
                        ZTLReport clsReport = new ZTLReport();
                        clsReport.ShowName = StringExtend.DropNullAndEmpty(bads[i].SecondPoorName);
                        clsReport.BadQty = bads[i].BadQuantity;
                        // Every defect row shares the same product-wide input, so each percentage
                        // subtracts only this one defect type, not all defects. Example: 400 input
                        // and 12 bad gives 388 / 400 * 100 = 97.
                        clsReport.InputQty = productQty;
                        int outQty = productQty - bads[i].BadQuantity;
                        clsReport.OutQty = outQty;

                        if (productQty > 0)
                        {
                            percentage = (float)outQty / (float)productQty * 100;
                            clsReport.GL = Math.Round(percentage, 2).ToString();
                            if (clsReport.GL == "正无穷大") clsReport.GL = "100";
                        }

                        reportList.Add(clsReport);
                    }
                }
                //不良站点
                else if (StringExtend.DropNullAndEmpty(market).Equals("3"))
                {
                    //获取不良站点
                    QlBadAcquisitionEx[] bads =
                        new QlBadAcquisitionEx().GetBadProcedure_ZTL(productid, customID, startdate, enddate,stationid);
                    if (bads == null || bads.Length < 1) return null;

                    int workQuantity = 0;
                    //良率
                    float percentage = 0f;
                    for (int i = 0; i < bads.Length; i++)
                    {
                        ZTLReport clsReport = new ZTLReport();
                        clsReport.ShowID = bads[i].ProcedureID == null ? 0 : Convert.ToInt32(bads[i].ProcedureID);
                        clsReport.ShowCode = StringExtend.DropNullAndEmpty(bads[i].ProcedureCode);
                        clsReport.ShowName = StringExtend.DropNullAndEmpty(bads[i].ProcedureName);
                        int procedureID;
                        procedureID = ObjectExtend.DropNullAndEmpty(bads[i].ProcedureID) == "0" ? 0 : Convert.ToInt32(ObjectExtend.DropNullAndEmpty(bads[i].ProcedureID));
                        OpPlanExecutDetailEx[] execDetails =
                            new OpPlanExecutDetailEx().OpPlanExecutMainEx_LoadForZTL(productid, customID, startdate, enddate, procedureID);
                        // The procedure ID is passed in the station position of the detail lookup,
                        // and only the first returned row's WorkQuantity serves as this
                        // procedure's input; with no rows the input is 0.
                        workQuantity = execDetails != null && execDetails.Length > 0 ? execDetails[0].WorkQuantity : 0;
                        int badQty = bads[i].BadQuantity;
                        int outQty = workQuantity - badQty;
                        clsReport.InputQty = workQuantity;
                        clsReport.OutQty = outQty;
                        clsReport.BadQty = badQty;
                        if (workQuantity > 0)
                        {
                            // Unlike markets "1" and "2", GL here is the defect share of input
                            // rather than the pass share. Example: 3 bad out of 150 gives 3 / 150
                            // * 100 = 2, shown as "2".
                            percentage = (float)bads[i].BadQuantity / (float)workQuantity * 100;
                            clsReport.GL = Math.Round(percentage, 2).ToString();
                            if (clsReport.GL == "正无穷大") clsReport.GL = "100";
                        }

                        // percentage is not reset between records, but it is read only after being
                        // reassigned under workQuantity > 0.
                        reportList.Add(clsReport);
                    }
                }
            }

            return reportList.ToArray();
        }

        /// <summary>
        /// Combines the pass rates of all bad procedure records for one product into a single
        /// percentage string, used as GL in market "0". Returns null when there are no bad
        /// procedure records.
        /// </summary>
        protected string GetZTL(string startdate, string enddate, int productid, int customID, int stationid, string market)
        {
            string result = "";
            //获取不良站点
            QlBadAcquisitionEx[] bads =
                new QlBadAcquisitionEx().GetBadProcedure_ZTL(productid, customID, startdate, enddate, stationid);
            if (bads == null || bads.Length < 1) return null;

            int workQuantity = 0;
            OpPlanExecutDetailEx[] execDetails =
                new OpPlanExecutDetailEx().OpPlanExecutMainEx_LoadForZTL(productid, customID, startdate, enddate, stationid);
            // Input comes from the first detail row for the station, and every factor below
            // divides by this one quantity.
            if (execDetails != null && execDetails.Length > 0)
                workQuantity = execDetails[0].WorkQuantity;
            QlBadAcquisitionEx[] badProducts =new QlBadAcquisitionEx().GetBadProduct_By_ZTL(productid, customID, startdate, enddate, stationid);

            string procedureName = (execDetails != null && execDetails.Length > 0) ? execDetails[0].ProcedureName : null;
            int badQty = GetBadQtyByProcedure(StringExtend.DropNullAndEmpty(procedureName), badProducts);
            int outQty = workQuantity - badQty;

            
            //先算前工序的
            float rejects = 0f;
            float yield = 1f;
            float overallYield = 1f;
            for (int i = 0; i < bads.Length; i++)
            {
                ZTLReport clsReport = new ZTLReport();
                clsReport.ShowID = bads[i].ProcedureID == null ? 0 : Convert.ToInt32(bads[i].ProcedureID);
                clsReport.ShowCode = StringExtend.DropNullAndEmpty(bads[i].ProcedureCode);
                clsReport.ShowName = StringExtend.DropNullAndEmpty(bads[i].ProcedureName);
                clsReport.InputQty = workQuantity;
                clsReport.OutQty = outQty;
                clsReport.BadQty = bads[i].BadQuantity;
                // Each record contributes a factor of 1 - bad / input; with zero input no factor
                // applies and the result stays 100. Example: input 100 with 5 and 10 bad gives
                // 0.95 * 0.90 = 0.855, which becomes "85.5".
                if (workQuantity > 0)
                {
                    rejects = (float)bads[i].BadQuantity / (float)workQuantity;
                    yield = 1f - rejects;
                    overallYield *=yield;
                }

            }

            // Scaling happens before rounding, so two decimals of the percentage are kept, e.g.
            // 0.85549 becomes 85.55.
            overallYield *= 100;
            result = Math.Round(overallYield,2).ToString();
            if (result == "正无穷大") result = "100";

            return result;
        }

        /// <summary>
        /// Returns the BadQuantity of the first record whose SecondPoorName equals procedureName
        /// exactly. Later records with the same name are ignored. No match, a null array or an
        /// empty one gives 0.
        /// </summary>
        public int GetBadQtyByProcedure(string procedureName,QlBadAcquisitionEx[] bads)
        {
            if (bads == null || bads.Length < 1) return 0;
            foreach (QlBadAcquisitionEx clsBad in bads)
            {
                if (StringExtend.DropNullAndEmpty(clsBad.SecondPoorName).Equals(procedureName))
                    return clsBad.BadQuantity;
            }

            return 0;
        }

        #endregion
    }
}
