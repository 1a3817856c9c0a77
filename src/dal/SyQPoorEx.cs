using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 品质不良现象（表 SyQPoor）：分层编码，Layer 为层级（从 1 起），PID 为上一层的 ID，第一层的 PID 为 -1
    /// </summary>
    public class SyQPoorEx : DataObject<SyQPoorEx>
    {
        public string Code { get; set; }

        public string Name { get; set; }

        public int Layer { get; set; }

        public int PID { get; set; }

        /// <summary>
        /// 加载第 layer 层中上级为 pid 的编码
        /// </summary>
        public SyQPoorEx[] LoadByLayerAndPID(int layer, int pid)
        {
            return Query("SELECT * FROM SyQPoor WHERE Layer = @p0 AND PID = @p1 ORDER BY Code, ID", layer, pid);
        }

        /// <summary>
        /// id 下是否还有下一层编码
        /// </summary>
        public bool ExistNextLayer(int id)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SyQPoor WHERE PID = @p0", id)) > 0;
        }

        /// <summary>
        /// 上级 pid 下编码为 code 的记录的 ID，没有则返回 -1
        /// </summary>
        public int ExistPIDAndCode(int pid, string code)
        {
            object id = Scalar("SELECT ID FROM SyQPoor WHERE PID = @p0 AND Code = @p1 ORDER BY ID LIMIT 1", pid, code);
            return id == null || id == DBNull.Value ? -1 : Convert.ToInt32(id);
        }
    }
}
