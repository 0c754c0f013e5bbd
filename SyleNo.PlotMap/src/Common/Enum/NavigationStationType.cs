/*
 * Navigation aid kinds numbered 1 to 3; the same names in AirSpacePointType use 20, 23 and 24, so
 * the values are not interchangeable.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 导航台类型
    /// </summary>
    public enum NavigationStationType
    {
        [Description("VOR导航台")]
        VOR = 1,
        [Description("NDB导航台")]
        NDB = 2,
        [Description("GPS定位点")]
        GPS = 3
    }
}
