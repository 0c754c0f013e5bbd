/*
 * One intermediate point of an airspace route, given its order within the route by SeqNo. It also
 * carries the flight attributes at that point: pass or cut flag, climb gradient, turn type,
 * rotation direction, spiral climb, arc radian and width. Only the AirspacePointId link is
 * serialized. The resolved PointInfo is JSON-ignored, so it stays null after deserialization until
 * something assigns it. Key and Value expose the route point id and the bound point's id for use
 * as a key/display pair.
 */
using Newtonsoft.Json;
using System;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 航线中间点
    /// </summary>
    [Serializable]
    [System.ComponentModel.Description("空域航线点")]
    public class RountPoint : BaseDal, ICloneable
    {
        /// <summary>
        /// Key is null when RoutePointId is null, for example for a point that has not been saved
        /// yet.
        /// </summary>
        [JsonIgnore]
        public override string Key => RoutePointId?.ToString();

        /// <summary>
        /// Value is derived from the JSON-ignored PointInfo rather than from AirspacePointId. It is
        /// therefore null right after deserialization, and it can differ from AirspacePointId if
        /// the two are not kept in step.
        /// </summary>
        [JsonIgnore]
        public override string Value => PointInfo?.PointId?.ToString();

        /// <summary>
        /// 点ID
        /// </summary>      
        [System.ComponentModel.Description("RoutePointId")]
        [JsonProperty(propertyName: "routePointId")]
        public int? RoutePointId { get; set; }

        /// <summary>
        /// 航线id
        /// </summary>      
        [System.ComponentModel.Description("routeId")]
        [JsonProperty(propertyName: "routeId")]
        public int? RouteId { get; set; }

        /// <summary>
        /// 点数据
        /// </summary>
        [JsonIgnore]
        public AirSpacePointInfo PointInfo { get; set; }

        /// <summary>
        /// 绑定点ID
        /// </summary>
        [JsonProperty(propertyName: "airspacePointId")]
        public int? AirspacePointId { get; set; }

        /// <summary>
        /// 顺序
        /// </summary>      
        [System.ComponentModel.Description("顺序")]
        [JsonProperty(propertyName: "seqNo")]
        public int SeqNo { get; set; }

        /// <summary>
        /// 是否切台(0:过台;1:切台)
        /// </summary>      
        [System.ComponentModel.Description("是否切台(0:过台;1:切台)")]
        [JsonProperty(propertyName: "tangentPlaneFlag")]
        public BoolType? TangentPlaneFlag { get; set; } = BoolType.No;

        /// <summary>
        /// 添加克隆方法
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Every nullable and enum field is copied by value here. Only PointInfo is a shared
            // reference, and it is replaced on the next line.
            var data = (RountPoint)MemberwiseClone();
            // A null PointInfo, the state right after deserialisation, stays null in the clone.
            data.PointInfo = PointInfo.Clone<AirSpacePointInfo>();
            // Field initializers such as TangentPlaneFlag = No and ClockwiseFlag = Clockwise do
            // not run during MemberwiseClone, so the copy keeps the source's current values,
            // including any that were set to null.
            return data;
        }

        /// <summary>
        /// 上升梯度
        /// </summary>      
        [System.ComponentModel.Description("上升梯度")]
        [JsonProperty(propertyName: "ascendGradient")]
        public double? AscendGradient { get; set; } = 0;

        /// <summary>
        /// 扇区类型(左、右、保持)
        /// </summary>      
        [System.ComponentModel.Description("转弯类型[左/右/保持]")]
        [JsonProperty(propertyName: "swerveType")]
        public SwerveType? SwerveType { get; set; } = null;


        /// <summary>
        /// 方向(0:逆时针;1:顺时针)
        /// </summary>      
        [System.ComponentModel.Description("方向(0:逆时针;1:顺时针)")]
        [JsonProperty(propertyName: "clockwiseFlag")]
        public RotationType? ClockwiseFlag { get; set; } = RotationType.Clockwise;

       

        /// <summary>
        /// 是否盘旋上升
        /// </summary>      
        [System.ComponentModel.Description("是否盘旋上升")]
        [JsonProperty(propertyName: "spiralUpFlag")]
        public BoolType? SpiralUpFlag { get; set; } = BoolType.No;

        /// <summary>
        /// 弧线弧度
        /// </summary>      
        [System.ComponentModel.Description("弧线弧度")]
        [JsonProperty(propertyName: "radian")]
        public double? Radian { get; set; } = 0;

        /// <summary>
        /// 宽度
        /// </summary>      
        [System.ComponentModel.Description("宽度")]
        [JsonProperty(propertyName: "width")]
        public double? Width { get; set; } = 0;
    }
}
