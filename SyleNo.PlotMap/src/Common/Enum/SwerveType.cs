/*
 * Left and Right turns plus Hold for keeping on, numbered 1 to 3 so zero matches none.
 */
using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 转弯方式
    /// </summary>
    [Description("转弯类型")]
    public enum SwerveType
    {
        [Description("左")]
        Left = 1,
        [Description("右")]
        Right = 2,
        [Description("保持")]
        Hold=3
    }
}
