/*
 * An airspace sector or boundary: its id, airport, area, reference pressure, radar code, frequency
 * and upper and lower height limits, linked to a RouteInfo that holds its drawable shape and name.
 * The sector has no colour field of its own. BackColor reads and writes the linked route's
 * ShapeColor, so the colour is serialized only through the nested routeInfo object. Key and Value
 * give the sector id and the route name for use as a key/display pair.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 边界数据
    /// </summary>
    [Serializable]
    [System.ComponentModel.Description("边界/扇区")]
    public class SectorInfo : BaseDal
    {
        public SectorInfo()
        {
            // RouteInfo must be created before BackColor is set, because the BackColor setter
            // discards the value when RouteInfo is null. DarkOrange then overrides the blue that
            // the RouteInfo constructor applies.
            var color = System.Drawing.Color.DarkOrange;
            RouteInfo = new RouteInfo();
            BackColor = ColorHelper.ColorToInt(color);
        }

        [JsonIgnore]
        public override string Key => SectorId?.ToString();

        /// <summary>
        /// Value falls back to an empty string, not null, when there is no route or the route has
        /// no name.
        /// </summary>
        [JsonIgnore]
        public override string Value => RouteInfo?.RouteName ?? "";

        /// <summary>
        /// BackColor is JSON-ignored because the same value is already carried by the route's own
        /// colour property.
        /// </summary>
        [JsonIgnore]
        public int BackColor
        {
            get
            {
                if (RouteInfo != null)
                {
                    return RouteInfo.ShapeColor;
                }
                // -1 is returned only as a marker for a missing route.
                return -1;
            }
            set
            {
                // Without a route the new colour is dropped silently.
                if (RouteInfo != null)
                {
                    RouteInfo.ShapeColor = value;
                }
            }
        }
             
        /// <summary>
        /// 扇区ID
        /// </summary>      
        [System.ComponentModel.Description("sectorId")]
        [JsonProperty(propertyName: "sectorId")]
        public int? SectorId { get; set; }
        /// <summary>
        /// 机场ID
        /// </summary>      
        [System.ComponentModel.Description("机场ID")]
        [JsonProperty(propertyName: "airportId")]
        public int AirportId { get; set; }

        /// <summary>
        /// 扇区类型
        /// </summary>      
        [System.ComponentModel.Description("扇区所属区域")]
        [JsonProperty(propertyName: "sectorAreaId")]
        public int? SectorAreaId { get; set; }

        /// <summary>
        /// 参考气压面
        /// </summary>      
        [System.ComponentModel.Description("参考气压面")]
        [JsonProperty(propertyName: "referencePressure")]
        public ReferencePressureType ReferencePressure { get; set; }

        /// <summary>
        /// 雷达代码编号
        /// </summary>      
        [System.ComponentModel.Description("雷达代码编号(某机场东塔席AE)")]
        [JsonProperty(propertyName: "radarNo")]
        public string RadarNo { get; set; }

        /// <summary>
        /// 扇区频率
        /// </summary>      
        [System.ComponentModel.Description("扇区频率")]
        [JsonProperty(propertyName: "sectorFrequency")]
        public double? SectorFrequency { get; set; }

        /// <summary>
        /// 上限高度
        /// </summary>      
        [System.ComponentModel.Description("上限M")]
        [JsonProperty(propertyName: "upperLimit")]
        public double? UpperLimit { get; set; }

        /// <summary>
        /// 下限高度
        /// </summary>      
        [System.ComponentModel.Description("下限M")]
        [JsonProperty(propertyName: "downLimit")]
        public double? DownLimit { get; set; }

        /// <summary>
        /// 航线ID
        /// </summary>
        [System.ComponentModel.Description("routeId")]
        [JsonProperty(propertyName: "routeId")]
        public int? RouteId { get; set; }

        /// <summary>
        /// 航线信息
        /// </summary>
        [System.ComponentModel.Description("空域航线信息表")]
        [JsonProperty(propertyName: "routeInfo")]
        public RouteInfo RouteInfo { get; set; }
    }
}
