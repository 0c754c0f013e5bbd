using Newtonsoft.Json;
using System;
using System.ComponentModel;
using SyleNo.Common.Common.Enums;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 停机位航空公司关系表
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    [Serializable]
    [Description("停机位航空公司关系表")]
    public class AirportStandsAirlinesRelation
    {
        /// <summary>
        /// 修改状态
        /// </summary>
        [JsonProperty("state")]
        [Description("修改状态")]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// 关系Id
        /// </summary>
        [JsonProperty("airportStandsAirlinesRelationId")]
        public int? AirportStandsAirlinesRelationId { get; set; }

        /// <summary>
        /// 机场ID
        /// </summary>
        [JsonProperty("airportId")]
        [Description("机场ID")]
        public int? AirportId { get; set; }

        /// <summary>
        /// 停机位ID
        /// </summary>
        [JsonProperty("airportStandsId")]
        [Description("停机位ID")]
        public int? AirportStandsId { get; set; }

        /// <summary>
        /// 航空公司ID
        /// </summary>
        [JsonProperty("airlinesId")]
        [Description("航空公司ID")]
        public int? AirlinesId { get; set; }

        /// <summary>
        /// 航空公司名称
        /// </summary>
        [JsonProperty("airlinesName")]
        [Description("航空公司名称")]
        public string AirlinesName { get; set; }

        /// <summary>
        /// 复制
        /// </summary>
        public AirportStandsAirlinesRelation Clone()
        {
            return (AirportStandsAirlinesRelation)MemberwiseClone();
        }
    }
}
