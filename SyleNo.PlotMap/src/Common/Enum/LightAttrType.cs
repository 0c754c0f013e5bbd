/*
 * Distinguishes acting on a single light (0) from acting on a light type (1).
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 灯光操作类型
    /// </summary>
    public enum LightAttrType
    {
        [Description("灯")]
        Light = 0,
        [Description("灯类型")]
        LightAttr = 1
    }
}
