/*
 * Three rectangle styles numbered 1 to 3; the Description texts read standard, half-angle and
 * rounded rectangle.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 矩形类型
    /// </summary>
    public enum RectangleType
    {
        [Description("标准矩形")]
        StandardRectangle = 1,
        [Description("半角矩形")]
        HalfRectangle = 2,
        [Description("圆角矩形")]
        RoundedRectangle = 3
    }
}
