using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 空域图层类型
    /// </summary>
    public enum LayerRelationTypeEnum
    {
        /// <summary>
        /// 默认
        /// </summary>
        [Description("默认")]
        Default = 0,
        /// <summary>
        /// 全部
        /// </summary>
        [Description("全部")]
        TypeAll = 1,
        /// <summary>
        /// 位置
        /// </summary>
        [Description("位置")]
        TypeLocation = 2,
        /// <summary>
        /// 点名称
        /// </summary>
        [Description("点名称")]
        TypePointName = 3,
        /// <summary>
        /// 点全部
        /// </summary>
        [Description("点全部")]
        TypePointAll = 4,
        /// <summary>
        /// 点位置
        /// </summary>
        [Description("点位置")]
        TypePointLocation = 5,
        /// <summary>
        /// 线
        /// </summary>
        [Description("线")]
        Line = 6,
        /// <summary>
        /// 名称文本
        /// </summary>
        [Description("名称文本")]
        NameText = 7,
        /// <summary>
        /// 区域名称
        /// </summary>
        [Description("区域名称")]
        AreaName = 8,
        /// <summary>
        /// 位置点
        /// </summary>
        [Description("位置点")]
        PositionPoint = 9,
        /// <summary>
        /// 点图标
        /// </summary>
        [Description("点图标")]
        PointIcon = 10,
        /// <summary>
        /// 规则图层
        /// </summary>
        [Description("规则图层")]
        RuleLayer = 11,
        /// <summary>
        /// 名称规则图层
        /// </summary>
        [Description("名称规则图层")]
        SmpNameRuleLayer = 12,
        /// <summary>
        /// 点规则图层
        /// </summary>
        [Description("点规则图层")]
        SmpDotRuleLayer = 13,
        /// <summary>
        /// 边界规则图层
        /// </summary>
        [Description("边界规则图层")]
        MarginalRuleLayer = 14,
        /// <summary>
        /// 边界点规则图层
        /// </summary>
        [Description("边界点规则图层")]
        MarginalDotRuleLayer = 15
    }
}
