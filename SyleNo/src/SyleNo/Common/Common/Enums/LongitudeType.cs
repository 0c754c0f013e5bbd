using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 经度属性
    /// </summary>
    public enum LongitudeType
    {
        /// <summary>
        /// 东经
        /// </summary>
        [Description("东经")]
        East = 0,
        /// <summary>
        /// 西经
        /// </summary>
        [Description("西经")]
        West = 1
    }
}
