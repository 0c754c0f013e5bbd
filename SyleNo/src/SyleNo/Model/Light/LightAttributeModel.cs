using Newtonsoft.Json;
using SyleNo.Common.Common.Enums;

namespace SyleNo.Model.Light
{
    /// <summary>
    /// 灯光属性
    /// </summary>
    public class LightAttributeModel
    {
        /// <summary>
        /// 修改状态
        /// </summary>
        [JsonProperty("state")]
        public StateType State { get; set; }

        /// <summary>
        /// 属性Id
        /// </summary>
        [JsonProperty("lampAttributeId")]
        public int? LampAttributeId { get; set; }

        /// <summary>
        /// 灯Id
        /// </summary>
        [JsonProperty("lampId")]
        public int? LampId { get; set; }

        /// <summary>
        /// 属性类型
        /// </summary>
        [JsonProperty("attributeType")]
        public int? AttributeType { get; set; }

        /// <summary>
        /// 闪烁频率
        /// </summary>
        [JsonProperty("flashFrequency")]
        public int? FlashFrequency { get; set; }

        /// <summary>
        /// 灯光颜色
        /// </summary>
        [JsonProperty("lightColor")]
        public string LightColor { get; set; }

        /// <summary>
        /// 是否闪烁(0:否 1:是)
        /// </summary>
        [JsonProperty("lightFlashFlag")]
        public int? LightFlashFlag { get; set; }

        /// <summary>
        /// 灯光朝向
        /// </summary>
        [JsonProperty("lightOrientation")]
        public double? LightOrientation { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        [JsonProperty("seqNo")]
        public int SeqNo { get; set; }
    }
}
