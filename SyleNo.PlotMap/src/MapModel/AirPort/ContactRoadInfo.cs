/*
 * Models a contact road that links a runway to a road, as a BaseDal record whose Key is the
 * ContactId text and whose Value is the linked road's name. Opt-in serialization sends only the
 * JsonProperty members to JSON, so Key and Value are never written. InitPoint re-binds the held
 * road and four point references to matching, non-deleted items of the supplied lists, and clears
 * any reference that has no match. Add builds a fresh record for a runway, marked as added, and
 * Clone copies a record with its road and points cloned.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common.Common.Helper;

namespace SyleNo.PlotMap.MapModel.AirPort
{
   
    /// <summary>
    /// Because of MemberSerialization.OptIn, a property added without JsonProperty is left out of
    /// the JSON.
    /// </summary>
    [Serializable]
    [Description("联络道")]
    [JsonObject(MemberSerialization.OptIn)]
    public class ContactRoadInfo : SyleNo.Common.Model.BaseDal,ICloneable
    {
        #region ==实现接口BaseDal==

        /// <summary>
        /// 键
        /// </summary>
        [JsonIgnore]
        public override string Key {
            get
            {
                // Null when ContactId is null.
                return ContactId?.ToString();
            }
        }
        /// <summary>
        /// 值
        /// </summary>
        [JsonIgnore]
        public override string Value {
            get
            {
                // Null when no road is linked or the road has no name.
                return this.RoadInfo?.RoadName;
            }
        }
        #endregion


        /// <summary>
        /// 联络道ID
        /// </summary>
        [Description("ID")]
        [JsonProperty("contactId")]
        public int? ContactId { get; set; }



        /// <summary>
        /// 机场id
        /// </summary>
        [JsonProperty("airportId")] 
        public int? AirportId
        {
            get; set;
        }

        /// <summary>
        /// 道路ID
        /// </summary>
        [JsonProperty("contactRoadId")]
        [Description("联络道道路ID")]
        public int? ContactRoadId { get; set; }

        /// <summary>
        /// 跑道ID
        /// </summary>
        [JsonProperty("runwayId")]
        [Description("跑道ID")]
        public int? RunwayId { get; set; }

      
        /// <summary>
        /// 引用联络道数据
        /// </summary>
        [Description("引用联络道数据")]
        [JsonProperty("roadInfo")]
        public RoadInfo RoadInfo { get; set; }

        /// <summary>
        /// 对正跑道点ID
        /// </summary>
        [Description("对正跑道点ID(仅跑道用)")]
        [JsonProperty("rightPointInfo")]
        public PointInfo RightPointInfo { get; set; }

        /// <summary>
        /// 脱离开始点ID
        /// </summary>
        [Description("脱离开始点ID(仅跑道用)")]
        [JsonProperty("exitStartPointInfo")]
        public PointInfo ExitStartPointInfo { get; set; }

        /// <summary>
        /// 脱离等待点
        /// </summary>
        [Description("脱离等待点(仅跑道用)")]
        [JsonProperty("exitWaitPointInfo")]
        public PointInfo ExitWaitPointInfo { get; set; }

        /// <summary>
        /// 等待点ID
        /// </summary>
        [Description("等待点ID（进入目标道路的停止点）")]
        [JsonProperty("waitPointInfo")]
        public PointInfo WaitPointInfo { get; set; }

        /// <summary>
        /// 是否是头联络道
        /// </summary>
        [Description("是否是头联络道(0:否 1:是)")]
        [JsonProperty("startFlag")]
        [JsonConverter(typeof(BoolConverter))]
        public bool? StartFlag { get; set; } = false;

        /// <summary>
        /// 是否是尾联络道
        /// </summary>
        [Description("是否是尾联络道(0:否 1:是)")]
        [JsonProperty("endFlag")]
        [JsonConverter(typeof(BoolConverter))]
        public bool? EndFlag { get; set; } = false;

        /// <summary>
        /// 方向
        /// </summary>
        [Description("方向")]
        [JsonProperty("contactRoadType")]
        public LinkTaixWayType ContactRoadType { get; set; }

        /// <summary>
        /// 修改状态
        /// </summary>
        [Description("修改状态")]
        [JsonProperty("state")]
        public override StateType State { get; set; } = StateType.Normal;
        /// <summary>
        /// Swaps each held reference for the matching object from the given lists, so this record
        /// then shares those instances; a stale id whose item is gone or marked Delete leaves the
        /// reference null.
        /// </summary>
        public void InitPoint(IEnumerable<PointInfo> points,IEnumerable<RoadInfo> roadInfos)
        {
            // With a null or empty road list, RoadInfo is kept as is, even if its road no longer
            // exists.
            if (RoadInfo != null && roadInfos != null && roadInfos.Count() > 0) {
                // Matches on RoadId and skips deleted roads; e.g. if road 5 appears first as
                // Delete and then as Normal, the Normal one is chosen, and among duplicates the
                // first wins.
                var road = roadInfos.Where(w => RoadInfo != null && w.State != StateType.Delete && w.RoadId == RoadInfo.RoadId).FirstOrDefault();
                if (road != null)
                {
                    this.RoadInfo = road;
                }
                else {
                    // The held road id has no live match, so the link is cleared.
                    RoadInfo = null;
                }
            }
            
            // With a null or empty point list, all four point references are kept unchecked.
            if (points != null && points.Count() > 0) {
                if (RightPointInfo != null)
                {
                    // Matched by PointId, ignoring points whose State is Delete.
                    var rightPoint = points.Where(w => w.State != StateType.Delete && w.PointId == RightPointInfo.PointId).FirstOrDefault();
                    if (rightPoint != null)
                    {
                        this.RightPointInfo = rightPoint;
                    }
                    else
                    {
                        // Cleared when the point was removed or marked deleted.
                        RightPointInfo = null;
                    }
                }
               
                // Same lookup for the exit start point.
                if (ExitStartPointInfo != null)
                {
                    var exitStartPoint = points.Where(w => w.State != StateType.Delete && w.PointId == ExitStartPointInfo.PointId).FirstOrDefault();
                    if (exitStartPoint != null)
                    {
                        this.ExitStartPointInfo = exitStartPoint;
                    }
                    else
                    {
                        ExitStartPointInfo = null;
                    }
                }

                // Same lookup for the exit wait point.
                if (ExitWaitPointInfo != null)
                {
                    var exitWaitPoint = points.Where(w => w.State != StateType.Delete && w.PointId == ExitWaitPointInfo.PointId).FirstOrDefault();
                    if (exitWaitPoint != null)
                    {
                        this.ExitWaitPointInfo = exitWaitPoint;
                    }
                    else
                    {
                        ExitWaitPointInfo = null;
                    }
                }

                // Same lookup for the wait point.
                if (WaitPointInfo != null)
                {
                    var waitPoint = points.Where(w => w.State != StateType.Delete && w.PointId == WaitPointInfo.PointId).FirstOrDefault();
                    if (waitPoint != null)
                    {
                        this.WaitPointInfo = waitPoint;
                    }
                    else
                    {
                        WaitPointInfo = null;
                    }
                }
            }
            

        }
        /// <summary>
        /// 根据跑到新增点信息
        /// </summary>
        /// <param name="runway"></param>
        /// <returns></returns>
        public ContactRoadInfo Add(RunwayConfig runway)
        {
            // Reads nothing from this instance; the new record takes only AirportId and RunwayId
            // from the runway, keeps the other defaults (StartFlag and EndFlag false) and is
            // marked Add, and a null runway throws NullReferenceException.
            return new ContactRoadInfo()
            {
                AirportId=runway.AirportId,
                RunwayId=runway.RunwayId,
                State=StateType.Add
            };

        }


        /// <summary>
        /// MemberwiseClone copies every field, including references; the road and four points are
        /// then replaced by their Clone results, and null ones stay null through ?.
        /// </summary>
        public virtual Object Clone()
        {
            var copy = (ContactRoadInfo)this.MemberwiseClone();
            copy.RoadInfo = this.RoadInfo?.Clone<RoadInfo>();
            copy.RightPointInfo = this.RightPointInfo?.Clone<PointInfo>();
            copy.ExitStartPointInfo = this.ExitStartPointInfo?.Clone<PointInfo>();
            copy.ExitWaitPointInfo = this.ExitWaitPointInfo?.Clone<PointInfo>();
            copy.WaitPointInfo = this.WaitPointInfo?.Clone<PointInfo>();
            return copy;
        }

    }
}
