using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 追溯查询的显示行（表 Temp_Show），在内存中组装
    /// </summary>
    public class Temp_ShowEx : DataObject<Temp_ShowEx>
    {
        public string InternalCode { get; set; }

        public string SNCode { get; set; }

        public string InfoName { get; set; }

        public string InfoValue { get; set; }

        public string Time { get; set; }

        public string Procedure { get; set; }

        public string Part { get; set; }

        public string Pass { get; set; }

        public string Optr { get; set; }

        public string Repair { get; set; }

        public string _Bad_Type { get; set; }

        public string _Bad_YY { get; set; }

        public string _Bad_GX { get; set; }

        public string _Bad_GW { get; set; }

        public string _Bad_Opt { get; set; }

        public string _Bad_Time { get; set; }

        public string _Bad_Memo { get; set; }

        public string _Rep_Result { get; set; }

        public string _Rep_RepTimes { get; set; }

        public string _Rep_Procedure { get; set; }

        public string _Rep_Procedure1 { get; set; }

        public string _Rep_UnRepair { get; set; }

        public string _Rep_Optr { get; set; }

        public string _Rep_Time { get; set; }

        public string _Pack_Time { get; set; }

        public string _Pack_PalletCode { get; set; }

        public string _Pack_BoxCode { get; set; }

        public string _Pack_BoxBarCode { get; set; }

        public string _Pack_ProductName { get; set; }

        public string _Pack_ProductCode { get; set; }

        public string _Pack_CustomName { get; set; }

        public string _Pack_SendPlace { get; set; }

        public string _Pack_PlanQuantity { get; set; }

        public string _Pack_WorOrder { get; set; }

        public string _Pack_Line { get; set; }
    }
}
