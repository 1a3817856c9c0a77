using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 帮助（表 SyHelp）
    /// </summary>
    public class SyHelpEx : DataObject<SyHelpEx>
    {
    }
}
