/*
 * L is 0 and R is 1, unlike ExitWayType where L is 1 and R is 2.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 位置类型
    /// </summary>
    public enum PositionType
    {
        [Description("L")]
        L=0,
        [Description("R")]
        R=1
    }
}
