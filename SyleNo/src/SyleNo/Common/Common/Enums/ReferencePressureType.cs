using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 参考气压面
    /// </summary>
    public enum ReferencePressureType
    {
        /// <summary>
        /// 场高
        /// </summary>
        [Description("场高")]
        AGL = 0
    }
}
