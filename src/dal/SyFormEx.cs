/*
 * Maps SyForm rows and finds a user's home-page form through that user's favourites.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 窗体（表 SyForm），按 ModelID 归入菜单模块
    /// </summary>
    public class SyFormEx : DataObject<SyFormEx>
    {
        public int ModelID { get; set; }

        public int SerialNumber { get; set; }

        public string FunCode { get; set; }

        public bool IsForbidden { get; set; }

        public bool IsSystemAdminOnly { get; set; }

        public bool IsEveryone { get; set; }

        /// <summary>
        /// 用户收藏中标为主页的窗体，没有则返回 null
        /// </summary>
        public SyFormEx GetHomeByFavorite(int userID)
        {
            // If several favourites carry the home-page flag, the lowest OrderNumber wins, then
            // the lowest ID, and LIMIT 1 keeps a single form.
            SyFormEx[] forms = Query("SELECT f.* FROM SyForm AS f INNER JOIN SyFavorite AS v ON v.FormID = f.ID "
                + "WHERE v.UserID = @p0 AND v.IsHomePage = 1 ORDER BY v.OrderNumber, v.ID LIMIT 1", userID);
            return forms.Length == 0 ? null : forms[0];
        }
    }
}
