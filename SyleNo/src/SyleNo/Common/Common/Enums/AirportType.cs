using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 地图数据类型
    /// </summary>
    public enum AirportType
    {
        /// <summary>
        /// 机场
        /// </summary>
        [Description("机场")]
        Airport = 0,
        /// <summary>
        /// 空域
        /// </summary>
        [Description("空域")]
        Svs = 1
    }
}
