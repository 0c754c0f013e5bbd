/*
 * Airport map shapes: Geometry is a polygon, Sector a fan; no member is zero.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 机场地图类型
    /// </summary>
    public enum MapType
    {
        [Description("多边形")]
       Geometry=1,
        [Description("扇形")]
        Sector=2
    }
}
