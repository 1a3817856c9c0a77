/*
 * Manages box rows in opPackageDetail, each under a package main through PackMainID and numbered
 * by BoxNumber. Boxes are deleted per package main, saved as new or edited by an explicit flag,
 * re-parented, and merged between plans. SN child rows are moved between boxes by rewriting their
 * PackDetailID. Lookups join to opPackageMain and PlAssemblyPlanDetail to reach boxes by plan,
 * work order or sales order, by unprinted state, or by the highest box barcode.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 包装明细，一箱一行（表 OpPackageDetail）
    /// </summary>
    public class OpPackageDetailEx : DataObject<OpPackageDetailEx>
    {
        /// <summary>
        /// Links the box to its opPackageMain row; deletes and merges here go through this column.
        /// </summary>
        public int PackMainID { get; set; }

        public int BoxNumber { get; set; }

        public int ProductCount { get; set; }

        /// <summary>
        /// Matched in the pallet lookups here and in the SN queries of OpPackageChildEx.
        /// </summary>
        public string PalletCode { get; set; }

        public string BoxBarcode { get; set; }

        /// <summary>是否已打印箱标签</summary>
        public bool IsHasPrint { get; set; }

        /// <summary>
        /// Base query of boxes joined to their package main, so appended clauses can filter on
        /// pm.AssemblyPlanDetailID.
        /// </summary>
        private const string OfPlan = "SELECT d.* FROM opPackageDetail d INNER JOIN opPackageMain pm ON pm.ID = d.PackMainID";

        /// <summary>
        /// 删除包装主表 packMainID 下的全部包装明细（重新组箱前）
        /// </summary>
        public void DelbyPack(int packMainID)
        {
            // Removes every box row of that main; the SN child rows are not touched here.
            Execute("DELETE FROM opPackageDetail WHERE PackMainID = @p0", packMainID);
        }

        /// <summary>
        /// 删除包装主表 id 下的全部包装明细（调用方传入包装主表的 ID，重建箱数前先删旧箱）
        /// </summary>
        public void DeleteByID(int id)
        {
            // id is passed straight to DelbyPack, so it is taken as a package main ID and every
            // box under that main is removed, not a single box row.
            DelbyPack(id);
        }

        /// <summary>
        /// 包装主表下 ID 最小与最大的两条包装明细
        /// </summary>
        public OpPackageDetailEx[] LoadByMaxAndMinByPackMainId(int packMainID)
        {
            // Gives two rows for a main with several boxes, one row when MIN and MAX are the same
            // box, and an empty array when there are none.
            return Query("SELECT * FROM opPackageDetail WHERE PackMainID = @p0 AND (ID = (SELECT MIN(ID) FROM opPackageDetail WHERE PackMainID = @p1)"
                + " OR ID = (SELECT MAX(ID) FROM opPackageDetail WHERE PackMainID = @p2)) ORDER BY ID", packMainID, packMainID, packMainID);
        }

        /// <summary>
        /// 栈板号为 palletCode 的包装明细
        /// </summary>
        public OpPackageDetailEx[] LoadByPalletcode(string palletCode)
        {
            return Query("SELECT * FROM opPackageDetail WHERE PalletCode = @p0 ORDER BY BoxNumber, ID", palletCode);
        }

        /// <summary>
        /// ERP 工单号（计划明细 WorOrder）下箱条码最大的一条包装明细
        /// </summary>
        public OpPackageDetailEx[] LoadMaxByErpNo(string erpNo)
        {
            // Sorting by length before text makes numeric tails of different widths rank by value:
            // "B10" (3 characters) ranks above "B9" (2), which plain text order would reverse.
            // Empty barcodes are excluded, and the result holds at most one row.
            return Query(OfPlan + " INNER JOIN PlAssemblyPlanDetail p ON p.ID = pm.AssemblyPlanDetailID WHERE p.WorOrder = @p0 AND d.BoxBarcode <> ''"
                + " ORDER BY CHAR_LENGTH(d.BoxBarcode) DESC, d.BoxBarcode DESC, d.ID DESC LIMIT 1", erpNo);
        }

        /// <summary>
        /// 销售订单（计划明细 CustomerOrder）下箱条码最大的一条包装明细
        /// </summary>
        public OpPackageDetailEx[] LoadMaxBySoorder(string erpSo)
        {
            // Same ordering and single-row limit as LoadMaxByErpNo, keyed on CustomerOrder.
            return Query(OfPlan + " INNER JOIN PlAssemblyPlanDetail p ON p.ID = pm.AssemblyPlanDetailID WHERE p.CustomerOrder = @p0 AND d.BoxBarcode <> ''"
                + " ORDER BY CHAR_LENGTH(d.BoxBarcode) DESC, d.BoxBarcode DESC, d.ID DESC LIMIT 1", erpSo);
        }

        /// <summary>
        /// 计划明细的包装中尚未打印（IsHasPrint 为 0）的箱，ID 最大的在前
        /// </summary>
        public OpPackageDetailEx[] OpPackageDetailEx_LoadByNoPrintMaxId(int assemblyPlanDetailID)
        {
            // A NULL IsHasPrint counts as not printed, the same as 0.
            return Query(OfPlan + " WHERE pm.AssemblyPlanDetailID = @p0 AND (d.IsHasPrint = 0 OR d.IsHasPrint IS NULL) ORDER BY d.ID DESC", assemblyPlanDetailID);
        }

        /// <summary>
        /// isAdd 为 true 时新增，否则修改该包装明细
        /// </summary>
        public void OpPackageDetailEx_Save(OpPackageDetailEx detail, bool isAdd)
        {
            // A null detail is ignored.
            if (detail == null) return;
            // Exactly one of Added and Edited ends up true, so Save gets a single clear intent.
            detail.Added = isAdd;
            detail.Edited = !isAdd;
            detail.Save();
        }

        /// <summary>
        /// 把包装明细 id 挂到包装主表 packMainID 下
        /// </summary>
        public void OpPackageDetailEx_SaveByID(int packMainID, int id)
        {
            // Only PackMainID changes. BoxNumber keeps its old value, so it may clash with an
            // existing box under the new main.
            Execute("UPDATE opPackageDetail SET PackMainID = @p0 WHERE ID = @p1", packMainID, id);
        }

        /// <summary>
        /// 合并打印板：计划 srcAssemblyPlanDetailID 的第 srcBoxNumber 箱并入计划 destAssemblyPlanDetailID 的第 destBoxNumber 箱；
        /// 目标箱已有时把源箱的 SN 移入目标箱，否则把源箱改挂为目标计划的该箱号
        /// </summary>
        public void OpPackageDetailEx_Update(int srcBoxNumber, int destBoxNumber, int srcAssemblyPlanDetailID, int destAssemblyPlanDetailID)
        {
            // Several rows can match when the source plan has more than one package main with that
            // box number; each row is merged in the loop.
            OpPackageDetailEx[] src = Query(OfPlan + " WHERE pm.AssemblyPlanDetailID = @p0 AND d.BoxNumber = @p1 ORDER BY d.ID", srcAssemblyPlanDetailID, srcBoxNumber);
            OpPackageDetailEx[] dest = Query(OfPlan + " WHERE pm.AssemblyPlanDetailID = @p0 AND d.BoxNumber = @p1 ORDER BY d.ID", destAssemblyPlanDetailID, destBoxNumber);
            // The first package main of the destination plan by ID is the one a box is re-parented
            // to.
            OpPackageMainEx[] destMain = new OpPackageMainEx().LoadByPlanID(destAssemblyPlanDetailID);
            foreach (OpPackageDetailEx box in src)
            {
                // If the destination box exists, the SNs of each source box move into dest[0] and
                // the emptied source box row stays. Otherwise each source box is moved under the
                // destination main with destBoxNumber, so several source rows would all get that
                // number. If the destination plan has no package main, nothing changes.
                if (dest.Length > 0)
                    Execute("UPDATE opPackageChild SET PackDetailID = @p0 WHERE PackDetailID = @p1", dest[0].ID, box.ID);
                else if (destMain.Length > 0)
                    Execute("UPDATE opPackageDetail SET PackMainID = @p0, BoxNumber = @p1 WHERE ID = @p2", destMain[0].ID, destBoxNumber, box.ID);
            }
        }

        /// <summary>
        /// 包装主表 packMainID 下箱号为 boxNumber 的包装明细
        /// </summary>
        public OpPackageDetailEx[] OpPackageDetailEx_byPackMainIdAndNumberBox(int packMainID, int boxNumber)
        {
            return Query("SELECT * FROM opPackageDetail WHERE PackMainID = @p0 AND BoxNumber = @p1 ORDER BY ID", packMainID, boxNumber);
        }
    }
}
