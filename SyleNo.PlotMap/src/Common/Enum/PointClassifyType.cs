using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 点图元的大类区分
    /// </summary>
    public enum PointClassifyType
    {
        /// <summary>
        /// 基类点
        /// </summary>
        [Description("基类点")]
        Default = 0,
        /// <summary>
        /// 地面点
        /// </summary>
        [Description("地面点")]
        AirportPoint = 1,
        /// <summary>
        /// 空域点
        /// </summary>
        [Description("空中点")]
        AirspacePoint = 2,
        /// <summary>
        /// 场监点
        /// </summary>
        [Description("场监点")]
        DgPoint = 3
    }
}
