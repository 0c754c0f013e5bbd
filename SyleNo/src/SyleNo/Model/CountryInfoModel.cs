/*
 * Country entity for the BaseDal data access, read and saved through CountryInfo with countryId as
 * the condition field. Key and Value give the Id as text and the name.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Model;

namespace SyleNo.Model
{
    /// <summary>
    /// 国家
    /// </summary>
    [Description("国家")]
    [ApiName(DefaultApiName = "CountryInfo", ReadApiName = "CountryInfo", PrimaryKey = "countryId")]
    public class CountryInfoModel : BaseDal
    {
        [JsonIgnore]
        public override string Key => CountryId?.ToString();

        [JsonIgnore]
        public override string Value => CountryName;

        /// <summary>
        /// 国家Id
        /// </summary>
        [Description("国家Id")]
        [JsonProperty("countryId")]
        public int? CountryId { get; set; }

        /// <summary>
        /// 国家名称
        /// </summary>
        [Description("国家名称")]
        [JsonProperty("countryName")]
        public string CountryName { get; set; }
    }
}
