/*
 * OneSide is zero, so an unset value of this enum reads as OneSide.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    public enum FiveSlideType
    {
        [Description("五边")]
        FiveSides = 1,

        [Description("一边")]
        OneSide = 0

    }
}
