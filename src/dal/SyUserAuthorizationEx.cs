/*
 * Maintains user-to-function-code grants in SyUserAuthorization: reading them, granting or
 * revoking one code or all codes, and copying one user's grants onto another. IsUserFunCode is the
 * shared existence check that AuthOne calls before it inserts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 用户权限（表 SyUserAuthorization）：用户 UserID 拥有功能码 FunCode
    /// </summary>
    public class SyUserAuthorizationEx : DataObject<SyUserAuthorizationEx>
    {
        public int UserID { get; set; }

        public string FunCode { get; set; }

        /// <summary>
        /// 加载用户的全部权限
        /// </summary>
        public List<SyUserAuthorizationEx> LoadAllByUserID(int userID)
        {
            return Query("SELECT * FROM SyUserAuthorization WHERE UserID = @p0 ORDER BY FunCode, ID", userID).ToList();
        }

        /// <summary>
        /// 将所有功能码（SyFunTable）赋给用户，已有的不重复添加
        /// </summary>
        public void AuthAll(int userID)
        {
            // NULL codes are filtered out of the NOT IN subquery because a single NULL in a NOT IN
            // list makes the test unknown for every row, and then nothing would be inserted.
            // DISTINCT stops duplicate SyFunTable codes from adding the same grant twice.
            Execute("INSERT INTO SyUserAuthorization (UserID, FunCode) SELECT DISTINCT @p0, f.FunCode FROM SyFunTable AS f "
                + "WHERE f.FunCode IS NOT NULL AND f.FunCode NOT IN (SELECT a.FunCode FROM SyUserAuthorization AS a WHERE a.UserID = @p0 AND a.FunCode IS NOT NULL)", userID);
        }

        /// <summary>
        /// 取消用户的全部权限
        /// </summary>
        public void CancelAll(int userID)
        {
            Execute("DELETE FROM SyUserAuthorization WHERE UserID = @p0", userID);
        }

        /// <summary>
        /// 将一个功能码赋给用户，已有则不变
        /// </summary>
        public void AuthOne(int userID, string funCode)
        {
            // Checking first keeps a repeated call from adding a second identical row.
            if (IsUserFunCode(userID, funCode)) return;
            Execute("INSERT INTO SyUserAuthorization (UserID, FunCode) VALUES (@p0, @p1)", userID, funCode);
        }

        /// <summary>
        /// 取消用户的一个功能码
        /// </summary>
        public void CancelOne(int userID, string funCode)
        {
            Execute("DELETE FROM SyUserAuthorization WHERE UserID = @p0 AND FunCode = @p1", userID, funCode);
        }

        /// <summary>
        /// 权限复制：目标用户原有的权限被源用户的权限覆盖
        /// </summary>
        public void Copy(SyUserEx source, SyUserEx target, string loginid)
        {
            // The same-ID guard matters: without it, the delete below would wipe the source's own
            // grants before they are copied, leaving the user with none.
            if (source == null || target == null || source.ID == target.ID) return;
            Execute("DELETE FROM SyUserAuthorization WHERE UserID = @p0", target.ID);
            // This runs only after the delete, so the target ends with exactly the source's
            // distinct codes.
            Execute("INSERT INTO SyUserAuthorization (UserID, FunCode) SELECT DISTINCT @p0, FunCode FROM SyUserAuthorization WHERE UserID = @p1",
                target.ID, source.ID);
        }

        /// <summary>
        /// 用户是否拥有功能码 funCode
        /// </summary>
        public bool IsUserFunCode(int userID, string funCode)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SyUserAuthorization WHERE UserID = @p0 AND FunCode = @p1", userID, funCode)) > 0;
        }
    }
}
