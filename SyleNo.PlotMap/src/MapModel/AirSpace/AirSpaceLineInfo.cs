/*
 * An airspace route record that is serialized to and from a web API as JSON and is also drawn on
 * the map as a composite shape. Its colour, icon and layer setters write into inherited shape
 * state and refresh visibility. InitPoint rebuilds the child shapes in ListShapes, either from the
 * closure geometry (circle, sector, rectangle) or from the ordered route points matched against
 * the scene's point list. ModifyToSource applies add, delete, cancel or modify to both the scene
 * and the DrawCore canvas, and on modify it calls InitPoint again. Add makes a fresh record whose
 * name comes from GetMaxId and whose layers are chosen by default.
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
using SyleNo.PlotMap.Common;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.AirSpace.AirSpaceLineType;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{

    /// <summary>
    /// Under OptIn only members marked JsonProperty are serialized. The primary key named here
    /// matches the JSON name of AirspaceLineId.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [ApiName(
        DefaultApiName = "AirspaceLineInfo",
        GetListApiName = "AirspaceLineInfoModel",
        PrimaryKey = "airspaceLineId")]
    public class AirSpaceLineInfo : UnionShape, IBaseMapShape
    {
        /// <summary>
        /// The id as text, or null while the record has no id. ModifyToSource matches scene lines
        /// by this key, so any two lines without ids have equal keys.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual string Key => AirspaceLineId?.ToString();

        /// <summary>
        /// The display value is simply the route name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public virtual string Value => AirspaceLineName;

        /// <summary>
        /// 修改状态
        /// </summary>
        [Description("修改状态")]
        [JsonProperty("state")]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// 原始数据状态
        /// </summary>
        [JsonProperty("oldType")]
        public TypeChangeState OldType { get; set; } = TypeChangeState.SelfToSelf;

        /// <summary>
        /// 航线ID
        /// </summary>
        [JsonProperty("airspaceLineId")]
        public int? AirspaceLineId { get; set; }

        /// <summary>
        /// 航线名称
        /// </summary>
        [JsonProperty("airspaceLineName")]
        public string AirspaceLineName { get; set; }

        /// <summary>
        /// 文字颜色
        /// </summary>
        [Description("文字颜色")]
        [JsonProperty("airspaceLineNameColor")]
        public string NameColor
        {
            // The colour is stored as an int in the inherited ShapeNameColor and converted to its
            // string form on every read.
            get { return ColorHelper.IntToStringColor(ShapeNameColor); }
            set
            {
                // A null or empty colour string is never converted; it falls back to silver.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
                    return;
                }
                ShapeNameColor = ColorHelper.ColorToInt(value);
            }
        }

        /// <summary>
        /// 线条颜色
        /// </summary>
        [Description("位置颜色")]
        [JsonProperty("airspaceLineColor")]
        public string LineColor
        {
            // Backed by the inherited ShapeColor, which the constructor sets to blue, in the same
            // way NameColor is backed.
            get { return ColorHelper.IntToStringColor(ShapeColor); }
            set
            {
                // As with NameColor, a null or empty string falls back to silver.
                if (string.IsNullOrEmpty(value))
                {
                    ShapeColor = ColorHelper.ColorToInt(Color.Silver);
                    return;
                }
                ShapeColor = ColorHelper.ColorToInt(value);
            }
        }

        /// <summary>
        /// 机场ID
        /// </summary>
        [JsonIgnore]
        public int? AirportId { get; set; }

        /// <summary>
        /// 航线图标
        /// </summary>
        [Description("图标")]
        [JsonProperty("airspaceLineIconUrl")]
        public string IconUrl
        {
            get { return Icon; }
            set
            {
                // The inherited bFresh flag is raised only when the URL actually changes, so
                // assigning the same value again leaves it as it was.
                if (Icon != value)
                {
                    bFresh = true;
                }

                Icon = value;
            }
        }

        /// <summary>
        /// Backing field for PositionLayer; the setter also copies the layer's id and name into the
        /// inherited locationLayer.
        /// </summary>
        private SyleNo.PlotMap.MapModel.LayerInfo.BaseLayer _positionLayer;
        /// <summary>
        /// 图层信息
        /// </summary>
        [Description("位置图层")]
        [JsonProperty("locationLayerResponse")]
        public SyleNo.PlotMap.MapModel.LayerInfo.BaseLayer PositionLayer
        {
            get => _positionLayer;
            set
            {
                _positionLayer = value;
                if (value != null)
                {
                    // A layer without an id is stored as -1.
                    locationLayer.LayerID = value.LayerId ?? -1;
                    locationLayer.LayerName = value.LayerName;
                }
                // This runs even when the value is null, and it checks the global singleton's
                // layer set rather than a scene's.
                bool contaion = PlotMapSingleton.Instance.IsContainLayer(PositionLayer);
                UpdateLocationShow(contaion);
            }
        }

        /// <summary>
        /// Backing field for LabelLayer; the setter also copies the layer's id and name into the
        /// inherited nameLayer.
        /// </summary>
        private SyleNo.PlotMap.MapModel.LayerInfo.BaseLayer _labelLayer;
        /// <summary>
        /// 图层信息
        /// </summary>
        [Description("文字图层")]
        [JsonProperty("nameLayerResponse")]
        public SyleNo.PlotMap.MapModel.LayerInfo.BaseLayer LabelLayer
        {
            get => _labelLayer;
            set
            {
                _labelLayer = value;
                if (value != null)
                {
                    // A non-null label layer turns name display on; assigning null leaves
                    // bShowName as it was.
                    bShowName = true;
                    nameLayer.LayerID = value.LayerId ?? -1;
                    nameLayer.LayerName = value.LayerName;
                }
                bool contaion = PlotMapSingleton.Instance.IsContainLayer(LabelLayer);
                UpdateNameShow(contaion);
            }
        }

        /// <summary>
        /// 图层名
        /// </summary>
        [JsonIgnore]
        public string PositionLayerName
        {
            // Gives an empty string instead of null when no layer is assigned.
            get { return PositionLayer?.LayerName ?? ""; }
        }

        /// <summary>
        /// 图层名
        /// </summary>
        [JsonIgnore]
        public string LabelLayerName
        {
            // Gives an empty string instead of null when no label layer is assigned.
            get { return LabelLayer?.LayerName ?? ""; }
        }

        /// <summary>
        /// 航线类型
        /// </summary>
        [DefaultValue(SyleNo.PlotMap.Common.Enum.AirspaceLineType.LinePoint)]
        [JsonProperty("airspaceLineType")]
        public AirspaceLineType? AirspaceLineType { get; set; }

        /// <summary>
        /// 高级航线设定（区域类型）
        /// </summary>
        [JsonProperty("airspaceLineClosure")]
        public LineTypeClosureInfo LineTypeClosureInfo { get; set; }

        /// <summary>
        /// 航线点的列表信息
        /// </summary>
        [JsonProperty("airspaceLinePointList")]
        public List<LinePoint> LinePoints { get; set; }

        /// <summary>
        /// Newtonsoft calls this constructor before it applies the JSON properties, so the blue
        /// line colour here is only a default that a present airspaceLineColor field replaces.
        /// </summary>
        public AirSpaceLineInfo()
        {
            ShapeColor = ColorHelper.ColorToInt(Color.Blue);
            InitShapeId();
            bLock = false;
            bAirspace = true;
            bOrder = 1;
            classType = ClassifyShapeType.IMG;
        }

        /// <summary>
        /// A shallow copy whose layers and route points are then replaced with clones, so that
        /// editing the clone's points or layers does not change this instance.
        /// </summary>
        public object Clone()
        {
            var result = (AirSpaceLineInfo)MemberwiseClone();
            Copy(result);
            // The clones are assigned through the property setters, so the clone's nameLayer and
            // locationLayer are rewritten and its visibility is refreshed.
            result.LabelLayer = LabelLayer.Clone<BaseLayer>();
            result.PositionLayer = PositionLayer.Clone<BaseLayer>();

            // A null point list stays null in the clone.
            if (LinePoints != null)
            {
                var cloneRountPoints = new List<LinePoint>();
                LinePoints.ForEach(f =>
                {
                    // Each point is cloned separately so that PointInfo assignments made later by
                    // InitPoint on the clone stay on the clone.
                    cloneRountPoints.Add(f.Clone<LinePoint>());
                });
                result.LinePoints = cloneRountPoints;
            }
            return result;
        }

        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            // Every item becomes a small key object holding only the id and the route type, and
            // the whole list is sent in a single delete call.
            var list = new List<dynamic>();
            foreach (var item in objs)
            {
                var line = item as AirSpaceLineInfo;
                // ExpandoObject lets the member names be written exactly as the API's lower camel
                // case field names.
                dynamic lineKey = new System.Dynamic.ExpandoObject();
                lineKey.airspaceLineId = line.AirspaceLineId;
                lineKey.airspaceLineType = line.AirspaceLineType;
                list.Add(lineKey);
            }

            // ConvertToString turns the key list into the body that is posted to the
            // AirspaceLineInfo delete endpoint.
            var json = list.ConvertToString();
            return HttpDeleteHelper.DeleteData(json, "AirspaceLineInfo");
        }

        public BaseResultEnt GetData<T>(string key)
        {

            throw new NotImplementedException();
        }

        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            // Both T and data are ignored; every record is requested with the empty filter "{}".
            return HttpGetListHelper.GetDataListByWhere<AirSpaceLineInfo>("AirspaceLineInfo", "{}");
        }

        /// <summary>
        /// Only AirSpaceData is handled; any other map data leaves the shapes unchanged. The
        /// record's own name and colours are used.
        /// </summary>
        public void InitPoint(BaseMapData baseMapData)
        {
            if (baseMapData is AirSpaceData airSpace)
            {
                InitPoint(airSpace, airSpace.PointInfos, AirspaceLineName, ShapeColor, ShapeNameColor);
            }
        }

        /// <summary>
        /// Each call discards the previous child shapes and builds them again from scratch, then
        /// recomputes visibility against the given scene's layers.
        /// </summary>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            ListShapes?.Clear();

            // A null route type matches no case and so falls through to the default branch, which
            // is shared with LinePoint.
            switch (AirspaceLineType)
            {
                case SyleNo.PlotMap.Common.Enum.AirspaceLineType.Circular:
                    // With no closure info the method returns at once, so the visibility updates
                    // at the end are skipped as well.
                    if (LineTypeClosureInfo == null)
                    {
                        return;
                    }

                    if (LineTypeClosureInfo != null)
                    {
                        // The centre and radius come from the closure info, and any missing value
                        // counts as 0.
                        BaseCircle tempCircle = new BaseCircle(new BasePoint(LineTypeClosureInfo.AirspacePointX ?? 0, LineTypeClosureInfo.AirspacePointY ?? 0),
                        LineTypeClosureInfo.LengthRadius ?? 0);

                        tempCircle.name = AirspaceLineName;
                        tempCircle.ShapeColor = color;
                        tempCircle.ShapeNameColor = nameColor;
                        ListShapes.Add(tempCircle);
                    }
                    break;
                case SyleNo.PlotMap.Common.Enum.AirspaceLineType.Sector:
                    if (LineTypeClosureInfo == null)
                    {
                        return;
                    }

                    // Missing sector values count as 0, so a sector without a central angle fails
                    // the range check below.
                    double tempCenterX = LineTypeClosureInfo.AirspacePointX ?? 0;
                    double tempCenterY = LineTypeClosureInfo.AirspacePointY ?? 0;
                    double tempRadius = LineTypeClosureInfo.LengthRadius ?? 0;
                    double tempAngled = LineTypeClosureInfo.CentralAngle ?? 0;
                    double tempAngle = LineTypeClosureInfo.Angle ?? 0;
                    // A missing rotation direction is treated as clockwise.
                    RotationType tempClockwiseFlag = LineTypeClosureInfo.ClockwiseFlag ?? RotationType.Clockwise;

                    // The central angle must lie strictly between 0 and 360. At 0 or 360 no sector
                    // shape is added, but visibility is still updated.
                    if (tempAngled > 0 && tempAngled < 360)
                    {
                        //技术那边会有个圆弧为nul的情况，先遮盖这种数据
                        var tempOneCoordinate = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(tempCenterX, tempCenterY), tempAngle, tempRadius);
                        Coordinate tempAnotherCoordinate = null;
                        BaseArc tempArc = null;
                        // Clockwise: with start 30 and central angle 90, the second edge is at 120
                        // and the arc runs from the 30 point to the 120 point. Anticlockwise: the
                        // second edge is at -60 and the arc runs from the -60 point to the 30
                        // point.
                        if (tempClockwiseFlag == RotationType.Clockwise)
                        {
                            tempAnotherCoordinate = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(tempCenterX, tempCenterY), tempAngle + tempAngled, tempRadius);
                            tempArc = new BaseArc(new BasePoint(tempOneCoordinate.X, tempOneCoordinate.Y), new BasePoint(tempAnotherCoordinate.X, tempAnotherCoordinate.Y), tempRadius);
                        }
                        else
                        {
                            tempAnotherCoordinate = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(tempCenterX, tempCenterY), tempAngle - tempAngled, tempRadius);
                            tempArc = new BaseArc(new BasePoint(tempAnotherCoordinate.X, tempAnotherCoordinate.Y), new BasePoint(tempOneCoordinate.X, tempOneCoordinate.Y), tempRadius);
                        }

                        // A central angle above 180 (for example 270) draws the large arc. Exactly
                        // 180 or less counts as the small arc.
                        if (tempAngled > 180)
                        {
                            tempArc.bSmallArc = false;
                        }
                        else
                        {
                            tempArc.bSmallArc = true;
                        }

                        tempArc.name = AirspaceLineName;
                        tempArc.ShapeColor = color;
                        tempArc.ShapeNameColor = nameColor;
                        ListShapes.Add(tempArc);

                        // Two radii, one from each end of the arc back to the centre, close the
                        // sector outline.
                        var tempLine1 = new BaseLine(new BasePoint(tempOneCoordinate.X, tempOneCoordinate.Y), new BasePoint(tempCenterX, tempCenterY));
                        tempLine1.ShapeColor = color;
                        tempLine1.ShapeNameColor = nameColor;
                        ListShapes.Add(tempLine1);

                        var tempLine2 = new BaseLine(new BasePoint(tempAnotherCoordinate.X, tempAnotherCoordinate.Y), new BasePoint(tempCenterX, tempCenterY));
                        tempLine2.ShapeColor = color;
                        tempLine2.ShapeNameColor = nameColor;
                        ListShapes.Add(tempLine2);
                    }
                    break;
                case SyleNo.PlotMap.Common.Enum.AirspaceLineType.Rectangle:
                    if (LineTypeClosureInfo == null)
                    {
                        return;
                    }

                    double tempRecCenterX = LineTypeClosureInfo.AirspacePointX ?? 0;
                    double tempRecCenterY = LineTypeClosureInfo.AirspacePointY ?? 0;
                    double tempRecRoundAngle = LineTypeClosureInfo.Angle ?? 0;

                    var tempRecCenter = new BasePoint(tempRecCenterX, tempRecCenterY);
                    // Nothing is drawn unless both LengthRadius and Width are set.
                    if (LineTypeClosureInfo.LengthRadius != null && LineTypeClosureInfo.Width != null)
                    {
                        // Width is the second constructor argument, and it is negated only for an
                        // explicit anticlockwise flag; a null flag keeps it positive.
                        double tempRecRadiu = LineTypeClosureInfo.Width ?? 0;
                        if (LineTypeClosureInfo.ClockwiseFlag == RotationType.anticlockwise)
                        {
                            tempRecRadiu = -tempRecRadiu;
                        }

                        var tempRectangle = new MapCore.Rectangle(tempRecCenter, tempRecRadiu, (double)LineTypeClosureInfo.LengthRadius);

                        if (LineTypeClosureInfo.RectangleType != null)
                        {
                            switch (LineTypeClosureInfo.RectangleType)
                            {
                                case SyleNo.PlotMap.Common.Enum.RectangleType.HalfRectangle:
                                    // Half rectangle: with length 10 and width 4 the height is 14,
                                    // the centre is moved 2 along direction -90, and both corner
                                    // radii are 2.
                                    var tempRecHeight = (LineTypeClosureInfo.LengthRadius + LineTypeClosureInfo.Width);

                                    var tempCircleCenter = CoordinateHelper.CalNextCoordinateByAngleInNormal(new Coordinate(tempRecCenter.X, tempRecCenter.Y), -90, (double)LineTypeClosureInfo.Width / 2);
                                    BasePoint circleCenter = new BasePoint(tempCircleCenter.X, tempCircleCenter.Y);
                                    tempRectangle = new MapCore.Rectangle(circleCenter, (double)LineTypeClosureInfo.Width, (double)tempRecHeight);
                                    tempRectangle.bRadius = true;
                                    tempRectangle.radiusY = (float)LineTypeClosureInfo.Width / 2;
                                    tempRectangle.radiusX = (float)LineTypeClosureInfo.Width / 2;
                                    break;
                                case SyleNo.PlotMap.Common.Enum.RectangleType.RoundedRectangle:
                                    tempRectangle.bRadius = true;
                                    // Rounded rectangle: the corner radius is half of Width minus
                                    // Height. With width 6 and height 2 both radii are 2, and
                                    // missing values count as 0.
                                    double tempRadiu = (LineTypeClosureInfo.Width ?? 0) - (LineTypeClosureInfo.Height ?? 0);
                                    tempRectangle.radiusY = (float)tempRadiu / 2;
                                    tempRectangle.radiusX = (float)tempRadiu / 2;
                                    break;
                            }
                        }

                        tempRectangle.name = AirspaceLineName;
                        // The centre from the closure info is assigned here, even for a half
                        // rectangle whose constructor received the shifted centre.
                        tempRectangle.CENTER_POINT = tempRecCenter;
                        tempRectangle.ShapeColor = color;
                        tempRectangle.ShapeNameColor = nameColor;
                        // The rotation from the closure info is applied after construction,
                        // whatever the rectangle type.
                        tempRectangle.Angle = tempRecRoundAngle;
                        ListShapes.Add(tempRectangle);
                    }
                    break;
                // Any route type that the cases above do not handle, including null, is drawn as a
                // chain of route points.
                default:
                case SyleNo.PlotMap.Common.Enum.AirspaceLineType.LinePoint:
                    var tempRountPoints = new List<LinePoint>();
                    if (LinePoints?.Count > 0)
                    {
                        // Points are joined in SeqNo order. A point whose id is missing or not
                        // found among the airspace points in pointInfos gets its PointInfo cleared
                        // and is dropped, so its neighbours are joined directly.
                        LinePoints.OrderBy(o => o.SeqNo).ToList().ForEach(f =>
                        {
                            // The first point info with a matching PointId is used, and it must be
                            // an AirSpacePointInfo to count.
                            var point = pointInfos.Where(w => f.AirspacePointId != null && w.PointId == f.AirspacePointId).FirstOrDefault();
                            if (point is AirSpacePointInfo)
                            {
                                f.PointInfo = point as AirSpacePointInfo;
                                tempRountPoints.Add(f);
                            }
                            else
                            {
                                f.PointInfo = null;
                            }
                        });
                    }

                    // The list is never null here, so only its count matters. If no points
                    // resolve, ListShapes stays empty.
                    if (tempRountPoints != null && tempRountPoints.Count() > 0)
                    {
                        // A second clear, so that only the segments built below are left in the
                        // list.
                        ListShapes.Clear();
                        // With n resolved points there are n-1 segments, so a single resolved
                        // point draws nothing.
                        for (var index = 0; index < tempRountPoints.Count - 1; index++)
                        {
                            // The kind of segment is taken from its starting point: a Radian that
                            // is null or 0 gives a straight line.
                            if ((tempRountPoints[index].Radian ?? 0) == 0)
                            {
                                var tempPoint2 = tempRountPoints[index + 1].PointInfo;
                                var tempLine = new BaseLine(tempRountPoints[index].PointInfo, tempPoint2);
                                tempLine.name = AirspaceLineName;
                                tempLine.ShapeColor = color;
                                tempLine.ShapeNameColor = nameColor;
                                ListShapes.Add(tempLine);
                            }
                            else
                            {
                                var tempPoint2 = tempRountPoints[index + 1].PointInfo;
                                BaseArc tempArc = null;

                                Coordinate sourceCoordinate = new Coordinate(tempRountPoints[index].PointInfo.X, tempRountPoints[index].PointInfo.Y);
                                Coordinate targetCoordinate = new Coordinate(tempRountPoints[index + 1].PointInfo.X, tempRountPoints[index + 1].PointInfo.Y);
                                // The arc radius is worked out from the two end coordinates and
                                // the starting point's Radian.
                                double tRadius = CoordinateHelper.CalRadius(sourceCoordinate, targetCoordinate, (double)tempRountPoints[index].Radian);

                                // Clockwise draws from the current point to the next one. Any
                                // other flag, null included, swaps the two endpoints.
                                if (tempRountPoints[index].ClockwiseFlag == RotationType.Clockwise)
                                {
                                    tempArc = new BaseArc(tempRountPoints[index].PointInfo, tempPoint2, tRadius);
                                }
                                else
                                {
                                    tempArc = new BaseArc(tempPoint2, tempRountPoints[index].PointInfo, tRadius);
                                }

                                tempArc.name = AirspaceLineName;
                                tempArc.ShapeColor = color;
                                tempArc.ShapeNameColor = nameColor;
                                ListShapes.Add(tempArc);
                            }
                        }
                    }
                    break;
            }

            // Visibility here is checked against this scene's layer set through the mirrored layer
            // ids, whereas the layer setters check the global singleton.
            UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
            UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
        }

        /// <summary>
        /// A ShapeID is assigned only while it is still 0, using this object's hash code, so an
        /// existing id is kept.
        /// </summary>
        public void InitShapeId()
        {
            if (this.ShapeID == 0)
            {
                this.ShapeID = this.GetHashCode();
            }
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            // Sends the given object to the AirspaceLineInfo save endpoint; no Verify call is made
            // here.
            return HttpSaveDataHelper.SaveData<T>(data, "AirspaceLineInfo");
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always succeeds with an empty message.
        /// </summary>
        public bool Verify(out string msg)
        {
            msg = "";
            return true;
        }

        /// <summary>
        /// Only AirSpaceData sources are handled; any other source, or null, does nothing.
        /// </summary>
        public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            if (source != null && source is AirSpaceData)
            {
                var scene = source as AirSpaceData;
                var oldAirSpaceLine = scene.AirspaceLines.Where(w => w.Key == Key).FirstOrDefault();

                if (operate == OperateType.Add)
                {
                    // A new line goes into the scene list and onto the canvas, and is then
                    // selected.
                    scene.AirspaceLines.Add(this);
                    dc.AppendShape(new List<BaseShape>() { this });
                    UpdateSelect(true, true);
                    UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    // The record is removed from the scene list, and its ShapeID from the canvas.
                    scene.AirspaceLines.Remove(this);
                    dc.DeleteShape(ShapeID);
                }
                else if (operate == OperateType.Cancel)
                {
                    // Cancel only undoes a record that was itself new: it is taken off the canvas
                    // and out of the scene. Other states are left alone.
                    if (state == StateType.Add)
                    {
                        dc.DeleteShape(ShapeID);
                        scene.AirspaceLines.Remove(this);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // Modify redraws from the scene's current points, then puts the shape back and
                    // selects it.
                    dc.DeleteShape(ShapeID);
                    // The rebuild uses the scene's current points, so moved or deleted points show
                    // up in the redrawn shape.
                    InitPoint(scene, scene.PointInfos, AirspaceLineName, ShapeColor, ShapeNameColor);

                    dc.AppendShape(new List<BaseShape>() { this });
                    UpdateSelect(true, true);
                    UpdateShapeSelect(true);
                }
            }

        }

        /// <summary>
        /// Gives the closest approach point among the child shapes, measured with
        /// CoordinateHelper.GetDistance. Children that return null are skipped, and if every child
        /// returns null the result is null. With no children the base class decides.
        /// </summary>
        public override BasePoint GetApproach(BasePoint pt)
        {
            BasePoint nearest = null;
            double minDistance = double.MaxValue;
            if (ListShapes?.Count > 0)
            {
                foreach (var shape in ListShapes)
                {
                    var approach = shape.GetApproach(pt);
                    if (approach != null)
                    {
                        double distance = CoordinateHelper.GetDistance(approach.X, approach.Y, pt.X, pt.Y);
                        if (minDistance > distance)
                        {
                            nearest = approach;
                            minDistance = distance;
                        }
                    }
                }

                return nearest;
            }
            else
            {
                return base.GetApproach(pt);
            }
        }

        /// <summary>
        /// A factory method that leaves this instance untouched. For AirSpaceData the name is
        /// numbered by GetMaxId and default layers are picked. For any other input the name uses
        /// this instance's hash code and no layers are set.
        /// </summary>
        public AirSpaceLineInfo Add(IBaseDal mapData)
        {
            var airportData = mapData as AirSpaceData;
            if (airportData != null)
            {
                AirSpaceLineInfo result = new AirSpaceLineInfo();
                result.AirspaceLineName = string.Format("NewLine{0}", GetMaxId(airportData));
                result.State = StateType.Add;
                result.LinePoints = new List<LinePoint>();
                result.LineTypeClosureInfo = new LineTypeClosureInfo();
                result.AirspaceLineType = SyleNo.PlotMap.Common.Enum.AirspaceLineType.LinePoint;

                //找一个默认LabelLayer
                var tempNameLayer = airportData?.LayerInfos?.Cast<AirspaceLayerInfo>()?.Where(t => t.LayerType == LayerRelationTypeEnum.RuleLayer
                || t.LayerType == LayerRelationTypeEnum.SmpNameRuleLayer
                || t.LayerType == LayerRelationTypeEnum.MarginalRuleLayer)?.ToList();

                // The first layer in LayerInfos order whose type is RuleLayer, SmpNameRuleLayer or
                // MarginalRuleLayer becomes the label layer.
                var tempNameLayerDefault = tempNameLayer?.FirstOrDefault() != null ? tempNameLayer?.FirstOrDefault() : null;
                if (tempNameLayerDefault != null)
                {
                    // Assigning through the setter also turns on name display and copies the layer
                    // id into nameLayer.
                    result.LabelLayer = tempNameLayerDefault;
                }

                //找一个默认PositionLayer
                var tempLocationLayer = airportData?.LayerInfos?.Cast<AirspaceLayerInfo>()?.Where(t => t.LayerType == LayerRelationTypeEnum.RuleLayer
                || t.LayerType == LayerRelationTypeEnum.SmpDotRuleLayer
                || t.LayerType == LayerRelationTypeEnum.MarginalDotRuleLayer)?.ToList();

                // The position layer may be RuleLayer, SmpDotRuleLayer or MarginalDotRuleLayer, so
                // a single RuleLayer can end up as both label and position layer.
                var tempLocationLayerDefault = tempLocationLayer?.FirstOrDefault() != null ? tempLocationLayer?.FirstOrDefault() : null;
                if (tempLocationLayerDefault != null)
                {
                    result.PositionLayer = tempLocationLayerDefault;
                }
                return result;
            }
            else
            {
                // The null layers still go through the setters, which leave the copied layer ids
                // alone but refresh visibility.
                AirSpaceLineInfo result = new AirSpaceLineInfo()
                {
                    AirspaceLineName = string.Format("NewLine{0}", GetHashCode()),
                    State = StateType.Add,
                    AirspaceLineType = SyleNo.PlotMap.Common.Enum.AirspaceLineType.LinePoint,
                    LinePoints = new List<LinePoint>(),
                    LineTypeClosureInfo = new LineTypeClosureInfo(),
                    LabelLayer = null,
                    PositionLayer = null
                };

                return result;
            }

        }

        /// <summary>
        /// 获取自动生成ID
        /// </summary>
        /// <returns></returns>
        private int GetMaxId(AirSpaceData airPortData)
        {
            // With no lines in the scene the number is 1.
            int newAirspaceLineId = 1;

            if (airPortData?.AirspaceLines?.Count > 0)
            {
                var data = airPortData.AirspaceLines.Where(w => w.AirspaceLineId != null);
                int curMaxAirspaceLineId = 0;
                if (data != null && data.Count() > 0)
                {
                    // A maximum is taken only when at least one line with an id has a name
                    // starting with NewLine, ignoring case. The maximum then covers every line
                    // with an id, and a name that does not parse counts as 0.
                    if (data.Where(w => w.AirspaceLineName.ToUpper().StartsWith("NewLine".ToUpper())).Any())
                    {
                        curMaxAirspaceLineId = data.Max(m =>
                      {
                          int.TryParse(m.AirspaceLineName.ToUpper().Replace("NewLine".ToUpper(), ""), out int lineNumber);

                          return lineNumber;
                      });
                    }
                  
                }

                // Example: lines with ids named NewLine3, NewLine7 and Alpha give a maximum of 7,
                // and with two lines in Add state the result is 7+2+1 = 10.
                var newCount = airPortData.AirspaceLines.Where(w => w.State == StateType.Add).Count();
                newAirspaceLineId = curMaxAirspaceLineId + newCount + 1;
            }

            return newAirspaceLineId;
        }

        /// <summary>
        /// For LinePoint routes the centre is the mean of all point coordinates; other types use
        /// the closure centre. A LinePoint route with no points, or closure info that is missing,
        /// gives null.
        /// </summary>
        public override BasePoint GetCenter()
        {
            if (AirspaceLineType != null && AirspaceLineType == SyleNo.PlotMap.Common.Enum.AirspaceLineType.LinePoint)
            {
                if (LinePoints?.Count() > 0)
                {
                    double x = 0;
                    double y = 0;

                    int i;
                    for (i = 0; i < LinePoints.Count; i++)
                    {
                        // An unresolved point adds 0 yet still counts in the divisor. For example,
                        // (10,0), (20,0) and one unresolved point give (10,0).
                        x = x + (LinePoints[i]?.PointInfo?.PointX ?? 0);
                        y = y + (LinePoints[i]?.PointInfo?.PointY ?? 0);
                    }
                    x /= LinePoints.Count;
                    y /= LinePoints.Count;

                    var center = new BasePoint(x, y);
                    return center;
                }
            }
            else
            {
                if (LineTypeClosureInfo != null)
                {
                    var center = new BasePoint(LineTypeClosureInfo.AirspacePointX ?? 0, LineTypeClosureInfo.AirspacePointY ?? 0);
                    return center;
                }
            }

            return null;
        }

        /// <summary>
        /// A shallow copy only, so its lists, layers and points are shared with this instance.
        /// </summary>
        public object CloneTest()
        {
            return MemberwiseClone();
        }
    }
}
