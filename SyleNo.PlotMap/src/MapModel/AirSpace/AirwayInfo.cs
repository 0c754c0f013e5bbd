/*
 * Holds one airway as an ordered list of waypoints and turns it into drawable straight and arc
 * segments in ListShapes. Add creates an unsaved route and names it from the routes already held
 * by an AirSpaceData, but does not add it to AirwayInfos; ModifyToSource does that for
 * OperateType.Add. InitPoint attaches each waypoint to its airspace point and rebuilds the
 * segments. GetCenter averages the PointInfo values that InitPoint assigns, so its result depends
 * on InitPoint having run.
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
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 航线信息
    /// </summary>
    [Serializable]
    [Description("航线航路信息表")]
    [ApiName(DefaultApiName = "AirRoute", GetListApiName = "AirRoute", ReadApiName = "AirRoute", PrimaryKey = "airwayId")]
    public class AirwayInfo : RouteInfo, IRefreshSource
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public AirwayInfo()
        {
            // The colour is stored as an int. The InitPoint(BaseMapData) overload later passes it
            // to every segment.
            ShapeColor = Color.White.ColorToInt();
        }

        /// <summary>
        /// 航线点
        /// </summary>
        [Description("航线点信息")]
        [JsonProperty("routePointList")]
        public List<RountPoint> RountPoints { get; set; }

        /// <summary>
        /// 获取中心点
        /// </summary>
        /// <returns></returns>
        public override BasePoint GetCenter()
        {
            // A null or empty waypoint list gives a null centre rather than a point.
            if (RountPoints?.Count() > 0)
            {
                double x = 0.0, y = 0.0;
                for (int i = 0; i < RountPoints.Count; i++)
                {
                    // A waypoint without PointInfo counts as (0, 0) but still counts in the
                    // divisor.
                    x += RountPoints[i].PointInfo?.PointX ?? 0;
                    y += RountPoints[i].PointInfo?.PointY ?? 0;
                }
                // This is a plain average. Waypoints at (10, 4) and (0, 0) give (5, 2), and so do
                // one waypoint at (10, 4) and one with no PointInfo.
                x /= RountPoints.Count;
                y /= RountPoints.Count;
                return new BasePoint(x, y);
            }
            return null;
        }


        /// <summary>
        /// 添加航线
        /// </summary>
        /// <param name="mapData"></param>
        /// <returns></returns>
        public AirwayInfo Add(IBaseDal mapData)
        {
            // Any other IBaseDal type yields null. The AirSpaceData is only read here, to pick the
            // name and the layers.
            if (mapData is AirSpaceData airPortData)
            {
                AirwayInfo airRouteInfo = new AirwayInfo();

                // If GetMaxId returns 7, the name is "NewRoute7".
                airRouteInfo.RouteName = string.Format("NewRoute{0}", GetMaxId(airPortData));
                airRouteInfo.State = StateType.Add;
                airRouteInfo.RountPoints = new List<RountPoint>();
                // The first layer is used for both the label and the position. With no layers both
                // stay unset, in a clone too.
                LayerInfo.LayerInfo firstLayer = airPortData?.LayerInfos?.FirstOrDefault();
                if (firstLayer != null)
                {
                    airRouteInfo.LabelLayer = firstLayer;
                    airRouteInfo.PositionLayer = firstLayer;
                }
                return airRouteInfo;
            }
            return null;
        }

        /// <summary>
        /// 获取最大Id
        /// </summary>
        /// <param name="airPortData"></param>
        /// <returns></returns>
        private int GetMaxId(AirSpaceData airPortData)
        {
            // Stays 1 when the airspace data has no routes.
            int maxInt = 1;
            if (airPortData?.AirwayInfos?.Count > 0)
            {
                // Only routes with a RouteId are searched for the highest existing NewRoute
                // number.
                var airRoutes = airPortData.AirwayInfos.Where(w => w.RouteId != null);
                //已有航线航路中单航线航路编号的最大值
                int jmax = 0;
                if (airRoutes != null && airRoutes.Count() > 0)
                {
                    if (airRoutes.Where(w => w.RouteName.ToUpper().StartsWith("NewRoute".ToUpper())).Any())
                    {
                        // The prefix is removed case-insensitively and the rest is parsed. Names
                        // whose rest is not a number, such as "NewRouteA" or names without the
                        // prefix, count as 0.
                        jmax = airRoutes.Max(m => { int.TryParse(m.RouteName.ToUpper().Replace("NewRoute".ToUpper(), ""), out int val); return val; });
                    }
                }
                //正在编辑的航线
                int newCount = airPortData.AirwayInfos.Where(w => w.State == StateType.Add).Count();
                // Routes still in the Add state each reserve a number. With saved routes NewRoute2
                // and NewRoute5 and one route in the Add state, the result is 5 + 1 + 1 = 7.
                maxInt = jmax + newCount + 1;
            }
            return maxInt;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // MemberwiseClone shares references, so the layers and waypoints are replaced below
            // with their own copies. A null waypoint list stays null.
            AirwayInfo baseShape = (AirwayInfo)this.MemberwiseClone();
            Copy(baseShape);
            baseShape.LabelLayer = LabelLayer.Clone<BaseLayer>();
            baseShape.PositionLayer = PositionLayer.Clone<BaseLayer>();
            if (RountPoints != null)
            {
                List<RountPoint> cloneRountPoints = new List<RountPoint>();
                RountPoints.ForEach(f => cloneRountPoints.Add(f.Clone<RountPoint>()));
                baseShape.RountPoints = cloneRountPoints;
            }
            return baseShape;
        }

        /// <summary>
        /// 初始化线段
        /// </summary>
        /// <param name="baseMapData"></param>
        public void InitPoint(BaseMapData baseMapData)
        {
            if (baseMapData is AirSpaceData baseAir)
            {
                // Uses the route's own name and colours and the airspace's points. Map data that
                // is not AirSpaceData leaves the shapes untouched.
                InitPoint(baseAir, baseAir.PointInfos, RouteName, ShapeColor, ShapeNameColor);
            }
        }

        /// <summary>
        /// 初始化线段
        /// </summary>
        /// <param name="baseMapData"></param>
        public override void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            // Only waypoints whose AirspacePointId matches an airspace point are kept, in SeqNo
            // order.
            // Unmatched waypoints get their PointInfo cleared and are skipped, so segments join
            // the remaining points directly.
            ListShapes.Clear();
            List<RountPoint> tempRountPoints = new List<RountPoint>();
            if (RountPoints != null && RountPoints.Count > 0)
            {
                // ToList sorts a temporary list, so the stored RountPoints keep their order.
                // Waypoints with a null SeqNo sort first. The waypoints themselves are changed,
                // because their PointInfo is set or cleared.
                RountPoints.OrderBy(o => o.SeqNo).ToList().ForEach(f =>
                {
                    // A waypoint without AirspacePointId matches nothing. A match that is not an
                    // AirSpacePointInfo is treated the same as no match.
                    BasePointInfo basePointInfo = pointInfos.Where(w => f.AirspacePointId.HasValue && f.AirspacePointId == w.PointId)?.FirstOrDefault();
                    if (basePointInfo is AirSpacePointInfo)
                    {
                        f.PointInfo = basePointInfo as AirSpacePointInfo;
                        tempRountPoints.Add(f);
                    }
                    else
                    {
                        f.PointInfo = null;
                    }
                });
            }
            if (tempRountPoints != null && tempRountPoints.Count() > 0)
            {
                // n kept waypoints give n - 1 segments, and a single kept waypoint gives none.
                // Each segment takes its Radian and ClockwiseFlag from its starting waypoint, so
                // the last waypoint's values are never used.
                for (int i = 0; i < tempRountPoints.Count - 1; i++)
                {
                    // A null or 0 Radian gives a straight line.
                    if (tempRountPoints[i].Radian.GetValueOrDefault() == 0)
                    {
                        AirSpacePointInfo nextPoint = tempRountPoints[i + 1].PointInfo;
                        BaseLine bl = new MapCore.BaseLine(tempRountPoints[i].PointInfo, nextPoint);
                        bl.name = RouteName;
                        bl.ShapeColor = color;
                        bl.ShapeNameColor = nameColor;
                        ListShapes.Add(bl);
                    }
                    else
                    {
                        AirSpacePointInfo nextPoint = tempRountPoints[i + 1].PointInfo;
                        BaseArc ba = null;
                        // The radius comes from the two endpoints' X/Y and the starting waypoint's
                        // Radian.
                        var radius = CoordinateHelper.CalRadius(new Coordinate(tempRountPoints[i].PointInfo.X, tempRountPoints[i].PointInfo.Y), new Coordinate(tempRountPoints[i + 1].PointInfo.X, tempRountPoints[i + 1].PointInfo.Y), tempRountPoints[i].Radian.GetValueOrDefault());
                        // The direction is encoded by the endpoint order passed to BaseArc. A null
                        // ClockwiseFlag takes the counter-clockwise branch, which swaps the
                        // endpoints.
                        if (tempRountPoints[i].ClockwiseFlag == RotationType.Clockwise)  //1：顺时针
                        {
                            ba = new BaseArc(tempRountPoints[i].PointInfo, nextPoint, radius);
                        }
                        else   //0：逆时针
                        {
                            ba = new BaseArc(nextPoint, tempRountPoints[i].PointInfo, radius);
                        }
                        ba.name = RouteName;
                        ba.ShapeColor = color;
                        ba.ShapeNameColor = nameColor;
                        ListShapes.Add(ba);
                    }
                }
            }
            // Runs on every call, even when no segment was built, so location and name visibility
            // follow whether the map data contains the two layers.
            UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
            UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
        }

        /// <summary>
        /// 操作结果
        /// </summary>
        /// <param name="source"></param>
        /// <param name="state"></param>
        /// <param name="operate"></param>
        public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Any source that is not AirSpaceData is ignored for every operation.
            if (source != null && source is AirSpaceData)
            {
                AirSpaceData airSpaceData = source as AirSpaceData;
                var airRouteInfo = airSpaceData.AirwayInfos.Where(w => w.Key == this.Key).FirstOrDefault();
                if (operate == OperateType.Add)
                {
                    // The route is added to both the data list and the drawing, then selected.
                    airSpaceData.AirwayInfos.Add(this);
                    dc.AppendShape(new List<BaseShape>() { this});
                    UpdateSelect(true, true);
                    UpdateShapeSelect(true);
                }
                else if (operate == OperateType.Delete)
                {
                    // Removes this instance from the list, then its shape from the drawing. A
                    // route missing from the list leaves the list unchanged.
                    airSpaceData.AirwayInfos.Remove(this);
                    dc.DeleteShape(this.ShapeID, 0);
                }
                else if (operate == OperateType.Cancel)
                {
                    // Cancel only undoes a route that was never saved. For any other state nothing
                    // is changed here.
                    if (state == StateType.Add)
                    {
                        dc.DeleteShape(this.ShapeID, 0);
                        airSpaceData.AirwayInfos.Remove(this);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // Modify rebuilds the shape from the current waypoints: the old drawing is
                    // removed, the segments are recomputed, then the shape is re-added and
                    // selected.
                    dc.DeleteShape(this.ShapeID, 0);
                    // The segments are rebuilt from the points of the same airspace data that is
                    // being updated.
                    InitPoint(airSpaceData, airSpaceData.PointInfos, RouteName, ShapeColor, ShapeNameColor);
                    dc.AppendShape(new List<BaseShape>() { this });
                    UpdateSelect(true, true);
                    UpdateShapeSelect(true);
                }
            }
        }
    }
}
