using System.Linq;

namespace System.Collections.Specialized
{
    public static class NameValueCollectionExtensions
    {
        /// <summary>
        /// 检测NameValueCollection 是否包含key
        /// </summary>
        /// <param name="list"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool ContainsKey(this NameValueCollection list, string key)
        {
            // Lower-casing uses the current culture. A null key argument throws; a null key in the
            // collection matches nothing.
            return list.AllKeys.Any(k => k?.ToLower() == key.ToLower());
        }

        /// <summary>
        /// 检测NameValueCollection 是否包含value
        /// </summary>
        /// <param name="list"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool ContainsValue(this NameValueCollection list, string value)
        {
            string[] arr = new string[list.Count];
            // CopyTo stores one string per key and joins multiple values with commas, so values
            // "a" and "b" are matched only as "a,b".
            list.CopyTo(arr, 0);
            return arr.Any(v => v.ToLower() == value.ToLower());
        }

        /// <summary>
        /// NameValueCollection 的值转数组
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public static string[] Values(this NameValueCollection list)
        {
            string[] arr = new string[list.Count];
            list.CopyTo(arr, 0);
            return arr;
        }
    }
}
