using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 栈板号（表 BaPalletCode）
    /// </summary>
    public class BaPalletCodeEx : DataObject<BaPalletCodeEx>
    {
    }
}
