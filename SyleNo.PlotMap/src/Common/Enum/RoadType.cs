/*
 * Road element kinds starting at 0 with SlideWay, a taxiway; CarWay is labelled as a connecting
 * way and BusWay as a vehicle lane.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 道路图元类型
    /// </summary>
   public enum RoadType
    {
        [Description("滑行道")]
        SlideWay=0,
        [Description("联络道")]
        CarWay=1,
        [Description("跑道")]
        RunWay=2,
        [Description("停机位")]
        GatePosition=3,
        [Description("车道")]
        BusWay=4
    }
}
