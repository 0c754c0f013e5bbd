/*
 * Models an airport lamp line as a composite map shape. An ordered list of point relations becomes
 * straight segments and arcs in ListShapes, and any change to the name, colours or layers is
 * pushed down to every existing child shape. Add builds an instance from a LightLineModel.
 * InitPoint resolves each relation's PointId against the map's point list and rebuilds the
 * children. ModifyToSource keeps the AirPortData list and the drawing canvas in step for add,
 * delete, cancel and modify. Setters that run before InitPoint find none of its children, so
 * InitPoint takes the colours as arguments.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Model;
using SyleNo.PlotMap.Common;
using SyleNo.PlotMap.Model;
using BaseLayer = SyleNo.PlotMap.MapModel.LayerInfo.BaseLayer;
using BasePoint = MapCore.BasePoint;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 灯线
    /// </summary>
    [Description("灯线")]
    [SyleNo.Common.ApiName(DefaultApiName = "LampLineInfo", SaveApiName = "LampLineInfo", DeleteApiName = "LampLineInfo",
        PrimaryKey = "lampLineId")]
    [JsonObject(MemberSerialization.OptIn)]
    public class LampLineInfo : MapCore.UnionShape, IBaseMapShape
    {
        /// <summary>
        /// Backing field for LampLineId; writing through the property also calls InitShapeId.
        /// </summary>
        private int? _lampLineId;

        /// <summary>
        /// Setting this through PositionLayer also mirrors its id and name into the inherited
        /// locationLayer.
        /// </summary>
        private BaseLayer _positionLayer;

        /// <summary>
        /// Setting this through LabelLayer also mirrors its id and name into the inherited
        /// nameLayer.
        /// </summary>
        private BaseLayer _labelLayer;

        /// <summary>
        /// 修改状态
        /// </summary>
        [JsonIgnore]
        [Description("修改状态")]
        public StateType State { get; set; } = StateType.Normal;

        #region 构造方法
        /// <summary>
        /// Defaults to a green line that is unlocked, with bOrder 10, and gets a ShapeID at once so
        /// the canvas can address it before any id is known.
        /// </summary>
        public LampLineInfo()
        {
            ShapeColor = ColorHelper.ColorToInt(Color.Green);

            classType = ClassifyShapeType.等值线;
            bLock = false;
            bOrder = 10; //第一级优先级。
            InitShapeId();
        }
        #endregion

        #region 属性
        /// <summary>
        /// Key is null for a line with no id, so in ModifyToSource two such lines compare equal by
        /// Key.
        /// </summary>
        [JsonIgnore]
        public string Key { get => LampLineId?.ToString(); }

        [JsonIgnore]
        public string Value { get => LampLineName; }

        /// <summary>
        /// 灯线id
        /// </summary>
        [Description("灯线id")]
        [JsonProperty("lampLineId")]
        public int? LampLineId
        {
            get => _lampLineId;
            set
            {
                _lampLineId = value;
                // InitShapeId fills ShapeID only while it is still 0, so changing the id later
                // does not change ShapeID.
                InitShapeId();
            }
        }

        /// <summary>
        /// 灯名称
        /// </summary>
        [Description("灯名称")]
        [JsonProperty("lampLineName")]
        public string LampLineName
        {
            get => name;
            set
            {
                name = value;
                // Copies the new name to every child segment and arc so their labels follow the
                // line's name.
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
        /// 文字颜色
        /// </summary>
        [Description("文字颜色")]
        [JsonProperty("nameColor")]
        [FieldCheck(InputType = TextInputType.Color)]
        public string NameColor
        {
            get => ColorHelper.IntToStringColor(ShapeNameColor);
            set
            {
                // A null or empty colour falls back to silver rather than being parsed.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
                }
                else
                {
                    ShapeNameColor = ColorHelper.ColorToInt(value);
                }
                // Child shapes are recoloured in place; no rebuild through InitPoint is needed.
                ListShapes?.ForEach(f => f.UpdateNameShapeColor(ShapeNameColor));
            }
        }

        /// <summary>
        /// 位置颜色
        /// </summary>
        [Description("位置颜色")]
        [JsonProperty("lineColor")]
        [FieldCheck(InputType = TextInputType.Color)]
        public string LineColor
        {
            // The getter formats the stored integer colour back to text, so the value read back
            // comes from ColorHelper's formatting rather than the exact string that was set.
            get => ColorHelper.IntToStringColor(ShapeColor);
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(Color.Silver);
                }
                else
                {
                    ShapeColor = ColorHelper.ColorToInt(value);
                }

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
                // A null layer is stored, but locationLayer keeps its previous id and name, and
                // those are still copied to the children below.
                _positionLayer = value;
                if (value != null)
                {
                    // A layer with no LayerId is recorded as -1.
                    locationLayer.LayerID = value.LayerId ?? -1;
                    locationLayer.LayerName = value.LayerName;
                }

                ListShapes?.ForEach(f =>
                {
                    f.locationLayer.LayerID = locationLayer.LayerID;
                    f.locationLayer.LayerName = locationLayer.LayerName;
                });

                // Visibility is recomputed from the map singleton's layer set on every assignment,
                // including a null one.
                var locationShow = PlotMapSingleton.Instance.IsContainLayer(PositionLayer);
                UpdateLocationShow(locationShow);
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
                    // A layer with no LayerId is recorded as -1; a null layer leaves nameLayer
                    // unchanged.
                    nameLayer.LayerID = value.LayerId ?? -1;
                    nameLayer.LayerName = value.LayerName;
                }

                ListShapes?.ForEach(f =>
                {
                    f.nameLayer.LayerID = nameLayer.LayerID;
                    f.nameLayer.LayerName = nameLayer.LayerName;
                });

                // Label visibility follows whether the map singleton currently contains the label
                // layer.
                var nameShow = PlotMapSingleton.Instance.IsContainLayer(LabelLayer);
                UpdateNameShow(nameShow);
            }
        }

        [JsonIgnore]
        public virtual string LabelLayerName { get => LabelLayer?.LayerName ?? ""; }

        /// <summary>
        /// 灯点
        /// </summary>
        [Description("灯点")]
        [JsonProperty("lampLinePointRelation")]
        public List<LampLinePointRelation> LampLinePoints { get; set; }

        #endregion


        /// <summary>
        /// Assigns the object's hash code as ShapeID only when none is set yet, so repeated calls
        /// from the constructor and the LampLineId setter keep the first value.
        /// </summary>
        public void InitShapeId()
        {
            if (ShapeID == 0)
            {
                ShapeID = this.GetHashCode();
            }
        }


        /// <summary>
        /// MemberwiseClone shares the layer objects and the relation list with the original, so
        /// these are replaced with clones. When LampLinePoints is null or empty, the clone keeps
        /// the original's reference. The layer setters also recompute the clone's visibility from
        /// the map singleton.
        /// </summary>
        public object Clone()
        {
            LampLineInfo lampLineInfo = (LampLineInfo)MemberwiseClone();
            Copy(lampLineInfo);
            lampLineInfo.LabelLayer = LabelLayer.Clone<BaseLayer>();
            lampLineInfo.PositionLayer = PositionLayer.Clone<BaseLayer>();
            if (LampLinePoints?.Count > 0)
            {
                var cloneLampLinePoints = new List<LampLinePointRelation>();
                LampLinePoints.ForEach(f => cloneLampLinePoints.Add(f.Clone<LampLinePointRelation>()));
                lampLineInfo.LampLinePoints = cloneLampLinePoints;
            }
            return lampLineInfo;
        }

        /// <summary>
        /// 初始化灯点
        /// </summary>
        /// <param name="baseMapData"></param>
        /// <param name="pointInfos"></param>
        /// <param name="name"></param>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            // Children are rebuilt from scratch on every call, so segments from a previous call do
            // not linger.
            ListShapes?.Clear();
            List<LampLinePointRelation> lampPoints = new List<LampLinePointRelation>();
            #region 处理点
            //新增的灯点
            if (LampLinePoints?.Count > 0)
            {
                // Relations marked Delete are skipped, and the rest are taken in SeqNo order. Each
                // one is matched to a non-deleted source point by PointId. A relation with no
                // match gets a null Point and is left out, so its neighbours are joined directly:
                // with SeqNo 1, 2, 3 and point 2 gone, one segment runs from 1 to 3.
                LampLinePoints.Where(w => w.State != StateType.Delete)?.OrderBy(o => o.SeqNo)?.ToList()?.ForEach(f =>
                {
                    //数据源中的点
                    var pointInfo = pointInfos.Where(w => w.State != StateType.Delete && f.PointId.HasValue && f.PointId == w.PointId).FirstOrDefault();
                    if (pointInfo != null)
                    {
                        f.Point = pointInfo as PointInfo;
                        lampPoints.Add(f);
                    }
                    else
                    {
                        f.Point = null;
                    }
                });
            }
            #endregion

            #region 添加点线图
            if (lampPoints?.Count > 0)
            {
                // Matched points p0..pn-1 give n-1 segments, each shaped by its starting relation.
                // The last relation's Radian and ClockwiseFlag are never read, and a single
                // matched point draws nothing.
                for (int i = 0; i < lampPoints.Count - 1; i++)
                {
                    // A null or zero Radian on the starting relation gives a straight BaseLine to
                    // the next point.
                    if (lampPoints[i].Radian.GetValueOrDefault() == 0)
                    {
                        var endPoint = lampPoints[i + 1].Point;
                        var baseline = new BaseLine(lampPoints[i].Point, endPoint)
                        {
                            name = LampLineName,
                            ShapeColor = color,
                            ShapeNameColor = nameColor,
                        };
                        ListShapes.Add(baseline);
                    }
                    else
                    {
                        var endPoint = lampPoints[i + 1].Point;
                        BaseArc baseArc = null;
                        // The arc radius is derived by CoordinateHelper.CalRadius from the two
                        // endpoints and the starting relation's Radian.
                        double radius = CoordinateHelper.CalRadius(new Coordinate(lampPoints[i].Point.X, lampPoints[i].Point.Y), new Coordinate(lampPoints[i + 1].Point.X, lampPoints[i + 1].Point.Y), lampPoints[i].Radian.GetValueOrDefault());
                        //flag:0:逆时针;1:顺时针;
                        if (lampPoints[i].ClockwiseFlag == RotationType.Clockwise)
                        {
                            // Clockwise passes start then end. Any other flag value, including
                            // null, swaps the endpoints in the same constructor.
                            baseArc = new BaseArc(lampPoints[i].Point, endPoint, radius);
                        }
                        else
                        {
                            baseArc = new BaseArc(endPoint, lampPoints[i].Point, radius);
                        }
                        baseArc.name = LampLineName;
                        baseArc.ShapeColor = color;
                        baseArc.ShapeNameColor = nameColor;
                        ListShapes.Add(baseArc);
                    }
                }
            }
            #endregion

            // Visibility here is checked against the passed map data rather than the map singleton
            // used by the layer setters.
            UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
            UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
        }


        /// <summary>
        /// 修改地图数据
        /// </summary>
        /// <param name="source"></param>
        /// <param name="state"></param>
        /// <param name="operate"></param>
        /// <param name="dc"></param>
        public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Any source that is not AirPortData is ignored, so nothing changes in the list or on
            // the canvas.
            if (source != null && source is AirPortData)
            {
                var airPortData = source as AirPortData;

                var lampLineInfo = airPortData.LampLineInfos.Where(w => w.Key == this.Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    // The line is appended to the airport list, and InitPoint builds its children
                    // before AppendShape, so the canvas receives the finished shape, which is then
                    // selected.
                    airPortData.LampLineInfos.Add(this);

                    this.InitPoint(airPortData, airPortData.PointInfos, this.LampLineName, this.ShapeColor, this.ShapeNameColor);
                    dc.AppendShape(new List<BaseShape> { this });
                    this.UpdateSelect(true, true);
                    this.UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    airPortData.LampLineInfos.Remove(this);
                    // The canvas entry is removed by ShapeID, which is why ShapeID must stay
                    // stable after the line is first drawn.
                    dc.DeleteShape(this.ShapeID);
                }
                else if (operate == OperateType.Cancel)
                {
                    // Cancelling a line that was never saved removes it. A line that already
                    // existed is redrawn from the current data, the same way as a modification.
                    if (state == StateType.Add)
                    {
                        airPortData.LampLineInfos.Remove(this);
                        dc.DeleteShape(this.ShapeID);
                    }
                    else
                    {
                        dc.DeleteShape(this.ShapeID);
                        this.InitPoint(airPortData, airPortData.PointInfos, this.LampLineName, this.ShapeColor, this.ShapeNameColor);
                        dc.AppendShape(new List<BaseShape> { this });
                        this.UpdateSelect(true, true);
                        this.UpdateShapeSelect(true);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // The old drawing is removed by ShapeID, the children are rebuilt from the
                    // current point data, and the shape is appended again and reselected.
                    dc.DeleteShape(this.ShapeID);
                    this.InitPoint(airPortData, airPortData.PointInfos, this.LampLineName, this.ShapeColor, this.ShapeNameColor);
                    dc.AppendShape(new List<BaseShape> { this });
                    this.UpdateSelect(true, true);
                    this.UpdateShapeSelect(true);
                }
            }
        }

        /// <summary>
        /// 添加灯线
        /// </summary>
        /// <param name="lightLine"></param>
        /// <param name="mapData"></param>
        /// <returns></returns>
        public LampLineInfo Add(LightLineModel lightLine, IBaseDal mapData)
        {
            // Uses nothing from the current instance and returns a new line, or null when mapData
            // is not AirPortData.
            if (mapData is AirPortData)
            {
                // The initializer runs the property setters, so null colours become silver and
                // both layer setters check the map singleton for visibility.
                LampLineInfo mapLightLine = new LampLineInfo()
                {
                    LampLineId = lightLine.LampLineId,
                    LampLineName = lightLine.LampLineName,
                    AirportId = lightLine.AirportId,
                    LabelLayer = new BaseLayer { LayerId = lightLine.NameLayer?.LayerId, LayerName = lightLine.NameLayer?.LayerName },
                    PositionLayer = new BaseLayer { LayerId = lightLine?.LocationLayer?.LayerId, LayerName = lightLine?.LocationLayer?.LayerName },
                    LineColor = lightLine.LineColor,
                    NameColor=lightLine.NameColor,
                    LampLinePoints = new List<LampLinePointRelation>()
                };
                // Deleted points are skipped. A missing or empty ClockwiseFlag is parsed as "0",
                // which the relation's description marks as counter-clockwise. SeqNo must have a
                // value, or .Value throws.
                lightLine.LinePoint?.ForEach(f =>
                {
                    if (f.State != StateType.Delete)
                    {
                        var linePoint = new LampLinePointRelation()
                        {
                            ClockwiseFlag = (RotationType)Enum.Parse(typeof(RotationType), string.IsNullOrEmpty(f.ClockwiseFlag?.ToString()) ? "0" : f.ClockwiseFlag?.ToString()),
                            Point = f.PointInfo,
                            PointId = f.PointId,
                            Radian = f.Radian,
                            RelationId = f.RelationId,
                            SeqNo = f.SeqNo.Value
                        };
                        mapLightLine.LampLinePoints.Add(linePoint);
                    }
                });
                return mapLightLine;
            }
            return null;
        }

        #region IBaseMapShape
        /// <summary>
        /// 未实现的接口
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 未实现的接口
        /// </summary>
        /// <param name="objs"></param>
        /// <returns></returns>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 未实现的接口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="key"></param>
        /// <returns></returns>
        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 未实现的接口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 未实现的接口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="data"></param>
        /// <returns></returns>
        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 未实现的接口
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 未实现的接口
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public bool Verify(out string msg)
        {
            throw new NotImplementedException();
        }
        #endregion

        /// <summary>
        /// With exactly two relations that both have points, returns their midpoint: (0,0) and
        /// (10,4) give (5,2). Otherwise it returns the Point of the relation at index Count/2 in
        /// list order, not SeqNo order, counting deleted relations too. For 5 relations that is the
        /// third, and for 4 it is also the third. The result can be null if that relation has no
        /// resolved point, and it is null for a null or empty list.
        /// </summary>
        public override BasePoint GetCenter()
        {
            if (LampLinePoints?.Count > 0)
            {
                //如果只有2个点,取两个点的中点作为中心
                if (LampLinePoints.Count == 2 && LampLinePoints[0].Point != null && LampLinePoints[1].Point != null)
                {
                    var x = (LampLinePoints[0].Point.X + LampLinePoints[1].Point.X) / 2;
                    var y = (LampLinePoints[0].Point.Y + LampLinePoints[1].Point.Y) / 2;
                    return new BasePoint(x, y);
                }
                else
                {
                    var index = LampLinePoints.Count / 2;
                    return LampLinePoints[index].Point;
                }
            }
            return null;
        }
    }
}
