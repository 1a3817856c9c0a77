using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 菜单模块（表 SyModel）
    /// </summary>
    public class SyModelEx : DataObject<SyModelEx>
    {
    }
}
