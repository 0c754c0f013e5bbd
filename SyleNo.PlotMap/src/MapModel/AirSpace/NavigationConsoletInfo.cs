using DotSpatial.Topology;
using MapCore.Method;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.Model;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 导航台点信息表
    /// </summary>
    [Serializable]
    [Description("导航台点信息表")]
    public class NavigationConsoletInfo : BaseDal
    {
        /// <summary>
        /// 航路点ID
        /// </summary>
        [JsonProperty("routePointId")]
        public int RoutePointId { get; set; }

        /// <summary>
        /// 机场表主键
        /// </summary>
        [JsonProperty("airportId")]
        public int AirportId { get; set; }

        /// <summary>
        /// 导航台类型
        /// </summary>
        [JsonProperty("navigationStationType")]
        [Description("导航台类型(1.VOR导航台,2.NDB导航台,3.GPS定位点)")]
        public NavigationStationType NavigationStationType { get; set; }

        /// <summary>
        /// 速度限制
        /// </summary>
        [JsonProperty("limitSpeed")]
        [Description("速度限制，仅用于航路节点")]
        public double LimitSpeed { get; set; }

        /// <summary>
        /// 是否强制报告点
        /// </summary>
        [JsonProperty("mandatoryReportingFlag")]
        [Description("是否强制报告点，仅用于航路节点")]
        public BoolType MandatoryReportingFlag { get; set; }

        /// <summary>
        /// 报告信息
        /// </summary>
        [JsonProperty("reportInformation")]
        [Description("导航台报告信息")]
        public string ReportInformation { get; set; }

        /// <summary>
        /// 国家标准点ID
        /// </summary>
        [JsonProperty("areaId")]
        [Description("国家标准空域点(0=用户定义点，在用户范围内名称不可重复，否则为国家ID,在国家ID范围内名称不可重复)")]
        public int AreaId { get; set; }
    }
}
