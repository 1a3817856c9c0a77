using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 班组人员（表 BaShiftDetail）
    /// </summary>
    public class BaShiftDetailEx : DataObject<BaShiftDetailEx>
    {
        public int GroupID { get; set; }

        public int ProcedureID { get; set; }

        public string ProcedureCode { get; set; }

        public string ProcedureName { get; set; }

        public string LineCode { get; set; }

        public string LineName { get; set; }

        public string MaterialCode { get; set; }

        public string MaterialName { get; set; }

        public decimal StandardCapacity { get; set; }

        public string Unit { get; set; }

        public int PeopleNUm { get; set; }

        public int OrderNum { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }

        public string ExpStartDate { get; set; }

        public string ExpEndDate { get; set; }

        /// <summary>
        /// 加载班组的人员（GroupID = groupID）
        /// </summary>
        public BaShiftDetailEx[] BaShiftDetail_LoadByGroupID(int groupID)
        {
            return Query("SELECT * FROM BaShiftDetail WHERE GroupID = @p0 ORDER BY ID", groupID);
        }

        /// <summary>
        /// 按 ID 加载人员记录，没有时返回空数组
        /// </summary>
        public BaShiftDetailEx[] BaShiftDetail_LoadAll(int id)
        {
            return Query("SELECT * FROM BaShiftDetail WHERE ID = @p0", id);
        }
    }
}
