/*
 * Maps the links between a product, a send place (CustomAddr) and a barcode template, and filters
 * them by barcode type or by type code and send place code.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 产品标签模板关联（表 BaProductTemplate）
    /// </summary>
    public class BaProductTemplateEx : DataObject<BaProductTemplateEx>
    {
        public int ProductId { get; set; }

        public int CustomAddr { get; set; }

        /// <summary>
        /// 条码模板 ID（BaBarcodeTemplate.ID）
        /// </summary>
        public int TemplateID { get; set; }

        /// <summary>
        /// 加载模板属于条码类型 typeID 的产品模板关联；0 为全部
        /// </summary>
        public BaProductTemplateEx[] GetByTypeID(int typeID)
        {
            // A LEFT JOIN is used, so with typeID 0, links whose template row is missing are still
            // returned.
            return Query("SELECT pt.* FROM BaProductTemplate pt LEFT JOIN BaBarcodeTemplate t ON t.ID = pt.TemplateID"
                + " WHERE @p0 = 0 OR t.TypeID = @p1 ORDER BY pt.ProductId, pt.ID", typeID, typeID);
        }

        /// <summary>
        /// 加载所有产品模板关联
        /// </summary>
        public BaProductTemplateEx[] BaProductTemplate_LoadAll(string loginid)
        {
            return Query("SELECT * FROM BaProductTemplate ORDER BY ProductId, ID");
        }

        /// <summary>
        /// 保存产品模板关联：已有记录则修改，否则新增（带删除标记的删除）
        /// </summary>
        public void Save2DB(BaProductTemplateEx entity)
        {
            // Writing is left to Rows.InsertOrUpdate on the entity passed in.
            Rows.InsertOrUpdate(entity);
        }

        /// <summary>
        /// 按条码类型编码与客户（地址档案）编码加载产品模板关联；为空的条件不作筛选
        /// </summary>
        public BaProductTemplateEx[] LoadByCustomerCode(string typeCode, string customerCode)
        {
            string type = (typeCode ?? "").Trim(), customer = (customerCode ?? "").Trim();
            // customerCode is compared with the Code of the BaSendPlace row that CustomAddr points
            // to. Empty filters are switched off. Trimmed values are passed twice, once per
            // placeholder.
            return Query("SELECT pt.* FROM BaProductTemplate pt LEFT JOIN BaBarcodeTemplate t ON t.ID = pt.TemplateID"
                + " LEFT JOIN BaBarcodeType bt ON bt.ID = t.TypeID LEFT JOIN BaSendPlace sp ON sp.ID = pt.CustomAddr"
                + " WHERE (@p0 = '' OR bt.TypeCode = @p1) AND (@p2 = '' OR sp.Code = @p3) ORDER BY pt.ProductId, pt.ID",
                type, type, customer, customer);
        }
    }
}
