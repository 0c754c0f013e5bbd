/*
 * One vertex of a lamp line. It holds the point id, its place in the sequence and how the segment
 * leaving it bends.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 灯光明细表
    /// </summary>
    [Serializable]
    [Description("灯线明细表")]
    public class LampLinePointRelation : BaseDal, ICloneable
    {
        /// <summary>
        /// Null for a relation with no RelationId.
        /// </summary>
        [JsonIgnore]
        public override string Key { get => RelationId?.ToString(); }

        [JsonIgnore]
        public override string Value { get => Point?.PointName; }

        /// <summary>
        /// 关系Id
        /// </summary>

        [JsonProperty("relationId")]

        public int? RelationId { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        [Description("序号")]
        [JsonProperty("seqNo")]

        public int SeqNo { get; set; }

        /// <summary>
        /// 点
        /// </summary>
        [Description("点")]
        [JsonProperty("pointId")]
        public int? PointId { get; set; }

        /// <summary>
        /// Not serialized; InitPoint fills it by matching PointId against the map's points and
        /// clears it when no match exists.
        /// </summary>
        [JsonIgnore]
        public PointInfo Point { get; set; }

        /// <summary>
        /// 弧度
        /// </summary>
        [Description("弧度")]
        [JsonProperty("radian")]
        public double? Radian { get; set; } = 0;

        /// <summary>
        /// 方向
        /// </summary>
        [Description("方向(0:逆时针;1:顺时针)")]
        [JsonProperty("clockwiseFlag")]
        public RotationType? ClockwiseFlag { get; set; } = RotationType.Clockwise;

        #region ICloneable 成员
        /// <summary>
        /// Value fields are copied by MemberwiseClone, and Point is cloned separately so the copy
        /// does not share the point object with the original.
        /// </summary>
        public object Clone()
        {
            var cloneObject = (LampLinePointRelation)this.MemberwiseClone();
            cloneObject.Point = this.Point?.Clone<PointInfo>();
            return cloneObject;
        }
        #endregion
    }
}
