using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 维修登记（表 QlRepairRegistration）
    /// </summary>
    public class QlRepairRegistrationEx : DataObject<QlRepairRegistrationEx>
    {
    }
}
