using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 注塑不良登记（表 QlBadRegister）
    /// </summary>
    public class QlBadRegisterEx : DataObject<QlBadRegisterEx>
    {
    }
}
