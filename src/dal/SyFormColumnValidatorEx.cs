/*
 * Maps SyFormColumnValidator rows, each tied to a form column by FormColumnID.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体列校验（表 SyFormColumnValidator）
    /// </summary>
    public class SyFormColumnValidatorEx : DataObject<SyFormColumnValidatorEx>
    {
        public int FormColumnID { get; set; }

        public int OrderNumber { get; set; }
    }
}
