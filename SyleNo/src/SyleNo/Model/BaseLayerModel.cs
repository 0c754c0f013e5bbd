using Newtonsoft.Json;
using System.ComponentModel;
using SyleNo.Common.Model;

namespace SyleNo.Model
{
    /// <summary>
    /// 图层
    /// </summary>
    public class BaseLayerModel : BaseDal
    {
        /// <summary>
        /// 图层Id
        /// </summary>
        [Description("图层Id")]
        [JsonProperty("layerId")]
        public int? LayerId { get; set; }

        /// <summary>
        /// 图层名称
        /// </summary>
        [Description("图层名称")]
        [JsonProperty("layerName")]
        public virtual string LayerName { get; set; }
    }
}
