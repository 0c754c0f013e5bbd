/*
 * A serializable record describing one holding (wait) procedure: the route it belongs to, the wait
 * point (both as an id and as resolved point data), entry angle, turn direction, outbound leg,
 * maximum speed, continuous-turn time and height. Every value field is nullable, so an absent JSON
 * property leaves that field null rather than zero. DepartureValue is read as either a time or a
 * distance, depending on DepartureFlag. ProcedureWaitInfo holds one instance and fills in
 * PointInfo when it resolves WaitPointId against a point list.
 */
using Newtonsoft.Json;
using System;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 等待程序对象
    /// </summary>
    [Serializable]
    [System.ComponentModel.Description("等待程序")]
    public class ProcedureWaitDetailInfo : BaseDal, ICloneable
    {
        /// <summary>
        /// 等待程序ID
        /// </summary>
        [System.ComponentModel.Description("procedureWaitId")]
        [JsonProperty(propertyName: "procedureWaitId")]
        public int? ProcedureWaitId { get; set; }

        /// <summary>
        /// 航线ID
        /// </summary>
        [System.ComponentModel.Description("routeId")]
        [JsonProperty(propertyName: "routeId")]
        public int? RouteId { get; set; }

        /// <summary>
        /// 点信息
        /// </summary>
        [System.ComponentModel.Description("等待点信息")]
        [JsonProperty(propertyName: "pointInfo")]
        public AirSpacePointInfo PointInfo { get; set; }

        /// <summary>
        /// 等待点Id
        /// </summary>
        [System.ComponentModel.Description("等待点Id")]
        [JsonProperty(propertyName: "waitPointId")]
        public int? WaitPointId { get; set; }

        /// <summary>
        /// 入航角度
        /// </summary>
        [System.ComponentModel.Description("入航角度")]
        [JsonProperty(propertyName: "departureAngle")]
        public double? DepartureAngle { get; set; }

        /// <summary>
        /// 出航方式
        /// </summary>
        [System.ComponentModel.Description("出航方式L/R")]
        [JsonProperty(propertyName: "waitDirection")]
        public WaitDirectionEnum? WaitDirection { get; set; }

        /// <summary>
        /// 出航时间/距离
        /// </summary>
        [System.ComponentModel.Description("出航时间/距离(0=时间，1=距离)")]
        [JsonProperty(propertyName: "departureFlag")]
        public DepartureFlagEnum? DepartureFlag { get; set; }

        /// <summary>
        /// 距离值
        /// </summary>
        [System.ComponentModel.Description("出航时间/距离值")]
        [JsonProperty(propertyName: "departureValue")]
        public double? DepartureValue { get; set; }

        /// <summary>
        /// 最大速度
        /// </summary>
        [System.ComponentModel.Description("最大速度")]
        [JsonProperty(propertyName: "speedMax")]
        public double? SpeedMax { get; set; }

        /// <summary>
        /// 连续转弯时间
        /// </summary>
        [System.ComponentModel.Description("连续转弯时间")]
        [JsonProperty(propertyName: "continuousTurn")]
        public int? ContinuousTurn { get; set; }   
        
        /// <summary>
        /// 高度
        /// </summary>
        [System.ComponentModel.Description("高度")]
        [JsonProperty(propertyName: "height")]
        public double? Height { get; set; }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // MemberwiseClone copies every nullable and enum field by value, but it copies
            // PointInfo only as a reference. The next line replaces that reference with a cloned
            // point, so changing the copy's point data does not change the original.
            var data = (ProcedureWaitDetailInfo)MemberwiseClone();
            // A null PointInfo stays null in the clone.
            data.PointInfo = PointInfo.Clone<AirSpacePointInfo>();
            // The clone is returned as object to satisfy ICloneable, so callers cast it back to
            // ProcedureWaitDetailInfo.
            return data;
        }
    }
}
