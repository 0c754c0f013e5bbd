/*
 * Models an airspace area on the plot map as a composite shape whose drawable pieces are rebuilt
 * from data. In Geometry mode the pieces come from an ordered list of route points matched against
 * the airspace point collection; in any other mode they come from one sector description.
 * InitPoint clears ListShapes, refills it with lines, arcs or a circle in the colours passed in,
 * and then sets location and name visibility from the layers present in the map data. The position
 * and label layer setters copy the layer id and name into the inherited locationLayer and
 * nameLayer and refresh visibility at once. ModifyToSource keeps the owning AirSpaceData list and
 * the DrawCore canvas in step for add, delete, cancel and modify edits, and Add with GetMaxId
 * produces a new unsaved area with a numbered default name.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 区域图形，可能是扇形，可能是面，看mapType
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [Description("面")]
    public class PlaneMapInfo : UnionShape, IBaseDal, ICloneable, IRefreshSource
    {
        #region 键值对
        /// <summary>
        /// Serialised as "mapGraphType" and defaults to Geometry. InitPoint and GetCenter take the
        /// route-point path only for Geometry and the sector path for every other value, including
        /// null.
        /// </summary>
        [JsonProperty("mapGraphType")]
        public MapType? MapType { get; set; } = SyleNo.PlotMap.Common.Enum.MapType.Geometry;
        #endregion

        /// <summary>
        /// ShapeID is assigned here from the hash code, so the shape already has a non-zero id
        /// before deserialisation sets MapId. The base flags mark it as an airspace shape with draw
        /// order 10.
        /// </summary>
        public PlaneMapInfo()
        {
            InitShapeId();
            bAirspace = true;
            bOrder = 10;
            classType = ClassifyShapeType.AIRSPACE;
        }
        [JsonIgnore]
        public virtual string Key => mapId?.ToString();
        [JsonIgnore]
        public virtual string Value => MapName;

        private int? mapId;
        [JsonProperty("mapId")]
        public int? MapId
        {
            get => mapId;
            // InitShapeId only writes ShapeID while it is still 0, so setting MapId normally
            // leaves the id chosen in the constructor unchanged.
            set
            {
                mapId = value;
                InitShapeId();
            }
        }

        [JsonProperty("mapName")]
        public string MapName { get; set; }

        /// <summary>
        /// RouteId
        /// </summary>
        [JsonProperty("routeId")]
        [Description("routeId")]
        public int? RouteId { get; set; }

        /// <summary>
        /// 地图绘制用图形
        /// </summary>
        [JsonProperty("boundaryIconUrl")]
        [Description("图标")]
        public string RouteIconUrl { get; set; }

        /// <summary>
        /// 名称颜色
        /// </summary>
        [JsonProperty("mapNameColor")]
        [Description("文字颜色")]
        public string NameColor
        {
            // The colour is stored as an int in the inherited ShapeNameColor, and this string view
            // is converted on every read and write.
            get => ColorHelper.IntToStringColor(this.ShapeNameColor);
            set
            {
                // A null or empty colour string falls back to Silver instead of leaving the
                // previous colour in place.
                if (string.IsNullOrEmpty(value))
                {
                    this.ShapeNameColor = ColorHelper.ColorToInt(System.Drawing.Color.Silver);
                }
                else
                {
                    this.ShapeNameColor = ColorHelper.ColorToInt(value);
                }
            }
        }

        /// <summary>
        /// 位置颜色
        /// </summary>
        [JsonProperty("mapColor")]
        [Description("位置颜色")]
        public string LineColor
        {
            // This is a string view over the inherited ShapeColor int, which InitPoint's callers
            // pass back in as the outline colour.
            get => ColorHelper.IntToStringColor(this.ShapeColor);
            set
            {
                // A null or empty colour string falls back to Silver, the same as for NameColor.
                if (string.IsNullOrEmpty(value))
                {
                    this.ShapeColor = ColorHelper.ColorToInt(System.Drawing.Color.Silver);
                }
                else
                {
                    this.ShapeColor = ColorHelper.ColorToInt(value);
                }
            }
        }

        private BaseLayer _positionLayer;
        /// <summary>
        /// 位置图层
        /// </summary>
        [JsonProperty("locationLayerResponse")]
        [Description("位置图层")]
        public BaseLayer PositionLayer
        {
            get => _positionLayer;
            set
            {
                // When the new layer is null, locationLayer keeps its previous id and name, but
                // visibility is still recomputed below.
                _positionLayer = value;
                if (value != null)
                {
                    // A layer without a LayerId is recorded as -1.
                    locationLayer.LayerID = value.LayerId != null ? value.LayerId.GetValueOrDefault() : -1;
                    locationLayer.LayerName = value.LayerName;
                }
                // Visibility is checked against the global map layers. It uses the BaseLayer
                // object just assigned, not locationLayer.
                bool isShow = PlotMapSingleton.Instance.IsContainLayer(this.PositionLayer);
                this.UpdateLocationShow(isShow);
            }
        }

        private BaseLayer _labelLayer;
        /// <summary>
        /// 文字图层
        /// </summary>
        [JsonProperty("nameLayerResponse")]
        [Description("文字图层")]
        public BaseLayer LabelLayer
        {
            get => _labelLayer;
            set
            {
                _labelLayer = value;
                if (value != null)
                {
                    // Assigning a non-null label layer switches name display on. Clearing the
                    // layer does not switch it off, so only the visibility update below hides it.
                    bShowName = true;
                    nameLayer.LayerID = value.LayerId != null ? value.LayerId.GetValueOrDefault() : -1;
                    nameLayer.LayerName = value.LayerName;
                }
                bool isShow = PlotMapSingleton.Instance.IsContainLayer(this.LabelLayer);
                this.UpdateNameShow(isShow);
            }
        }

        [JsonIgnore]
        public StateType State { get; set; }

        /// <summary>
        /// 扇形信息
        /// </summary>
        [JsonProperty("mapBoundarySector")]
        [Description("扇形组成面信息数据")]
        public AirspaceMapBoundarySector MapBoundarySector { get; set; }

        /// <summary>
        /// 航线点信息
        /// </summary>
        [JsonProperty("airspaceLinePointList")]
        [Description("航线点信息")]
        public List<LinePoint> RountPoints { get; set; }

        public object Clone()
        {
            PlaneMapInfo clone = (PlaneMapInfo)base.MemberwiseClone();
            this.Copy(clone);
            // A null layer stays null in the clone. Assigning through the setters
            // also refreshes the clone's visibility.
            clone.LabelLayer = LabelLayer.Clone<BaseLayer>();
            // Each route point is cloned one by one so the clone does not share LinePoint objects
            // with the source. With no points, the clone keeps the reference copied by
            // MemberwiseClone.
            clone.PositionLayer = PositionLayer.Clone<BaseLayer>();
            if (RountPoints?.Count > 0)
            {
                List<LinePoint> cloneRountPoints = new List<LinePoint>();
                RountPoints.ForEach(f => {
                    cloneRountPoints.Add(f.Clone<LinePoint>());
                });
                clone.RountPoints = cloneRountPoints;
            }
            return clone;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="node">节点</param>
        /// <returns>是否成功</returns>
        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        /// <param name="objs">节点集合</param>
        /// <returns>是否成功</returns>
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 获取数据
        /// </summary>
        /// <typeparam name="T">返回的对象类型</typeparam>
        /// <param name="key">主键</param>
        /// <returns>要返回的结果</returns>
        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 根据条件查询数据列表
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always accepts the area, with an empty message.
        /// </summary>
        public virtual bool Verify(out string msg)
        {
            msg = "";
            return true;
        }


        /// <summary>
        /// 初始化位置数据
        /// </summary>
        /// <param name="baseMapData"></param>
        /// <param name="pointInfos"></param>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            // Cleared first so that repeated calls, such as every Modify in ModifyToSource,
            // rebuild the outline instead of appending to it.
            this.ListShapes.Clear();
            if (MapType == SyleNo.PlotMap.Common.Enum.MapType.Geometry)
            {
                List<LinePoint> tempRountPoints = new List<LinePoint>();
                if (this.RountPoints != null && this.RountPoints.Count > 0)
                {
                    // Points are walked in SeqNo order. Points whose AirspacePointId matches no
                    // airspace point in pointInfos are dropped, so a gap closes into one straight
                    // edge or arc between its neighbours.
                    this.RountPoints.OrderBy(o => o.SeqNo).ToList().ForEach(f => {
                        // Route points are matched by AirspacePointId to PointId. A match that is
                        // not an AirSpacePointInfo is dropped in the same way as a missing one.
                        var tempPoint = pointInfos.Where(w => f.AirspacePointId != null && w.PointId == f.AirspacePointId).FirstOrDefault();
                        if (tempPoint is AirSpacePointInfo)
                        {
                            f.PointInfo = tempPoint as AirSpacePointInfo;
                            tempRountPoints.Add(f);
                        }
                    });
                }
                // At least two matched points are needed. With fewer, no shapes are built in
                // Geometry mode and only the visibility update runs.
                if (tempRountPoints?.Count() > 1)
                {
                    LinePoint firstPoint = null;
                    LinePoint lastPoint = null;
                    // Each point i draws the edge to point i+1, and the loop stops before the last
                    // point. For sorted points A, B, C this gives A→B and B→C, and the closing
                    // step below adds C→A.
                    for (int i = 0; i < tempRountPoints.Count; i++)
                    {
                        if (i == tempRountPoints.Count - 1) break;
                        if (tempRountPoints[i].PointInfo == null)
                        {
                            continue;
                        }

                        // The first point that has position data is kept as the start of the
                        // closing edge.
                        firstPoint = firstPoint ?? tempRountPoints[i];

                        // A Radian of 0 on a point means the edge leaving it is a straight line.
                        // Any other value makes that edge an arc.
                        if (tempRountPoints[i].Radian == 0.0)
                        {
                            AirSpacePointInfo endAirSpacePointInfo = tempRountPoints[i + 1].PointInfo;
                            while (endAirSpacePointInfo == null)
                            {
                                i++;
                                endAirSpacePointInfo = tempRountPoints[i + 1].PointInfo;
                                if (i == tempRountPoints.Count - 1) break;
                            }
                            // The edge's end point is recorded so that, after the loop, lastPoint
                            // is the final vertex that the closing edge leaves from.
                            lastPoint = tempRountPoints[i + 1];
                            BaseLine baseLine = new BaseLine(tempRountPoints[i].PointInfo, endAirSpacePointInfo);
                            baseLine.name = this.MapName;
                            baseLine.ShapeColor = color;
                            baseLine.ShapeNameColor = nameColor;
                            this.ListShapes.Add(baseLine);
                        }
                        else
                        {
                            AirSpacePointInfo endAirSpacePointInfo = tempRountPoints[i + 1].PointInfo;
                            while (endAirSpacePointInfo == null)
                            {
                                i++;
                                endAirSpacePointInfo = tempRountPoints[i + 1].PointInfo;
                                if (i == tempRountPoints.Count - 1) break;
                            }
                            lastPoint = tempRountPoints[i + 1];
                            BaseArc baseArc = null;
                            Coordinate startCoor = new Coordinate(tempRountPoints[i].PointInfo.X, tempRountPoints[i].PointInfo.Y);
                            Coordinate endCoor = new Coordinate(tempRountPoints[i + 1].PointInfo.X, tempRountPoints[i + 1].PointInfo.Y);
                            // The radius is derived by CoordinateHelper from the chord between the
                            // two endpoints and this point's Radian.
                            double radius = CoordinateHelper.CalRadius(startCoor, endCoor, tempRountPoints[i].Radian.GetValueOrDefault());

                            // The arc endpoints are passed in travel order for clockwise edges.
                            // For any other flag they are swapped, so a counter-clockwise edge
                            // from P to Q is built as the arc from Q to P.
                            if (tempRountPoints[i].ClockwiseFlag == RotationType.Clockwise)
                            {
                                baseArc = new BaseArc(tempRountPoints[i].PointInfo, endAirSpacePointInfo, radius);
                            }
                            else
                            {
                                // The end point object here is endAirSpacePointInfo, while the
                                // radius above was computed from the coordinates of point i+1.
                                baseArc = new BaseArc(endAirSpacePointInfo, tempRountPoints[i].PointInfo, radius);
                            }

                            baseArc.name = this.MapName;
                            baseArc.ShapeColor = color;
                            baseArc.ShapeNameColor = nameColor;
                            this.ListShapes.Add(baseArc);
                        }
                    }
                    // The closing edge takes its shape from lastPoint's Radian and ClockwiseFlag.
                    // This treats the last vertex's edge as the one returning to the first vertex,
                    // and applies the same straight-or-arc and clockwise swap rules as the loop.
                    if (firstPoint?.PointInfo != null)
                    {
                        if (lastPoint?.PointInfo != null && tempRountPoints.Count > 0)
                        {
                            if (lastPoint.Radian == 0.0)
                            {
                                BaseLine closingLine = new BaseLine(lastPoint.PointInfo, firstPoint.PointInfo);
                                closingLine.name = this.MapName;
                                closingLine.ShapeColor = color;
                                closingLine.ShapeNameColor = nameColor;
                                this.ListShapes.Add(closingLine);
                            }
                            else
                            {
                                BaseArc resultArc = null;
                                Coordinate startCoor = new Coordinate(lastPoint.PointInfo.X, lastPoint.PointInfo.Y);
                                Coordinate endCoor = new Coordinate(firstPoint.PointInfo.X, firstPoint.PointInfo.Y);
                                double radius = CoordinateHelper.CalRadius(startCoor, endCoor, lastPoint.Radian.GetValueOrDefault());

                                if (lastPoint.ClockwiseFlag == RotationType.Clockwise)
                                {
                                    resultArc = new BaseArc(lastPoint.PointInfo, firstPoint.PointInfo, radius);
                                }
                                else
                                {
                                    resultArc = new BaseArc(firstPoint.PointInfo, lastPoint.PointInfo, radius);
                                }
                                resultArc.name = this.MapName;
                                resultArc.ShapeColor = color;
                                resultArc.ShapeNameColor = nameColor;
                                this.ListShapes.Add(resultArc);
                            }
                        }
                    }
                }
            }
            else
            {
                // Sector mode. Without a MapBoundarySector nothing is drawn, but visibility is
                // still updated below.
                if (this.MapBoundarySector != null)
                {
                    double centerX = MapBoundarySector.AirspacePointX.GetValueOrDefault();
                    double centerY = MapBoundarySector.AirspacePointY.GetValueOrDefault();
                    double radius = MapBoundarySector.Radius.GetValueOrDefault();
                    // A missing rotation flag is treated as clockwise.
                    var rotation = MapBoundarySector.ClockwiseFlag == null ? RotationType.Clockwise : MapBoundarySector.ClockwiseFlag.GetValueOrDefault();
                    float startAngle = MapBoundarySector.StartAngle.GetValueOrDefault();
                    float endAngle = MapBoundarySector.EndAngle.GetValueOrDefault();
                    // The sweep is end minus start in degrees. For example, start 30 and end 300
                    // give 270.
                    float tempAngle = endAngle - startAngle;
                    if (Math.Abs(tempAngle) >= 0)
                    {
                        // A sweep that is a whole multiple of 360 is drawn as a full circle. This
                        // includes a sweep of 0, where start and end are equal.
                        if (Math.Abs(tempAngle) % 360 == 0)
                        {
                            BaseCircle baseCircle = new BaseCircle(new BasePoint(centerX, centerY), radius);
                            baseCircle.name = this.MapName;
                            baseCircle.ShapeColor = color;
                            baseCircle.ShapeNameColor = nameColor;
                            this.ListShapes.Add(baseCircle);
                        }
                        else
                        {
                            // The arc endpoints are projected from the centre at radius length
                            // along the start and end angles.
                            Coordinate startCoor = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(centerX, centerY), startAngle, radius);
                            Coordinate endCoor = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(centerX, centerY), endAngle, radius);

                            BaseArc baseArc;
                            if (rotation == RotationType.Clockwise)
                            {
                                baseArc = new BaseArc(new BasePoint(startCoor.X, startCoor.Y), new BasePoint(endCoor.X, endCoor.Y), radius);
                            }
                            else
                            {
                                // For counter-clockwise rotation the sweep is measured the other
                                // way and the endpoints are swapped. With start 30 and end 300
                                // this gives -270, which is normalised to 90 below.
                                tempAngle = startAngle - endAngle;
                                baseArc = new BaseArc(new BasePoint(endCoor.X, endCoor.Y), new BasePoint(startCoor.X, startCoor.Y), radius);
                            }
                            if (tempAngle < 0)
                            {
                                tempAngle = tempAngle + 360.0f;
                            }
                            // The normalised sweep picks the arc side. With start 30 and end 300,
                            // clockwise gives 270, so bSmallArc is false and the large arc is
                            // drawn; counter-clockwise gives 90, so bSmallArc is true.
                            if (tempAngle > 180)
                            {
                                baseArc.bSmallArc = false;
                            }
                            else
                            {
                                baseArc.bSmallArc = true;
                            }
                            baseArc.name = this.MapName;
                            baseArc.ShapeColor = color;
                            baseArc.ShapeNameColor = nameColor;
                            this.ListShapes.Add(baseArc);
                            // The two radius lines from each arc end to the centre close the arc
                            // into a pie-slice outline. Unlike the arc, they are given no name.
                            BaseLine line1 = new BaseLine(new BasePoint(startCoor.X, startCoor.Y), new BasePoint(centerX, centerY));
                            line1.ShapeColor = color;
                            line1.ShapeNameColor = nameColor;
                            this.ListShapes.Add(line1);
                            BaseLine line2 = new BaseLine(new BasePoint(endCoor.X, endCoor.Y), new BasePoint(centerX, centerY));
                            line2.ShapeColor = color;
                            line2.ShapeNameColor = nameColor;
                            this.ListShapes.Add(line2);
                        }
                    }
                }
            }
            // Visibility is taken from the layers in the passed map data, using the locationLayer
            // and nameLayer ids that the layer setters wrote.
            this.UpdateLocationShow(baseMapData.IsContainLayer(this.locationLayer));
            this.UpdateNameShow(baseMapData.IsContainLayer(this.nameLayer));
        }

        public void InitShapeId()
        {
            // The id is only generated while ShapeID is still 0, so an id given earlier is kept.
            // DrawCore deletes shapes by this id.
            if (ShapeID == 0)
            {
                ShapeID = this.GetHashCode();
            }
        }

        /// <summary>
        /// 获取中心点
        /// </summary>
        /// <returns></returns>
        public override BasePoint GetCenter()
        {
            if (MapType == SyleNo.PlotMap.Common.Enum.MapType.Geometry)
            {
                // PointInfo on each route point is filled in by InitPoint. Points without it add 0
                // to the sums but still count in the divisor.
                var rountPoints = this.RountPoints;
                if (rountPoints == null || rountPoints?.Count <= 0)
                {
                    return null;
                }
                double centerXNum = 0, centerYNum = 0;
                rountPoints.ForEach(f => {
                    centerXNum += (f.PointInfo?.PointX ?? 0);
                    centerYNum += (f.PointInfo?.PointY ?? 0);
                });
                // This is the plain mean of the vertices. For (0,0), (10,0) and (10,10) it gives
                // (6.67, 3.33), not the area centroid.
                return new MapCore.BasePoint() { X = centerXNum / rountPoints.Count, Y = centerYNum / rountPoints.Count };
            }
            else
            {
                // In sector mode the centre is the sector's centre point, or (0,0) when no sector
                // is set.
                return new BasePoint(this.MapBoundarySector?.AirspacePointX.GetValueOrDefault() ?? 0, this.MapBoundarySector?.AirspacePointY.GetValueOrDefault() ?? 0);
            }
        }

        /// <summary>
        /// 当作地图时执行的操作
        /// </summary>
        /// <typeparam name="T">源</typeparam>
        /// <param name="source">区域信息</param>
        /// <param name="state">改变的数据状态</param>
        /// <param name="dc"></param>
        public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // The call has an effect only when the source is an AirSpaceData, and does nothing for
            // any other source type.
            if (source != null && source is AirSpaceData)
            {
                var airportData = source as AirSpaceData;
                var editPlaneMap = airportData.PlaneMapInfos.Where(w => w.Key == this.Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    // The area is added to both the data list and the canvas, then selected, so it
                    // shows as the current edit.
                    airportData.PlaneMapInfos.Add(this);
                    dc.AppendShape(new List<BaseShape> { this });
                    UpdateSelect(true);
                    this.UpdateShapeSelect();
                }
                else if (operate == OperateType.Delete)
                {
                    airportData.PlaneMapInfos.Remove(this);
                    // The shape is removed from the canvas by ShapeID, which is why the id is
                    // fixed when the object is constructed.
                    dc.DeleteShape(this.ShapeID);
                }
                else if (operate == OperateType.Cancel)
                {
                    // Cancelling a temporary area discards it from both the map and the data,
                    // because it was never saved.
                    if (state == StateType.Add)
                    {
                        dc.DeleteShape(this.ShapeID);
                        airportData.PlaneMapInfos.Remove(this);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // The old drawing is removed first. InitPoint then rebuilds ListShapes from
                    // the current points and colours, and the shape is drawn again under the same
                    // ShapeID.
                    dc.DeleteShape(this.ShapeID);
                    InitPoint(airportData, airportData.PointInfos, this.MapName, this.ShapeColor, this.ShapeNameColor);
                    dc.AppendShape(new List<BaseShape> { this });
                    UpdateSelect(true);
                    this.UpdateShapeSelect();
                }
            }
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="mapData"></param>
        /// <returns></returns>
        public PlaneMapInfo Add(IBaseDal mapData)
        {
            // This returns a new area and leaves the current instance unchanged.
            var airPortData = mapData as AirSpaceData;
            if (airPortData != null)
            {
                PlaneMapInfo editAreaMap = new PlaneMapInfo();
                editAreaMap.MapName = string.Format($"NewMap{GetMaxId(airPortData)}");
                editAreaMap.State = StateType.Add;
                // The first layer of the map data becomes both the label layer and the position
                // layer. Its setters update layer ids and visibility.
                var layer = airPortData?.LayerInfos?.FirstOrDefault();
                if (layer != null)
                {
                    editAreaMap.LabelLayer = layer;
                    editAreaMap.PositionLayer = layer;
                }
                return editAreaMap;
            }
            else
            {
                return new PlaneMapInfo
                {
                    MapName = string.Format($"NewMap{this.GetHashCode()}"),
                    State = StateType.Add
                };
            }
        }

        /// <summary>
        /// 获取新的ID
        /// </summary>
        /// <param name="airPortData">区域数据</param>
        /// <returns></returns>
        private int GetMaxId(AirSpaceData airPortData)
        {
            // The id stays 1 when the data has no airspace points, whatever areas already exist.
            int newId = 1;
            {
                //获取面最大ID
                if (airPortData?.PointInfos?.Count > 0)
                {
                    // Only saved areas, those with a MapId, are scanned for existing "NewMap"
                    // numbers.
                    var mapInfos = airPortData.PlaneMapInfos.Where(w => w.mapId != null);
                    int realMax = 0;
                    if (mapInfos != null && mapInfos.Count() > 0)
                    {
                        // The prefix test ignores case. Once any saved name matches, the maximum
                        // is taken over every saved area, and names whose remainder does not parse
                        // as an integer count as 0.
                        if (mapInfos.Where(w => w.MapName.ToUpper().StartsWith("NewMap".ToUpper())).Any())
                        {
                            realMax = mapInfos
                                .Max(m => {
                                    int tempResult = 0;
                                    Int32.TryParse(m.MapName.ToUpper().Replace("NewMap".ToUpper(), ""), out tempResult);
                                    return tempResult;
                                });
                        }
                    }
                    //获取编辑数据中最大
                    var tempCount = airPortData.PlaneMapInfos.Where(w => w.State == StateType.Add).Count();
                    // Unsaved areas in state Add are counted on top of the highest saved number.
                    // For example, a saved "NewMap3" plus one pending new area gives 3 + 1 + 1 =
                    // 5, so the name is "NewMap5".
                    newId = realMax + tempCount + 1;
                }
            }
            return newId;
        }
    }
}
