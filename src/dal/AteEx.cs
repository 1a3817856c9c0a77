/*
 * Gives the pass or fail of the newest ATE test for one internal code, optionally limited to one
 * product type.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// ATE 测试结果查询（表 Ate）
    /// </summary>
    public class AteEx : DataObject<AteEx>
    {
        /// <summary>
        /// 内码在该产品型号下最近一次 ATE 测试是否通过（型号为空时不限型号；无测试记录为 false）
        /// </summary>
        public bool GetAteStatus(string internalCode, string productType)
        {
            // Null inputs become empty strings. An empty type turns off the ProductType condition
            // through the @p1 = '' test. It is passed twice because each placeholder takes its own
            // argument.
            string type = (productType ?? "").Trim();
            object pass = Scalar("SELECT IsPass FROM Atetest WHERE InternalCode = @p0 AND (@p1 = '' OR ProductType = @p2)"
                + " ORDER BY CreateDate DESC, ID DESC LIMIT 1", (internalCode ?? "").Trim(), type, type);
            // No matching row or a NULL IsPass gives false. Among tests on the same CreateDate,
            // the highest ID wins.
            return pass != null && pass != DBNull.Value && Convert.ToBoolean(pass);
        }
    }
}
