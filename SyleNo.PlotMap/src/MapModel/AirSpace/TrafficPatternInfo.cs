/*
 * A traffic pattern (circuit) route drawn around a runway. InitPoint takes the runway's enter and
 * end points, orientation and length from Runway, and builds one rotated rounded rectangle that
 * extends past both runway ends and out to one side. TrafficPatternId behaves like RouteId:
 * setting it also calls InitShapeId. Clone deep-copies the runway and both layers, so the copy can
 * be changed on its own.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 起落航线对象
    /// </summary>
    [Serializable]
    [System.ComponentModel.Description("起落航线")]
    public class TrafficPatternInfo : RouteInfo
    {
        /// <summary>
        /// These static defaults replace the base route's blue in every new traffic pattern.
        /// </summary>
        private static System.Drawing.Color DefaultLoacationColor = System.Drawing.Color.BurlyWood;
        private static System.Drawing.Color DefaultNameColor = System.Drawing.Color.BurlyWood;

        /// <summary>
        /// This is the backing field for TrafficPatternId, whose setter also calls InitShapeId.
        /// </summary>
        private int? trafficPatternId;

        public TrafficPatternInfo() : base()
        {
            ShapeColor = ColorHelper.ColorToInt(DefaultLoacationColor);
            ShapeNameColor = ColorHelper.ColorToInt(DefaultNameColor);
        }
                   
       /// <summary>
       /// 机场ID或空域ID
       /// </summary>      
        [System.ComponentModel.Description("机场ID或空域ID")]
        [JsonProperty(propertyName: "airportId")]
        public int AirportId { get; set; } = -1;          

        /// <summary>
        /// TrafficPatternId
        /// </summary>      
        [System.ComponentModel.Description("trafficPatternId")]
        [JsonProperty(propertyName: "trafficPatternId")]
        public int? TrafficPatternId
        {
            get
            {
                return trafficPatternId;
            }
            set
            {
                trafficPatternId = value;
                // InitShapeId sets ShapeID only while it is 0, so an id that is already set stays
                // fixed.
                InitShapeId();
            }
        }
        /// <summary>
        /// 跑道id
        /// </summary>      
        [System.ComponentModel.Description("跑道id")]
        [JsonProperty(propertyName: "runwayId")]
        public int? RunwayId { get; set; } =-1;

        /// <summary>
        /// 出航方式
        /// </summary>      
        [System.ComponentModel.Description("出航时间/距离(1=时间,2=距离)")]
        [JsonProperty(propertyName: "oneSlideFlag")]
        public ExitFlagType? OneSlideFlag { get; set; } = ExitFlagType.Time;

        /// <summary>
        /// 出航时间/距离值
        /// </summary>      
        [System.ComponentModel.Description("出航时间/距离值")]
        [JsonProperty(propertyName: "oneSlide")]
        public double? OneSlide { get; set; } = 0;

        /// <summary>
        /// 三边宽度
        /// </summary>      
        [System.ComponentModel.Description("三边宽度")]
        [JsonProperty(propertyName: "threeSlideWidth")]
        public double? ThreeSlideWidth { get; set; } = 0;

        /// <summary>
        /// 三边距离高度
        /// </summary>      
        [System.ComponentModel.Description("三边高度")]
        [JsonProperty(propertyName: "threeSlideHeight")]
        public double? ThreeSlideHeight { get; set; } = 0;

        /// <summary>
        /// 三边方向L/R
        /// </summary>      
        [System.ComponentModel.Description("三边方向L/R(1=L,2=R)")]
        [JsonProperty(propertyName: "threeSlideId")]
        public ExitWayType? ThreeSlideId { get; set; } = ExitWayType.L;

        /// <summary>
        /// 五边距离
        /// </summary>      
        [System.ComponentModel.Description("五边距离")]
        [JsonProperty(propertyName: "fiveSlideHeight")]
        public double? FiveSlideHeight { get; set; } = 0;

        /// <summary>
        ///跑道
        /// </summary>      
        [System.ComponentModel.Description("跑道")]
        [JsonProperty(propertyName: "runwayConfig")]
        public RunwayConfig Runway
        {
            get;set;
        }
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // MemberwiseClone shares Runway and both layers, so each of them is replaced with its
            // own clone below.
            var data = (TrafficPatternInfo)MemberwiseClone();
            Copy(data);
            data.LabelLayer = LabelLayer.Clone<BaseLayer>();
            data.PositionLayer = PositionLayer.Clone<BaseLayer>();
            // A null Runway stays null; the layers are cloned too, so the copy does not share
            // them.
            data.Runway=Runway.Clone<RunwayConfig>();
            return data;
        }

        /// <summary>
        /// 初始节点
        /// </summary>
        /// <param name="baseMapData">数据集</param>
        /// <param name="pointInfos">点集合</param>
        /// <param name="name"></param>
        /// <param name="color"></param>
        /// <param name="nameColor"></param>
        public override void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name,
            int color, int nameColor)
        {
            // Both runway points must be present. If either is missing, the existing shapes and
            // display flags are left untouched.
            if (Runway?.EndPointInfo != null)
            {
                if (Runway?.EnterPointInfo != null)
                {
                    // A null Orientation counts as 0 and a null Length as 0. With a zero length
                    // the rectangle width becomes only 2400.
                    double angle = Runway.Orientation.GetValueOrDefault();
                    double length = Runway.Length.GetValueOrDefault();
                    double leftWidth = 1200;
                    double downWidth = 2000;
                    //矩形左上角和右下角点
                     SyleNo.Common.Model.Coordinate start = new SyleNo.Common.Model.Coordinate(Runway.EnterPointInfo.X, Runway.EnterPointInfo.Y);
                     SyleNo.Common.Model.Coordinate end = new SyleNo.Common.Model.Coordinate(Runway.EndPointInfo.X, Runway.EndPointInfo.Y);
                    // p1 is taken 1200 from the enter point along the reversed heading, 180 +
                    // angle. p2 is taken 1200 from the end point along the runway heading.
                    var p1 = CoordinateHelper.CalNextCoordinateByAngle(start, 180 + angle, leftWidth);
                    var p2 = CoordinateHelper.CalNextCoordinateByAngle(end, angle, leftWidth);
                    // p3 and p4 are taken 2000 from p1 and p2 along the perpendicular heading, 90
                    // + angle, which gives the side the pattern extends to.
                    var p3 = CoordinateHelper.CalNextCoordinateByAngle(p1, 90 + angle, downWidth);
                    var p4 = CoordinateHelper.CalNextCoordinateByAngle(p2, 90 + angle, downWidth);

                    ListShapes.Clear();
                    // upPoint is whichever of p1 and p3 has the larger Y, and downPoint is
                    // whichever of p2 and p4 has the larger Y.
                    SyleNo.Common.Model.Coordinate upPoint = p1.Y > p3.Y ? p1 : p3;
                    SyleNo.Common.Model.Coordinate downPoint = p2.Y > p4.Y ? p2 : p4;
                    // The anchor is whichever of those two points has the smaller X.
                    SyleNo.Common.Model.Coordinate leftPoint = upPoint.X < downPoint.X ? upPoint : downPoint;
                    var point = new BasePoint(leftPoint.X, leftPoint.Y);
                    // The width spans the runway plus 1200 beyond each end. For example, a 3000
                    // runway gives 3000 + 2 × 1200 = 5400 by 2000, rotated by the runway angle,
                    // with corner radius 200.
                    var rectangle = new Rectangle(point, length + leftWidth * 2, downWidth);
                    rectangle.name = RouteName;
                    rectangle.Angle = angle;
                    rectangle.bRadius = true;
                    rectangle.radiusX = 200;
                    rectangle.radiusY = 200;
                    rectangle.ShapeColor = color;
                    rectangle.ShapeNameColor = nameColor;
                    ListShapes.Add(rectangle);
                    // Only position visibility is refreshed here; name visibility is not
                    // recomputed from nameLayer in this override.
                    UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
                }
            }
        }
    }
}
