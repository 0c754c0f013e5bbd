/*
 * Describes one ordered point along an airport road: the map point it uses, its sequence number,
 * the wait points tied to it, the road width and maximum wingspan limits, and an edit state. Add
 * builds a fresh point marked as added, with a sequence number that follows the road's points that
 * are not deleted. Add does not attach the new point to the road. Clone produces a copy whose
 * point info and wait point list are not shared with the source.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 道路点顺序明细
    /// </summary>
    [Description("道路点顺序明细")]
    [System.Serializable]
    public class RoadPoint : BaseDal, ICloneable
    {
        /// <summary>
        /// Returns the text of AutoId, or null while AutoId is null.
        /// </summary>
        [JsonIgnore]
        public override string Key => AutoId?.ToString();

        /// <summary>
        /// Returns the name of the attached point, or null when Point is null.
        /// </summary>
        [JsonIgnore]
        public override string Value => Point?.PointName;

        [JsonProperty("autoId")]
        public int? AutoId { get; set; }

        /// <summary>
        /// 道路ID
        /// </summary>
        [JsonProperty("roadId")]
        public int? RoadId { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
		[Description("序号")]
        [JsonProperty("seqNo")]
        public int SeqNo { get; set; }

        /// <summary>
        /// 点信息
        /// </summary>
        [Description("点信息")]
        [JsonProperty("pointInfo")]
        public PointInfo Point { get; set; }

        /// <summary>
        /// 道路等待点信息
        /// </summary>
        [Description("道路等待点信息")]
        [JsonProperty("roadWaitPoint")]
        public List<RoadWaitPoint> RoadWaitPoints { get; set; }

        /// <summary>
        /// 道路宽度(M)
        /// </summary>
        [Description("道路宽度")]
        [JsonProperty("roadWidth")]
        [UnitAttribute(DefaultUnitName = "M", DefaultConvertRatio = 1)]
        public double? RoadWidth { get; set; }

        /// <summary>
        /// 允许通过最大翼展（M）
        /// </summary>
        [Description("允许通过最大翼展（M）")]
        [JsonProperty("maxWingspan")]
        [UnitAttribute(DefaultUnitName = "M", DefaultConvertRatio = 1)]
        public double? MaxWingspan { get; set; }

        /// <summary>
        /// Starts as Normal, and Add sets it to Add; points marked Delete are left out when Add
        /// counts a road's points.
        /// </summary>
        [Description("修改状态")]
        [JsonProperty("state")]
        public override StateType State { get; set; } = StateType.Normal;

        public RoadPoint Add(RoadInfo road, int? seqNo = null)
        {
            var roadPoint = new RoadPoint();
            roadPoint.State = StateType.Add;
            if (seqNo == null)
            {
                // Only points whose State is not Delete are counted. For example, 3 points with
                // one deleted gives 2 + 1 = 3, and a road whose RoadPoints is null gives 1.
                roadPoint.SeqNo = (road.RoadPoints?.Where(w => w.State != StateType.Delete)?.Count() ?? 0) + 1;
            }
            else
            {
                roadPoint.SeqNo = seqNo.Value;
            }
            // The new point starts with an empty wait point list rather than null.
            roadPoint.RoadWaitPoints = new List<RoadWaitPoint>();
            return roadPoint;
        }
        public virtual object Clone()
        {
            // MemberwiseClone shares the Point reference and the list with the source, so the next
            // lines replace both with copies.
            RoadPoint roadPoint = (RoadPoint)MemberwiseClone();
            roadPoint.Point = Point?.Clone<PointInfo>();
            List<RoadWaitPoint> clonedWaitPoints = new List<RoadWaitPoint>();

            // A null or empty source list still yields an empty list, never null, and null entries
            // stay null in the copy.
            if (RoadWaitPoints?.Count > 0)
            {
                RoadWaitPoints.ForEach(f =>
                {
                    clonedWaitPoints.Add(f?.Clone<RoadWaitPoint>());
                });
            }
            roadPoint.RoadWaitPoints = clonedWaitPoints;
            return roadPoint;
        }
    }
}
