/*
 * Records how a road is entered: the connecting road that leads into it and the point where
 * traffic stops before entering. Key and Value expose the connecting road's id and name. Add fills
 * a new entry from the target road, the road point and the linked road, and marks it as added.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirPort

{
    /// <summary>
    /// 道路等待点
    /// </summary>
    [Description("道路等待点")]
    [Serializable]
    public class RoadWaitPoint : BaseDal, ICloneable
    {
        /// <summary>
        /// Keyed by the connecting road rather than by AutoId, so entries for the same connecting
        /// road share a Key.
        /// </summary>
        [JsonIgnore]
        public override string Key => ContactRoadId?.ToString();

        [JsonIgnore]
        public override string Value => ContactRoadName?.ToString();

        /// <summary>
        /// 机场ID
        /// </summary>
        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        [JsonProperty("autoId")]
        public int? AutoId { get; set; }

        /// <summary>
        /// 道路ID
        /// </summary>
        [JsonProperty("roadId")]
        public int? RoadId { get; set; }

        /// <summary>
        /// 关联道路ID（进入目标道路的关联道路）
        /// </summary>
        [Description("关联道路ID（进入目标道路的关联道路）")]
        [JsonProperty("contactRoadId")]
        public int? ContactRoadId { get; set; }

        /// <summary>
        /// ContactRoadName
        /// </summary>

        [JsonProperty("contactRoadName")]
        public string ContactRoadName { get; set; }

        /// <summary>
        /// 等待点ID（进入目标道路的停止点）
        /// </summary>
        [Description("等待点ID（进入目标道路的停止点）")]
        [JsonProperty("waitPoint")]
        public int? WaitPoint { get; set; }

        public virtual object Clone()
        {
            // A shallow copy is enough here, because the properties declared in this class are
            // nullable ints and strings.
            return MemberwiseClone();
        }

        public RoadWaitPoint Add(RoadInfo road, RoadPoint roadPoint, RoadInfo linkRoad)
        {
            var roadWaitPoint = new RoadWaitPoint();

            // The road argument is dereferenced without a null check, so the caller must pass a
            // road.
            roadWaitPoint.AirportId = road.AirportId;
            roadWaitPoint.RoadId = road.RoadId;
            // Stores the PointId of the road point's map point, not the RoadPoint's AutoId. It is
            // null when roadPoint or its Point is null.
            roadWaitPoint.WaitPoint = roadPoint?.Point?.PointId;
            // A null linkRoad leaves both the contact id and the contact name null.
            roadWaitPoint.ContactRoadId = linkRoad?.RoadId;
            roadWaitPoint.ContactRoadName = linkRoad?.RoadName;
            roadWaitPoint.State = StateType.Add;
            return roadWaitPoint;
        }


    }
}
