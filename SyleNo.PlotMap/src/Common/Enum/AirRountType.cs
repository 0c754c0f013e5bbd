using System;
using System.ComponentModel;

namespace SyleNo.PlotMap.Common.Enum
{
    /// <summary>
    /// 线段类型
    /// </summary>
    public enum AirRountType
    {
        /// <summary>
        /// 离场程序
        /// </summary>
        [Description("离场程序")]
        DepartureProcedure = 1,
        /// <summary>
        /// 进场程序
        /// </summary>
        [Description("进场程序")]
        EnterProcedure = 2,
        /// <summary>
        /// 复飞程序
        /// </summary>
        [Description("复飞")]
        MissedApproachProcedure = 3,
        /// <summary>
        /// 等待
        /// </summary>
        [Description("等待程序")]
        WaitProcedure = 4,
        /// <summary>
        /// 航线
        /// </summary>
        [Description("航线")]
        AirLine = 5,
        /// <summary>
        /// 起落航线
        /// </summary>
        [Description("起落航线")]
        TrafficPattern = 6,
        /// <summary>
        /// 扇区
        /// </summary>
        [Description("扇区")]
        SectorInfo = 7,
        /// <summary>
        /// 告警区域
        /// </summary>
        [Description("告警区域")]
        SectorWarn = 8,
        /// <summary>
        /// 延长线
        /// </summary>
        [Description("延长线")]
        ExtendedLine = 9,
        /// <summary>
        /// 边界线
        /// </summary>
        [Description("边界线")]
        BoundInfo = 10,


        /// <summary>
        /// Members carry Chinese display text in Description attributes. Values start at 1, so
        /// default(AirRountType) is not a named member.
        /// </summary>
        [Description("其他")]
        Other = 11
    }
}
