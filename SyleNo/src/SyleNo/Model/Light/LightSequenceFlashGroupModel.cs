using Newtonsoft.Json;
using System.Collections.Generic;

namespace SyleNo.Model.Light
{
    /// <summary>
    /// 顺序闪灯组
    /// </summary>
    public class LightSequenceFlashGroupModel
    {
        /// <summary>
        /// 灯组ID
        /// </summary>
        [JsonProperty("lampGroupId")]
        public int? LampGroupId { get; set; }

        /// <summary>
        /// 灯组中的灯
        /// </summary>
        [JsonProperty("lampGroupRelations")]
        public List<LampGroupRelationModel> LampGroupRelations { get; set; }
    }
}
