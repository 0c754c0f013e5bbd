/*
 * JSON transfer shape of a lamp line: id, name, airport, colour strings, name and location layers,
 * and its points as LightLinePointModel entries. The class has no JsonObject attribute, so
 * Newtonsoft serializes its public properties by default under the names given.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using SyleNo.Model.Light;

namespace SyleNo.PlotMap.Model
{
    /// <summary>
    /// 灯线
    /// </summary>
    public class LightLineModel
    {
        [JsonProperty("lampLineId")]
        public int? LampLineId { get; set; }

        [JsonProperty("lampLineName")]
        public string LampLineName { get; set; }

        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        [JsonProperty("lineColor")]
        public string LineColor { get; set; }

        [JsonProperty("nameColor")]
        public string NameColor { get; set; }

        [JsonProperty("nameLayer")]
        public LampLayerInfo NameLayer { get; set; }

        [JsonProperty("locationLayer")]
        public LampLayerInfo LocationLayer { get; set; }

        /// <summary>
        /// 灯线点
        /// </summary>
        [JsonProperty("linePoint")]
        public List<LightLinePointModel> LinePoint { get; set; }
    }
}
