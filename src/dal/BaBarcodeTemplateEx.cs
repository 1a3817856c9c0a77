/*
 * Maps barcode label templates and finds them by type, by name, or through product-to-template
 * links. Those links can be filtered by product, by send place, or by the plan that produced an SN
 * or internal code. Filters given as 0 or empty strings are switched off inside the SQL.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 条码模板（表 BaBarcodeTemplate）
    /// </summary>
    public class BaBarcodeTemplateEx : DataObject<BaBarcodeTemplateEx>
    {
        /// <summary>
        /// 条码类型 ID（BaBarcodeType.ID）
        /// </summary>
        public int TypeID { get; set; }

        public string TemplateCode { get; set; }

        public string TemplateName { get; set; }

        /// <summary>
        /// 加载条码类型 typeID 的模板；0 为全部模板
        /// </summary>
        public BaBarcodeTemplateEx[] GetByTypeID(int typeID)
        {
            // A typeID of 0 makes "@p0 = 0" true, so every template is returned.
            return Query("SELECT * FROM BaBarcodeTemplate WHERE @p0 = 0 OR TypeID = @p1 ORDER BY TemplateCode, ID", typeID, typeID);
        }

        /// <summary>
        /// 按模板名称加载模板
        /// </summary>
        public BaBarcodeTemplateEx[] GetByName(string name)
        {
            return Query("SELECT * FROM BaBarcodeTemplate WHERE TemplateName = @p0 ORDER BY ID", (name ?? "").Trim());
        }

        /// <summary>
        /// 按 SN（或内码）找到产品及其送货地点，加载该产品关联的模板（未指定地址的关联也算）
        /// </summary>
        public BaBarcodeTemplateEx[] BarcodeTemplate_LoadBySN(string sn)
        {
            string code = (sn ?? "").Trim();
            // The input is matched as an internal code, or as an SN that BaInternalAndSNCode maps
            // to one. A link whose CustomAddr is NULL or 0 matches any send place of the plan
            // detail. DISTINCT removes the repeats caused by several plan executions or details
            // leading to one template.
            return Query("SELECT DISTINCT t.* FROM BaBarcodeTemplate t INNER JOIN BaProductTemplate pt ON pt.TemplateID = t.ID"
                + " INNER JOIN PlAssemblyPlanDetail d ON d.MaterialID = pt.ProductId AND (COALESCE(pt.CustomAddr, 0) = 0 OR pt.CustomAddr = d.SendPlaceID)"
                + " INNER JOIN OpPlanExecutMain m ON m.AssemblyPlanDetailID = d.ID"
                + " WHERE m.InternalCode = @p0 OR m.InternalCode IN (SELECT InternalCode FROM BaInternalAndSNCode WHERE SNCode = @p1)"
                + " ORDER BY t.ID", code, code);
        }

        /// <summary>
        /// 保存条码模板：已有记录则修改，否则新增（带删除标记的删除）
        /// </summary>
        public void Save2DB(BaBarcodeTemplateEx entity)
        {
            // Writing is left to Rows.InsertOrUpdate on the entity passed in.
            Rows.InsertOrUpdate(entity);
        }

        /// <summary>
        /// 按产品、送货地点、条码类型编码加载关联模板；地点为 0、类型编码为空时不作筛选
        /// </summary>
        public BaBarcodeTemplateEx[] LoadBySendPlaceAndID(int productID, int sendPlaceID, string typeCode)
        {
            string type = (typeCode ?? "").Trim();
            // Unlike BarcodeTemplate_LoadBySN, a non-zero sendPlaceID needs an exact CustomAddr
            // match, so links with CustomAddr 0 are not added. When a type code is given,
            // templates without a matching BaBarcodeType row drop out.
            return Query("SELECT DISTINCT t.* FROM BaBarcodeTemplate t INNER JOIN BaProductTemplate pt ON pt.TemplateID = t.ID"
                + " LEFT JOIN BaBarcodeType bt ON bt.ID = t.TypeID WHERE pt.ProductId = @p0 AND (@p1 = 0 OR pt.CustomAddr = @p2)"
                + " AND (@p3 = '' OR bt.TypeCode = @p4) ORDER BY t.ID", productID, sendPlaceID, sendPlaceID, type, type);
        }

        /// <summary>
        /// 按条件加载模板；为 0 或空的条件不作筛选
        /// </summary>
        public BaBarcodeTemplateEx[] LoadByCondition(int templateID, string typeCode, int typeID, string templateCode, string templateName)
        {
            string type = (typeCode ?? "").Trim(), code = (templateCode ?? "").Trim(), name = (templateName ?? "").Trim();
            // Five independent filters; each is off when its value is 0 or an empty string. String
            // values are trimmed.
            return Query("SELECT t.* FROM BaBarcodeTemplate t LEFT JOIN BaBarcodeType bt ON bt.ID = t.TypeID"
                + " WHERE (@p0 = 0 OR t.ID = @p1) AND (@p2 = '' OR bt.TypeCode = @p3) AND (@p4 = 0 OR t.TypeID = @p5)"
                + " AND (@p6 = '' OR t.TemplateCode = @p7) AND (@p8 = '' OR t.TemplateName = @p9) ORDER BY t.TemplateCode, t.ID",
                templateID, templateID, type, type, typeID, typeID, code, code, name, name);
        }
    }
}
