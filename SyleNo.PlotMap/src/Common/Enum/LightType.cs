/*
 * Separates ordinary lights (0, the default) from sequenced lights (1), each with a Chinese label.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 灯光操作类型
    /// </summary>
    public enum LightType
    {
        [Description("普通灯")]
        NormalLight = 0,
        [Description("顺序灯")]
        OrderLight = 1
    }
}
