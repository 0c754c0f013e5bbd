using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 闪烁样式
    /// </summary>
    public enum FlickerStyle
    {
        /// <summary>
        /// 边框颜色
        /// </summary>
        [Description("边框颜色")]
        FrameColor = 0
    }
}
