using SyleNo.Common.Model;

namespace SyleNo.PlotMap
{
    /// <summary>
    /// 复制扩展(PlotMap所有命名空间内可见)
    /// </summary>
    public static class CloneExtensions
    {
        /// <summary>
        /// 复制为同类型对象
        /// </summary>
        public static T Clone<T>(this T source)
        {
            return ObjectExtensions.Clone(source);
        }
    }
}
