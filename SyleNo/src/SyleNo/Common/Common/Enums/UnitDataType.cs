using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 单位类型
    /// </summary>
    public enum UnitDataType
    {
        /// <summary>
        /// 角度
        /// </summary>
        [Description("角度")]
        Angle = 1,
        /// <summary>
        /// 时间
        /// </summary>
        [Description("时间")]
        TIME = 2
    }
}
