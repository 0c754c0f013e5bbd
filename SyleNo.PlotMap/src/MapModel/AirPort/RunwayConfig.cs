/*
 * Models a runway as both a map shape and a server record. JSON properties carry its geometry and
 * approach settings, and the name, colour and layer setters push each change down to the child
 * shapes in ListShapes. InitPoint links the runway to the live road from the airport's road list
 * and subscribes to that road's modify event. It then rebuilds the child shapes as a copy of the
 * road's shapes plus a rectangular outline. GetBeginAndEndPoint supplies the road's end points to
 * GetOrientation and CalLength, and the computed bearings feed GetStartAndEnd and InitPoint, while
 * CalGp0 and the turn and arc methods project points from EnterPointInfo. ModifyToSource, reached
 * directly or through a road edit, updates the airport's runway list and redraws through DrawCore,
 * and the save, delete and list methods call HTTP endpoints named by the ApiName attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.ComponentModel;
using System.Drawing;
using MapCore;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.Model;
using SyleNo.PlotMap.MapModel.LayerInfo;
using SyleNo.Common.InterfaceDal;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// SaveData reads this attribute from the runway's own type to choose the save endpoint.
    /// DeleteData reads it from the object passed in and builds a request body keyed by PrimaryKey,
    /// which matches the runwayId JSON name below.
    /// </summary>
    [ApiName(DefaultApiName = "RunwayConfig", SaveApiName = "RunwayConfig", DeleteApiName = "RunwayConfig", PrimaryKey = "runwayId")]
    [Description("跑道")]
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class RunwayConfig : UnionShape, IBaseMapShape, IBaseDal, IShape, ICloneable, IRefreshSource
    {
        #region attribute

        /// <summary>
        /// Nullable with a default of 0. GetStartAndEnd and InitPoint treat null as 0, and
        /// InitPoint uses half of this value as the sideways offset of each outline corner.
        /// </summary>
        [Description("跑道宽度")]
        [JsonProperty("width")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, WaterText = "跑道宽度")]
        public double? Width { get; set; } = 0;

        /// <summary>
        /// CalLength overwrites this with the distance between the linked road's end points and
        /// sets it to 0 when those ends cannot be found.
        /// </summary>
        [Description("跑道长度")]
        [JsonProperty("length")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, WaterText = "跑道长度")]
        public double? Length { get; set; } = 0;

        [Description("转弯方向(1:L 2:R)")]
        [JsonProperty("gbasLocTurnDirection")]
        public ExitWayType? GbasLocTurnDirection { get; set; } = ExitWayType.L;

        /// <summary>
        /// Kept out of the JSON. Add marks new runways with StateType.Add, and ModifyToSource
        /// receives a state value when an operation is cancelled.
        /// </summary>
        [Description("修改状态")]
        [JsonIgnore]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// Null while RunwayId is unset. DeleteData writes this text straight into the request body
        /// after the key name.
        /// </summary>
        [JsonIgnore]
        public string Key => RunwayId?.ToString();

        /// <summary>
        /// Paired with Key for display, and it reads the base shape's name through RunwayName.
        /// </summary>
        [JsonIgnore]
        public string Value => RunwayName;

        private int? _runwayId;
        [Description("机场ID")]
        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        /// <summary>
        /// Its JSON name is the PrimaryKey that DeleteData uses when it builds a delete request.
        /// </summary>
        [JsonProperty("runwayId")]
        public int? RunwayId {
            get
            {
                return _runwayId;
            }
            set
            {
                _runwayId = value;
                // Setting the id also ensures a shape id, which matters for objects filled in by
                // deserialization.
                InitShapeId();
            }
        }

        /// <summary>
        /// Stored in the base shape's name field, so the runway name and the shape name are one
        /// value. The field check limits input to 8 characters.
        /// </summary>
        [JsonProperty("runwayName")]
        [FieldCheck(MaxLength = 8)]
        public string RunwayName {
            get { return this.name; }
            set
            {
                this.name = value;
                // Renaming updates every child shape, so labels stay in step with the runway name.
                ListShapes?.ForEach(f => { f.name = this.name; });
            }
        }

        /// <summary>
        /// The linked road whose points define the runway's ends. InitPoint replaces it with the
        /// matching live road from the airport, or null, and GetBeginAndEndPoint, GetStartAndEnd
        /// and CalGp0 read its RoadPoints.
        /// </summary>
        [JsonProperty("roadInfo")]
        public RoadInfo CiteRoad { get; set; }

        [Description("文字颜色")]
        [JsonProperty("nameColor")]
        [FieldCheck(InputType = TextInputType.Color)]
        public string NameColor
        {
            get
            {
                // The text form is converted from the integer ShapeNameColor on every read, so the
                // string and the stored colour cannot drift apart.
                return ColorHelper.IntToStringColor(this.ShapeNameColor);
            }
            set
            {
                // An empty colour falls back to silver, and the chosen colour is pushed to every
                // child shape.
                if (value.IsNullOrEmpty())
                {
                    this.ShapeNameColor = ColorHelper.ColorToInt(Color.Silver);
                }
                else
                {
                    this.ShapeNameColor = ColorHelper.ColorToInt(value);
                }
                ListShapes?.ForEach(f => { f.UpdateNameShapeColor(this.ShapeNameColor, false); });
            }
        }
        [Description("位置颜色")]
        [JsonProperty("lineColor")]
        [FieldCheck(InputType = TextInputType.Color)]
        public string LineColor
        {
            get
            {
                // Works like NameColor but is backed by ShapeColor, which InitPoint also copies
                // onto each outline corner and edge.
                return ColorHelper.IntToStringColor(this.ShapeColor);
            }
            set
            {
                // An empty colour falls back to silver, and the chosen colour is pushed to every
                // child shape.
                if (value.IsNullOrEmpty())
                {
                    this.ShapeColor = ColorHelper.ColorToInt(Color.Silver);
                }
                else
                {
                    this.ShapeColor = ColorHelper.ColorToInt(value);
                }
                ListShapes?.ForEach(f => { f.UpdateShapeColor(this.ShapeColor, false); });
            }
        }

        private BaseLayer _positionLayer;
        [Description("位置图层")]
        [JsonProperty("locationLayer")]
        public BaseLayer PositionLayer
        {
            get
            {
                return _positionLayer;
            }
            set
            {
                _positionLayer = value;
                // A null layer keeps the previous layer id and name, but child shapes are still
                // synced to them.
                if (value != null)
                {
                    // A layer without an id stores -1, and the show check below treats -1 as
                    // having no position layer.
                    this.locationLayer.LayerID = value.LayerId ?? -1;
                    this.locationLayer.LayerName = value.LayerName;
                }
                ListShapes?.ForEach(f =>
                {
                    f.locationLayer.LayerID = this.locationLayer.LayerID;
                    f.locationLayer.LayerName = this.locationLayer.LayerName;
                });
                ((BaseShape)this).UpdateLocationShow(!((this.locationLayer?.LayerID ?? -1) == -1));
                // This runs after the layer ids and visibility have been updated, so anything it
                // triggers reads the new values.
                base.OnLocationChange();
            }
        }

        /// <summary>
        /// Gives an empty string instead of null when no layer is set.
        /// </summary>
        [JsonIgnore]
        public virtual string PositionLayerName => PositionLayer?.LayerName ?? "";

        private BaseLayer _labelLayer;
        [Description("文字图层")]
        [JsonProperty("nameLayer")]
        public BaseLayer LabelLayer
        {
            get
            {
                return _labelLayer;
            }
            set
            {
                _labelLayer = value;
                // A null layer keeps the previous label layer id and name.
                if (value != null)
                {
                    // As with the position layer, a missing id is stored as -1, which hides the
                    // label below.
                    this.nameLayer.LayerID = value.LayerId ?? -1;
                    this.nameLayer.LayerName = value.LayerName;
                }
                ListShapes?.ForEach(f =>
                {
                    f.nameLayer.LayerID = this.nameLayer.LayerID;
                    f.nameLayer.LayerName = this.nameLayer.LayerName;
                });
                ((BaseShape)this).UpdateNameShow(!((this.nameLayer?.LayerID ?? -1) == -1));
            }
        }

        [JsonIgnore]
        public virtual string LabelLayerName => LabelLayer?.LayerName ?? "";

        /// <summary>
        /// GetCenter returns this point directly, so the runway's centre is whatever base point is
        /// set, not a value computed from the outline.
        /// </summary>
        [Description("基准点ID")]
        [JsonProperty("basePointInfo")]
        public PointInfo BasePointInfo { get; set; }

        /// <summary>
        /// CalGp0, CalIgsLocTurnPoint and CalGbasLocaArcEndPoint all start from this point, and
        /// each returns an empty string when it is null.
        /// </summary>
        [Description("跑道入口点")]
        [JsonProperty("enterPointInfo")]
        public PointInfo EnterPointInfo { get; set; }

        [Description("跑道终点")]
        [JsonProperty("endPointInfo")]
        public PointInfo EndPointInfo { get; set; }

        /// <summary>
        /// Holds "X,Y,Z" text written by CalGp0. It is empty when CalGp0 could not place a point.
        /// </summary>
        [JsonProperty("gpPoint")]
        public string GpPoint { get; set; }

        [Description("跑道所属扇区")]
        [JsonProperty("sectorId")]
        public int? SectorId { get; set; }

        /// <summary>
        /// Bearing in degrees. GetStartAndEnd matches it against the two computed bearings to
        /// choose a direction, CalGp0 moves along it as given, and the turn and arc methods use 360
        /// minus it.
        /// </summary>
        [Description("朝向(d)度数")]
        [JsonProperty("orientation")]
        public double? Orientation { get; set; }

        /// <summary>
        /// The pattern accepts an empty value, 0, 1, or 0 followed by an optional point and up to
        /// two digits. For example, 0.75 passes and 1.5 is rejected.
        /// </summary>
        [Description("干跑道摩擦系数")]
        [JsonProperty("dryFrictionCoefficient")]
        [FieldCheck(MaxLength = 4, InputType = TextInputType.Floating, RegexText = @"^(0|0(\.)?\d{0,2}|1)?$", WaterText = "0.00-1.00")]
        public double? DryFrictionCoefficient { get; set; }

        [Description("湿跑道摩擦系数")]
        [JsonProperty("wetFrictionCoefficient")]
        [FieldCheck(MaxLength = 4, InputType = TextInputType.Floating, RegexText = @"^(0|0(\.)?\d{0,2}|1)?$", WaterText = "0.00-1.00")]
        public double? WetFrictionCoefficient { get; set; }

        [Description("积雪跑道摩擦系数")]
        [JsonProperty("snowFrictionCoefficient")]
        [FieldCheck(MaxLength = 4, InputType = TextInputType.Floating, RegexText = @"^(0|0(\.)?\d{0,2}|1)?$", WaterText = "0.00-1.00")]
        public double? SnowFrictionCoefficient { get; set; }

        /// <summary>
        /// The pattern allows a whole part from 0 to 89 with up to two decimals. For example, 45.25
        /// passes and 90 is rejected.
        /// </summary>
        [Description("坡度(d)")]
        [JsonProperty("slope")]
        [FieldCheck(MaxLength = 5, IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(([1-8]\d|0?[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "00.00-89.00")]
        public double? Slope { get; set; }

        /// <summary>
        /// The pattern is the same as Slope's, plus the exact value 90. For example, 90 passes and
        /// 90.5 is rejected.
        /// </summary>
        [Description("磁偏角(d)")]
        [JsonProperty("declination")]
        [FieldCheck(MaxLength = 5, IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(90|([1-8]\d|0?[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "00.00-90.00")]
        public double? Declination { get; set; }

        /// <summary>
        /// CalGp0 adds this to RunwayEntrance to get the distance from the entrance point to the
        /// glide-path point.
        /// </summary>
        [Description("跑道接地点(距离跑道入口的距离)M")]
        [JsonProperty("distanceEntrance")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, WaterText = "跑道接地点")]
        public double? DistanceEntrance { get; set; }

        [Description("主用脱离方向L/R")]
        [JsonProperty("mainExitDirection")]
        public ExitDirectionType MainExitDirection { get; set; }

        /// <summary>
        /// Added to DistanceEntrance in CalGp0. A negative total leaves GpPoint empty.
        /// </summary>
        [Description("跑道入口(内移多少米)")]
        [JsonProperty("runwayEntrance")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, WaterText = "跑道入口")]
        public double? RunwayEntrance { get; set; }

        [Description("停止道长度M")]
        [JsonProperty("stopWayLength")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, WaterText = "停止道长度M")]
        public double? StopWayLength { get; set; }

        /// <summary>
        /// Uses the same 0 to 90 pattern as Declination. The IGS and GBAS glide angles below share
        /// it.
        /// </summary>
        [Description("ILS-GP下滑道下滑角度")]
        [JsonProperty("ilsGlideAngle")]
        [FieldCheck(InputType = TextInputType.Floating, IsUnitMeasurement = true, UnitText = "°", RegexText = @"^(90|([1-8]\d|0?[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "00.00-90.00")]
        public double? IlsGlideAngle { get; set; }

        /// <summary>
        /// The pattern allows up to eight integer digits without a leading zero, plus up to two
        /// decimals. For example, 12345678.50 passes and 123456789 is rejected. The other
        /// effective-range fields use the same rule.
        /// </summary>
        [Description("ILS-GP下滑道有效距离")]
        [JsonProperty("ilsGpEffectiveRange")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,7})|((0|[1-9]\d{0,7})(\.\d{0,2}))?)?$", WaterText = "ILS-GP下滑道有效距离")]
        public double? IlsGpEffectiveRange { get; set; }

        /// <summary>
        /// The pattern allows an optional sign, a whole part from 0 to 359 with up to two decimals,
        /// or exactly 360. For example, -359.99 and +360 pass and 360.5 is rejected. Every
        /// difference field below shares it.
        /// </summary>
        [Description("ILS-GP水平误差范围")]
        [JsonProperty("ilsGpHorizontalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? IlsGpHorizontalDifference { get; set; }

        [Description("ILS-GP垂直误差范围")]
        [JsonProperty("ilsGpVerticalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? IlsGpVerticalDifference { get; set; }

        [Description("ILS-LOC航向导有效距离")]
        [JsonProperty("ilsLocEffectiveRange")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,7})|((0|[1-9]\d{0,7})(\.\d{0,2}))?)?$", WaterText = "ILS-LOC航向导有效距离")]
        public double? IlsLocEffectiveRange { get; set; }

        [Description("ILS-LOC水平误差范围")]
        [JsonProperty("ilsLocHorizontalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? IlsLocHorizontalDifference { get; set; }

        [Description("ILS-LOC垂直误差范围")]
        [JsonProperty("ilsLocVerticalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? IlsLocVerticalDifference { get; set; }

        [Description("ILS-IGS-GP下滑道下滑角度")]
        [JsonProperty("igsGlideAngle")]
        [FieldCheck(InputType = TextInputType.Floating, IsUnitMeasurement = true, UnitText = "°", RegexText = @"^(90|([1-8]\d|0?[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "00.00-90.00")]
        public double? IgsGlideAngle { get; set; }

        [Description("IGS-GP下滑道有效距离")]
        [JsonProperty("igsGpEffectiveRange")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,7})|((0|[1-9]\d{0,7})(\.\d{0,2}))?)?$", WaterText = "IGS-GP下滑道有效距离")]
        public double? IgsGpEffectiveRange { get; set; }

        [Description("IGS-GP水平误差范围")]
        [JsonProperty("igsGpHorizontalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? IgsGpHorizontalDifference { get; set; }

        [Description("IGS-GP垂直误差范围")]
        [JsonProperty("igsGpVerticalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? IgsGpVerticalDifference { get; set; }

        [Description("IGS-LOC航向导有效距离")]
        [JsonProperty("igsLocEffectiveRange")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,7})|((0|[1-9]\d{0,7})(\.\d{0,2}))?)?$", WaterText = "IGS-LOC航向导有效距离")]
        public double? IgsLocEffectiveRange { get; set; }

        [Description("IGS-LOC水平误差范围")]
        [JsonProperty("igsLocHorizontalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? IgsLocHorizontalDifference { get; set; }

        [Description("IGS-LOC垂直误差范围")]
        [JsonProperty("igsLocVerticalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? IgsLocVerticalDifference { get; set; }

        /// <summary>
        /// CalIgsLocTurnPoint moves this far from the entrance point, and a null value places the
        /// turn point on the entrance itself.
        /// </summary>
        [Description("转折点距离")]
        [JsonProperty("igsLocTurnDistance")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,7})|((0|[1-9]\d{0,7})(\.\d{0,2}))?)?$", WaterText = "转折点距离")]
        public double? IgsLocTurnDistance { get; set; }

        /// <summary>
        /// Holds "X,Y,Z" text written by CalIgsLocTurnPoint.
        /// </summary>
        [Description("转折点")]
        [JsonProperty("igsLocTurnPoint")]
        public string IgsLocTurnPoint { get; set; }

        [Description("转折角度")]
        [JsonProperty("igsLocTurnAngle")]
        [FieldCheck(InputType = TextInputType.Floating, IsUnitMeasurement = true, UnitText = "°", RegexText = @"^(90|([1-8]\d|0?[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "00.00-90.00")]
        public double? IgsLocTurnAngle { get; set; }

        [Description("GBAS-GP下滑道下滑角度")]
        [JsonProperty("gbasGlideAngle")]
        [FieldCheck(InputType = TextInputType.Floating, IsUnitMeasurement = true, UnitText = "°", RegexText = @"^(90|([1-8]\d|0?[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "00.00-90.00")]
        public double? GbasGlideAngle { get; set; }

        [Description("GBAS-GP下滑道有效距离")]
        [JsonProperty("gbasGpEffectiveRange")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,7})|((0|[1-9]\d{0,7})(\.\d{0,2}))?)?$", WaterText = "GBAS-GP下滑道有效距离")]
        public double? GbasGpEffectiveRange { get; set; }

        [Description("GBAS-GP水平误差范围")]
        [JsonProperty("gbasGpHorizontalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? GbasGpHorizontalDifference { get; set; }

        [Description("GBAS-GP垂直误差范围")]
        [JsonProperty("gbasGpVerticalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? GbasGpVerticalDifference { get; set; }

        [Description("GBAS-LOC航向导有效距离")]
        [JsonProperty("gbasLocEffectiveRange")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,7})|((0|[1-9]\d{0,7})(\.\d{0,2}))?)?$", WaterText = "GBAS-LOC航向导有效距离")]
        public double? GbasLocEffectiveRange { get; set; }

        [Description("GBAS-LOC水平误差范围")]
        [JsonProperty("gbasLocHorizontalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? GbasLocHorizontalDifference { get; set; }

        [Description("GBAS-LOC垂直误差范围")]
        [JsonProperty("gbasLocVerticalDifference")]
        [FieldCheck(IsUnitMeasurement = true, UnitText = "°", InputType = TextInputType.Floating, RegexText = @"^(-|\+)?(360|(3[0-5]\d|[12]\d\d|[1-9]\d|[0-9])(\.?|\.\d{0,2})?)?$", WaterText = "-360.00-360.00")]
        public double? GbasLocVerticalDifference { get; set; }

        /// <summary>
        /// CalGbasLocaArcEndPoint moves this far from the entrance point on the mirrored bearing.
        /// </summary>
        [Description("弧线结束距离")]
        [JsonProperty("gbasLocArcEndDistance")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,7})|((0|[1-9]\d{0,7})(\.\d{0,2}))?)?$", WaterText = "弧线结束距离")]
        public double? GbasLocArcEndDistance { get; set; }

        /// <summary>
        /// Holds "X,Y,Z" text written by CalGbasLocaArcEndPoint. Its JSON name is spelled the same
        /// way as the property.
        /// </summary>
        [Description("弧线结束点")]
        [JsonProperty("gbasLocaArcEndPoint")]
        public string GbasLocaArcEndPoint { get; set; }

        /// <summary>
        /// The JSON name is gbasStartPointInfo, which differs from the property name, so payloads
        /// must use that key.
        /// </summary>
        [Description("弧线开始点")]
        [JsonProperty("gbasStartPointInfo")]
        public PointInfo GbasLocArcStartPointInfo { get; set; }

        /// <summary>
        /// The pattern allows up to six integer digits and up to four decimals. For example,
        /// 123456.1234 passes.
        /// </summary>
        [Description("弧线半径")]
        [JsonProperty("gbasLocArcRadius")]
        [FieldCheck(IsUnitMeasurement = true, InputType = TextInputType.Floating, RegexText = @"^((0|[1-9]\d{0,5})|((0|[1-9]\d{0,5})(\.\d{0,4}))?)?$", WaterText = "弧线半径")]
        public double? GbasLocArcRadius { get; set; }

        /// <summary>
        /// InitPoint asks each entry to resolve its own points and roads, and Clone copies each
        /// entry separately.
        /// </summary>
        [Description("联络道")]
        [JsonProperty("contactRoadInfo")]
        public List<ContactRoadInfo> ContactRoadInfos { get; set; }

        #endregion

        #region method

        /// <summary>
        /// Sets the shape defaults and gives the instance a ShapeID straight away, so it can be
        /// drawn and deleted by id before any RunwayId is set.
        /// </summary>
        public RunwayConfig()
        {
            this.bLock = false;
            this.classType = ClassifyShapeType.CommonPath;
            // Drawing order value for this shape type.
            this.bOrder = 60;
            InitShapeId();
        }

        /// <summary>
        /// 获取跑道两点的坐标
        /// </summary>
        /// <returns>上下点坐标</returns>
        public Tuple<Coordinate, Coordinate> GetStartAndEnd()
        {
            // Index into GetOrientation's list: 0 is the start-to-end angle and 1 is its
            // reciprocal.
            var index = 0;
            // Without a stored orientation this starts at 0 and is replaced by the first computed
            // bearing below.
            var orientationAngle = this.Orientation ?? 0D;
            // The bearings are recomputed from the current road points on every call, so a changed
            // road changes the result.
            var listOrientation = GetOrientation();
            if (listOrientation?.Count > 0)
            {
                if (!Orientation.HasValue)
                {
                    orientationAngle = listOrientation.FirstOrDefault()?.Key.ToDouble() ?? 0D;
                }

                // No break, so if both angles compare equal to orientationAngle the later one wins
                // and index ends up as 1.
                for (int i = 0; i < listOrientation.Count; i++)
                {
                    // IsSameDouble compares within CoordinateHelper's tolerance. For example, with
                    // computed bearings 45 and 225, an Orientation of 225 sets index to 1, while
                    // an Orientation matching neither bearing leaves index at 0.
                    if (CoordinateHelper.IsSameDouble(orientationAngle, listOrientation[i].Key.ToDouble()))
                    {
                        index = i;
                    }
                }
            }

            var length = Length ?? 0D;
            var width = Width ?? 0D;
            length = length / 2;
            width = width / 2;

            // Reads every road point, deleted ones included: the first end is the point with SeqNo
            // 1 and the last is the point whose SeqNo equals the point count, so the ends are
            // found only when sequence numbers run unbroken from 1.
            var topRoadPoint = this.CiteRoad?.RoadPoints?.Where(w => w.SeqNo == 1).FirstOrDefault();
            var bottomRoadPoint = this.CiteRoad?.RoadPoints?.Where(w => w.SeqNo == this.CiteRoad.RoadPoints.Count).FirstOrDefault();

            if (topRoadPoint?.Point != null && bottomRoadPoint?.Point != null)
            {
                // Only X and Y are taken from the road points, so the returned coordinates carry
                // no height from them.
                var topC = new Coordinate(topRoadPoint.Point.X, topRoadPoint.Point.Y);
                var btmC = new Coordinate(bottomRoadPoint.Point.X, bottomRoadPoint.Point.Y);

                // Index 1 means the stored orientation matched the reciprocal angle, so the pair
                // runs top to bottom. Otherwise it runs bottom to top, which is also what happens
                // when Orientation is null, because the first angle is then used.
                if (index == 1)
                {
                    return new Tuple<Coordinate, Coordinate>(topC, btmC);
                }

                return new Tuple<Coordinate, Coordinate>(btmC, topC);
            }

            // Null when the road link, either end point or its coordinate is missing, so callers
            // must check before using Item1 or Item2.
            return null;
        }

        /// <summary>
        /// Rebuilds the runway's drawable state from the airport's points and roads. It refreshes
        /// the contact roads, relinks CiteRoad, copies the road's shapes, adds an outline and then
        /// applies colours and layer visibility. The name argument renames the copied shapes, and
        /// color and nameColor become their colours. ModifyToSource calls it for Add, Modify and
        /// the Cancel of an existing runway.
        /// </summary>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<PointInfo> points, IEnumerable<RoadInfo> roadInfos, string name, int color, int nameColor)
        {
            // Contact roads resolve their references from the same lists first, and this step runs
            // even when CiteRoad is null.
            ContactRoadInfos?.ForEach(f => f.InitPoint(points, roadInfos));
            // Rebuilds all child shapes from scratch, so any earlier outline is dropped before the
            // new one is added.
            this.ListShapes?.Clear();
            // With no linked road, everything up to the colour and visibility updates is skipped,
            // and ListShapes stays as cleared above.
            if (this.CiteRoad != null)
            {
                // The road reference is swapped for the live instance from roadInfos, so later
                // road edits reach this runway. If that road is deleted or absent, the link is
                // cleared.
                var currRoad = roadInfos.Where(w => this.CiteRoad != null && w.State != StateType.Delete && w.RoadId == this.CiteRoad.RoadId).FirstOrDefault();
                if (currRoad != null)
                {
                    this.CiteRoad = currRoad;
                    // Unsubscribe before subscribing, so calling InitPoint again does not attach
                    // the handler twice and fire ModifyToSource twice for one road edit.
                    this.CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                    this.CiteRoad.ModifyEvent += CiteRoad_ModifyEvent;
                }
                else
                {
                    this.CiteRoad = null;
                }


                // The runway's shapes come from a copy of the road's shapes, and the outline is
                // then added to that list. A missing road leaves an empty list instead of null.
                this.ListShapes = (this.CiteRoad?.Copy(false) as RoadInfo)?.ListShapes;
                if (this.ListShapes == null)
                {
                    this.ListShapes = new List<BaseShape>();
                }
                // Each copied road shape takes the name passed in, which the callers shown here
                // give as RunwayName.
                this.ListShapes.ForEach(f => { f.UpdateName(name); });

                // Fewer than two road points, deleted ones included, means no outline is added and
                // only the copied road shapes remain.
                if (this.CiteRoad?.RoadPoints?.Count > 1)
                {

                    // If GetOrientation returns no bearings, for example when the ends cannot be
                    // found, the stored Orientation or 0 is used instead.
                    var orientationAngle = this.Orientation ?? 0D;
                    var listOrientation = GetOrientation();
                    if (listOrientation?.Count > 0)
                    {
                        // The first computed angle always replaces the stored Orientation here, so
                        // the outline follows the road's own direction and does not depend on
                        // which end the runway faces.
                        orientationAngle = listOrientation.FirstOrDefault()?.Key.ToDouble() ?? 0D;
                    }

                    var length = Length ?? 0D;
                    var width = Width ?? 0D;
                    length = length / 2;
                    // Only the half width is used below. The outline's length comes from the
                    // distance between the road's end points.
                    width = width / 2;

                    // The corners use the same SeqNo rule as GetStartAndEnd, not the ordered
                    // non-deleted points that GetOrientation uses.
                    var topRoadPoint = this.CiteRoad.RoadPoints.Where(w => w.SeqNo == 1).FirstOrDefault();
                    var bottomRoadPoint = this.CiteRoad.RoadPoints.Where(w => w.SeqNo == this.CiteRoad.RoadPoints.Count).FirstOrDefault();

                    if (topRoadPoint?.Point != null && bottomRoadPoint?.Point != null)
                    {
                        var topC = new Coordinate(topRoadPoint.Point.X, topRoadPoint.Point.Y);
                        var btmC = new Coordinate(bottomRoadPoint.Point.X, bottomRoadPoint.Point.Y);
                        // Each end is pushed sideways by half the width, at right angles to the
                        // orientation. For example, Width 60 puts each corner 30 from the centre
                        // line, so the outline is 60 wide and as long as the linked road.
                        var leftTop = CoordinateHelper.CalNextCoordinateByAngle(topC, orientationAngle + 90, width);
                        // The names do not match the positions. leftTop and rightTop both lie on
                        // the +90 side at opposite ends, so topEdge and bottomEdge are the long
                        // sides and rightEdge and leftEdge are the short ends.
                        var rightTop = CoordinateHelper.CalNextCoordinateByAngle(btmC, orientationAngle + 90, width);
                        var rightBottom = CoordinateHelper.CalNextCoordinateByAngle(btmC, orientationAngle - 90, width);
                        var leftBottom = CoordinateHelper.CalNextCoordinateByAngle(topC, orientationAngle - 90, width);

                        var leftTopPoint = new BasePoint
                        {
                            X = leftTop.X,
                            Y = leftTop.Y,
                            bShow = false,
                            ShapeColor = this.ShapeColor,
                            bLock = true,
                        };

                        var rightTopPoint = new BasePoint
                        {
                            X = rightTop.X,
                            Y = rightTop.Y,
                            bShow = false,
                            ShapeColor = this.ShapeColor,
                            bLock = true,
                        };

                        var leftBottomPoint = new BasePoint
                        {
                            X = leftBottom.X,
                            Y = leftBottom.Y,
                            bShow = false,
                            ShapeColor = this.ShapeColor,
                            bLock = true,
                        };
                        var rightBottomPoint = new BasePoint
                        {
                            X = rightBottom.X,
                            Y = rightBottom.Y,
                            bShow = false,
                            ShapeColor = this.ShapeColor,
                            bLock = true,
                        };

                        // The four lines join in order leftTop-rightTop, rightTop-rightBottom,
                        // rightBottom-leftBottom and leftBottom-leftTop, which closes the
                        // rectangle. The corners are locked and hidden, so only the edges are
                        // drawn.
                        MultiLine outline = new MultiLine();
                        outline.bLock = true;
                        // The outline takes the colour passed in while its edges start with the
                        // runway's ShapeColor, and the loop further down then applies color to the
                        // outline through UpdateShapeColor.
                        outline.ShapeColor = color;
                        var topEdge = new BaseLine(leftTopPoint, rightTopPoint);
                        topEdge.bLock = true;
                        topEdge.ShapeColor = this.ShapeColor;
                        outline.Lines.Add(topEdge);
                        var rightEdge = new BaseLine(rightTopPoint, rightBottomPoint);
                        rightEdge.bLock = true;
                        rightEdge.ShapeColor = this.ShapeColor;
                        outline.Lines.Add(rightEdge);
                        var bottomEdge = new BaseLine(rightBottomPoint, leftBottomPoint);
                        bottomEdge.bLock = true;
                        bottomEdge.ShapeColor = this.ShapeColor;
                        outline.Lines.Add(bottomEdge);
                        var leftEdge = new BaseLine(leftTopPoint, leftBottomPoint);
                        leftEdge.bLock = true;
                        leftEdge.ShapeColor = this.ShapeColor;
                        outline.Lines.Add(leftEdge);
                        // The outline is added after the copied road shapes, so it is the last
                        // entry in ListShapes.
                        this.ListShapes.Add(outline);
                    }
                }

                if (ListShapes?.Count > 0)
                {
                    // Colours passed in override the per-line ShapeColor set above.
                    ListShapes.ForEach(f => { f.UpdateShapeColor(color, false); f.UpdateNameShapeColor(nameColor, false); });
                }
            }

            // The runway re-applies its own current colours to itself after its children have
            // taken the colours passed in.
            this.UpdateNameShapeColor(ShapeNameColor, false);
            this.UpdateShapeColor(ShapeColor, false);

            // Visibility follows whether the map data currently holds the position and label
            // layers.
            this.UpdateLocationShow(baseMapData.IsContainLayer(locationLayer));
            // Both checks use the layer descriptors set by the PositionLayer and LabelLayer
            // setters, so a layer id of -1 is looked up like any other.
            this.UpdateNameShow(baseMapData.IsContainLayer(nameLayer));
        }

        /// <summary>
        /// Attached to the linked road by InitPoint, it replays a road operation on this runway
        /// with the same state, operation and DrawCore. A road Delete therefore removes the runway
        /// too. The source is cast to AirPortData, so a source of any other type throws
        /// InvalidCastException here, while a null source passes the cast and ModifyToSource
        /// ignores it.
        /// </summary>
        private void CiteRoad_ModifyEvent(object source, StateType state, OperateType operate, DrawCore dc)
        {
            this.ModifyToSource((AirPortData)source, state, operate, dc);
        }

        /// <summary>
        /// Assigns an id only while ShapeID is 0, so a shape keeps its first id even when RunwayId
        /// changes later.
        /// </summary>
        public void InitShapeId()
        {
            if (this.ShapeID == 0)
            {
                // ModifyToSource later finds and deletes the drawing by this id, so it must stay
                // stable for as long as the shape is on the map.
                this.ShapeID = this.GetHashCode();
            }
        }

        /// <summary>
        /// Returns the runway's two possible bearings as list items whose Name and Text hold the
        /// angle text. Item 0 is the bearing from the first to the last non-deleted road point, and
        /// item 1 is its reciprocal. GetStartAndEnd and InitPoint read each item's Key as the
        /// angle. The list is empty when the ends are missing or the calculation throws.
        /// </summary>
        public List<AbstractBaseDal> GetOrientation()
        {
            var orientationList = new List<AbstractBaseDal>();
            try
            {
                var positions = GetBeginAndEndPoint();
                if (positions != null && positions.Count() == 2)
                {
                    var start = positions[0];
                    var end = positions[1];
                    if (start != null && end != null)
                    {
                        // The angle runs from the first to the last non-deleted road point,
                        // converted to map bearing and rounded.
                        var startAngle = CoordinateHelper.GetRoundTwoPoint(CoordinateHelper.TransformAngelToMap(CoordinateHelper.GetAngle(start.PointX, start.Y, end.X, end.Y)));
                        var startAngleData = new AbstractBaseDal()
                        {
                            Name = SyleNo.Common.Convert.ToString(startAngle),
                            Text = SyleNo.Common.Convert.ToString(startAngle)
                        };
                        orientationList.Add(startAngleData);

                        // The reciprocal wraps at 360: 350 gives 170, and 90 gives 270.
                        var endAngle = (startAngle + 180) % 360;
                        var endAngleData = new AbstractBaseDal()
                        {
                            Name = SyleNo.Common.Convert.ToString(endAngle),
                            Text = SyleNo.Common.Convert.ToString(endAngle)
                        };
                        orientationList.Add(endAngleData);
                    }
                }

            }
            catch (Exception ex)
            {
                // The failure is reported through ExceptionHelper and the method still returns the
                // list, which then holds only what was added before the failure.
                ExceptionHelper.Intance.FailOperation(ex);
            }

            return orientationList;
        }

        /// <summary>
        /// Sets Length as a side effect. Length becomes 0 whenever the road has fewer than two
        /// points or the calculation fails.
        /// </summary>
        public double CalLength()
        {
            try
            {
                var positions = GetBeginAndEndPoint();
                if (positions != null && positions.Count() == 2)
                {
                    var start = positions[0];
                    var end = positions[1];
                    if (start != null && end != null)
                    {
                        // The distance runs between the first and last non-deleted road points,
                        // and the absolute value keeps Length non-negative whatever sign
                        // GetDistance returns.
                        var len = CoordinateHelper.GetDistance(start.PointX, start.PointY, end.PointX, end.PointY);
                        this.Length = Math.Abs(len);
                        return this.Length ?? 0;
                    }

                    // Reached when one of the two end road points has a null Point.
                    this.Length = 0;
                    return 0;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Intance.FailOperation(ex);
            }
            // Also reached when GetBeginAndEndPoint returns null, so a road with fewer than two
            // points resets Length to 0 instead of keeping an earlier value.
            this.Length = 0;
            return 0D;
        }

        /// <summary>
        /// Computes the glide-path point as "X,Y,Z" text, starting from EnterPointInfo, then stores
        /// it in GpPoint and returns it. It needs at least one road point and an entrance point,
        /// and otherwise returns an empty string.
        /// </summary>
        public string CalGp0()
        {
            var ret = "";
            try
            {
                if (CiteRoad?.RoadPoints?.Count > 0 && this.EnterPointInfo != null)
                {
                    var currentRoadEntraceInfo = this.EnterPointInfo;
                    var move = this.RunwayEntrance ?? 0D;
                    var currDistance = this.DistanceEntrance ?? 0D;
                    // The glide-path point lies along Orientation at the threshold displacement
                    // plus the touchdown distance from the entrance. For example, 300 + 150 places
                    // it 450 from the entrance. A sum of 0 uses the entrance itself.
                    if (move + currDistance == 0)
                    {
                        ret = $"{currentRoadEntraceInfo.PointX},{currentRoadEntraceInfo.PointY},{currentRoadEntraceInfo.PointZ}";
                    }
                    else if (move + currDistance > 0)
                    {
                        // Only positive sums reach this line, so a negative sum, for example
                        // RunwayEntrance -200 with no touchdown distance, leaves the result empty.
                        // Unlike the turn and arc points, this uses Orientation as given, without
                        // mirroring it.
                        var adjustPoint = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(currentRoadEntraceInfo.PointX, currentRoadEntraceInfo.PointY, currentRoadEntraceInfo.PointZ), this.Orientation ?? 0, move + currDistance);
                        ret = $"{adjustPoint.X},{adjustPoint.Y},{adjustPoint.Z}";
                    }
                }

                // GpPoint is overwritten on every call, and becomes empty when there is no road or
                // entrance point.
                this.GpPoint = ret;
            }
            catch (Exception ex)
            {
                // An exception thrown before the assignment leaves GpPoint unchanged, and the
                // method returns the text built so far.
                ExceptionHelper.Intance.FailOperation(ex);
            }
            return ret;
        }

        /// <summary>
        /// Places the IGS turn point IgsLocTurnDistance from the entrance point on the mirrored
        /// bearing, stores the "X,Y,Z" text in IgsLocTurnPoint and returns it. It has no try block,
        /// so errors from CoordinateHelper reach the caller.
        /// </summary>
        public string CalIgsLocTurnPoint()
        {
            var point = string.Empty;
            if (this.EnterPointInfo != null)
            {
                var currOr = this.Orientation ?? 0;
                // The bearing is mirrored: Orientation 30 gives 330. A null orientation gives 360.
                currOr = 360 - currOr;
                var currentRoadEntraceInfo = this.EnterPointInfo;
                // A null distance gives 0, so the turn point is the entrance point itself.
                var adjustPoint = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(currentRoadEntraceInfo.PointX, currentRoadEntraceInfo.PointY, currentRoadEntraceInfo.PointZ), currOr, this.IgsLocTurnDistance ?? 0);
                point = $"{adjustPoint.X},{adjustPoint.Y},{adjustPoint.Z}";
            }
            // Always overwritten, and empty when there is no entrance point.
            this.IgsLocTurnPoint = point;
            return point;
        }

        /// <summary>
        /// Places the GBAS arc end point GbasLocArcEndDistance from the entrance point on the
        /// mirrored bearing, then stores and returns the "X,Y,Z" text. A null distance gives the
        /// entrance point itself, and errors reach the caller.
        /// </summary>
        public string CalGbasLocaArcEndPoint()
        {
            var point = string.Empty;
            if (this.EnterPointInfo != null)
            {
                var currOr = this.Orientation ?? 0;
                // Same mirrored bearing as the turn point, for example 30 becomes 330.
                currOr = 360 - currOr;
                var currentRoadEntraceInfo = this.EnterPointInfo;
                var adjustPoint = CoordinateHelper.CalNextCoordinateByAngle(new Coordinate(currentRoadEntraceInfo.PointX, currentRoadEntraceInfo.PointY, currentRoadEntraceInfo.PointZ), currOr, this.GbasLocArcEndDistance ?? 0);
                point = $"{adjustPoint.X},{adjustPoint.Y},{adjustPoint.Z}";
            }
            // Always overwritten, and empty when there is no entrance point.
            this.GbasLocaArcEndPoint = point;
            return point;
        }

        /// <summary>
        /// Returns a two-element array holding the Points of the first and last remaining road
        /// points, or null when the road has fewer than two points or the lookup throws. Either
        /// element can still be null when that road point has no Point, which is why callers check
        /// both.
        /// </summary>
        protected PointInfo[] GetBeginAndEndPoint()
        {
            try
            {
                // The two-point check counts deleted points too, while the ordering below uses
                // only the ones left.
                if (CiteRoad?.RoadPoints?.Count > 1)
                {
                    var points = new PointInfo[2];
                    // Points are ordered by SeqNo after excluding deleted ones, so the ends are
                    // the lowest and highest sequence numbers that remain.
                    var orderPoints = CiteRoad.RoadPoints.Where(w => w.State != StateType.Delete).OrderBy(o => o.SeqNo).ToList();
                    // If only one point is left after deletion, both entries are that same point.
                    // If every point is deleted, this index throws and the catch returns null.
                    points[0] = orderPoints[0].Point;
                    points[1] = orderPoints[orderPoints.Count - 1].Point;
                    return points;
                }
            }
            catch (Exception ex)
            {
                ExceptionHelper.Intance.FailOperation(ex);
            }

            return null;
        }

        /// <summary>
        /// Sends a delete request for obj, not for this runway, using obj's ApiName attribute. The
        /// result carries the HTTP helper's flag and message, a message when no attribute is found,
        /// or the exception text with a false flag.
        /// </summary>
        public BaseResultEnt DeleteData(IBaseDal obj)
        {
            var ret = new BaseResultEnt();
            try
            {
                ret = new BaseResultEnt();
                // The attribute is read from obj, not from this instance, so the primary key name
                // and endpoint follow obj's type.
                var attributesObj = obj.GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
                if (attributesObj.Length > 0)
                {
                    var attr = attributesObj[0] as ApiNameAttribute;
                    // The key goes into the JSON unquoted, so a runway id of 12 gives
                    // {"runwayId":12}.
                    var json = "{\"" + attr.PrimaryKey + "\":" + obj.Key + "}";
                    // GetDeleteApiName turns the attribute's name into the delete endpoint, and
                    // the helper's message is returned through msg.
                    ret.ResultFlg = HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(attr.DeleteApiName), json, out var msg);
                    ret.ResultMsg = msg;
                }
                else
                {
                    ret.ResultMsg = "没有设置主键!";
                }

            }
            catch (Exception ex)
            {
                ret.ResultFlg = false;
                ret.ResultMsg = ex.Message;
            }

            return ret;
        }

        public BaseResultEnt GetData<T>(string key)
        {
            return new BaseResultEnt { ResultFlg = false };
        }

        public virtual bool Verify(out string msg)
        {
            msg = "";
            return true;
        }

        /// <summary>
        /// Fetches all runways through the list helper, passing RunwayConfigRelObj as the endpoint
        /// name instead of the attribute's DefaultApiName.
        /// </summary>
        public BaseResultEnt GetList()
        {
            return HttpGetListHelper.GetDataList<RunwayConfig>("RunwayConfigRelObj");
        }

        /// <summary>
        /// Returns the runways already held by the airport in the map parameters and makes no
        /// request. Any other parameter type or map data gives a failed result with no list.
        /// </summary>
        public BaseResultEnt GetDataList<T>(IBaseDal param)
        {
            var ret = new BaseResultEnt { ResultFlg = false };
            if (param is MapParamsDal map && param != null)
            {
                if (map.MapData is AirPortData airPortData)
                {
                    ret.ResultFlg = true;
                    ret.ResultList = airPortData.RunwayConfigs;
                }
            }
            return ret;
        }

        /// <summary>
        /// Creates a new runway for the given airport, named NewR, marked Add and given the
        /// airport's default layers, without reading anything from this instance. It does not put
        /// the runway into RunwayConfigs; ModifyToSource does that for an Add operation.
        /// </summary>
        public RunwayConfig Add(AirPortData airPortData)
        {
            var runwayInfo = new RunwayConfig();
            runwayInfo.RunwayName = string.Format("NewR");
            // An airport without an id gives the new runway -1.
            runwayInfo.AirportId = airPortData.AirportId ?? -1;
            runwayInfo.State = StateType.Add;
            airPortData.SetDeafaultLayerInfo(runwayInfo);
            return runwayInfo;
        }

        /// <summary>
        /// Builds a copy with its own contact roads, layers, point infos, shapes and layer
        /// descriptors. CiteRoad and any other reference member not replaced below stay shared with
        /// this runway.
        /// </summary>
        public virtual object Clone()
        {
            // MemberwiseClone shares references, so each reference member below is replaced with
            // its own copy.
            var dst = (RunwayConfig)MemberwiseClone();
            this.Copy(dst);
            var cloneList = new List<ContactRoadInfo>();
            if (this.ContactRoadInfos != null && this.ContactRoadInfos.Count > 0)
            {
                this.ContactRoadInfos.ForEach(f =>
                {
                    // Null entries stay null, so the cloned list keeps the same length and order.
                    cloneList.Add(f != null ? (ContactRoadInfo)f.Clone() : null);
                });
            }
            // The clone always gets a list, so a null ContactRoadInfos becomes an empty list on
            // the copy.
            dst.ContactRoadInfos = cloneList;
            // Assigning through the property runs the setter on the clone, which updates its layer
            // ids, whatever ListShapes it holds at that moment and its visibility. The lines below
            // then replace those shapes and descriptors.
            dst.PositionLayer = this.PositionLayer?.Clone<BaseLayer>();
            dst.LabelLayer = this.LabelLayer?.Clone<BaseLayer>();
            dst.BasePointInfo = this.BasePointInfo == null ? null : (PointInfo)this.BasePointInfo.Clone();
            dst.EnterPointInfo = this.EnterPointInfo == null ? null : (PointInfo)this.EnterPointInfo.Clone();
            dst.EndPointInfo = this.EndPointInfo == null ? null : (PointInfo)this.EndPointInfo.Clone();
            // Shapes and layer descriptors come from a fresh copy, so the clone does not share
            // drawing objects with this runway.
            var shape = (RunwayConfig)this.Copy(true);
            dst.ListShapes = shape?.ListShapes;
            dst.locationLayer = shape?.locationLayer?.Copy();
            dst.nameLayer = shape?.nameLayer?.Copy();
            return dst;
        }

        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            return new BaseResultEnt { ResultFlg = false };
        }

        /// <summary>
        /// Sends this runway to the save endpoint through the update helper. A type without the
        /// attribute gets a result carrying only a message.
        /// </summary>
        public BaseResultEnt SaveData<T>(T data)
        {
            var ret = new BaseResultEnt();
            //执行新增操作
            var attributesObj = GetType().GetCustomAttributes(typeof(ApiNameAttribute), true);
            if (attributesObj.Length > 0)
            {
                var attr = attributesObj[0] as ApiNameAttribute;
                // SaveApiName is used when set, and DefaultApiName otherwise. The payload is this
                // instance.
                return HttpResponse<RunwayConfig>.Update(ApiNameHelper.GetSaveApiName(attr.SaveApiName ?? attr.DefaultApiName), this);
            }
            else
            {
                ret.ResultMsg = "没有配置服务接口!";
            }

            return ret;
        }

        /// <summary>
        /// Applies an operation that comes from the airport data or from the linked road. Add and
        /// Modify, and the Cancel of an existing runway, rebuild the shapes with InitPoint, redraw
        /// through dc and select the runway. Delete, and the Cancel of a runway still in Add state,
        /// remove it from the list and the map and detach the road handler.
        /// </summary>
        public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Only AirPortData sources are handled. Any other source is ignored.
            if (source != null)
            {
                if (source is AirPortData airPortData)
                {
                    var currRunway = airPortData.RunwayConfigs.Where(w => w.Key == this.Key).FirstOrDefault();

                    // Add registers the runway with the airport, builds its shapes, draws it and
                    // selects it.
                    if (operate == OperateType.Add)
                    {
                        // Add does not check for an existing entry, so running it twice lists the
                        // runway twice. dc is used without a null check in every branch, so
                        // callers must pass a DrawCore.
                        airPortData.RunwayConfigs.Add(this);
                        InitPoint(airPortData, airPortData.PointInfos, airPortData.RoadInfos, this.RunwayName, this.ShapeColor, this.ShapeNameColor);
                        dc.AppendShape(new List<BaseShape>() { this });
                        this.UpdateSelect(true, true);
                        this.UpdateShapeSelect(true);
                    }
                    else if (operate == OperateType.Delete)
                    {
                        // Remove does nothing if this instance is not in the list, but the drawing
                        // is still deleted from the map by ShapeID.
                        airPortData.RunwayConfigs.Remove(this);
                        dc.DeleteShape(this.ShapeID);
                        if (this.CiteRoad != null)
                        {
                            // Detaching the handler stops later edits of the road from reaching a
                            // runway that has been removed.
                            this.CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                        }
                    }
                    else if (operate == OperateType.Cancel)
                    {
                        // The state passed in decides the outcome. A runway still in Add state is
                        // undone by removing it, and any other runway is rebuilt and redrawn.
                        if (state == StateType.Add)
                        {
                            airPortData.RunwayConfigs.Remove(this);
                            dc.DeleteShape(this.ShapeID);
                            if (this.CiteRoad != null)
                            {
                                this.CiteRoad.ModifyEvent -= CiteRoad_ModifyEvent;
                            }
                        }
                        else
                        {
                            // The rebuild reads the runway's current property values, so the
                            // redrawn shape reflects the data as it stands when Cancel runs.
                            dc.DeleteShape(this.ShapeID);
                            InitPoint(airPortData, airPortData.PointInfos, airPortData.RoadInfos, this.RunwayName, this.ShapeColor, this.ShapeNameColor);
                            dc.AppendShape(new List<BaseShape>() { this });
                            this.UpdateSelect(true, true);
                            this.UpdateShapeSelect(true);
                        }
                    }
                    else if (operate == OperateType.Modify)
                    {
                        // The old drawing is removed by ShapeID before the shapes are rebuilt, so
                        // the map does not keep both versions.
                        dc.DeleteShape(this.ShapeID);
                        InitPoint(airPortData, airPortData.PointInfos, airPortData.RoadInfos, this.RunwayName, this.ShapeColor, this.ShapeNameColor);
                        dc.AppendShape(new List<BaseShape>() { this });
                        this.UpdateSelect(true, true);
                        this.UpdateShapeSelect(true);
                    }
                }
            }

        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            return new BaseResultEnt { ResultFlg = false };
        }

        public override void UpdateSelect(bool flag, bool pointflag)
        {
            // Selecting the runway also selects its linked road.
            this.CiteRoad?.UpdateSelect(flag, pointflag);
            // The road is updated before the base selection, and a runway without a road updates
            // only itself.
            base.UpdateSelect(flag, pointflag);
        }

        public override BasePoint GetCenter()
        {
            // The centre is the base point, which may be null.
            return this.BasePointInfo;
        }

        #endregion



    }
}
