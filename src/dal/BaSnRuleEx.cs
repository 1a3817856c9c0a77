/*
 * Maps BaSnRule serial-number rule rows; LoadAllByProductID compares the product ID with
 * MaterialID and returns every matching rule, lowest ID first.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// SN 规则（表 BaSnRule）
    /// </summary>
    public class BaSnRuleEx : DataObject<BaSnRuleEx>
    {
        public int MaterialID { get; set; }

        public string PartA { get; set; }

        public string PartB { get; set; }

        public string SerialNoStart { get; set; }

        public bool IsCreateID { get; set; }

        /// <summary>
        /// 【查询】SN 规则：加载产品的 SN 规则
        /// </summary>
        public BaSnRuleEx[] LoadAllByProductID(int productID)
        {
            return Query("SELECT * FROM BaSnRule WHERE MaterialID = @p0 ORDER BY ID", productID);
        }
    }
}
