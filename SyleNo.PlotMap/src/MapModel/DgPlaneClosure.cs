/*
 * Holds the geometry parameters of one closed plane shape: a centre point, a length or radius, a
 * direction angle, a width and height, a central angle and a turning direction. GroundMap.InitData
 * reads these values to build a circle, a sector arc or a rectangle, and GroundMap.Clone copies
 * this object through Clone.
 */
using SyleNo.Common.Common.Enums;
using SyleNo.PlotMap.Common.Enum;
using Newtonsoft.Json;
using System;
using SyleNo.Common;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// Every property is nullable; GroundMap.InitData uses 0 for most missing values and skips the
    /// rectangle when LengthRadius or Width is missing.
    /// </summary>
    [Serializable]
    public class DgPlaneClosure: BaseDal , ICloneable
    {
        /// <summary>
        /// The key is the id as text, so an unsaved closure with no Id has a null key.
        /// </summary>
        [JsonIgnore]
        public override string Key
        {
            get
            {
                return Id?.ToString();
            }
        }
        /// <summary>
        /// 编号
        /// </summary>
        [JsonProperty("id")]
        public int? Id { get; set; }

        /// <summary>
        /// 线编号
        /// </summary>
        [JsonProperty("lineId")]
        public int? PlaneId { get; set; }

        /// <summary>
        /// 点编号
        /// </summary>
        [JsonProperty("pointId")]
        public int? PonintId { get; set; }

        /// <summary>
        /// 矩形类型
        /// </summary>
        [JsonProperty("rectangleType")]
        public RectangleType? RectangleType { get; set; }

        /// <summary>
        /// 点X
        /// </summary>
        [JsonProperty("pointX")]
        public double? PointX { get; set; }

        /// <summary>
        /// 点Y
        /// </summary>
        [JsonProperty("pointY")]
        public double? PointY { get; set; }

        /// <summary>
        /// 半径
        /// </summary>
        [JsonProperty("lengthRadius")]
        [Unit(DefaultUnitName = "m",DefaultConvertRatio =1, AmountLength = 10)]
        public double? LengthRadius { get; set; }

        /// <summary>
        /// 角度
        /// </summary>
        [JsonProperty("angle")]
        [Unit(DefaultUnitName = "°",DefaultConvertRatio =1, UnitType = UnitDataType.Angle)]
        public double? Angle { get; set; }

        /// <summary>
        /// 矩形宽
        /// </summary>
        [JsonProperty("width")]
        [Unit(DefaultUnitName = "m", DefaultConvertRatio = 1, AmountLength = 10)]
        public double? Width { get; set; }

        /// <summary>
        /// 矩形高
        /// </summary>
        [JsonProperty("height")]
        [Unit(DefaultUnitName = "m", DefaultConvertRatio = 1, AmountLength = 10)]
        public double? Height { get; set; }

        /// <summary>
        /// 中心角度圆弧
        /// </summary>
        [JsonProperty("centralAngle")]
        [Unit(DefaultUnitName = "°", DefaultConvertRatio = 1, UnitType = UnitDataType.Angle)]
        public double? CentralAngle { get; set; }

        /// <summary>
        /// 流向标志-弧线
        /// </summary>
        [JsonProperty("clockwiseFlag")]
        public RotationType? ClockwiseFlag { get; set; } = RotationType.anticlockwise;

        /// <summary>
        /// Shallow copy; the properties declared here are nullable numbers and enums, so the copy
        /// holds its own values for them.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
