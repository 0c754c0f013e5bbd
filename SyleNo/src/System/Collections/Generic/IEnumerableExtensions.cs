using System.Collections.Generic;

namespace System.Collections.Generic
{
    /// <summary>
    /// IEnumerable{T}扩展方法
    /// </summary>
    public static class IEnumerableExtensions
    {
        /// <summary>
        /// 对IEnumerable{T}中的每个元素执行一个操作
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // Runs at once, and an exception from action stops the loop. The instance ForEach
            // methods on List<T> and HashList take precedence over this one.
            foreach (T t in source)
                action(t);
        }
    }
}
