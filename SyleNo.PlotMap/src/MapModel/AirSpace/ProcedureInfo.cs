/*
 * Holds one procedure record (arrival, departure, missed approach or take-off and landing route)
 * linked to an airport, a runway and an entry point. Its display name and colour are stored on the
 * nested RouteInfo rather than on the record itself.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.AirPort;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 进离场程序、复飞程序、起降航线
    /// </summary>
    [System.Serializable]
    [Description("进离场程序、复飞程序、起降航线")]
    public class ProcedureInfo : BaseDal
    {
        public ProcedureInfo()
        {
            System.Drawing.Color defaultColor = System.Drawing.Color.Yellow;
            // RouteInfo has to exist before BackColor is set, because the setter writes through to
            // RouteInfo.ShapeColor and ignores the value when RouteInfo is null.
            this.RouteInfo = new RouteInfo();
            BackColor = ColorHelper.ColorToInt(defaultColor);
        }
        [JsonIgnore]
        public override string Key => ProcedureId?.ToString();

        [JsonIgnore]
        public override string Value => RouteInfo != null
            ? RouteInfo.RouteName != null
            ? RouteInfo.RouteName : "" : "";

        /// <summary>
        /// 背景色
        /// </summary>
        [JsonIgnore]
        public int BackColor
        {
            // Returns -1 when there is no RouteInfo. The property is not serialised, so the colour
            // is persisted only through RouteInfo.
            get => RouteInfo != null ? RouteInfo.ShapeColor : -1;
            set
            {
                if (RouteInfo != null)
                {
                    RouteInfo.ShapeColor = value;
                }
            }
        }
        /// <summary>
        /// 进离场程序ID
        /// </summary>
        [JsonProperty("procedureId")]
        [Description("procedureId")]
        public int? ProcedureId { get; set; }

        /// <summary>
        /// 机场ID
        /// </summary>
        [JsonProperty("airportId")]
        [Description("机场ID")]
        public int AirportId { get; set; }

        /// <summary>
        /// 航线ID
        /// </summary>
        [JsonProperty("routeId")]
        [Description("routeId")]
        public int? RouteId { get; set; }

        /// <summary>
        /// 航线信息
        /// </summary>
        [JsonProperty("routeInfo")]
        [Description("空域航线信息表")]
        public RouteInfo RouteInfo { get; set; }

        /// <summary>
        /// 是否跑道的主程序
        /// </summary>
        [JsonProperty("mainFlag")]
        [Description("是否对应跑道的主程序")]
        public BoolType MainFlag { get; set; }

        /// <summary>
        /// 跑道信息
        /// </summary>
        [JsonProperty("runway")]
        [Description("跑道")]
        public RunwayConfig Runway { get; set; }

        /// <summary>
        /// 入航点
        /// </summary>
        [JsonProperty("entryPointInfo")]
        [Description("入航点")]
        public AirSpacePointInfo EntryPointInfo { get; set; }
    }
}
