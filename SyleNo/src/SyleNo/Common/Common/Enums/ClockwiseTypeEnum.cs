using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 方向
    /// </summary>
    public enum ClockwiseTypeEnum
    {
        /// <summary>
        /// 无
        /// </summary>
        [Description("无")]
        None = 0
    }
}
