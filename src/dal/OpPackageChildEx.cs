/*
 * Queries the package child rows, one per SN, each linked to a box row in opPackageDetail through
 * PackDetailID. Most lookups join child to box, and through the box to opPackageMain and
 * PlAssemblyPlanDetail, to find SNs by pallet, package main, box number, work order or plan
 * detail. There are also counts and an existence check built on the same joins. The class only
 * reads; nothing here writes child rows.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 包装子表，一个 SN 一行（表 OpPackageChild）
    /// </summary>
    public class OpPackageChildEx : DataObject<OpPackageChildEx>
    {
        public int PackDetailID { get; set; }

        public string SNCode { get; set; }

        public string CreateDate { get; set; }

        public bool IsOQCBad { get; set; }

        /// <summary>
        /// Base query of child rows joined to their box; callers append a WHERE that may use alias
        /// c for the child and d for the box.
        /// </summary>
        private const string InBoxes = "SELECT c.* FROM opPackageChild c INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID";

        /// <summary>
        /// SN 是否装在栈板 palletCode 的箱中
        /// </summary>
        public bool CompareSNandPalletCode(string sn, string palletCode)
        {
            // Counts matching rows rather than loading them; any count above 0 means the SN sits
            // in a box on that pallet.
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM opPackageChild c INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID WHERE c.SNCode = @p0 AND d.PalletCode = @p1",
                sn, palletCode)) > 0;
        }

        /// <summary>
        /// 包装明细 ID 在 [minID, maxID] 内的箱中的 SN
        /// </summary>
        public OpPackageChildEx[] GetChildByPackDetailId(int minID, int maxID)
        {
            // Both ends of the range are inclusive. Rows come grouped by box, then in insertion
            // order.
            return Query("SELECT * FROM opPackageChild WHERE PackDetailID >= @p0 AND PackDetailID <= @p1 ORDER BY PackDetailID, ID", minID, maxID);
        }

        /// <summary>
        /// 包装（箱，即包装明细 ID 为 packageCode）中的 SN
        /// </summary>
        public OpPackageChildEx[] GetChildByPackageCode(int packageCode)
        {
            // packageCode is an int matched against PackDetailID, i.e. a box row ID, not a
            // barcode.
            return Query("SELECT * FROM opPackageChild WHERE PackDetailID = @p0 ORDER BY ID", packageCode);
        }

        /// <summary>
        /// 包装主表下所有箱中的 SN
        /// </summary>
        public OpPackageChildEx[] LoadByPackMainID(int packMainID)
        {
            return Query(InBoxes + " WHERE d.PackMainID = @p0 ORDER BY d.BoxNumber, c.ID", packMainID);
        }

        /// <summary>
        /// 得到最新包装ID：包装主表 packageID 下最后装入 SN 的箱（包装明细 ID），没有时为 0
        /// </summary>
        public int OpPackageChildEx_GetMaxPackageID(int packageID)
        {
            // The child with the highest ID decides the result, not the highest box. With child 10
            // in box 3 and child 11 in box 2, this returns 2. Both null and DBNull from Scalar map
            // to 0.
            object id = Scalar("SELECT c.PackDetailID FROM opPackageChild c INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID WHERE d.PackMainID = @p0 ORDER BY c.ID DESC LIMIT 1",
                packageID);
            return id == null || id == DBNull.Value ? 0 : Convert.ToInt32(id);
        }

        /// <summary>
        /// 计划明细的包装数：装入其包装箱的 SN 数
        /// </summary>
        public int OpPackageChildEx_GetPackageCount(int assemblyPlanDetailID)
        {
            // Walks plan, then package main, box and child. DISTINCT makes an SN that appears in
            // two boxes count once.
            return Convert.ToInt32(Scalar("SELECT COUNT(DISTINCT c.SNCode) FROM opPackageChild c INNER JOIN opPackageDetail d ON d.ID = c.PackDetailID"
                + " INNER JOIN opPackageMain pm ON pm.ID = d.PackMainID WHERE pm.AssemblyPlanDetailID = @p0", assemblyPlanDetailID));
        }

        /// <summary>
        /// 工单（计划明细 WorOrder）已装箱的 SN
        /// </summary>
        public OpPackageChildEx[] OpPackageChildEx_LoadByOrder(string workOrder)
        {
            // Matches on the plan detail column spelled WorOrder and returns the SNs in box-number
            // order.
            return Query(InBoxes + " INNER JOIN opPackageMain pm ON pm.ID = d.PackMainID INNER JOIN PlAssemblyPlanDetail p ON p.ID = pm.AssemblyPlanDetailID"
                + " WHERE p.WorOrder = @p0 ORDER BY d.BoxNumber, c.ID", workOrder);
        }

        /// <summary>
        /// SN 为 sn 的包装子表记录
        /// </summary>
        public OpPackageChildEx[] OpPackageChildEx_LoadBySNCode(string sn)
        {
            return Query("SELECT * FROM opPackageChild WHERE SNCode = @p0 ORDER BY ID", sn);
        }

        /// <summary>
        /// 栈板 palletCode 上的 SN（调用方计数）
        /// </summary>
        public OpPackageChildEx[] OpPackageChildEx_LoadPalletCount(string palletCode)
        {
            // Returns the rows; the caller takes the count from the array length.
            return Query(InBoxes + " WHERE d.PalletCode = @p0 ORDER BY d.BoxNumber, c.ID", palletCode);
        }

        /// <summary>
        /// 包装主表 packMainID 第 boxNumber 箱中最新装入的 top 个 SN（超过设定数量的部分），ID 大的在前
        /// </summary>
        public OpPackageChildEx[] OpPackageChildEx_LoadbyPackMainIdAndNumbox(int packMainID, int boxNumber, int top)
        {
            // A negative top is clamped to 0, which gives LIMIT 0 and an empty array. Highest
            // child ID first, so the newest SNs in the box come first.
            return Query(InBoxes + " WHERE d.PackMainID = @p0 AND d.BoxNumber = @p1 ORDER BY c.ID DESC LIMIT @p2", packMainID, boxNumber, Math.Max(0, top));
        }
    }
}
