/*
 * String helpers that turn null into an empty string or test for null or empty; DropNull and
 * DropNullAndEmpty return the same result.
 */
namespace ralmevik
{
    /// <summary>
    /// 字符串辅助方法
    /// </summary>
    public static class StringExtend
    {
        /// <summary>null 变为 ""，其余原样返回（不去空格）</summary>
        public static string DropNullAndEmpty(this string s)
        {
            return s ?? "";
        }

        public static bool IsEmptyOrNull(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        public static string DropNull(this string s)
        {
            return s ?? "";
        }
    }
}
