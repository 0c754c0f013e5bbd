/*
 * Entity for small obstacles, read and saved through the LooseImpediment API with otherMotionId as
 * the condition field. Key and Value expose the Id and the name. Length and Width are nullable
 * floats, so missing fields stay null.
 */
using Newtonsoft.Json;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Model;

namespace SyleNo.Model
{
    /// <summary>
    /// 轻小型障碍物
    /// </summary>
    [Description("轻小型障碍物")]
    [ApiName(DefaultApiName = "LooseImpediment", ReadApiName = "LooseImpediment", PrimaryKey = "otherMotionId")]
    public class LooseImpediment : BaseDal
    {
        /// <summary>
        /// The Id becomes text, so 7 yields "7", which KeyJson writes back as a JSON number; an
        /// unset Id yields null.
        /// </summary>
        [JsonIgnore]
        public override string Key => OtherMotionId?.ToString();

        [JsonIgnore]
        public override string Value => OtherMotionName;

        /// <summary>
        /// 障碍物Id
        /// </summary>
        [JsonProperty("otherMotionId")]
        public int? OtherMotionId { get; set; }

        /// <summary>
        /// 障碍物名称
        /// </summary>
        [JsonProperty("otherMotionName")]
        public string OtherMotionName { get; set; }

        /// <summary>
        /// 长度
        /// </summary>
        [JsonProperty("length")]
        public float? Length { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        [JsonProperty("width")]
        public float? Width { get; set; }
    }
}
