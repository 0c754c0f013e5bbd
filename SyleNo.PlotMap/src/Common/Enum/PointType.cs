/*
 * Kinds of airport surface points, numbered 1 to 9 with no zero member: plain and intersection
 * points of taxiways and vehicle roads, stand points and their crossings with taxiways, holding
 * points, and a catch-all OtherPoint.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 点类型
    /// </summary>
   public enum PointType
    {
         [Description("滑行道点")]
        TaxiWayPoint = 1,
        [Description("滑行道交点")]
        TaxiWayInterPoint = 2,
        [Description("车行道点")]
        RoadWayPoint=3,
        [Description("车行道交点")]
        RoadWayInterPoint=4,
        [Description("停机位点")]
        GatePoint=5,

        [Description("滑行道与停机位的交点")]
        TaxiInterGate = 6,

        [Description("滑行道与车行道的交点")]
        TaxiInterRoad = 7,

        [Description("等待点")]
        WaitPoint=8,

        [Description("其他点")]
        OtherPoint=9
    }
}
