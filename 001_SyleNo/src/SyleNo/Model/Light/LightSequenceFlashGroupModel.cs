using Newtonsoft.Json;
using System.Collections.Generic;

namespace SyleNo.Model.Light
{
    /// <summary>
    /// 顺序闪灯组
    /// </summary>
    public class LightSequenceFlashGroupModel
    {
        [JsonProperty("lampGroupId")]
        public int? LampGroupId { get; set; }

        [JsonProperty("lampGroupRelations")]
        public List<LampGroupRelationModel> LampGroupRelations { get; set; }
    }
}
