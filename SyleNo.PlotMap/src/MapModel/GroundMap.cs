/*
 * Builds a ground surface as a DgPlane whose child shapes are drawn on the map. InitData fills
 * listShapes from LineType: one circle, one sector arc or one rectangle from LineClosure, or
 * otherwise a closed ring of lines and arcs through airport points, and it then sets visibility
 * from the airport's layers. The layer properties copy their id and name into locationLayer and
 * nameLayer and switch display on or off. ModifyToSource keeps AirPortData.GroundMaps and the
 * DrawCore canvas in step for add, delete, cancel and modify. Clone gives the copy its own layers,
 * closure and point list.
 */
using SyleNo.PlotMap.MapModel.AirPort;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;
using MapCore;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 面
    /// </summary>
    [Description("面")]
    [System.Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [ApiName(DefaultApiName = "DgPlane", SaveApiName = "SaveOrUpdateDrawLineMap", DeleteApiName = "DeleteDrawLineMap", PrimaryKey = "id")]
    public class GroundMap : DgPlane
    {
        /// <summary>
        /// Backing field for PositionLayer; setting it also updates locationLayer, which InitData
        /// checks against the airport.
        /// </summary>
        private BaseLayer _positionLayer = null;
        [Description("位置图层")]
        [JsonProperty("locationLayer")]
        public BaseLayer PositionLayer
        {
            get { return _positionLayer; }
            // A layer with no LayerId stores -1, which turns location display off. Assigning null
            // leaves locationLayer as it was, so visibility then follows the id already stored
            // there.
            set
            {
                _positionLayer = value;
                if (value != null)
                {
                    this.locationLayer.LayerID = value.LayerId ?? -1;
                    this.locationLayer.LayerName = value.LayerName;
                }
                UpdateLocationShow(((locationLayer?.LayerID ?? -1) != -1));
            }
        }

        /// <summary>
        /// Gives an empty string rather than null when no position layer is set.
        /// </summary>
        [JsonIgnore]
        public virtual string PositionLayerName
        {
            get
            {
                return _positionLayer?.LayerName ?? "";
            }
        }

        private BaseLayer _labelLayer = null;
        [Description("文字图层")]
        [JsonProperty("nameLayer")]
        public BaseLayer LabelLayer
        {
            get { return _labelLayer; }
            // Same pattern as PositionLayer, but it updates nameLayer and the name display.
            set
            {
                _labelLayer = value;
                if (value != null)
                {
                    this.nameLayer.LayerID = value.LayerId ?? -1;
                    this.nameLayer.LayerName = value.LayerName;
                }
                UpdateNameShow(((nameLayer?.LayerID ?? -1) != -1));
            }
        }

        [JsonIgnore]
        public virtual string LabelLayerName
        {
            get
            {
                return _labelLayer?.LayerName ?? "";
            }
        }

        /// <summary>
        /// Always 2 for this type and still written to JSON, so it is sent to the server with every
        /// save.
        /// </summary>
        [JsonProperty("surfaceType")]
        public override int? SurfaceType => 2;

        /// <summary>
        /// Both layer ids start at -1, so a new instance has no layer and shows neither its name
        /// nor its location until a layer is assigned.
        /// </summary>
        public GroundMap()
        {
            classType = ClassifyShapeType.ground;
            bOrder = 5;
            locationLayer = new MapCore.LayerInfo() { LayerID = -1 };
            nameLayer = new MapCore.LayerInfo() { LayerID = -1 };
            InitShapeId();
        }

        /// <summary>
        /// Must run before drawing and again after any geometry edit, because listShapes is cleared
        /// and rebuilt on each call, so repeat calls do not pile up shapes.
        /// </summary>
        public void InitData(MapModel.AirPort.AirPortData airport)
        {
            if (listShapes == null)
            {
                listShapes = new List<BaseShape>();
            }
            listShapes.Clear();
            // For the closed types below, a null LineClosure uses return and skips the visibility
            // update at the end, while the other early exits use break and still reach it.
            switch (this.LineType)
            {
                case PlaneType.圆:
                    {
                        if (this.LineClosure == null)
                        {
                            return;
                        }
                        // Missing X, Y or radius become 0, so an empty closure gives a zero-radius
                        // circle at the origin.
                        var pt = new BasePoint(this.LineClosure.PointX ?? 0, this.LineClosure.PointY ?? 0);
                        var radius = this.LineClosure.LengthRadius ?? 0;
                        var circle = new BaseCircle(pt, radius);
                        circle.name = PlaneName;
                        this.listShapes.Add(circle);
                        break;
                    }
                    
                case PlaneType.扇形:
                    {
                        if (this.LineClosure == null)
                        {
                            return;
                        }
                        var pX = this.LineClosure.PointX ?? 0;
                        var pY = this.LineClosure.PointY ?? 0;
                        var radiu = this.LineClosure.LengthRadius ?? 0;
                        var centrAngle = this.LineClosure.CentralAngle ?? 0;
                        var angle = this.LineClosure.Angle ?? 0;
                        var flag = this.LineClosure.ClockwiseFlag ?? RotationType.anticlockwise;
                        // A central angle must lie strictly between 0 and 360; 0, 360 or anything
                        // outside that range leaves the plane with no child shape.
                        if (centrAngle <= 0 || centrAngle >= 360)
                        {
                            break;
                        }
                        // The end point lies on the circle at Angle. The start point is
                        // CentralAngle further round: added when clockwise, subtracted when
                        // anticlockwise, as in DgPlane. For example, Angle 30, CentralAngle 90 and
                        // clockwise gives a start at 120.
                        var endCoordinate = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(pX, pY), angle, radiu);
                        Coordinate startCoordinate = null;
                        BaseArc curve = null;
                        if (flag == RotationType.Clockwise)
                        {
                            startCoordinate = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(pX, pY), angle + centrAngle, radiu);
                            // Clockwise passes the points in the order (end, start) and
                            // anticlockwise in the order (start, end). This keeps the two cases
                            // sweeping in opposite directions.
                            curve = new BaseArc(new BasePoint(endCoordinate.X, endCoordinate.Y), new BasePoint(startCoordinate.X, startCoordinate.Y), radiu);
                        }
                        else
                        {
                            startCoordinate = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(pX, pY), angle - centrAngle, radiu);
                            curve = new BaseArc(new BasePoint(startCoordinate.X, startCoordinate.Y), new BasePoint(endCoordinate.X, endCoordinate.Y), radiu);
                        }

                        // A sweep over 180 degrees needs the large arc, so 270 sets bSmallArc
                        // false and 90 sets it true.
                        if (centrAngle > 180)
                        {
                            curve.bSmallArc = false;
                        }
                        else
                        {
                            curve.bSmallArc = true;
                        }
                        curve.name = PlaneName;
                        curve.CenterPt = new BasePoint(pX, pY);
                        this.listShapes.Add(curve);
                        break;
                    }
                    
                case PlaneType.矩形:
                    {
                        if (this.LineClosure == null)
                        {
                            return;
                        }                        
                        var pX = this.LineClosure.PointX ?? 0;
                        var pY = this.LineClosure.PointY ?? 0;
                        var angle = this.LineClosure.Angle ?? 0;
                        var centerPt = new BasePoint(pX, pY);
                        Rectangle rt = null;
                        // Both the length (LengthRadius) and the width must be present, or no
                        // rectangle is made.
                        if (this.LineClosure.LengthRadius == null || this.LineClosure.Width == null)
                        {
                            break;
                        }
                        var signedWidth = this.LineClosure.Width ?? 0;
                        var flag = this.LineClosure.ClockwiseFlag ?? RotationType.anticlockwise;
                        if (flag == RotationType.anticlockwise)
                        {
                            // Anticlockwise flips the sign of the width so the rectangle is drawn on
                            // the other side of the centre line.
                            signedWidth = -signedWidth;
                        }
                        // The plain rectangle is centred on the closure point, with LengthRadius
                        // as its length.
                        rt = new Rectangle(centerPt, signedWidth, this.LineClosure.LengthRadius ?? 0);
                        rt.CENTER_POINT = centerPt;
                        if (this.LineClosure.RectangleType != null)
                        {
                            switch (this.LineClosure.RectangleType)
                            {
                                // The rectangle is lengthened by one width, its centre moves back
                                // half a width against Angle, and its corners are rounded by half
                                // a width. For example, LengthRadius 100, Width 20 and Angle 0
                                // give length 120, a centre 10 along the reversed angle, and
                                // corner radii of 10.
                                case SyleNo.PlotMap.Common.Enum.RectangleType.HalfRectangle:
                                    {
                                        var length = (this.LineClosure.LengthRadius ?? 0) + (this.LineClosure.Width ?? 0);
                                        var pt = new Coordinate(centerPt.X, centerPt.Y);
                                        var baseAngle = this.LineClosure.Angle ?? 0;
                                        var reverseAngle = CoordinateHelper.TransformAngelToNomal(baseAngle + 180);
                                        var width = this.LineClosure.Width ?? 0;
                                        var ptCenter=CoordinateHelper.CalNextCoordinateByAngleInNormal(pt, reverseAngle, width / 2);
                                        rt = new Rectangle(new BasePoint(ptCenter.X, ptCenter.Y), signedWidth, length);
                                        rt.bRadius = true;
                                        rt.CENTER_POINT = new BasePoint(ptCenter.X, ptCenter.Y);
                                        rt.radiusY = (float)((this.LineClosure.Width ?? 0) / 2);
                                        rt.radiusX = (float)((this.LineClosure.Width ?? 0) / 2);
                                        break;
                                    }

                                // Corner radius is half the gap between width and height, so Width
                                // 30 and Height 10 give radius 10. A Height larger than Width
                                // gives a negative radius.
                                case SyleNo.PlotMap.Common.Enum.RectangleType.RoundedRectangle:
                                    {
                                        rt.bRadius = true;
                                        var width = (this.LineClosure.Width ?? 0) - (this.LineClosure.Height ?? 0);
                                        rt.radiusY = (float)(width / 2);
                                        rt.radiusX = (float)(width / 2);
                                        break;
                                    }
                            }
                        }
                        rt.name = PlaneName;
                        // The angle is applied after every variant is built, so half and rounded
                        // rectangles turn the same way as the plain one.
                        rt.Angle = angle;
                        this.listShapes.Add(rt);
                        break;
                    }
                    
                default:
                    // Points are taken in SeqNo order and each is linked to the first non-deleted
                    // airport point with the same PointId. The match, or null, is written back to
                    // the point's PointInfo, and unmatched points are left out of the ring.
                    var tempRountPoints = new List<DgPlanePoint>();
                    LinePoints?.OrderBy(o => o.SeqNo)?.ToList()?.ForEach(f =>
                    {
                        var temp = airport.PointInfos?.Where(w => w.State != StateType.Delete && w.PointId == f.PointId && f.PointId != null)?.FirstOrDefault();
                        f.PointInfo = temp;
                        if (temp != null)
                        {
                            tempRountPoints.Add(f);
                        }
                    });
                    // At least three matched points are needed to close a ring; with two or fewer,
                    // no child shape is added.
                    if (tempRountPoints?.Count() > 2)
                    {
                        // Each point joins the next, and the last joins the first, so four points
                        // give the segments 0-1, 1-2, 2-3 and 3-0.
                        for (int i = 0; i < tempRountPoints.Count; i++)
                        {
                            // A null or zero Radian means a straight side; any other value makes
                            // that side an arc.
                            if ((tempRountPoints[i].Radian ?? 0) == 0)
                            {
                                PointInfo _orgEndPointInfo = null;
                                if (i == tempRountPoints.Count - 1)
                                {
                                    _orgEndPointInfo = tempRountPoints[0].PointInfo as PointInfo;
                                }
                                else
                                {
                                    _orgEndPointInfo = tempRountPoints[i + 1].PointInfo as PointInfo;
                                }
                                var line = new MapCore.BaseLine(tempRountPoints[i].PointInfo, _orgEndPointInfo);
                                line.name = PlaneName;
                                listShapes.Add(line);
                            }
                            else
                            {
                                PointInfo _orgEndPointInfo = null;
                                if (i == tempRountPoints.Count - 1)
                                {
                                    _orgEndPointInfo = tempRountPoints[0].PointInfo as PointInfo;
                                }
                                else
                                {
                                    _orgEndPointInfo = tempRountPoints[i + 1].PointInfo as PointInfo;
                                }
                                MapCore.BaseArc _arc = null;
                                var p1 = new Coordinate(tempRountPoints[i].PointInfo.X, tempRountPoints[i].PointInfo.Y);
                                var p2 = new Coordinate(_orgEndPointInfo.X, _orgEndPointInfo.Y);
                                // The arc radius comes from the chord between the two points and
                                // the point's Radian value.
                                var radiu = CoordinateHelper.CalRadius(p1, p2, tempRountPoints[i].Radian ?? 0);
                                _arc = new MapCore.BaseArc(tempRountPoints[i].PointInfo, _orgEndPointInfo, radiu);
                                // ClockWise is 1 for clockwise and 2 otherwise, including when
                                // no flag is set.
                                if (tempRountPoints[i].ClockwiseFlag == RotationType.Clockwise)
                                {
                                    _arc.ClockWise = 1;
                                }
                                else
                                {
                                    _arc.ClockWise = 2;
                                }

                                // Only sweeps over 180 degrees set the large arc; smaller ones
                                // keep BaseArc's own bSmallArc value.
                                if (tempRountPoints[i].Radian > 180)
                                {
                                    _arc.bSmallArc = false;
                                }

                                _arc.name = PlaneName;
                                this.listShapes.Add(_arc);
                            }
                        }
                    }
                    break;
            }
            // Display depends on whether the airport holds this plane's location and name layers,
            // not on the current flags.
            this.UpdateLocationShow(airport.IsContainLayer(locationLayer));
            this.UpdateNameShow(airport.IsContainLayer(nameLayer));
        }

        /// <summary>
        /// After the shallow copy, the layers, closure and point list are replaced with clones so
        /// edits to the copy do not reach the original. Setting the layers through their properties
        /// also reruns the layer id and visibility logic on the copy. LinePoints on the copy is
        /// never null, only empty.
        /// </summary>
        public override object Clone()
        {
            var groudMap = (GroundMap)MemberwiseClone();
            Copy(groudMap);
            groudMap.LabelLayer = LabelLayer?.Clone<BaseLayer>();
            groudMap.PositionLayer = PositionLayer?.Clone<BaseLayer>();
            groudMap.LineClosure = LineClosure?.Clone<DgPlaneClosure>();
            var cloneLists = new List<DgPlanePoint>();
            if (LinePoints?.Count > 0)
            {
                LinePoints.ForEach(f =>
                {
                    cloneLists.Add(f.Clone<DgPlanePoint>());
                });
            }
            groudMap.LinePoints = cloneLists;
            return groudMap;
        }

        /// <summary>
        /// Makes a fresh plane in the Add state for the given airport. The name uses this
        /// instance's Id, so a null Id gives "Plane", and a null airport gives a null AirportId.
        /// </summary>
        public override PlaneShape Add(AirPortData mapdata)
        {
            return new GroundMap()
            {
                AirportId = mapdata?.AirportId,
                PlaneName = $"Plane{Id}",
                State = StateType.Add
            };
        }

        /// <summary>
        /// Only works when the source is AirPortData; any other source does nothing.
        /// </summary>
        public override void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            if (source != null && source is AirPortData)
            {
                var mapData = (source as AirPortData);
                var orginData = mapData.GroundMaps.Where(w => w.Key == this.Key)?.FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    // The plane is added to the airport's list and to the canvas, then selected as
                    // a whole and in its child shapes.
                    mapData.GroundMaps.Add(this);
                    dc.AppendShape(new List<BaseShape>() { this });
                    this.UpdateSelect(true);
                    UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    mapData.GroundMaps.Remove(this);                    
                    dc.DeleteShape(this.ShapeID);
                }
                else if (operate == OperateType.Cancel)
                {
                    //如果是新增的时候，点击取消修改，那么删除这个图片
                    if (state == StateType.Add)
                    {
                        mapData.GroundMaps.Remove(this);
                        dc.DeleteShape(this.ShapeID);
                    }

                }
                else if (operate == OperateType.Modify)
                {
                    // The old drawing is removed before the shapes are rebuilt from the airport's
                    // current points, then drawn again, so the canvas shows the new geometry and
                    // not the old one.
                    dc.DeleteShape(this.ShapeID);
                    this.InitData(mapData);
                    dc.AppendShape(new List<BaseShape>() { this });
                }
            }
        }

        public override BasePoint GetCenter()
        {
            switch (this.planeType)
            {
                // Averages the non-deleted points that have a PointId. A point with no resolved
                // PointInfo counts as (0,0) but still adds to the divisor, so (0,0), (10,0) and
                // (10,10) give about (6.67, 3.33).
                case PlaneType.线点:
                    var listPoints = this.LinePoints?.Where(w => w.State != StateType.Delete && w.PointId != null)?.ToList();
                    if (listPoints!=null && listPoints.Count() > 0)
                    {
                        double totalX = 0;
                        double totalY = 0;
                        for(var i = 0; i < listPoints.Count(); i++)
                        {
                            totalX += listPoints[i]?.PointInfo?.PointX ?? 0;
                            totalY += listPoints[i]?.PointInfo?.PointY ?? 0;
                        }
                        totalX = totalX / listPoints.Count;
                        totalY = totalY / listPoints.Count;
                        return new BasePoint(totalX, totalY);
                    }
                    return null;
                // Uses the first child shape, so InitData must already have built the rectangle;
                // otherwise the result is null.
                case PlaneType.矩形:
                    if (this.LineClosure != null && listShapes.Count > 0)
                    {
                        return listShapes[0].GetCenter();
                    }
                    return null;
                default:
                    // Returns the closure point; it is null only when both coordinates are
                    // missing, and a single missing coordinate becomes 0.
                    if (this.LineClosure != null)
                    {
                        if (this.LineClosure.PointX == null && this.LineClosure.PointY == null)
                        {
                            return null;
                        }

                        return new BasePoint(this.LineClosure.PointX ?? 0, this.LineClosure.PointY ?? 0);
                    }
                    return null;
            }
        }


    }
}
