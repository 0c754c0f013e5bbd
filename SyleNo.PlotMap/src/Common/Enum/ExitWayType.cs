/*
 * Values start at 1, so the default zero value matches neither member.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 拐角类型:1 拐角左，2拐角右
    /// </summary>
    public enum ExitWayType
    {
        [Description("L")]
        L = 1,
        [Description("R")]
        R = 2
    }
}
