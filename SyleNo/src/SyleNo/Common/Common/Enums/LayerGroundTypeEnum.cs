using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 机场图层类型
    /// </summary>
    public enum LayerGroundTypeEnum
    {
        /// <summary>
        /// 普通
        /// </summary>
        [Description("普通")]
        Normal = 0,
        /// <summary>
        /// 基准点
        /// </summary>
        [Description("基准点")]
        Datum = 1,
        /// <summary>
        /// 机场基准点
        /// </summary>
        [Description("机场基准点")]
        AirportDatum = 2,
        /// <summary>
        /// 按钮基准点
        /// </summary>
        [Description("按钮基准点")]
        ButtonDatum = 3,
        /// <summary>
        /// 机场按钮基准点
        /// </summary>
        [Description("机场按钮基准点")]
        AirportButtonDatum = 4,
        /// <summary>
        /// 灯光
        /// </summary>
        [Description("灯光")]
        Lamp = 5,
        /// <summary>
        /// 场面符号
        /// </summary>
        [Description("场面符号")]
        FieldSymbol = 6,
        /// <summary>
        /// 场面名称
        /// </summary>
        [Description("场面名称")]
        FieldNameText = 7,
        /// <summary>
        /// 设施
        /// </summary>
        [Description("设施")]
        Facility = 8,
        /// <summary>
        /// 建筑
        /// </summary>
        [Description("建筑")]
        Building = 9
    }
}
