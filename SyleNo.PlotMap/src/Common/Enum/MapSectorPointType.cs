/*
 * Declared out of numeric order; Cursor, picking a position on the map with the mouse, is 0 and
 * therefore the default.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 设定扇型定位点的方式
    /// </summary>
    public enum MapSectorPointType
    {
        [Description("指定空中点固定点为原点")]
        Point = 2,
        [Description("鼠标点选地图获取经纬度")]
        Cursor = 0,
        [Description("VOR/DME定位获取点")]
        VOR_DME = 1
    }
}
