/*
 * Serializable record of the shape parameters for closing an airspace line, such as a control
 * point, radius, angle, rectangle size, central angle, rectangle drawing mode and arc direction,
 * mapped to camelCase JSON names. All values are nullable, so a missing JSON field stays null. The
 * exception is ClockwiseFlag, which starts as RotationType.LINE unless the payload overrides it.
 * Key and Value override BaseDal so the record is identified by its own closure id and its line
 * id.
 */
using Newtonsoft.Json;
using System;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.Common;
using SyleNo.PlotMap.MapModel.AirSpace;
using Newtonsoft.Json.Linq;
using SyleNo.PlotMap.Common;
using SyleNo.Common.Common.Enums;

namespace SyleNo.PlotMap.MapModel.AirSpace.AirSpaceLineType
{
    /// <summary>
    /// 闭合信息
    /// </summary>
    [Serializable]
    public class LineTypeClosureInfo : BaseDal
    {
        /// <summary>
        /// 闭合ID
        /// </summary>
        [JsonProperty("airspaceLineClosureId")]
        public int? AirspaceLineClosureId { get; set; }

        /// <summary>
        /// 活动区线ID
        /// </summary>
        [JsonProperty("airspaceLineId")]
        public virtual int? AirspaceLineId { get; set; }

        /// <summary>
        /// 矩形绘制方式
        /// </summary>
        [JsonProperty("rectangleType")]
        public RectangleType? RectangleType { get; set; }

        /// <summary>
        /// 活动区点ID
        /// </summary>
        [JsonProperty("airspacePointId")]
        public int? AirspacePointId { get; set; }

        /// <summary>
        /// 闭合控制点X坐标
        /// </summary>
        [JsonProperty("airspacePointX")]
        public double? AirspacePointX { get; set; }

        /// <summary>
        /// 闭合控制点Y坐标
        /// </summary>
        [JsonProperty("airspacePointY")]
        public double? AirspacePointY { get; set; }

        /// <summary>
        /// 长半径
        /// </summary>
        [JsonProperty("lengthRadius")]
        public double? LengthRadius { get; set; }

        /// <summary>
        /// 角度
        /// </summary>
        [JsonProperty("angle")]
        public double? Angle { get; set; }

        /// <summary>
        /// 宽
        /// </summary>
        [JsonProperty("width")]
        public double? Width { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        [JsonProperty("height")]
        public double? Height { get; set; }

        /// <summary>
        /// 圆心角
        /// </summary>
        [JsonProperty("centralAngle")]
        public double? CentralAngle { get; set; }

        /// <summary>
        /// 圆弧绘制方式
        /// </summary>
        [JsonProperty("clockwiseFlag")]
        public RotationType? ClockwiseFlag { get; set; } = RotationType.LINE;

        /// <summary>
        /// Text form of the closure id, or null when the id is unset; JsonIgnore keeps it out of
        /// the payload sent to or read from the server.
        /// </summary>
        [JsonIgnore]
        public override string Key => this.AirspaceLineClosureId?.ToString();

        /// <summary>
        /// Uses the owning line id rather than a name, so records closing the same line share one
        /// Value.
        /// </summary>
        [JsonIgnore]
        public override string Value => this.AirspaceLineId?.ToString();
    }
}
