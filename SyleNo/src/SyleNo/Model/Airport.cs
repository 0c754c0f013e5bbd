/*
 * Airport entity for the BaseDal data access. [ApiName] sends reads and saves to AirportInfo, with
 * airportId as the condition field. Key and Value expose the Id and the name, and the JsonProperty
 * names match the service's camelCase fields.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Model;

namespace SyleNo.Model
{
    /// <summary>
    /// 机场
    /// </summary>
    [Description("机场")]
    [ApiName(DefaultApiName = "AirportInfo", ReadApiName = "AirportInfo", PrimaryKey = "airportId")]
    public class Airport : BaseDal
    {
        /// <summary>
        /// Null when AirportId is unset, so using this object as a query param yields the condition
        /// {} instead of an id.
        /// </summary>
        [JsonIgnore]
        public override string Key => AirportId?.ToString();

        [JsonIgnore]
        public override string Value => AirportName;

        /// <summary>
        /// 机场Id
        /// </summary>
        [Description("机场Id")]
        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        /// <summary>
        /// 机场名称
        /// </summary>
        [Description("机场名称")]
        [JsonProperty("airportName")]
        public string AirportName { get; set; }

        /// <summary>
        /// 机场四字码
        /// </summary>
        [Description("机场四字码")]
        [JsonProperty("airportNo")]
        public string AirportNo { get; set; }

        /// <summary>
        /// 所属空域Id
        /// </summary>
        [Description("所属空域Id")]
        [JsonProperty("airspaceId")]
        public int? AirspaceId { get; set; }
    }
}
