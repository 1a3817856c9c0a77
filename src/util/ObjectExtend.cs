/*
 * Null-tolerant helpers that convert objects to text or int and check, copy or order sequences,
 * treating a null sequence as empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ralmevik
{
    /// <summary>
    /// 对象与集合辅助方法
    /// </summary>
    public static class ObjectExtend
    {
        /// <summary>转为字符串，null 变为 ""</summary>
        public static string DropNullAndEmpty(this object o)
        {
            return o == null ? "" : o.ToString();
        }

        /// <summary>
        /// Convert.ToInt32 gives 0 for null and throws on text that is not a number or is outside
        /// int range.
        /// </summary>
        public static int ToInt32(object o)
        {
            return Convert.ToInt32(o);
        }

        /// <summary>
        /// True for null or for a sequence with no elements; Any stops at the first element.
        /// </summary>
        public static bool IsEmptyOrNull<T>(this IEnumerable<T> items)
        {
            return items == null || !items.Any();
        }

        /// <summary>同 ToArray，null 变为空数组</summary>
        public static T[] ToArrayEx<T>(this IEnumerable<T> items)
        {
            return items == null ? new T[0] : items.ToArray();
        }

        /// <summary>升序排序，null 当作空集合</summary>
        public static IEnumerable<T> OrderByEx<T, K>(this IEnumerable<T> items, Func<T, K> key)
        {
            return (items ?? new T[0]).OrderBy(key);
        }
    }
}
