using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 纬度属性
    /// </summary>
    public enum LatitudeType
    {
        /// <summary>
        /// 北纬
        /// </summary>
        [Description("北纬")]
        North = 0,
        /// <summary>
        /// 南纬
        /// </summary>
        [Description("南纬")]
        South = 1
    }
}
