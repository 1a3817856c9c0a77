/*
 * Reads and updates SyUser accounts. It looks users up by login ID, resets passwords and checks
 * site access through SyUserAuthorization. It also lists users by department, matching a
 * department and its sub-departments by a LevelCode prefix from SyOrganization.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 用户（表 SyUser）
    /// </summary>
    public class SyUserEx : DataObject<SyUserEx>
    {
        /// <summary>
        /// 列名
        /// </summary>
        public static class _
        {
            public const string LoginID = "LoginID";
        }

        public string LoginID { get; set; }

        public string Password { get; set; }

        public string UserName { get; set; }

        public int OrganizationID { get; set; }

        public bool IsAdmin { get; set; }

        public bool IsFreezed { get; set; }

        /// <summary>
        /// 按登录ID加载用户，没有则返回 null
        /// </summary>
        public SyUserEx LoadByLoginID(string loginID)
        {
            if (loginID == null) return null;
            SyUserEx[] users = Query("SELECT * FROM SyUser WHERE LoginID = @p0 ORDER BY ID", loginID);
            // Several rows may share a LoginID; ORDER BY ID makes the lowest ID the one returned.
            return users.Length == 0 ? null : users[0];
        }

        /// <summary>
        /// 重设用户密码，userName 为用户名（登录ID）
        /// </summary>
        public void UpdateUserPassword(string userName, string password)
        {
            // The match is on LoginID, so every row with that login ID gets the new password, and
            // a login ID with no row changes nothing.
            Execute("UPDATE SyUser SET Password = @p0 WHERE LoginID = @p1", password, userName);
        }

        /// <summary>
        /// 用户能否登录站点 site：管理员可登录任何站点，其他用户须被授予与站点同名的功能码（SyUserAuthorization）
        /// </summary>
        public bool IsInSite(string loginID, string site)
        {
            // Users are counted, so the result is true if any row with this LoginID is an admin or
            // holds the site code. An unknown login ID gives 0 and therefore false.
            object count = Scalar("SELECT COUNT(*) FROM SyUser AS u WHERE u.LoginID = @p0 AND (u.IsAdmin = 1 OR EXISTS "
                + "(SELECT 1 FROM SyUserAuthorization AS a WHERE a.UserID = u.ID AND a.FunCode = @p1))", loginID, site);
            return Convert.ToInt32(count) > 0;
        }

        /// <summary>
        /// 加载某部门（OrganizationID = orgID）的用户
        /// </summary>
        public List<SyUserEx> LoadAllByOrgizationid(int orgID)
        {
            return Query("SELECT * FROM SyUser WHERE OrganizationID = @p0 ORDER BY LoginID, ID", orgID).ToList();
        }

        /// <summary>
        /// 加载本部门及下级部门的用户：部门的 LevelCode 以 levelCode 开头；levelCode 为空时加载所有用户
        /// </summary>
        public List<SyUserEx> LoadAllByLevelCode(string levelCode)
        {
            if (string.IsNullOrEmpty(levelCode))
                return Query("SELECT * FROM SyUser ORDER BY LoginID, ID").ToList();
            // The INNER JOIN drops users whose OrganizationID matches no department. The LEFT test
            // is a prefix match: levelCode 01 accepts 01 and 0103 but not 0201. A whitespace-only
            // levelCode reaches this branch as a filter.
            return Query("SELECT u.* FROM SyUser AS u INNER JOIN SyOrganization AS o ON o.ID = u.OrganizationID "
                + "WHERE LEFT(o.LevelCode, CHAR_LENGTH(@p0)) = @p0 ORDER BY u.LoginID, u.ID", levelCode).ToList();
        }

        /// <summary>
        /// 加载本部门及下级部门（部门的 LevelCode 以 levelCode 开头）中不是管理员的用户；levelCode 为空时为所有非管理员
        /// </summary>
        public SyUserEx[] LoadAllWithOutAdmin(string levelCode)
        {
            // Unlike LoadAllByLevelCode, whitespace-only input is trimmed to empty here and so
            // means no department filter.
            string code = (levelCode ?? "").Trim();
            // The LEFT JOIN keeps users without a department while no filter applies. A NULL
            // IsAdmin counts as non-admin.
            return Query("SELECT u.* FROM SyUser AS u LEFT JOIN SyOrganization AS o ON o.ID = u.OrganizationID "
                + "WHERE (u.IsAdmin IS NULL OR u.IsAdmin = 0) AND (@p0 = '' OR LEFT(o.LevelCode, CHAR_LENGTH(@p1)) = @p2) "
                + "ORDER BY u.LoginID, u.ID", code, code, code);
        }
    }
}
