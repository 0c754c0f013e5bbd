/*
 * Holds a runway's basic settings as one Json.NET model: its id and name, the referenced road, the
 * entry and end points, measurements, exit direction and two map layers. With no opt-in attribute,
 * Json.NET writes every public property, under the camel-case name given by its JsonProperty; the
 * private backing fields are not written. The nullable measurements stay null until set, except
 * Length and Width, which start at 0. Several JSON names differ from the property names: CiteRoad
 * is "roadInfo", PositionLayer is "locationLayer" and LabelLayer is "nameLayer".
 */
using System.ComponentModel;
using Newtonsoft.Json;
using SyleNo.Common.Common.Enums;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// The class carries its own Description label, like each property below.
    /// </summary>
    [Description("基础设置")]
    public class BasicSettingInfo
    {

        #region ==成员变量==
        /// <summary>
        /// Backing field for RunwayId; the property reads and writes it with no check, so it stays
        /// null until assigned.
        /// </summary>
        private int? _runwayId;

        /// <summary>
        /// Backing field for PositionLayer, which reaches JSON as "locationLayer" through the
        /// property, not through this field.
        /// </summary>
        private BaseLayer _positionLayer;

        /// <summary>
        /// Backing field for LabelLayer, which reaches JSON as "nameLayer".
        /// </summary>
        private BaseLayer _labelLayer;


        #endregion

        #region ==内部的属性==

        /// <summary>
        /// 跑道ID
        /// </summary>
        [JsonProperty("runwayId")]
        public int? RunwayId
        {
            get { return _runwayId; }
            set { _runwayId = value; }
        }

        /// <summary>
        /// 跑道名称
        /// </summary>
        [JsonProperty("runwayName")] 
        [Description("跑道名称")]
        public string RunwayName
        {
            // Unlike RunwayId, this is an auto-property with no explicit field.
            get; set;
        }

        /// <summary>
        /// 引用联络道数据
        /// </summary>
        [JsonProperty("roadInfo")]
        [Description("引用跑道信息名称")]
        public RoadInfo CiteRoad { get; set; }

        /// <summary>
        /// 跑道入口点
        /// </summary>
        [Description("跑道入口点")]
        [JsonProperty("enterPointInfo")]
        public PointInfo  EnterPointInfo { get; set; }

        /// <summary>
        /// 跑道终点
        /// </summary>
        [Description("跑道终点")]
        [JsonProperty("endPointInfo")]
        public PointInfo EndPointInfo { get; set; }

        /// <summary>
        /// Gp0点
        /// </summary>
        [JsonProperty("gpPoint")]
        [Description("gp0点")]
        public string GpPoint { get; set; }

        /// <summary>
        /// 跑道入口(内移多少米)
        /// </summary>
        [Description("跑道入口(内移多少米)")]
        [JsonProperty("runwayEntrance")]
        public double? RunwayEntrance { get; set; }

        /// <summary>
        /// 跑道接地点
        /// </summary>
        [Description("跑道接地点(距离跑道入口的距离)M")]
        [JsonProperty("distanceEntrance")]
        public double? DistanceEntrance { get; set; }

        /// <summary>
        /// 纵向坡度
        /// </summary>
        [Description("纵向坡度(d)")]
        [JsonProperty("slope")]
        public double? Slope { get; set; }


        /// <summary>
        /// 停止道长度(m)
        /// </summary>
        [Description("停止道长度M")]
        [JsonProperty("stopWayLength")]
        public double? StopWayLength { get; set; }


        /// <summary>
        /// 主用脱离方向
        /// </summary>
        [Description("主用脱离方向L/R")]
        [JsonProperty("mainExitDirection")]
        public ExitDirectionType MainExitDirection { get; set; }
      
        
        /// <summary>
        /// 位置图层
        /// </summary>
        [Description("位置图层")]
        [JsonProperty("locationLayer")]
        public BaseLayer PositionLayer
        {
            get { return _positionLayer; }
            set { _positionLayer = value; }
        }

        /// <summary>
        /// 文字图层
        /// </summary>
        [Description("文字图层")]
        [JsonProperty("nameLayer")]
        public BaseLayer LabelLayer
        {
            get { return _labelLayer; }
            set { _labelLayer = value; }
        }

        /// <summary>
        /// 跑道长度
        /// </summary>
        [Description("跑道长度")]
        [JsonProperty("length")]
        public double? Length { get; set; }=0;

        /// <summary>
        /// 跑道宽度
        /// </summary>
        [Description("跑道宽度")]
        [JsonProperty("width")]
        public double? Width { get; set; } = 0;
        #endregion
    }
}
