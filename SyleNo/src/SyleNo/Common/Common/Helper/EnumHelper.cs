/*
 * Builds a name-to-label dictionary for an enum type. It reads each member's Description attribute
 * by reflection and falls back to the member name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 枚举辅助方法
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// 枚举成员列表：键为成员名称，值为描述(无描述时为名称)
        /// </summary>
        /// <param name="firstKey">首项的键，为空时不添加首项</param>
        /// <param name="firstValue">首项的值</param>
        public static Dictionary<string, object> EnumListDic<T>(string firstKey, string firstValue)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(firstKey))
            {
                result.Add(firstKey, firstValue);
            }
            // Nullable<TEnum> is unwrapped so that a nullable enum lists its members too.
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                DescriptionAttribute description = field.GetCustomAttribute<DescriptionAttribute>();
                // This assigns through the indexer, so a member named like firstKey replaces the
                // first entry's value instead of throwing.
                result[field.Name] = description?.Description ?? field.Name;
            }
            return result;
        }
    }
}
