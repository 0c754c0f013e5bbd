/*
 * Classifies objects as aircraft, vehicle, helicopter or barrier, with UnDefined as zero so an
 * unset value reads as undefined.
 */
using System;

namespace SyleNo.PlotMap.Common.Enum
{
    [System.ComponentModel.Description("障碍物类型")]
    public enum OverType
    {
        [System.ComponentModel.Description("未定义")]
        UnDefined = 0,
        [System.ComponentModel.Description("飞机")]
        AirLay = 1,
        [System.ComponentModel.Description("车辆")]
        Vehicle = 2,
        [System.ComponentModel.Description("直升机")]
        Copter = 3,
        [System.ComponentModel.Description("障碍物")]
        Barrier = 4
    }
}
