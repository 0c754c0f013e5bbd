/*
 * Zero is Straight, so an uninitialized value is treated as a straight segment.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 线段类型：0：直线，1：弧线
    /// </summary>
    public enum LineType
    {
        [Description("直线")]
        Straight = 0,
        [Description("弧线")]
        Verge = 1
    }
}
