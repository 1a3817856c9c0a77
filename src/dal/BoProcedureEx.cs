/*
 * Maps procedure definitions. It finds one by trimmed code, taking the lowest ID when codes
 * repeat, or lists the procedures that a given routing does not use yet.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工序定义（表 BoProcedure）
    /// </summary>
    public class BoProcedureEx : DataObject<BoProcedureEx>
    {
        public string Code { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// 按编码取工序；没有时为 null
        /// </summary>
        public BoProcedureEx GetProcedureByCode(string code)
        {
            BoProcedureEx[] rows = Query("SELECT * FROM BoProcedure WHERE Code = @p0 ORDER BY ID", (code ?? "").Trim());
            return rows.Length == 0 ? null : rows[0];
        }

        /// <summary>
        /// 加载尚未加入工艺路线 routingID 的工序
        /// </summary>
        public BoProcedureEx[] LoadAllNotAttachtoRoutingID(int routingID)
        {
            // NOT EXISTS keeps every procedure that has no BoRoutingProcedure row for this
            // routing. A routing without steps, or an unknown ID, therefore returns all
            // procedures, ordered by code.
            return Query("SELECT * FROM BoProcedure p WHERE NOT EXISTS (SELECT 1 FROM BoRoutingProcedure rp"
                + " WHERE rp.boRoutingID = @p0 AND rp.boProcedureID = p.ID) ORDER BY p.Code, p.ID", routingID);
        }
    }
}
