/*
 * AirRoute is 0, the default, and AirLine is 1; Description holds each Chinese label.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 航路、航线
    /// </summary>
    public enum RountLineType
    {
        [Description("航路")]
        AirRoute = 0,
        [Description("航线")]
        AirLine = 1
    }
}
