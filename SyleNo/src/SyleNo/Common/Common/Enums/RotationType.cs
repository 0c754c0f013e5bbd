using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 方向(0:逆时针 1:顺时针)
    /// </summary>
    public enum RotationType
    {
        /// <summary>
        /// 逆时针
        /// </summary>
        [Description("逆时针")]
        anticlockwise = 0,
        /// <summary>
        /// 顺时针
        /// </summary>
        [Description("顺时针")]
        Clockwise = 1,
        /// <summary>
        /// 直线
        /// </summary>
        [Description("直线")]
        LINE = 2
    }
}
