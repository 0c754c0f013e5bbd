/*
 * JSON shape of one point in a lamp line. It links a PointInfo by id and by object, and carries a
 * sequence number, a radian value and an integer direction flag. By default, State is serialized
 * as its StateType number.
 */
using Newtonsoft.Json;
using SyleNo.Common.Common.Enums;
using SyleNo.PlotMap.MapModel.AirPort;

namespace SyleNo.PlotMap.Model
{
    /// <summary>
    /// 灯线点
    /// </summary>
    public class LightLinePointModel
    {
        [JsonProperty("state")]
        public StateType State { get; set; }

        [JsonProperty("relationId")]
        public int? RelationId { get; set; }

        [JsonProperty("pointId")]
        public int? PointId { get; set; }

        [JsonProperty("pointInfo")]
        public PointInfo PointInfo { get; set; }

        [JsonProperty("seqNo")]
        public int? SeqNo { get; set; }

        [JsonProperty("radian")]
        public double? Radian { get; set; }

        /// <summary>
        /// 方向(0:逆时针;1:顺时针)
        /// </summary>
        [JsonProperty("clockwiseFlag")]
        public int? ClockwiseFlag { get; set; }
    }
}
