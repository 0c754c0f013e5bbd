using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 航线类型
    /// </summary>
    public enum RouteInfoType
    {
        /// <summary>
        /// Vric
        /// </summary>
        [Description("Vric")]
        Vric = 0,
        /// <summary>
        /// Ls
        /// </summary>
        [Description("Ls")]
        Ls = 1
    }
}
