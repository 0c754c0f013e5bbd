/*
 * Serializable record of one boundary sector of an airspace map. It holds a centre obtained by the
 * CentralType method, a selected point given by id and X/Y, and arc settings for angle, direction,
 * distance, start and end angles, and radius. Only members marked JsonProperty are written to
 * JSON. New instances default to a Point centre, clockwise direction, and zero for every angle,
 * distance and radius.
 */
using Newtonsoft.Json;
using System;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class AirspaceMapBoundarySector : BaseDal, ICloneable
    {
        /// <summary>
        ///  扇区ID
        /// </summary>
        [JsonIgnore]
        public override string Key => MapBoundarySectorId.ToString();

        #region 属性
        /// <summary>
        /// Source of Key: a null id makes Key an empty string, because Nullable ToString returns ""
        /// when there is no value.
        /// </summary>
        [JsonProperty("mapBoundarySectorId")]
        public int? MapBoundarySectorId { get; set; }

        [JsonProperty("mapId")]
        public int? MapId { get; set; }

        /// <summary>
        /// The selected point is held both as this id and as the X/Y coordinates below, and each is
        /// set independently.
        /// </summary>
        [JsonProperty("airspacePointId")]
        [System.ComponentModel.Description("选择点信息")]
        public int? AirspacePointId { get; set; }
        /// <summary>
        /// 选择点信息
        /// </summary>
        [JsonProperty("airspacePointX")]
        public double? AirspacePointX { get; set; }
        /// <summary>
        /// 选择点信息
        /// </summary>
        [JsonProperty("airspacePointY")]
        public double? AirspacePointY { get; set; }
        #endregion

        /// <summary>
        /// Returns a shallow copy made with MemberwiseClone. The nullable numbers and enums
        /// declared here are copied by value, while any reference fields inherited from BaseDal are
        /// shared with the original.
        /// </summary>
        public object Clone()
        {
            return MemberwiseClone();
        }
        /// <summary>
        /// 扇形圆点
        /// </summary>
        [JsonProperty("centralType")]
        [System.ComponentModel.Description("扇形圆点获取方式(1:鼠标直接获取,2:VOR/DME定位获取点,3:空中点)")]
        public MapSectorPointType? CentralType { get; set; } = MapSectorPointType.Point;

        #region 外扇形数据
        /// <summary>
        /// 角度
        /// </summary>
        [JsonProperty("angle")]
        [UnitAttribute(DefaultConvertRatio = 1, DefaultUnitName = "°")]
        public float? Angle { get; set; } = 0;

        /// <summary>
        /// 方向
        /// </summary>
        [JsonProperty("clockwiseFlag")]
        [System.ComponentModel.Description("方向(0:逆时针;1:顺时针)")]
        public RotationType? ClockwiseFlag { get; set; } = RotationType.Clockwise;

        /// <summary>
        /// 1设计标准距离
        /// </summary>
        [JsonProperty("distance")]
        [UnitAttribute(DefaultConvertRatio = 1, DefaultUnitName = "M")]
        public double? Distance { get; set; } = 0;

        /// <summary>
        /// 2起始角度
        /// </summary>
        [JsonProperty("startAngle")]
        [UnitAttribute(DefaultConvertRatio = 1, DefaultUnitName = "°")]
        public float? StartAngle { get; set; } = 0;

        /// <summary>
        /// 3结束角度
        /// </summary>
        [JsonProperty("endAngle")]
        [UnitAttribute(DefaultConvertRatio = 1, DefaultUnitName = "°")]
        public float? EndAngle { get; set; } = 0;

        /// <summary>
        /// 3半径
        /// </summary>
        [JsonProperty("radius")]
        [UnitAttribute(DefaultConvertRatio = 1.0 / 1000.0, DefaultUnitName = "KM")]
        public double? Radius { get; set; } = 0;

        #endregion


    }
}
