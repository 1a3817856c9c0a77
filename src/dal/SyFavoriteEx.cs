/*
 * Manages a user's favourite forms: their order by OrderNumber and the home-page flag. The Max,
 * Prev and Next lookups return the OrderNumber values around a position in that order, and each
 * one falls back to a fixed value when no row qualifies.
 */
using System;
using ga.dal;

namespace ralmevik.mes.dal
{
    /// <summary>
    /// 用户收藏的窗体（表 SyFavorite），按 OrderNumber 排序；IsHomePage 标记用户的主页窗体
    /// </summary>
    public class SyFavoriteEx : DataObject<SyFavoriteEx>
    {
        public int UserID { get; set; }

        public int FormID { get; set; }

        public int OrderNumber { get; set; }

        public bool IsHomePage { get; set; }

        /// <summary>
        /// 用户收藏中最大的 OrderNumber，没有收藏时为 0
        /// </summary>
        public int GetMaxOrderNumber(int userID)
        {
            // COALESCE turns the NULL MAX of an empty set into 0. For example, orders 1, 3 and 7
            // give 7, and no favourites give 0.
            return Convert.ToInt32(Scalar("SELECT COALESCE(MAX(OrderNumber), 0) FROM SyFavorite WHERE UserID = @p0", userID));
        }

        /// <summary>
        /// 用户收藏中排在 orderNumber 前面一条的 OrderNumber，没有时返回 orderNumber
        /// </summary>
        public int GetPrevOrderNumber(int userID, int orderNumber)
        {
            // With orders 1, 3 and 7, input 3 gives 1. For input 1 nothing is smaller, MAX is NULL
            // and COALESCE returns 1 itself, so a result equal to the input means the row is
            // first.
            return Convert.ToInt32(Scalar("SELECT COALESCE(MAX(OrderNumber), @p1) FROM SyFavorite WHERE UserID = @p0 AND OrderNumber < @p1", userID, orderNumber));
        }

        /// <summary>
        /// 用户收藏中排在 orderNumber 后面一条的 OrderNumber，没有时返回 orderNumber
        /// </summary>
        public int GetNextOrderNumber(int userID, int orderNumber)
        {
            // Mirrors the previous lookup: with orders 1, 3 and 7, input 3 gives 7, and input 7
            // returns 7 because it is last.
            return Convert.ToInt32(Scalar("SELECT COALESCE(MIN(OrderNumber), @p1) FROM SyFavorite WHERE UserID = @p0 AND OrderNumber > @p1", userID, orderNumber));
        }

        /// <summary>
        /// 加载用户的全部收藏
        /// </summary>
        public SyFavoriteEx[] LoadAllByUserID(int userID)
        {
            return Query("SELECT * FROM SyFavorite WHERE UserID = @p0 ORDER BY OrderNumber, ID", userID);
        }

        /// <summary>
        /// 清除用户所有收藏的主页标记（收藏本身保留）
        /// </summary>
        public void DeletAllHomePage(int userID)
        {
            // Clears the flag on every one of the user's rows in one statement.
            Execute("UPDATE SyFavorite SET IsHomePage = 0 WHERE UserID = @p0", userID);
        }
    }
}
