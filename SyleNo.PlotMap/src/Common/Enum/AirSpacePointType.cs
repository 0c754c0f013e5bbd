using System;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 空域图元
    /// </summary>
    public enum AirSpacePointType
    {
        /// <summary>
        /// VOR导航台
        /// </summary>
        VOR = 20,
        /// <summary>
        /// DME导航台
        /// </summary>
        DME = 21,
        /// <summary>
        /// Vor/DME导航台
        /// </summary>
        VORDME = 22,
        /// <summary>
        /// GPS定位点
        /// </summary>
        GPS = 23,

        /// <summary>
        /// NDB导航台
        /// </summary>
        NDB = 24,
        /// <summary>
        /// 军用机场
        /// </summary>
        军用机场 = 25,
        /// <summary>
        /// 民用机场
        /// </summary>
        民用机场 = 26,

        /// <summary>
        /// 强制报告点
        /// </summary>
        强制报告点 = 27,

        /// <summary>
        /// 要求报告点
        /// </summary>
        要求报告点 = 28
    }
}
