/*
 * Reads package main rows, one per plan detail, carrying the product, customer, ship-to,
 * quantities and the PackListNo. Lookups find the highest PackListNo under a prefix, the main of a
 * plan (optionally one that has a given box), mains by the plan's assembly date and line, and
 * mains by sales order or SN. Plan filters go through a join to PlAssemblyPlanDetail, and box and
 * SN tests go through opPackageDetail and opPackageChild.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 包装主表，一个生产计划明细一行（表 OpPackageMain）
    /// </summary>
    public class OpPackageMainEx : DataObject<OpPackageMainEx>
    {
        public int AssemblyPlanDetailID { get; set; }

        public int ProductID { get; set; }

        public string ProductCode { get; set; }

        public string ProductName { get; set; }

        public int CustomID { get; set; }

        public string CustomName { get; set; }

        public int SendPlaceID { get; set; }

        public string SendPlaceName { get; set; }

        public decimal PlanQuantity { get; set; }

        public decimal PerBoxQuantity { get; set; }

        /// <summary>包装单号，格式 "A" + yyMMdd + 两位序号</summary>
        public string PackListNo { get; set; }

        /// <summary>
        /// 包装单号以 prefix（如 "A160305"）开头的包装主表，单号最大的在前
        /// </summary>
        public OpPackageMainEx[] GetMaxPackListNoByCode(string prefix)
        {
            // A null prefix becomes "", and LEFT with length 0 then matches every row. Sorting by
            // length first ranks longer numbers above shorter ones. At equal length the text order
            // decides, so a tail of 10 beats 09. All matches are returned, highest first.
            return Query("SELECT * FROM opPackageMain WHERE LEFT(PackListNo, CHAR_LENGTH(@p0)) = @p1 ORDER BY CHAR_LENGTH(PackListNo) DESC, PackListNo DESC, ID DESC",
                prefix ?? "", prefix ?? "");
        }

        /// <summary>
        /// 查出最大的年月日序号：包装单号以 listNo 开头的包装主表中单号最大的一条
        /// </summary>
        public OpPackageMainEx[] GetMaxPackListNoByCode1(string listNo)
        {
            // Same match and order as GetMaxPackListNoByCode but limited to one row, so the array
            // holds zero or one element.
            return Query("SELECT * FROM opPackageMain WHERE LEFT(PackListNo, CHAR_LENGTH(@p0)) = @p1 ORDER BY CHAR_LENGTH(PackListNo) DESC, PackListNo DESC, ID DESC LIMIT 1",
                listNo ?? "", listNo ?? "");
        }

        /// <summary>
        /// 计划明细 planID 的包装主表；boxNumber 大于 0 时须有该箱号的包装明细；没有时返回 null
        /// </summary>
        public OpPackageMainEx GetOnePackByPlanId(int planID, int boxNumber)
        {
            // A boxNumber of 0 or less turns off the EXISTS test, so any main of the plan
            // qualifies. Otherwise the main must hold a box with that number. The lowest main ID
            // wins.
            OpPackageMainEx[] rows = Query("SELECT pm.* FROM opPackageMain pm WHERE pm.AssemblyPlanDetailID = @p0 AND (@p1 <= 0 OR EXISTS"
                + " (SELECT 1 FROM opPackageDetail d WHERE d.PackMainID = pm.ID AND d.BoxNumber = @p2)) ORDER BY pm.ID LIMIT 1", planID, boxNumber, boxNumber);
            // Returns null, not an empty array, when nothing matches; callers must check for it.
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// 计划明细的包装主表
        /// </summary>
        public OpPackageMainEx[] LoadByPlanID(int assemblyPlanDetailID)
        {
            return Query("SELECT * FROM opPackageMain WHERE AssemblyPlanDetailID = @p0 ORDER BY ID", assemblyPlanDetailID);
        }

        /// <summary>
        /// 装配日期为 date（空为全部）、线别为 lineID（0 为全部）的计划的包装主表
        /// </summary>
        public OpPackageMainEx[] LoadPlanByDateAndLine(string date, int lineID)
        {
            date = date ?? "";
            // A null or empty date turns off the date test. Otherwise the first 10 characters of
            // AssemblyDate must equal date, so date must be in "yyyy-MM-dd" form to match a
            // "yyyy-MM-dd HH:mm:ss" value. lineID 0 turns off the line test. The inner join drops
            // mains with no plan row.
            return Query("SELECT pm.* FROM opPackageMain pm INNER JOIN PlAssemblyPlanDetail p ON p.ID = pm.AssemblyPlanDetailID"
                + " WHERE (@p0 = '' OR LEFT(p.AssemblyDate, 10) = @p1) AND (@p2 = 0 OR p.AssemblyLineID = @p3) ORDER BY p.AssemblyDate, pm.ID", date, date, lineID, lineID);
        }

        /// <summary>
        /// 同 LoadPlanByDateAndLine（包装主表按计划的装配日期与线别），供发运界面使用
        /// </summary>
        public OpPackageMainEx[] LoadPlanByDateAndLine1(string date, int lineID)
        {
            // Forwards unchanged, so both methods always return the same rows.
            return LoadPlanByDateAndLine(date, lineID);
        }

        /// <summary>
        /// 按销售订单（计划明细的 CustomerOrder）查包装主表；参数也可是 SN，查出装有该 SN 的包装主表
        /// </summary>
        public OpPackageMainEx[] loadbySo(string sncode)
        {
            // The single argument is tested both as a CustomerOrder and as an SNCode. The LEFT
            // JOIN keeps mains with no plan row reachable through the SN branch. EXISTS yields
            // each main once even when the SN sits in several of its boxes.
            return Query("SELECT pm.* FROM opPackageMain pm LEFT JOIN PlAssemblyPlanDetail p ON p.ID = pm.AssemblyPlanDetailID WHERE p.CustomerOrder = @p0"
                + " OR EXISTS (SELECT 1 FROM opPackageChild c INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID WHERE d.PackMainID = pm.ID AND c.SNCode = @p1) ORDER BY pm.ID",
                sncode, sncode);
        }
    }
}
