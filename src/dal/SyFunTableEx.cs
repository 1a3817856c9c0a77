/*
 * Holds a SyFunTable row as a DataObject: a function code and its description.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 功能码（表 SyFunTable）
    /// </summary>
    public class SyFunTableEx : DataObject<SyFunTableEx>
    {
        public string FunCode { get; set; }

        public string Description { get; set; }
    }
}
