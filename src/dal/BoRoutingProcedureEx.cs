/*
 * Maps the steps of a process routing: each is a procedure at an OrderNum, with its work part,
 * flags, capacity and optional material code. Every loader reuses the Select text, which joins
 * procedure and work-part codes and names. Each adds its own WHERE and orders by OrderNum, so
 * steps come in route order. Overloads narrow the list by material, by earlier order numbers or by
 * the output flag. Other loaders work by product, by exact order number or by an execution
 * record's internal code.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工艺工序（表 BoRoutingProcedure）
    /// </summary>
    public class BoRoutingProcedureEx : DataObject<BoRoutingProcedureEx>
    {
        public int boRoutingID { get; set; }

        public int boProcedureID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        public int OrderNum { get; set; }

        public int WorkPartID { get; set; }

        public string WorkPartCode { get; set; }

        public string WorkPartName { get; set; }

        public decimal LowerFPY { get; set; }

        public bool IsDataCollect { get; set; }

        public bool IsAutoReadLocalFile { get; set; }

        public decimal StandardCapacity { get; set; }

        public string Unit { get; set; }

        /// <summary>
        /// 是否产出工序
        /// </summary>
        public bool IsOutput { get; set; }

        /// <summary>
        /// 工序只适用于该物料编码；空为适用于所有物料
        /// </summary>
        public string MaterialCode { get; set; }

        /// <summary>
        /// 工序取本表列，工序编码名称取自 BoProcedure、工位编码名称取自 BoWorkPart（联查，非本表列）
        /// </summary>
        private const string Select = "SELECT rp.ID, rp.boRoutingID, rp.boProcedureID, rp.OrderNum, rp.WorkPartID, rp.LowerFPY, rp.IsDataCollect,"
            + " rp.IsAutoReadLocalFile, rp.StandardCapacity, rp.Unit, rp.IsOutput, rp.MaterialCode, p.Code AS ProcedureCode, p.Name AS ProcedureName,"
            + " w.WorkPartCode, w.WorkPartName FROM BoRoutingProcedure rp LEFT JOIN BoProcedure p ON p.ID = rp.boProcedureID"
            + " LEFT JOIN BoWorkPart w ON w.ID = rp.WorkPartID";

        /// <summary>
        /// 加载工艺路线的工序（按顺序号）
        /// </summary>
        public BoRoutingProcedureEx[] LoadAllByRoutingID(int routingID)
        {
            // The LEFT JOINs keep steps whose procedure or work-part row is missing, giving them
            // null codes and names; ties on OrderNum fall back to ID.
            return Query(Select + " WHERE rp.boRoutingID = @p0 ORDER BY rp.OrderNum, rp.ID", routingID);
        }

        /// <summary>
        /// 加载工艺路线中适用于物料 materialCode 的工序（工序未指定物料的也算；编码为空时不作筛选）
        /// </summary>
        public BoRoutingProcedureEx[] LoadAllByRoutingID(int routingID, string materialCode)
        {
            string code = (materialCode ?? "").Trim();
            // A row passes when the code is blank (filter off), when the step names no material
            // (null or ''), or when it names exactly this code. Example: with "A1", steps for "A1"
            // and steps with no material are returned, but steps for "B2" are not.
            return Query(Select + " WHERE rp.boRoutingID = @p0 AND (@p1 = '' OR COALESCE(rp.MaterialCode, '') = '' OR rp.MaterialCode = @p2)"
                + " ORDER BY rp.OrderNum, rp.ID", routingID, code, code);
        }

        /// <summary>
        /// 加载工艺路线中顺序号在 orderNum 之前的工序（跳序控制：有则前工序未过）
        /// </summary>
        public BoRoutingProcedureEx[] LoadAllByRoutingID(int routingID, int orderNum)
        {
            // The test is strictly less than, so the step at orderNum itself is excluded, and
            // asking with the first step's number returns nothing.
            return Query(Select + " WHERE rp.boRoutingID = @p0 AND rp.OrderNum < @p1 ORDER BY rp.OrderNum, rp.ID", routingID, orderNum);
        }

        /// <summary>
        /// 版本二：同 LoadAllByRoutingID（已带工序、工位编码）
        /// </summary>
        public BoRoutingProcedureEx[] LoadAllByRoutingID1(int routingID)
        {
            return LoadAllByRoutingID(routingID);
        }

        /// <summary>
        /// 加载工艺路线中产出标志为 isOutput 的工序
        /// </summary>
        public BoRoutingProcedureEx[] LoadAllByRoutingIDAndIsOutput(int routingID, bool isOutput)
        {
            // COALESCE makes a null IsOutput count as false, so asking with isOutput false also
            // returns steps whose flag was never set.
            return Query(Select + " WHERE rp.boRoutingID = @p0 AND COALESCE(rp.IsOutput, 0) = @p1 ORDER BY rp.OrderNum, rp.ID", routingID, isOutput);
        }

        /// <summary>
        /// 同上，并只取适用于物料 materialCode 的工序（编码为空时不作筛选）
        /// </summary>
        public BoRoutingProcedureEx[] LoadAllByRoutingIDAndIsOutput2(int routingID, bool isOutput, string materialCode)
        {
            string code = (materialCode ?? "").Trim();
            // Combines the output filter with the same material rule as the two-argument
            // LoadAllByRoutingID.
            return Query(Select + " WHERE rp.boRoutingID = @p0 AND COALESCE(rp.IsOutput, 0) = @p1"
                + " AND (@p2 = '' OR COALESCE(rp.MaterialCode, '') = '' OR rp.MaterialCode = @p3) ORDER BY rp.OrderNum, rp.ID",
                routingID, isOutput, code, code);
        }

        /// <summary>
        /// 加载产品各工艺路线的工序（默认工艺在前，再按顺序号）
        /// </summary>
        public BoRoutingProcedureEx[] BoRoutingProcedureEx_LoadByProduct(int productID)
        {
            // The INNER JOIN to BoRouting is appended after Select's LEFT JOINs. Steps are grouped
            // by routing, default routing first and then by routing ID, and appear in step order
            // within each group.
            return Query(Select + " INNER JOIN BoRouting r ON r.ID = rp.boRoutingID WHERE r.ProductID = @p0"
                + " ORDER BY r.IsDefault DESC, r.ID, rp.OrderNum, rp.ID", productID);
        }

        /// <summary>
        /// 同 LoadAllByRoutingID
        /// </summary>
        public BoRoutingProcedureEx[] GetProcedure_By(int routingID)
        {
            return LoadAllByRoutingID(routingID);
        }

        /// <summary>
        /// 加载工艺路线中顺序号为 orderNum 的工序
        /// </summary>
        public BoRoutingProcedureEx[] BoRoutingProcedureEx_LoadByRouting(int routingID, int orderNum)
        {
            // More than one row comes back when several steps share the order number.
            return Query(Select + " WHERE rp.boRoutingID = @p0 AND rp.OrderNum = @p1 ORDER BY rp.ID", routingID, orderNum);
        }

        /// <summary>
        /// 加载内码执行记录（opPlanExecutMain.RoutingID）所用工艺路线的工序
        /// </summary>
        public BoRoutingProcedureEx[] BoRoutingProcedureEx_LoadByInternal(string internalCode)
        {
            // Takes the routing of the lowest-ID OpPlanExecutMain row with this trimmed internal
            // code. With no such row, the subquery yields NULL, no step matches and the result is
            // empty.
            return Query(Select + " WHERE rp.boRoutingID = (SELECT m.RoutingID FROM OpPlanExecutMain m WHERE m.InternalCode = @p0 ORDER BY m.ID LIMIT 1)"
                + " ORDER BY rp.OrderNum, rp.ID", (internalCode ?? "").Trim());
        }
    }
}
