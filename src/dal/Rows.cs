/*
 * Shared save helper that chooses insert or update for any DataObject according to whether Exist()
 * finds the row.
 */
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 实体保存的共用规则
    /// </summary>
    internal static class Rows
    {
        /// <summary>
        /// 已有记录（按 ID）则修改，否则新增；带删除标记的删除
        /// </summary>
        internal static void InsertOrUpdate<T>(T row) where T : DataObject<T>, new()
        {
            // A null row is ignored. Added and Edited are set as opposites, so exactly one of them
            // is true before Save.
            if (row == null) return;
            bool exists = row.Exist();
            row.Added = !exists;
            row.Edited = exists;
            row.Save();
        }
    }
}
