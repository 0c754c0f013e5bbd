using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 方位
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// 正北
        /// </summary>
        [Description("正北")]
        North = 1,
        /// <summary>
        /// 东北
        /// </summary>
        [Description("东北")]
        NorthEast = 2,
        /// <summary>
        /// 正东
        /// </summary>
        [Description("正东")]
        East = 3,
        /// <summary>
        /// 东南
        /// </summary>
        [Description("东南")]
        SouthEast = 4,
        /// <summary>
        /// 正南
        /// </summary>
        [Description("正南")]
        South = 5 ,
        /// <summary>
        /// 西南
        /// </summary>
        [Description("西南")]
        SouthWest = 6,
        /// <summary>
        /// 正西
        /// </summary>
        [Description("正西")]
        West = 7,
        /// <summary>
        /// 西北
        /// </summary>
        [Description("西北")]
        NorthWest = 8
    }
}
