using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 空域播放：航路信息；线点信息
    /// </summary>
    [Serializable]
    [Description("线点信息表")]
    public class LinePoint : BaseDal, ICloneable
    {
        /// <summary>
        /// 关键值
        /// </summary>
        [JsonIgnore]
        public override string Key => AirspaceLinePointId?.ToString();

        /// <summary>
        /// 值
        /// </summary>
        [JsonIgnore]
        public override string Value => PointInfo?.PointId?.ToString();


        /// <summary>
        /// 操作状态枚举(0.查询状态 1.编辑状态 2.新增状态 3.删除状态)
        /// </summary>
        [JsonProperty("state")]
        public override StateType State { get; set; }

        /// <summary>
        /// 方向(0:逆时针;1:顺时针)
        /// </summary>
        [Description("方向(0:逆时针;1:顺时针)")]
        [JsonProperty("clockwiseFlag")]
        public RotationType? ClockwiseFlag { get; set; } = RotationType.Clockwise;

        /// <summary>
        /// 弧线弧度
        /// </summary>
        [Description("弧线弧度")]
        [JsonProperty("radian")]
        [Unit(DefaultConvertRatio = 1, DefaultUnitName = "°")]
        public double? Radian { get; set; } = 0;

        /// <summary>
        /// 宽度
        /// </summary>
        [Description("宽度")]
        [JsonProperty("width")]
        public double? Width { get; set; } = 0;

        /// <summary>
        /// 点信息
        /// </summary>
        [JsonIgnore]
        public AirSpacePointInfo PointInfo { get; set; }


        #region 基本属性

        /// <summary>
        /// 航路点基本信息主键
        /// </summary>
        [Description("airspaceLinePointId")]
        [JsonProperty("airspaceLinePointId")]
        public int? AirspaceLinePointId { get; set; }

        /// <summary>
        /// 航路概要信息主键，关联ROUTE_BASICINFO表
        /// </summary>
        [Description("airspaceLineId")]
        [JsonProperty("airspaceLineId")]
        public int? AirspaceLineId { get; set; }

        /// <summary>
        /// 航路点信息主键，关联ROUTE_POINTINFO表
        /// </summary>
        [Description("airspacePointId")]
        [JsonProperty("airspacePointId")]
        public int? AirspacePointId { get; set; }

        #endregion

        #region 扩展属性

        /// <summary>
        /// 航线点序号
        /// </summary>
        [Description("顺序")]
        [JsonProperty("seqNo")]
        public int? SeqNo { get; set; }

        #endregion


        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // PointInfo is deep-copied. The remaining members are shallow, which is enough because
            // they are value types or strings.
            LinePoint clone = (LinePoint)this.MemberwiseClone();
            clone.PointInfo = PointInfo?.Clone<AirSpacePointInfo>();
            return clone;
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public LinePoint Add()
        {
            // New line points start clockwise, as the property default is, and in the Add state.
            return new LinePoint
            {
                ClockwiseFlag = RotationType.Clockwise,
                State = StateType.Add,
            };
        }


        /// <summary>
        /// 线点添加
        /// </summary>
        /// <returns></returns>
        public LinePoint Add(int seqNo, int? airspaceLineId = null)
        {
            return new LinePoint
            {
                SeqNo = seqNo,
                AirspaceLineId = airspaceLineId,
                ClockwiseFlag = RotationType.Clockwise,
                State = StateType.Add,
            };
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public LinePoint Add(List<LinePoint> list, int? airspaceLineId = null)
        {
            return new LinePoint
            {
                SeqNo = GetMaxSeqNo(list),
                AirspaceLineId = airspaceLineId,
                ClockwiseFlag = RotationType.Clockwise,
                State = StateType.Add,
            };
        }

        private int GetMaxSeqNo(List<LinePoint> list)
        {
            // The result is 1 when the list is null or empty, or no point has a SeqNo.
            int? max = list?.Max(t => t.SeqNo);
            if (max == null)
            {
                return 1;
            }
            else
            {
                return max.GetValueOrDefault() + 1;
            }
        }
    }
}
