/*
 * Lamp record exchanged as JSON. It holds identity and airport fields, flash and level settings,
 * colours, an icon, layers for its label and its position, a 3D point and a list of
 * LightAttributeModel entries. HashCode is left out of JSON and links the record to a lamp drawn
 * on the map. State carries the edit state, serialized as "state".
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using SyleNo.Common.Common.Enums;

namespace SyleNo.Model.Light
{
    /// <summary>
    /// 灯光
    /// </summary>
    public class LightModel
    {
        /// <summary>
        /// 修改状态
        /// </summary>
        [JsonProperty("state")]
        public StateType State { get; set; }

        /// <summary>
        /// 对应地图灯的HashCode
        /// </summary>
        [JsonIgnore]
        public int HashCode { get; set; }

        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        [JsonProperty("airportNo")]
        public string AirportNo { get; set; }

        [JsonProperty("lampId")]
        public int? LampId { get; set; }

        [JsonProperty("lampName")]
        public string LampName { get; set; }

        /// <summary>
        /// Uses the same JSON field name as LightTypeModel's key, lampTypeId.
        /// </summary>
        [JsonProperty("lampTypeId")]
        public int? LampTypeId { get; set; }

        /// <summary>
        /// The same field appears on LightSequenceFlashGroupModel, which lists the lamps of a
        /// group.
        /// </summary>
        [JsonProperty("lampGroupId")]
        public int? LampGroupId { get; set; }

        /// <summary>
        /// 灯类型(LightType)
        /// </summary>
        [JsonProperty("flashFlag")]
        public int? FlashFlag { get; set; }

        /// <summary>
        /// 自动启动(0:否 1:是)
        /// </summary>
        [JsonProperty("autoBootFlag")]
        public int? AutoBootFlag { get; set; }

        [JsonProperty("visionType")]
        public int? VisionType { get; set; }

        [JsonProperty("flashDuration")]
        public int? FlashDuration { get; set; }

        /// <summary>
        /// Each of the five level values is a separate nullable field, so any of them can be absent
        /// on its own.
        /// </summary>
        [JsonProperty("firstLevel")]
        public int? FirstLevel { get; set; }

        [JsonProperty("secondLevel")]
        public int? SecondLevel { get; set; }

        [JsonProperty("thirdLevel")]
        public int? ThirdLevel { get; set; }

        [JsonProperty("fourthLevel")]
        public int? FourthLevel { get; set; }

        [JsonProperty("fifthLevel")]
        public int? FifthLevel { get; set; }

        [JsonProperty("openColor")]
        public string OpenColor { get; set; }

        [JsonProperty("closeColor")]
        public string CloseColor { get; set; }

        [JsonProperty("nameColor")]
        public string NameColor { get; set; }

        [JsonProperty("iconUrl")]
        public string IconUrl { get; set; }

        /// <summary>
        /// The label and the position can sit on different layers, each a LampLayerInfo with its
        /// own Id and name.
        /// </summary>
        [JsonProperty("nameLayer")]
        public LampLayerInfo NameLayer { get; set; }

        [JsonProperty("locationLayer")]
        public LampLayerInfo LocationLayer { get; set; }

        /// <summary>
        /// These coordinates are nullable, so a missing pointX, pointY or pointZ stays null rather
        /// than 0 and an unset position differs from the origin.
        /// </summary>
        [JsonProperty("pointX")]
        public double? PointX { get; set; }

        [JsonProperty("pointY")]
        public double? PointY { get; set; }

        [JsonProperty("pointZ")]
        public double? PointZ { get; set; }

        /// <summary>
        /// 灯光属性
        /// </summary>
        [JsonProperty("lampAttributeInfo")]
        public List<LightAttributeModel> LampAttributeInfo { get; set; }
    }
}
