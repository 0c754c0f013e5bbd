/*
 * Lists the shape kinds an airspace line can take: segment, circle, rectangle or sector.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    public enum AirspaceLineType
    {
        [Description("线段")]
        LinePoint = 1,
        [Description("圆")]
        Circular = 2,
        [Description("矩形")]
        Rectangle = 3,
        [Description("扇形")]
        Sector = 4
    }
}
