/*
 * A map line that is also a composite drawable shape. Its name, colours and layer settings are
 * pushed down into every child shape in ListShapes whenever a setter runs, so the child shapes
 * stay in step with the line. InitPoint rebuilds the geometry as one BaseLine between the start
 * and end points, resolving both against a point collection by PointId. When a layer is set,
 * visibility is refreshed from the plot-map singleton; when the geometry is rebuilt, it is
 * refreshed from the supplied map data. The only supported data-access operation is listing lines
 * from airport map data.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 线
    /// </summary>
    [Description("线")]
    [JsonObject(MemberSerialization.OptIn)]
    public class LineInfo : MapCore.UnionShape, IBaseMapShape
    {
        /// <summary>
        /// Backing field for LineId; the LineId setter also makes sure a shape id is assigned.
        /// </summary>
        private int? _lineId;

        /// <summary>
        /// Backing field for PositionLayer; the setter also copies the layer's id and name into the
        /// inherited locationLayer.
        /// </summary>
        private BaseLayer _positionLayer;

        /// <summary>
        /// Backing field for LabelLayer; the setter also copies the layer's id and name into the
        /// inherited nameLayer.
        /// </summary>
        private BaseLayer _labelLayer;

        /// <summary>
        /// 修改状态
        /// </summary>
        [JsonIgnore]
        [Description("修改状态")]
        public StateType State { get; set; } = StateType.Normal;

        #region 构造方法
        public LineInfo()
        {
            // Defaults are a green line, unlocked, with draw order 10. The LineColor and NameColor
            // setters later replace the colours and fall back to silver on empty input.
            ShapeColor = ColorHelper.ColorToInt(Color.Green);
            bLock = false;
            bOrder = 10;
            // Gives the new shape an id when ShapeID is still zero.
            InitShapeId();
        }
        #endregion

        #region 属性
        /// <summary>
        /// Key is the line id as text, or null when LineId is null; Value is the line name.
        /// </summary>
        [JsonIgnore]
        public string Key { get => LineId?.ToString(); }

        [JsonIgnore]
        public string Value { get => LineName; }

        /// <summary>
        /// 线id
        /// </summary>
        [Description("线id")]
        [JsonProperty("lineId")]
        public int? LineId
        {
            get => _lineId;
            set
            {
                _lineId = value;
                // InitShapeId only acts while ShapeID is 0, so changing LineId after an id exists
                // leaves ShapeID unchanged.
                InitShapeId();
            }
        }

        /// <summary>
        /// 线名称
        /// </summary>
        [Description("线名称")]
        [JsonProperty("lineName")]
        public string LineName
        {
            // LineName is stored in the inherited name field, so both always hold the same value.
            get => name;
            set
            {
                name = value;
                // Every child shape is renamed as well; when ListShapes is null, only the line
                // itself changes.
                ListShapes?.ForEach(f => f.name = name);
            }
        }

        /// <summary>
        /// 机场ID
        /// </summary>
        [Description("机场ID")]
        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        /// <summary>
        /// 起点
        /// </summary>
        [Description("起点")]
        [JsonProperty("startPointInfo")]
        public PointInfo StartPoint { get; set; }

        /// <summary>
        /// 终点
        /// </summary>
        [Description("终点")]
        [JsonProperty("endPointInfo")]
        public PointInfo EndPoint { get; set; }

        /// <summary>
        /// 文字颜色
        /// </summary>
        [Description("文字颜色")]
        [JsonProperty("nameColor")]
        public string NameColor
        {
            get => ColorHelper.IntToStringColor(ShapeNameColor);
            set
            {
                // Null or empty text falls back to silver. The colour is stored as the integer
                // form from ColorHelper, and the getter converts it back to text.
                ShapeNameColor = string.IsNullOrEmpty(value) ? ColorHelper.ColorToInt(Color.Silver) : ColorHelper.ColorToInt(value);
                // Child shapes receive the new name colour, so labels that are already drawn
                // follow the change.
                ListShapes?.ForEach(f => f.UpdateNameShapeColor(ShapeNameColor));
            }
        }

        /// <summary>
        /// 位置颜色
        /// </summary>
        [Description("位置颜色")]
        [JsonProperty("lineColor")]
        public string LineColor
        {
            get => ColorHelper.IntToStringColor(ShapeColor);
            set
            {
                ShapeColor = string.IsNullOrEmpty(value) ? ColorHelper.ColorToInt(Color.Silver) : ColorHelper.ColorToInt(value);
                ListShapes?.ForEach(f => f.UpdateShapeColor(ShapeColor));
            }
        }

        /// <summary>
        /// 位置图层
        /// </summary>
        [Description("位置图层")]
        [JsonProperty("locationLayer")]
        public BaseLayer PositionLayer
        {
            get => _positionLayer;
            set
            {
                _positionLayer = value;
                if (value != null)
                {
                    // A layer without an id is recorded as -1. A null layer leaves the previous id
                    // and name in locationLayer, but those values are still copied to the children
                    // below.
                    locationLayer.LayerID = value.LayerId ?? -1;
                    locationLayer.LayerName = value.LayerName;
                }
                ListShapes?.ForEach(f =>
                {
                    f.locationLayer.LayerID = locationLayer.LayerID;
                    f.locationLayer.LayerName = locationLayer.LayerName;
                });
                // Visibility is recalculated from whether the plot-map singleton currently holds
                // the assigned layer.
                UpdateLocationShow(PlotMapSingleton.Instance.IsContainLayer(PositionLayer));
            }
        }

        [JsonIgnore]
        public virtual string PositionLayerName { get => PositionLayer?.LayerName ?? ""; }

        /// <summary>
        /// 文字图层
        /// </summary>
        [Description("文字图层")]
        [JsonProperty("nameLayer")]
        public BaseLayer LabelLayer
        {
            get => _labelLayer;
            set
            {
                _labelLayer = value;
                if (value != null)
                {
                    // Same rule as the position layer: a missing id becomes -1, and a null layer
                    // keeps the previous nameLayer values.
                    nameLayer.LayerID = value.LayerId ?? -1;
                    nameLayer.LayerName = value.LayerName;
                }
                ListShapes?.ForEach(f =>
                {
                    f.nameLayer.LayerID = nameLayer.LayerID;
                    f.nameLayer.LayerName = nameLayer.LayerName;
                });
                UpdateNameShow(PlotMapSingleton.Instance.IsContainLayer(LabelLayer));
            }
        }

        [JsonIgnore]
        public virtual string LabelLayerName { get => LabelLayer?.LayerName ?? ""; }
        #endregion

        /// <summary>
        /// 初始化绘制Id
        /// </summary>
        public void InitShapeId()
        {
            // Zero marks an unassigned id. Once GetHashCode has supplied an id, it is kept, so
            // later calls from the constructor or the LineId setter have no effect.
            if (ShapeID == 0)
            {
                ShapeID = this.GetHashCode();
            }
        }

        /// <summary>
        /// 初始化线：起点、终点取数据源中的点，画一条直线
        /// </summary>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            // Old geometry is discarded before the line is rebuilt.
            ListShapes?.Clear();
            // The current StartPoint is replaced by a non-deleted point from the source with the
            // same PointId. The existing StartPoint is kept if it has no id, the source is null,
            // nothing matches, or the match is not a PointInfo. The query runs before the
            // assignment, so the lambda still compares against the old StartPoint.
            StartPoint = pointInfos?.Where(w => w.State != StateType.Delete && StartPoint?.PointId != null && w.PointId == StartPoint.PointId).FirstOrDefault() as PointInfo ?? StartPoint;
            EndPoint = pointInfos?.Where(w => w.State != StateType.Delete && EndPoint?.PointId != null && w.PointId == EndPoint.PointId).FirstOrDefault() as PointInfo ?? EndPoint;
            // A line is drawn only when both ends are known; otherwise ListShapes stays empty.
            if (StartPoint != null && EndPoint != null)
            {
                // The segment takes the name and colours passed in as arguments, not LineName or
                // LineColor.
                ListShapes.Add(new BaseLine(StartPoint, EndPoint)
                {
                    name = name,
                    ShapeColor = color,
                    ShapeNameColor = nameColor,
                });
            }
            // Unlike in the layer setters, visibility here is taken from the given map data,
            // checked against the inherited locationLayer and nameLayer.
            UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
            UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
        }

        #region IBaseMapShape
        public BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            BaseResultEnt result = new BaseResultEnt() { ResultFlg = false };
            // Only a MapParamsDal carrying AirPortData produces a result; any other input returns
            // ResultFlg false with no list.
            if (param is MapParamsDal mapParam && mapParam.MapData is AirPortData airPort)
            {
                result.ResultFlg = true;
                // The result holds the airport's LineInfos collection as it is, with no filtering
                // by State.
                result.ResultList = airPort.LineInfos;
            }
            return result;
        }

        public BaseResultEnt GetData<T>(string key)
        {
            // Single reads, saves and deletes are not supported for lines and throw
            // NotSupportedException.
            throw new NotSupportedException();
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotSupportedException();
        }

        public bool Verify(out string msg)
        {
            // No validation rules apply, so this always succeeds with an empty message.
            msg = "";
            return true;
        }
        #endregion
    }
}
