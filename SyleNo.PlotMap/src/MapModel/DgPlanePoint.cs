/*
 * Represents one point of a plan line. It links a plan line (PlaneId, written as lineId in JSON)
 * to a base point (PointId), with an order, a turn direction and an arc angle. The referenced
 * BasePointInfo is kept in PointInfo but is not serialized. Key and Value expose the Id and the
 * point's name. Clone copies the point together with its PointInfo for known subtypes, and Add
 * builds a fresh point marked for insertion.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;

using MapCore;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 道警计划点点信息
    /// </summary>
	[Serializable]
	public class DgPlanePoint : SyleNo.Common.Model.BaseDal, ICloneable
    {

        /// <summary>
        /// 键
        /// </summary>
        [JsonIgnore]
        public override string Key
        {
            // A null Id gives a null Key, not an empty string.
            get { return Id?.ToString(); }
        }

        /// <summary>
        /// 值
        /// </summary>
        [JsonIgnore]
        public override string Value
        {
            // Value is null when PointInfo is missing, while PointName below falls back to an
            // empty string.
            get { return PointInfo?.PointName; }
        }
        #region 数量更新

        /// <summary>
        /// 数据状态
        /// </summary>
        [JsonProperty("state")]
        public override StateType State { get; set; }
        #endregion

        #region 字段

        /// <summary>
        /// 计划点ID
        /// </summary>
        [Description("id")]
        [JsonProperty("id")]
        public int? Id { get; set; }

        /// <summary>
        /// 计划线ID
        /// </summary>
        [Description("lineId")]
        [JsonProperty("lineId")]
        public int? PlaneId { get; set; }
        /// <summary>
        /// 基础点Id
        /// </summary>
        [Description("pointId")]
        [JsonProperty("pointId")]
        public int? PointId { get; set; }

        //基础点信息
        [JsonIgnore]
        public BasePointInfo PointInfo { get; set; }

        [JsonIgnore]
        public string PointName
        {
            get { return PointInfo?.PointName ?? ""; }
        }

        /// <summary>
        /// 顺序
        /// </summary>
        [Description("顺序")]
        [JsonProperty("seqNo")]
        public int? SeqNo { get; set; }

        /// <summary>
        /// 方向(0:逆时针,1:顺时针)
        /// </summary>
        [Description("方向(0:逆时针;1:顺时针)")]
        [JsonProperty("clockwiseFlag")]
        public RotationType? ClockwiseFlag { get; set; } = RotationType.Clockwise;


        /// <summary>
        /// 弧线弧度
        /// </summary>
        [Description("弧线弧度")]
        [JsonProperty("radian"), Unit(UnitType = UnitDataType.Angle, DefaultConvertRatio = 1
            , DefaultUnitName = "°")]
        public double? Radian { get; set; } = 0;

        #endregion

        public object Clone()
        {

            // MemberwiseClone copies fields shallowly, so without the branches below the copy
            // would share the same PointInfo object.
            var cloneData = (DgPlanePoint) this.MemberwiseClone();

            if (PointInfo != null)
            {
                // Only DgPointInfo and AirPort.PointInfo get their own copy; any other
                // BasePointInfo subtype stays shared between the original and the clone.
                if (PointInfo is DgPointInfo)
                {
                    cloneData.PointInfo = (PointInfo as DgPointInfo)?.Clone<BasePointInfo>();

                }
                else if (PointInfo is AirPort.PointInfo)
                {
                    cloneData.PointInfo = (PointInfo as AirPort.PointInfo)?.Clone<BasePointInfo>();
                }

            }

            return cloneData;
        }

        /// <summary>
        /// Nothing from this instance is used. The new point gets the given sequence number and
        /// plan line, State Add, ClockwiseFlag Clockwise and Radian 0 from the initializers, and
        /// leaves Id, PointId and PointInfo null.
        /// </summary>
        public DgPlanePoint Add(int seqNo, int? planeId)
        {
            return new DgPlanePoint
            {
                SeqNo = seqNo,
                PlaneId = planeId,
                State = StateType.Add
            };

        }
    }
}
