/*
 * Reads the SyOrganization department tree. It can return the direct children of one parent ID, or
 * a filtered flat list ordered by department code.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 部门、车间（表 SyOrganization），PID 为上级部门的 ID
    /// </summary>
    public class SyOrganizationEx : DataObject<SyOrganizationEx>
    {
        /// <summary>
        /// 顶级部门的编码
        /// </summary>
        private const string TopDepartCode = "RALMEVIK";

        public int PID { get; set; }

        public string DepartCode { get; set; }

        public string DepartName { get; set; }

        public string LevelCode { get; set; }

        public bool LastLayerFlag { get; set; }

        /// <summary>
        /// 加载直接下级部门（PID = pid）
        /// </summary>
        public SyOrganizationEx[] GetByPID(int pid)
        {
            // Rows with an equal DepartCode fall back to ID order, so the result order is fixed.
            return Query("SELECT * FROM SyOrganization WHERE PID = @p0 ORDER BY DepartCode, ID", pid);
        }

        /// <summary>
        /// 加载部门：lastLayerOnly 时只要最后一级（车间），includeTop 为 false 时不含顶级部门
        /// </summary>
        public SyOrganizationEx[] GetDepartment(bool lastLayerOnly, bool includeTop)
        {
            // A NULL DepartCode is kept on purpose, because NULL <> code is unknown in SQL and
            // would drop the row. For example, lastLayerOnly true and includeTop false return only
            // last-layer rows whose code differs from TopDepartCode.
            return Query("SELECT * FROM SyOrganization WHERE (@p0 = 0 OR LastLayerFlag = 1) AND (@p1 = 1 OR DepartCode IS NULL OR DepartCode <> @p2) "
                + "ORDER BY DepartCode, ID", lastLayerOnly, includeTop, TopDepartCode);
        }
    }
}
