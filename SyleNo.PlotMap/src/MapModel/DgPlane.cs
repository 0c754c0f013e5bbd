/*
 * Models a map surface that is read from and written to JSON through opt-in Newtonsoft attributes,
 * and that draws itself as a set of child shapes. The shape is either a closure (circle, sector or
 * rectangle) or an ordered list of vertex points. InitData rebuilds the child shapes in listShapes
 * from those parameters, using the DgMapData point table to resolve vertices. ModifyToSource keeps
 * the airport's DgPlanes list and the DrawCore in step for add, delete, cancel and modify, and it
 * calls InitData again between removing and re-adding the drawing. Verify checks the input, Clone
 * deep-copies the closure and the points, and only SaveData and DeleteList are backed by helper
 * classes.
 */
using MapCore;
using Newtonsoft.Json;
using SyleNo.Common;
using SyleNo.Common.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.AirPort;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Rectangle = MapCore.Rectangle;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 面
    /// </summary>
    [Description("面"), Serializable, JsonObject(MemberSerialization.OptIn),
     ApiName(DefaultApiName = "DgPlane", SaveApiName = "SaveOrUpdateDrawLineMap", DeleteApiName = "DeleteDrawLineMap",
         PrimaryKey = "id")]
    public class DgPlane : PlaneShape, IBaseDal, ICloneable, IRefreshSource
    {
        /// <summary>
        /// Used by the FillColor setter when it receives a null or empty string.
        /// </summary>
        public static readonly Color DefaultFillColor = Color.Blue;

        #region 属性

        /// <summary>
        /// key
        /// </summary>
        public string Key => Id?.ToString();
        /// <summary>
        /// 值
        /// </summary>
        public string Value => PlaneName;
        /// <summary>
        /// 状态
        /// </summary>
        public StateType State { get; set; }

        /// <summary>
        /// Backing field for Id; setting Id goes through the property so that InitShapeId runs.
        /// </summary>
        private int? id;
        /// <summary>
        /// 数据Id
        /// </summary>
        [JsonProperty("id")]
        public int? Id
        {
            get => id;
            set
            {
                this.id = value;
                // InitShapeId only writes ShapeID while it is 0, and the constructor has already
                // assigned it, so changing Id does not normally change ShapeID.
                InitShapeId();
            }
        }

        /// <summary>
        /// 面名称
        /// </summary>
        [JsonProperty("lineName")]
        public string PlaneName
        {
            // Stored in the inherited name field and serialized as "lineName".
            get => this.name;
            set => this.name = value;
        }

        /// <summary>
        /// 机场ID
        /// </summary>
        [Description("机场ID"), JsonProperty("airportId")]
        public int? AirportId { get; set; }
        /// <summary>
        /// 线类型(1:线段,2:圆,3:扇形,4:矩形)
        /// </summary>
        [Description("线类型(1:线段,2:圆,3:扇形,4:矩形)"), JsonProperty("lineType")]
        public PlaneType? LineType { get => this.planeType; set => this.planeType = value ?? PlaneType.线点; }

        /// <summary>
        /// 文字颜色
        /// </summary>
        [Description("文字颜色"), JsonProperty("nameColor")]
        public string NameColor
        {
            // The colour is kept as an int in ShapeNameColor and converted to a string only when
            // read; a null or empty input becomes Silver.
            get => ColorHelper.IntToStringColor(ShapeNameColor);
            set => ShapeNameColor = String.IsNullOrEmpty(value) ? Color.Silver.ColorToInt() : value.ColorToInt();
        }
        /// <summary>
        /// 位置颜色
        /// </summary>
        [Description("位置颜色"), JsonProperty("lineColor")]
        public string LineColor
        {
            // Same conversion as NameColor, but backed by ShapeColor, which is the outline colour.
            get => ColorHelper.IntToStringColor(ShapeColor);
            set => ShapeColor = String.IsNullOrEmpty(value) ? Color.Silver.ColorToInt() : value.ColorToInt();
        }
        /// <summary>
        /// 填充颜色
        /// </summary>
        [Description("填充颜色"), JsonProperty("fillColor")]
        public string FillColor
        {
            get => ColorHelper.IntToStringColor(this.fillColor);
            // A null or empty value falls back to DefaultFillColor, not to Silver as the two
            // colour properties above do.
            set => this.fillColor = String.IsNullOrEmpty(value) ? DefaultFillColor.ColorToInt() : value.ColorToInt();
        }
        /// <summary>
        /// 是否是盲区
        /// </summary>
        [Description("是否是盲区"), JsonProperty("blindFlag"), JsonConverter(typeof(BoolConverter))]
        public bool? BlindFlag
        {
            get => bBlindFlag;
            set
            {
                // Null is stored as false, so the getter never returns null; the flag also
                // switches the outline Style, dashed when true and solid otherwise.
                bBlindFlag = value ?? false;
                if (bBlindFlag)
                    this.Style = SelectLineStyle.虚线;
                else
                    this.Style = SelectLineStyle.Solid;
            }
        }
        /// <summary>
        /// 面状态 1:普通NORM, 2:扇形SECTOR_ANGLE, 3:矩形RECTANGLE 9:大棱镜形
        /// </summary>
        [JsonProperty("surfaceType")]
        public virtual int? SurfaceType => 1;

        /// <summary>
        /// 组成线的线点
        /// </summary>
        [JsonProperty("lineClosure")]
        public DgPlaneClosure LineClosure { get; set; }

        /// <summary>
        /// 组成线的点集
        /// </summary>
        [JsonProperty("linePoint")]
        public List<DgPlanePoint> LinePoints { get; set; }

        #endregion

        #region 生命周期

        public DgPlane()
        {
            // A new plane is classified as 面, gets bOrder 1, and uses layer -99 for both the
            // location and name layers. ShapeID comes from the hash code.
            this.classType = ClassifyShapeType.面;
            bOrder = 1;
            locationLayer = new MapCore.LayerInfo { LayerID = -99 };
            nameLayer = new MapCore.LayerInfo { LayerID = -99 };
            InitShapeId();
        }

        /// <summary>
        /// Fills ShapeID only when it is still 0, so a ShapeID that was already assigned is kept.
        /// </summary>
        public void InitShapeId()
        {
            if (this.ShapeID == 0)
                this.ShapeID = this.GetHashCode();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        public void InitData(DgMapData dgMapData)
        {
            if (listShapes == null) listShapes = new List<BaseShape>();
            // Clearing first lets InitData be called again, for example from the Modify path,
            // without doubling the child shapes.
            listShapes.Clear();
            // A null LineType, 线点 and any type not listed here all go to the vertex-list branch
            // below.
            switch (LineType)
            {
                case PlaneType.圆:
                    // A plane with no closure draws nothing; a null centre or radius is treated as
                    // 0.
                    if (LineClosure == null) break;

                    double xc = LineClosure.PointX ?? 0;
                    double yc = LineClosure.PointY ?? 0;
                    double radius = LineClosure.LengthRadius ?? 0;
                    var baseCircle = new BaseCircle(new BasePoint(xc, yc), radius) { name = PlaneName };
                    listShapes.Add(baseCircle);
                    break;
                case PlaneType.扇形:
                    if (LineClosure == null) break;
                    double lineClosureX = LineClosure.PointX ?? 0;
                    double lineClosureY = LineClosure.PointY ?? 0;
                    double lineClosureLengthRadius = LineClosure.LengthRadius ?? 0;
                    double lineClosureCentralAngle = LineClosure.CentralAngle ?? 0;
                    double lineClosureAngle = LineClosure.Angle ?? 0;
                    // A null ClockwiseFlag counts as clockwise.
                    RotationType clockwiseFlag = LineClosure.ClockwiseFlag ?? RotationType.Clockwise;
                    // Only a central angle strictly between 0 and 360 makes an arc; any other
                    // value leaves listShapes empty.
                    if (lineClosureCentralAngle > 0 && lineClosureCentralAngle < 360)
                    {
                        // d1 is the point at distance LengthRadius from the centre, on the start
                        // bearing Angle.
                        Coordinate d1 = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(lineClosureX, lineClosureY), lineClosureAngle, lineClosureLengthRadius);
                        Coordinate d2 = null;
                        BaseArc baseArc = null;
                        // The clockwise case ends at Angle+CentralAngle, and the arc runs d1→d2.
                        // The other case ends at Angle−CentralAngle, and the arc runs d2→d1. For
                        // example, with Angle 30 and CentralAngle 90, the arc spans bearings
                        // 30→120 clockwise or −60→30 anticlockwise.
                        if (clockwiseFlag == RotationType.Clockwise)
                        {
                            d2 = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(lineClosureX, lineClosureY), lineClosureAngle + lineClosureCentralAngle, lineClosureLengthRadius);
                            baseArc = new BaseArc(new BasePoint(d1.X, d1.Y), new BasePoint(d2.X, d2.Y), lineClosureLengthRadius);
                        }
                        else
                        {
                            d2 = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(lineClosureX, lineClosureY), lineClosureAngle - lineClosureCentralAngle, lineClosureLengthRadius);
                            baseArc = new BaseArc(new BasePoint(d2.X, d2.Y), new BasePoint(d1.X, d1.Y), lineClosureLengthRadius);
                        }
                        // A central angle above 180 needs the large arc between the same two
                        // endpoints; for example, 270 is drawn as the long way round.
                        if (lineClosureCentralAngle > 180)
                            baseArc.bSmallArc = false;
                        else
                            baseArc.bSmallArc = true;

                        baseArc.name = PlaneName;
                        // The centre is set explicitly because the arc itself only receives its
                        // two endpoints and its radius.
                        baseArc.CenterPt = new BasePoint(lineClosureX, lineClosureY);
                        listShapes.Add(baseArc);
                    }
                    break;
                case PlaneType.矩形:
                    if (LineClosure == null) break;
                    double rectangleLineClosureX = LineClosure.PointX ?? 0;
                    double rectangleLineClosureY = LineClosure.PointY ?? 0;
                    double rectangleLineClosureAngle = LineClosure.Angle ?? 0;
                    var point = new BasePoint(rectangleLineClosureX, rectangleLineClosureY);
                    // Both the length and the width are required; if either is missing, no
                    // rectangle is added.
                    if (LineClosure.LengthRadius != null && LineClosure.Width != null)
                    {
                        double signedWidth = LineClosure.Width ?? 0;
                        // The anticlockwise direction is passed to Rectangle as a negative width;
                        // the length is used unchanged.
                        if ((LineClosure.ClockwiseFlag ?? RotationType.Clockwise) == RotationType.anticlockwise)
                        {
                            signedWidth = -signedWidth;
                        }
                        var rectangle = new Rectangle(point, signedWidth, LineClosure.LengthRadius ?? 0) { CENTER_POINT = point };
                        switch (LineClosure.RectangleType)
                        {
                            // The anchor is moved back by Width/2 along the bearing Angle+180, the
                            // length grows by Width, and the corner radii become Width/2. For
                            // example, Width 20 and Length 100 move the anchor back 10, use a
                            // length of 120 and give radii of 10.
                            case RectangleType.HalfRectangle:
                                Coordinate newPoint = new Coordinate(point.X, point.Y);
                                Coordinate newCoordinate = CoordinateHelper.CalNextCoordinateByAngleInNormal(newPoint, CoordinateHelper.TransformAngelToNomal((LineClosure.Angle ?? 0) + 180), (LineClosure.Width ?? 0) / 2);
                                // Both operands are non-null here because of the check above, so
                                // the ?? 0 never applies.
                                var halfRoundRectangle = new Rectangle(new BasePoint(newCoordinate.X, newCoordinate.Y), signedWidth, (
                                                                    LineClosure.LengthRadius + LineClosure.Width) ?? 0);
                                halfRoundRectangle.bRadius = true;
                                halfRoundRectangle.CENTER_POINT = new BasePoint(newCoordinate.X, newCoordinate.Y);
                                halfRoundRectangle.radiusY = (float)((LineClosure.Width ?? 0) / 2);
                                halfRoundRectangle.radiusX = (float)((LineClosure.Width ?? 0) / 2);
                                rectangle = halfRoundRectangle;
                                break;
                            case RectangleType.RoundedRectangle:
                                rectangle.bRadius = true;
                                // The corner radius is half of (Width − Height); for example,
                                // Width 20 and Height 8 give 6, and a null Height counts as 0,
                                // which gives Width/2.
                                double dRadius = (LineClosure.Width ?? 0) - (LineClosure.Height ?? 0);
                                rectangle.radiusY = (float)(dRadius / 2);//半径
                                rectangle.radiusX = (float)(dRadius / 2);
                                break;
                            default:
                                break;
                        }

                        // The name and the base-line angle are applied to whichever rectangle was
                        // chosen, either the plain one or the half-round replacement.
                        rectangle.name = PlaneName;
                        rectangle.Angle = rectangleLineClosureAngle;
                        listShapes.Add(rectangle);
                    }
                    break;
                default:
                    #region 点集
                    List<DgPlanePoint> tempRountPoints = new List<DgPlanePoint>();
                    // Points are taken in SeqNo order, and each one gets its PointInfo written
                    // from the first non-deleted DgPointInfo with the same PointId. Points with no
                    // match are dropped. dgMapData must be non-null whenever LinePoints has
                    // entries.
                    LinePoints?.OrderBy(o => o.SeqNo)?.ToList()?.ForEach(f =>
                    {
                        f.PointInfo = dgMapData.DgPointInfos?.Where(w => w.State != StateType.Delete && w.PointId == f.PointId && f.PointId != null)?.FirstOrDefault();
                        if (f.PointInfo != null)
                            tempRountPoints.Add(f);
                    });
                    // At least three resolved points are needed to enclose an area; with fewer, no
                    // shapes are added.
                    if (tempRountPoints?.Count > 2)
                    {
                        // Each point n connects to point n+1, and the last point wraps to point 0,
                        // which closes the outline. For example, four points give the edges 0-1,
                        // 1-2, 2-3 and 3-0.
                        for (var n = 0; n < tempRountPoints.Count; n++)
                        {
                            // A null or zero Radian makes the edge a straight line; any other
                            // value makes it an arc.
                            if ((tempRountPoints[n].Radian ?? 0) == 0)
                            {

                                DgPointInfo endpointInfo = null;
                                if (n == tempRountPoints.Count - 1)
                                    endpointInfo = tempRountPoints[0].PointInfo as DgPointInfo;
                                else
                                    endpointInfo = tempRountPoints[n + 1].PointInfo as DgPointInfo;
                                var temp = new BaseLine(tempRountPoints[n].PointInfo, endpointInfo) { name = PlaneName };
                                listShapes.Add(temp);

                            }
                            else
                            {
                                DgPointInfo endpointInfo = null;
                                if (n == tempRountPoints.Count - 1)
                                    endpointInfo = tempRountPoints[0].PointInfo as DgPointInfo;
                                else
                                    endpointInfo = tempRountPoints[n + 1].PointInfo as DgPointInfo;

                                BaseArc baseArc = null;
                                var newPoint = new Coordinate(tempRountPoints[n].PointInfo.X, tempRountPoints[n].PointInfo.Y);
                                var newPoint1 = new Coordinate(endpointInfo.X, endpointInfo.Y);
                                // The arc radius is derived from the two chord endpoints and that
                                // point's Radian.
                                var r = CoordinateHelper.CalRadius(newPoint, newPoint1, tempRountPoints[n].Radian ?? 0);
                                baseArc = new BaseArc(tempRountPoints[n].PointInfo, endpointInfo, r);
                                // ClockWise is 1 for clockwise; 2 covers anticlockwise and a null
                                // flag.
                                if (tempRountPoints[n].ClockwiseFlag == RotationType.Clockwise)
                                    baseArc.ClockWise = 1;
                                else
                                    baseArc.ClockWise = 2;

                                // Only Radian above 180 forces the large arc; otherwise bSmallArc
                                // keeps the BaseArc default.
                                if (tempRountPoints[n].Radian > 180)
                                    baseArc.bSmallArc = false;
                                baseArc.name = PlaneName;
                                listShapes.Add(baseArc);
                            }
                        }
                    }
                    #endregion
                    break;
            }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public virtual object Clone()
        {
            // MemberwiseClone copies the fields, and the lines below replace the closure and point
            // list so that the clone does not share them with this plane.
            var cloneD = (DgPlane)MemberwiseClone();
            this.Copy(cloneD);
            //加原面 的子元素
            cloneD.LineClosure = this.LineClosure?.Clone<DgPlaneClosure>();
            List<DgPlanePoint> cloneLists = new List<DgPlanePoint>();
            // A null or empty LinePoints gives the clone an empty list rather than null.
            if (this.LinePoints?.Count > 0)
            {
                this.LinePoints.ForEach(f =>
                {
                    cloneLists.Add(f.Clone<DgPlanePoint>());
                });
            }
            cloneD.LinePoints = cloneLists;

            return cloneD;
        }

        /// <summary>
        /// 添加机场基准
        /// </summary>
        /// <param name="mapdata"></param>
        /// <returns></returns>
        public virtual PlaneShape Add(AirPortData mapdata)
        {
            // The new plane is named from this instance's id, so a null id gives just "Surface",
            // because string.Format writes a null argument as empty text.
            return new DgPlane { AirportId = mapdata?.AirportId, PlaneName = string.Format("Surface{0}", id), State = StateType.Add };
        }

        /// <summary>
        /// Of the data-access methods, only DeleteList and SaveData pass work to helper classes;
        /// the others throw NotSupportedException.
        /// </summary>
        public BaseResultEnt DeleteData(IBaseDal node)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            return HttpDeleteHelper.DeleteList(objs);
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            return HttpSaveDataHelper.SaveData(data);
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// 验证数据是否正确
        /// </summary>
        /// <returns></returns>
        public bool Verify(out string msg)
        {
            // The name is checked first, then the type, and the type-specific checks run only if
            // both pass. Only the first failing check sets msg.
            bool bResult = true;
            msg = "";
            if (string.IsNullOrEmpty(PlaneName))
            {
                bResult = false;
                msg = @"面名称不能为空!";
            }
            else if (LineType == null)
            {
                bResult = false;
                msg = @"面具体数据类型不能为空!";
            }
            if (bResult)
            {
                if (LineType != null)
                {
                    DgPlaneClosure targetlc = LineClosure;
                    switch (LineType)
                    {
                        case PlaneType.圆:
                            // A circle needs a closure with a radius greater than 0.
                            if (targetlc == null || targetlc.LengthRadius == null || targetlc.LengthRadius <= 0)
                            {
                                bResult = false;
                                msg = @"圆半径不能小于0!";
                            }
                            break;
                        case PlaneType.矩形:
                            // The rectangle checks run in order: direction, then base angle 0–360
                            // inclusive, then length above 0, then width above 0. A null Angle
                            // passes, because lifted comparisons with null are false.
                            if (targetlc == null || targetlc.ClockwiseFlag == null)
                            {
                                bResult = false;
                                msg = @"矩形方向不能为空!";
                            }
                            else if (targetlc == null || targetlc.Angle < 0 || targetlc.Angle > 360)
                            {
                                bResult = false;
                                msg = @"矩形基线角度数据填写错误!";
                            }
                            else if (targetlc == null || targetlc.LengthRadius == null || targetlc.LengthRadius <= 0)
                            {
                                bResult = false;
                                msg = @"矩形长度不能小于0!";
                            }
                            else if (targetlc == null || targetlc.Width == null || targetlc.Width <= 0)
                            {
                                bResult = false;
                                msg = @"矩形总宽度不能小于0!";
                            }
                            break;
                        case PlaneType.扇形:
                            if (targetlc == null || targetlc.ClockwiseFlag == null)
                            {
                                bResult = false;
                                msg = @"扇形方向不能为空!";
                            }
                            else if (targetlc == null || targetlc.Angle <= 0 || targetlc.Angle >= 360)
                            {
                                bResult = false;
                                msg = @"扇形角度数据错误!";
                            }
                            else if (targetlc == null || targetlc.CentralAngle <= 0 || targetlc.CentralAngle >= 360)
                            {
                                bResult = false;
                                msg = @"扇形圆心角数据错误!";
                            }
                            else if (targetlc == null || targetlc.LengthRadius == null || targetlc.LengthRadius <= 0)
                            {
                                bResult = false;
                                msg = @"圆半径不能小于0!";
                            }

                            break;
                        default:
                            // For vertex planes, the only rule is that SeqNo values are unique.
                            // For example, the values 1, 2, 2 give a message naming 2, and an
                            // empty list passes.
                            if (LinePoints?.Count > 0)
                            {
                                var groupList = LinePoints.GroupBy(g => g.SeqNo).Where(w => w.Count() > 1);
                                if (groupList != null && groupList.Count() > 0)
                                {
                                    bResult = false;
                                    msg = string.Format(@"存在[{0}]序号一致的数据", groupList.FirstOrDefault().Key);
                                }
                            }
                            break;
                    }
                }
            }

            return bResult;
        }

        #endregion

        #region 涉及到的方法

        /// <summary>
        /// 修改面
        /// </summary>
        public virtual void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Acts only when source is an AirPortData, and creates its DgMapData and DgPlanes list
            // the first time they are needed.
            if (source != null && source is AirPortData airportdata)
            {
                DgMapData dgmapdata = airportdata.DgMapDataInfo;
                if (dgmapdata == null) airportdata.DgMapDataInfo = dgmapdata = new DgMapData();
                if (dgmapdata.DgPlanes == null) dgmapdata.DgPlanes = new List<DgPlane>();
                var item = dgmapdata.DgPlanes.Where(w => w.Key == Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    // The plane is added both to the data list and to the DrawCore, then marked as
                    // selected.
                    dgmapdata.DgPlanes.Add(this);
                    dc.AppendShape(new List<BaseShape> { this });
                    UpdateSelect(true, true);
                    UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    // Removal from the list is by reference, and the drawn shape is removed by
                    // ShapeID.
                    dgmapdata.DgPlanes.Remove(this);
                    dc.DeleteShape(ShapeID, 0);
                }
                else if (operate == OperateType.Cancel)
                {
                    // Cancel removes only a plane that was still in the Add state, which discards
                    // an unsaved new plane; planes in any other state stay.
                    if (state == StateType.Add)
                    {
                        dgmapdata.DgPlanes.Remove(this);
                        dc.DeleteShape(ShapeID, 0);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // The old drawing is removed first, the child shapes are rebuilt from the
                    // airport's point table, and the plane is then drawn again under the same
                    // ShapeID.
                    dc.DeleteShape(ShapeID, 0);
                    InitData(airportdata.DgMapDataInfo);
                    dc.AppendShape(new List<BaseShape> { this });
                }
            }
        }

        public override BasePoint GetCenter()
        {
            // A null LineType falls to the default closure branch here, whereas InitData treats it
            // as a vertex list.
            switch (LineType)
            {
                case PlaneType.线点:
                    // The centre is the plain average of the non-deleted points that have a
                    // PointId. A point whose PointInfo is unresolved adds 0 but still counts in
                    // the divisor. For example, (0,0), (4,0), (4,4) and (0,4) give (2,2).
                    var linePoints = LinePoints?.Where(w => w.State != StateType.Delete && w.PointId != null)?.ToList();
                    if (linePoints != null && linePoints.Count > 0)
                    {
                        double x = 0;
                        double y = 0;
                        for (var n = 0; n < linePoints.Count; n++)
                        {
                            x = x + (linePoints[n]?.PointInfo?.PointX ?? 0);
                            y = y + (linePoints[n]?.PointInfo?.PointY ?? 0);
                        }
                        x = x / linePoints.Count;
                        y = y / linePoints.Count;
                        return new BasePoint(x, y);
                    }
                    return null;
                case PlaneType.矩形:
                    // Uses the first child shape, so InitData must have run first.
                    if (LineClosure == null || listShapes.Count <= 0) return null;
                    return listShapes[0].GetCenter();
                default:
                    // For a circle or sector, the centre is the closure point, and a missing
                    // coordinate counts as 0. The result is null only when there is no closure or
                    // both coordinates are null.
                    if (LineClosure != null && (LineClosure.PointX != null || LineClosure.PointY != null))
                    {
                        return new BasePoint(LineClosure.PointX ?? 0, LineClosure.PointY ?? 0);
                    }
                    return null;
            }
        }


        #endregion
    }
}
