/*
 * Maps procedure detail rows and looks one up by its trimmed code; when several rows share that
 * code, the one with the lowest ID is returned.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工序明细（表 boProcedureDetail）
    /// </summary>
    public class BoProcedureDetailEx : DataObject<BoProcedureDetailEx>
    {
        public string Code { get; set; }

        public string ShowField { get; set; }

        /// <summary>
        /// 按编码取工序明细；没有时为 null
        /// </summary>
        public BoProcedureDetailEx GetProcedureDetailByCode(string code)
        {
            BoProcedureDetailEx[] rows = Query("SELECT * FROM boProcedureDetail WHERE Code = @p0 ORDER BY ID", (code ?? "").Trim());
            return rows.Length == 0 ? null : rows[0];
        }
    }
}
