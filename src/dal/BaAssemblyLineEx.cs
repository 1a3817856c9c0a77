/*
 * Maps production lines and lists them, all at once or for one organization, ordered by Code.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 生产线（表 BaAssemblyLine）
    /// </summary>
    public class BaAssemblyLineEx : DataObject<BaAssemblyLineEx>
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public int OrganizationID { get; set; }

        /// <summary>
        /// 加载所有生产线（按编码排序）
        /// </summary>
        public BaAssemblyLineEx[] LoadAllLine()
        {
            // ID breaks ties between lines with the same Code, so the order is stable.
            return Query("SELECT * FROM BaAssemblyLine ORDER BY Code, ID");
        }

        /// <summary>
        /// 根据部门加载本部门的生产线
        /// </summary>
        public BaAssemblyLineEx[] LoadAllByOrgizationid(int orgID)
        {
            return Query("SELECT * FROM BaAssemblyLine WHERE OrganizationID = @p0 ORDER BY Code, ID", orgID);
        }
    }
}
