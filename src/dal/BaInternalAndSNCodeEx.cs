using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 内码与 SN 对照（表 BaInternalAndSNCode）
    /// </summary>
    public class BaInternalAndSNCodeEx : BaInternalAndSNCode<BaInternalAndSNCodeEx>
    {
    }
}
