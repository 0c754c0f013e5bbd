/*
 * Airspace entity for the BaseDal data access, read and saved through AirspaceInfo with airspaceId
 * as the condition field. AirspaceParentId refers to another airspace's Id, and CountryId matches
 * CountryInfoModel's key field. Key and Value give the Id as text and the name.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Model;

namespace SyleNo.Model
{
    /// <summary>
    /// 空域
    /// </summary>
    [Description("空域")]
    [ApiName(DefaultApiName = "AirspaceInfo", ReadApiName = "AirspaceInfo", PrimaryKey = "airspaceId")]
    public class AirspaceInfoModel : BaseDal
    {
        /// <summary>
        /// An Id of 5 yields "5", which KeyJson writes back as the number 5; an unset Id yields
        /// null and the condition {}.
        /// </summary>
        [JsonIgnore]
        public override string Key => AirspaceId?.ToString();

        [JsonIgnore]
        public override string Value => AirspaceName;

        /// <summary>
        /// 空域Id
        /// </summary>
        [Description("空域Id")]
        [JsonProperty("airspaceId")]
        public int? AirspaceId { get; set; }

        /// <summary>
        /// 空域名称
        /// </summary>
        [Description("空域名称")]
        [JsonProperty("airspaceName")]
        public string AirspaceName { get; set; }

        /// <summary>
        /// 上级空域Id
        /// </summary>
        [Description("上级空域Id")]
        [JsonProperty("airspaceParentId")]
        public int? AirspaceParentId { get; set; }

        /// <summary>
        /// 国家Id
        /// </summary>
        [Description("国家Id")]
        [JsonProperty("countryId")]
        public int? CountryId { get; set; }
    }
}
