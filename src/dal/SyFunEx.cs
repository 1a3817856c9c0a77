/*
 * Holds a SyFun row as a DataObject: toolbar text, image name, function code and two ordering
 * numbers. Four more properties take their values from joined SyFormFun queries under aliased
 * column names.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 工具条功能（表 SyFun）。NewText、NewImage、NewFunCode、IsAuthorzation 承接联合 SyFormFun 查询的别名列，
    /// 不是 SyFun 的列
    /// </summary>
    public class SyFunEx : DataObject<SyFunEx>
    {
        public string Text { get; set; }

        public string ImageName { get; set; }

        public string FunCode { get; set; }

        public int GroupOrder { get; set; }

        public int SerialNumber { get; set; }

        public string NewText { get; set; }

        public string NewImage { get; set; }

        public string NewFunCode { get; set; }

        public bool IsAuthorzation { get; set; }
    }
}
