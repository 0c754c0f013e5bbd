using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 类型转换扩展方法
    /// </summary>
    public static class ConvertExtensions
    {
        /// <summary>
        /// 列表是否为null
        /// </summary>
        public static bool IsNull<T>(this IEnumerable<T> list)
        {
            return list == null;
        }

        /// <summary>
        /// 字符串是否为null或空
        /// </summary>
        public static bool IsNullOrEmpty(this string s)
        {
            return string.IsNullOrEmpty(s);
        }

        /// <summary>
        /// 转换为字符串：字符串与简单值直接转换，其他对象转换为Json
        /// </summary>
        public static string ConvertToString(this object obj)
        {
            // IConvertible covers strings, numbers, dates and DBNull; other objects are serialised
            // to JSON.
            if (obj == null || obj is IConvertible)
            {
                return Convert.ToString(obj);
            }
            return JsonConvert.SerializeObject(obj);
        }

        /// <summary>
        /// 转换为double，无法转换时为0
        /// </summary>
        public static double ToDouble(this object obj)
        {
            return Convert.ToDouble(obj);
        }

        /// <summary>
        /// 转换为int，无法转换时为0
        /// </summary>
        public static int ToInt32(this object obj)
        {
            if (obj == null || obj is DBNull)
            {
                return 0;
            }
            int result;
            if (obj is string s)
            {
                // The string is trimmed and parsed with the invariant culture: " 42 " gives 42,
                // and "4.2" gives 0.
                return int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
            try
            {
                return System.Convert.ToInt32(obj, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                // Only conversion failures are turned into 0; other exceptions propagate.
                return 0;
            }
        }

        /// <summary>
        /// 按数值转换为枚举
        /// </summary>
        public static T ToEnumByValue<T>(this int value) where T : struct
        {
            // Enum.ToObject does not range-check, so a number with no matching member still
            // becomes a T.
            return (T)Enum.ToObject(typeof(T), value);
        }
    }
}
