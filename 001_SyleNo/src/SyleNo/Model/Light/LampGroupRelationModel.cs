using Newtonsoft.Json;

namespace SyleNo.Model.Light
{
    /// <summary>
    /// 顺序闪灯组与灯的关系
    /// </summary>
    public class LampGroupRelationModel
    {
        [JsonProperty("lampId")]
        public int? LampId { get; set; }

        [JsonProperty("lampInfo")]
        public LightModel LampInfo { get; set; }
    }
}
