using Newtonsoft.Json;

namespace SyleNo.Model.Light
{
    /// <summary>
    /// 灯光图层
    /// </summary>
    public class LampLayerInfo
    {
        /// <summary>
        /// 图层Id
        /// </summary>
        [JsonProperty("layerId")]
        public int? LayerId { get; set; }

        /// <summary>
        /// 图层名称
        /// </summary>
        [JsonProperty("layerName")]
        public string LayerName { get; set; }
    }
}
