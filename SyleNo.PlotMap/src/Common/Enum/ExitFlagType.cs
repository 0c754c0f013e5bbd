/*
 * Offers two criteria, time and distance, each with a Chinese Description label.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
     public enum ExitFlagType
    {
        [Description("时间")]
        Time = 1,
        [Description("距离")]
        Distance = 2
    }
}
