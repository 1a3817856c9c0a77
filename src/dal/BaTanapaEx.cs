using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// TANAPA 管理（表 BaTanapa）
    /// </summary>
    public class BaTanapaEx : DataObject<BaTanapaEx>
    {
        public int MaterialID { get; set; }

        public int SendPlaceID { get; set; }
    }
}
