using Newtonsoft.Json;

namespace SyleNo.Model.Light
{
    /// <summary>
    /// 顺序闪灯组与灯的关系
    /// </summary>
    public class LampGroupRelationModel
    {
        /// <summary>
        /// 灯ID
        /// </summary>
        [JsonProperty("lampId")]
        public int? LampId { get; set; }

        /// <summary>
        /// 灯信息
        /// </summary>
        [JsonProperty("lampInfo")]
        public LightModel LampInfo { get; set; }
    }
}
