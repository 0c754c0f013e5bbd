/*
 * Builds drawable geometry for a one-side or five-side extension line as a chain of straight or
 * arc segments, each starting where the previous one ended, plus a perpendicular bar at the end of
 * each segment with positive length. InitPointByGroud and InitPoint take a start coordinate and
 * the extended line's heading. They walk the non-deleted FiveSideLineConfig entries in SeqNo
 * order, accumulating heading, and rebuild ListShapes. The finished shape is then appended to the
 * extended line's ListShapes. PositionLayer feeds locationLayer, which drives UpdateLocationShow.
 * The IBaseDal persistence members throw.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SyleNo.Common;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.AirPort;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 一边/五边延长线信息
    /// </summary>
    [Serializable]
    [Description("一边/五边延长线信息")]
    [JsonObject(MemberSerialization.OptIn)]
    [ApiName(DefaultApiName = "ExtensionLineSideInfoItem", DeleteApiName = "ExtensionLineSideInfoItem", PrimaryKey = "extensionLineSideId")]
    public class FiveSideLine : UnionShape, IBaseDal, ICloneable
    {
        #region 属性

        /// <summary>
        /// 修改状态
        /// </summary>
        [Description("修改状态")]
        [JsonProperty("state")]
        public SyleNo.Common.Common.Enums.StateType State { get; set; } = SyleNo.Common.Common.Enums.StateType.Normal;

        /// <summary>
        /// 图形颜色(R,G,B)
        /// </summary>
        [JsonProperty("lineColor")]
        [Description("颜色(R,G,B)")]
        public string LineColor { get; set; } = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Red);

        /// <summary>
        ///  构造函数
        /// </summary>
        public FiveSideLine()
        {
            // New instances start unlocked, unlike the child points, lines and arcs built in
            // InitPointByGroud and InitPoint, which are all created with bLock true.
            bLock = false;
            // If ShapeID is still 0, it is filled from this object's hash code, so a new instance
            // gets an ID before FiveSlideId is known.
            InitShapeId();
        }

        /// <summary>
        /// 主键
        /// </summary>
        [JsonIgnore]
        public string Key => FiveSlideId?.ToString();

        /// <summary>
        /// 值
        /// </summary>
        [JsonIgnore]
        public string Value => SlideName;

        /// <summary>
        /// Kept as a backing field so the setter can re-run InitShapeId whenever the ID is
        /// assigned, including when Newtonsoft.Json sets the property during deserialisation.
        /// </summary>
        private int? _fiveSlideId;
        /// <summary>
        /// 一边/五边延长线信息表_ID
        /// </summary>
        [Description("extensionLineSideId")]
        [JsonProperty("extensionLineSideId")]
        public int? FiveSlideId
        {
            get { return _fiveSlideId; }
            // InitShapeId leaves a non-zero ShapeID untouched, so assigning an ID here does not
            // replace the hash-based ShapeID from the constructor; it only fills ShapeID if it was
            // reset to 0.
            set { _fiveSlideId = value; InitShapeId(); }
        }

        /// <summary>
        /// 延长线ID
        /// </summary>
        [JsonProperty("extensionLineId")]
        [Description("extensionLineId")]
        public int? ExtendedLineId { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        [Description("slideName")]
        [JsonProperty("slideName")]
        public string SlideName { get; set; }

        /// <summary>
        ///  0=五边，1＝一边
        /// </summary>
        [JsonProperty("slideType")]
        [Description("0=五边，1＝一边")]
        public FiveSlideType? FiveSlideType { get; set; }

        /// <summary>
        /// 位置图层
        /// </summary>
        private BaseLayer _positionLayer;
        /// <summary>
        /// 位置图层
        /// </summary>
        [JsonProperty("locationLayer")]
        [Description("位置图层")]
        public BaseLayer PositionLayer
        {
            get
            {
                return _positionLayer;
            }
            set
            {
                _positionLayer = value;
                // A null layer leaves locationLayer's previous ID and name in place, so the
                // visibility check below still sees the old layer.
                if (null != value)
                {
                    // A layer without LayerId is stored as -1, the value the check below treats as
                    // no layer.
                    locationLayer.LayerID = value.LayerId ?? -1;
                    locationLayer.LayerName = value.LayerName;
                }
                // The shape shows only when locationLayer holds an ID other than -1. For example,
                // a layer whose LayerId is null gives -1 and hides it.
                UpdateLocationShow((locationLayer?.LayerID ?? -1) != -1);
            }
        }

        /// <summary>
        /// 配置信息
        /// </summary>
        [JsonProperty("extensionLineSideConfig")]
        [Description("配置信息")]
        public List<FiveSideLineConfig> FiveSideLineConfigs { get; set; }
        #endregion 属性

        /// <summary>
        /// 初始化Sapeid
        /// </summary>
        public void InitShapeId()
        {
            // A value of 0 means not yet assigned. Any other value, whether from the constructor
            // or set elsewhere, is kept.
            if (ShapeID == 0)
            {
                ShapeID = this.GetHashCode();
            }
        }

        public object Clone()
        {
            // MemberwiseClone is shallow, so PositionLayer and FiveSideLineConfigs still point at
            // this instance's objects until they are replaced below.
            var clone = MemberwiseClone() as FiveSideLine;
            Copy(clone);
            // A null PositionLayer stays null in the clone.
            clone.PositionLayer = PositionLayer.Clone<BaseLayer>();
            // Only a non-empty list is deep-copied. A null or empty list stays the reference
            // shared through MemberwiseClone, so adding configs to an empty list on the clone also
            // changes the original.
            if (FiveSideLineConfigs?.Count>0)
            {
                var clones = new List<FiveSideLineConfig>();
                // Each config goes through Clone<T> separately, so edits to a cloned segment do
                // not reach this instance's list.
                FiveSideLineConfigs.ForEach(f => clones.Add(f.Clone<FiveSideLineConfig>()));
                clone.FiveSideLineConfigs = clones;
            }
            return clone;
        }

        /// <summary>
        /// 据地面生成点
        /// </summary>
        /// <param name="extendedLine"></param>
        /// <param name="coordinate"></param>
        /// <param name="runway"></param>
        /// <param name="name"></param>
        /// <param name="color"></param>
        public void InitPointByGroud(AirPortData airPortData, ExtendedLineInfo extendedLine, Coordinate coordinate, RunwayConfig runway,
            string name, int color, int nameColor)
        {
            // Each call rebuilds the geometry from scratch, so previously generated segments and
            // bars are dropped first.
            ListShapes?.Clear();
            // A missing heading counts as 0.
            double orientation = extendedLine.Orientation.GetValueOrDefault();
            //五边延长线，航向需要置反
            if (FiveSlideType == PlotMap.Common.Enum.FiveSlideType.FiveSides)
            {
                // Five-side segments run opposite to the extended line's heading; for example, 30
                // becomes 210. The one-side type keeps the heading as is.
                orientation += 180;
            }
            Coordinate curCoordianate = new Coordinate(coordinate.X, coordinate.Y);
            // With no configs, or only deleted ones, no geometry is built, but the colour pass and
            // visibility update below still run.
            if (FiveSideLineConfigs != null && FiveSideLineConfigs.Count > 0)
            {
                if (FiveSideLineConfigs.Where(w => w.State != SyleNo.Common.Common.Enums.StateType.Delete).Any())
                {
                    // Once any live config exists, the caller's colour is replaced by this line's
                    // LineColor. The colour pass at the end also applies that value.
                    color = SyleNo.Common.Common.Helper.ColorHelper.StringToColor(LineColor).ColorToInt();
                    var groupColor = LineColor;
                    UnionShape shapes = new UnionShape()
                    {
                        bLock = true,
                        ShapeColor = groupColor.StringToColor().ColorToInt(),
                        ShapeNameColor = nameColor
                    };
                    // Segments are chained in SeqNo order. Deleted ones are skipped and add no
                    // Angle, so removing a segment also shifts the heading of every later one.
                    foreach (var item in FiveSideLineConfigs.Where(w => w.State != SyleNo.Common.Common.Enums.StateType.Delete).OrderBy(o => o.SeqNo))
                    {
                        double distance = item.SegmentLength.GetValueOrDefault();
                        // Angle is a turn relative to the running heading, not an absolute
                        // bearing.
                        orientation += item.Angle.GetValueOrDefault();
                        // The loop adds 360 at least once and repeats until the heading is at
                        // least 360, so the modulo below yields a value in [0, 360). Example: 270
                        // + 100 = 370 becomes 730, then 10. Example: 10 − 50 = −40 becomes 320,
                        // then 680, then 320.
                        do
                        {
                            orientation += 360;
                        } while (orientation < 360);
                        orientation %= 360;
                        // Moves distance along the normalised heading from the cursor. The result
                        // is this segment's end and the next segment's start.
                        Coordinate nextCoordinate = SyleNo.Common.Common.Helper.CoordinateHelper.CalNextCoordinateByAngle(curCoordianate, orientation, distance);
                        // Arcs take fresh copies of these coordinates, while straight segments use
                        // these hidden point objects directly.
                        BasePoint start = new BasePoint(curCoordianate.X, curCoordianate.Y)
                        {
                            bLock = true,
                            bShow = false,
                            ShapeColor = color,
                            ShapeNameColor = nameColor,
                        };
                        BasePoint end = new BasePoint(nextCoordinate.X, nextCoordinate.Y)
                        {
                            bLock = true,
                            bShow = false,
                            ShapeColor = color,
                            ShapeNameColor = nameColor,
                        };
                        // A Radian that is a whole multiple of 360, including 0, gives a straight
                        // segment. Any other value bends the segment into an arc between the same
                        // two endpoints.
                        if (item.Radian.GetValueOrDefault() % 360 != 0)
                        {
                            // 弦长转弧长公式：C = 2R × sin(β/2) ，圆半径R
                            double radius = distance / 2 / Math.Sin(SyleNo.Common.Common.Helper.CoordinateHelper.TranleDegreesToRadians(Math.Abs(item.Radian.GetValueOrDefault()) / 2));
                            BaseArc cons = null;
                            // 顺时针
                            if (item.Radian.GetValueOrDefault() > 0)
                            {
                                cons = new BaseArc(new BasePoint(start.X, start.Y), new BasePoint(end.X, end.Y), radius);

                            }
                            // 逆时针
                            else
                            {
                                cons = new BaseArc(new BasePoint(end.X, end.Y), new BasePoint(start.X, start.Y), radius);
                            }
                            // A Radian beyond 180 either way marks the large arc.
                            if (Math.Abs(item.Radian.GetValueOrDefault()) > 180)
                            {
                                cons.bSmallArc = false;
                            }
                            else
                            {
                                cons.bSmallArc = true;
                            }
                            cons.ShapeColor = color;
                            cons.ShapeNameColor = nameColor;
                            shapes.ListShapes.Add(cons);
                        }
                        else
                        {
                            BaseLine cons = new BaseLine(start, end)
                            {
                                bLock = true,
                                ShapeColor = color,
                                ShapeNameColor = nameColor,
                            };
                            shapes.ListShapes.Add(cons);
                        }
                        // The cursor moves to the chord endpoint, so an arc does not change the
                        // heading handed to the next segment; only Angle does.
                        curCoordianate = nextCoordinate;
                        // A segment with a missing or zero SegmentLength gets no bar.
                        if (distance > 0)
                        {
                            // The bar is centred on the segment end and goes straight into this
                            // shape's ListShapes, not into the segment group.
                            CreateExtendsectionLine(item, curCoordianate, orientation);
                        }
                    }
                    // Each live config adds exactly one arc or line to the group, so this branch
                    // runs whenever the loop ran at least once.
                    if (shapes.ListShapes?.Count > 0)
                    {
                        //视图层
                        if (extendedLine.ListShapes == null)
                        {
                            extendedLine.ListShapes = new List<BaseShape>();
                        }
                        // ListShapes ends up holding the bars first, then one group with all
                        // segments.
                        ListShapes.Add(shapes);
                        // This shape is appended to the extended line's list, so the extended line
                        // carries it as a child shape.
                        extendedLine.ListShapes.Add(this);
                    }
                }
            }
            //颜色更新
            if (ListShapes?.Count > 0)
            {
                // The colour chosen above is applied to every top-level entry, meaning each bar
                // and the segment group.
                ListShapes.ForEach(f =>
                {
                    f.UpdateShapeColor(color, false);
                    f.UpdateNameShapeColor(nameColor, false);
                });
            }
            // Visibility here follows the runway's bShow, not PositionLayer.
            UpdateLocationShow((runway.bShow));
        }

        /// <summary>
        /// 生成点
        /// </summary>
        ///<param name="extendedLine"></param>
        ///<param name="coordinate"></param>
        ///<param name="pointInfos"></param>
        ///<param name="name"></param>
        public void InitPoint(AirSpaceData airSpaceData, ExtendedLineInfo extendedLine, Coordinate coordinate, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            // This chains segments exactly as InitPointByGroud does. It differs only at the end:
            // there is no colour pass, and visibility depends on the air-space data instead of a
            // runway.
            ListShapes?.Clear();
            double curOrthogonalAngle = extendedLine.Orientation.GetValueOrDefault();

            if (FiveSlideType == PlotMap.Common.Enum.FiveSlideType.FiveSides)
                curOrthogonalAngle += 180;

            Coordinate curCoordianate = new Coordinate(coordinate.X, coordinate.Y);
            if (FiveSideLineConfigs != null && FiveSideLineConfigs.Count > 0)
            {
                if (FiveSideLineConfigs.Where(w => w.State != SyleNo.Common.Common.Enums.StateType.Delete).Any())
                {
                    color = SyleNo.Common.Common.Helper.ColorHelper.StringToColor(LineColor).ColorToInt();
                    var groupColor = LineColor;
                    UnionShape shapes = new UnionShape()
                    {
                        bLock = true,
                        ShapeColor = groupColor.StringToColor().ColorToInt(),
                        ShapeNameColor = nameColor
                    };
                    foreach (var item in FiveSideLineConfigs.Where(w => w.State != SyleNo.Common.Common.Enums.StateType.Delete).OrderBy(o => o.SeqNo))
                    {
                        double distance = item.SegmentLength.GetValueOrDefault();

                        curOrthogonalAngle += item.Angle.GetValueOrDefault();
                        // Same normalisation into [0, 360) as in InitPointByGroud; for example,
                        // −40 ends as 320.
                        do
                        {
                            curOrthogonalAngle += 360;
                        } while (curOrthogonalAngle < 360);
                        curOrthogonalAngle %= 360;
                        Coordinate nextCoordinate = SyleNo.Common.Common.Helper.CoordinateHelper.CalNextCoordinateByAngle(curCoordianate, curOrthogonalAngle, distance);

                        BasePoint start = new BasePoint(curCoordianate.X, curCoordianate.Y)
                        {
                            bLock = true,
                            bShow = false,
                            ShapeColor = color,
                            ShapeNameColor = nameColor,
                        };
                        BasePoint end = new BasePoint(nextCoordinate.X, nextCoordinate.Y)
                        {
                            bLock = true,
                            bShow = false,
                            ShapeColor = color,
                            ShapeNameColor = nameColor,
                        };
                        // Same arc rule: multiples of 360 stay straight, and the sweep sign picks
                        // the endpoint order.
                        if (item.Radian.GetValueOrDefault() % 360 != 0)
                        {
                            // 弦长转弧长公式：C = 2R × sin(β/2) ，圆半径R
                            double radius = distance / 2 / Math.Sin(SyleNo.Common.Common.Helper.CoordinateHelper.TranleDegreesToRadians(Math.Abs(item.Radian.GetValueOrDefault()) / 2));
                            BaseArc cons = null;

                            // 顺时针
                            if (item.Radian.GetValueOrDefault() > 0)
                            {
                                cons = new BaseArc(new BasePoint(start.X, start.Y), new BasePoint(end.X, end.Y), radius);

                            }
                            // 逆时针
                            else
                            {
                                cons = new BaseArc(new BasePoint(end.X, end.Y), new BasePoint(start.X, start.Y), radius);
                            }
                            if (Math.Abs(item.Radian.GetValueOrDefault()) > 180)
                            {
                                cons.bSmallArc = false;
                            }
                            else
                            {
                                cons.bSmallArc = true;
                            }
                            cons.ShapeColor = color;
                            cons.ShapeNameColor = nameColor;
                            shapes.ListShapes.Add(cons);
                        }
                        else
                        {
                            BaseLine cons = new BaseLine(start, end)
                            {
                                bLock = true,
                                ShapeColor = color,
                                ShapeNameColor = nameColor,
                            };
                            shapes.ListShapes.Add(cons);
                        }
                        curCoordianate = nextCoordinate;
                        // A segment with a missing or zero length adds no bar.
                        if (distance > 0)
                        {
                            CreateExtendsectionLine(item, curCoordianate, curOrthogonalAngle);
                        }
                    }
                    if (shapes.ListShapes?.Count > 0)
                    {
                        //视图层
                        if (extendedLine.ListShapes == null)
                        {
                            extendedLine.ListShapes = new List<BaseShape>();
                        }
                        ListShapes.Add(shapes);
                        extendedLine.ListShapes.Add(this);
                    }
                }
            }
            // Visibility depends on whether airSpaceData contains locationLayer, which ties
            // display to the layer set through PositionLayer.
            UpdateLocationShow(airSpaceData.IsContainLayer(locationLayer));
        }

        /// <summary>
        /// 创建延长线配置上的线
        /// </summary>
        /// <param name="config"></param>
        /// <param name="startCd"></param>
        /// <param name="angle"></param>
        public void CreateExtendsectionLine(FiveSideLineConfig config, Coordinate startCd, double angle)
        {
            // Both half-lengths come from LineWidth, so the bar is symmetric around startCd with a
            // total length of 2 × LineWidth.
            double width = config.LineWidth.GetValueOrDefault();
            double thickness = config.LineWidth.GetValueOrDefault();
            var color = config.LineColor;
            // An empty config colour falls back to red. Otherwise the value is parsed as an HTML
            // colour string, the form ColorTranslator.ToHtml produces for the default.
            var ic = (string.IsNullOrEmpty(color) ? System.Drawing.Color.Red : System.Drawing.ColorTranslator.FromHtml(color)).ColorToInt();
            // Offsets of −90 and +90 from the segment heading make the bar perpendicular to the
            // segment. Example: heading 0 with the default LineWidth of 2 gives points 2 units
            // along 270 and 90, a 4-unit bar.
            Coordinate sCoord = SyleNo.Common.Common.Helper.CoordinateHelper.CalNextCoordinateByAngle(startCd, angle - 90, width);
            Coordinate eCoord = SyleNo.Common.Common.Helper.CoordinateHelper.CalNextCoordinateByAngle(startCd, angle + 90, thickness);
            BasePoint basepointstart = new BasePoint(sCoord.X, sCoord.Y)
            {
                ShapeColor = ic,
                bShow = false,
                bLock = true,
            };
            BasePoint basepointend = new BasePoint(eCoord.X, eCoord.Y)
            {
                ShapeColor = ic,
                bShow = false,
                bLock = true,
            };
            BaseLine baseline = new BaseLine(basepointstart, basepointend)
            {
                ShapeColor = ic,
                bLock = true
            };
            // Callers run this inside the segment loop, before the group is added, which is why
            // bars come before the group in ListShapes.
            ListShapes.Add(baseline);
        }

        #region 接口方法

        /// <summary>
        /// Persistence through IBaseDal is not implemented in this model; this member and the other
        /// data members below throw NotSupportedException.
        /// </summary>
        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotSupportedException();
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Verification always passes with an empty message; it is virtual, so a subclass can add
        /// checks.
        /// </summary>
        public virtual bool Verify(out string msg)
        {
            msg = "";
            return true;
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

        #endregion 接口方法
    }

    /// <summary>
    /// 五边/一边延长线配置
    /// </summary>
    [Serializable]
    [Description("五边/一边延长线配置")]
    [JsonObject(MemberSerialization.OptIn)]
    public class FiveSideLineConfig : BaseDal, ICloneable
    {
        /// <summary>
        /// 一边/五边延长线配置_ID
        /// </summary>
        [JsonProperty("extensionLineConfigId")]
        [Description("extensionLineConfigId")]
        public int? ExtensionLineConfigId { get; set; }

        /// <summary>
        /// 空域定义中一边/五边线信息表_ID
        /// </summary>
        [JsonProperty("extensionLineSideId")]
        [Description("extensionLineSideId")]
        public int? FiveSlideId { get; set; }

        /// <summary>
        /// 段序号
        /// </summary>
        [JsonProperty("seqNo")]
        [Description("段序号")]
        public int? SeqNo { get; set; }

        /// <summary>
        /// A shallow copy gives an independent segment, because the properties declared here are
        /// nullable numbers and strings.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        #region 属性

        /// <summary>
        /// 段长度  米
        /// </summary>
        [JsonProperty("segmentLength")]
        [Description("段长度(M)")]
        public double? SegmentLength { get; set; } = 0;

        /// <summary>
        /// 图形颜色(R,G,B)
        /// </summary>
        [JsonProperty("lineColor")]
        [Description("颜色(R,G,B)")]
        public string LineColor { get; set; } = System.Drawing.ColorTranslator.ToHtml(System.Drawing.Color.Red);

        /// <summary>
        /// 段宽度  米
        /// </summary>
        [JsonProperty("segmentWidth")]
        [Description("宽度M")]
        public double? LineWidth { get; set; } = 2;

        /// <summary>
        /// 角度
        /// </summary>
        [JsonProperty("angle")]
        public double? Angle { get; set; } = 0;

        /// <summary>
        /// 弧度
        /// </summary>
        [JsonProperty("radian")]
        public double? Radian { get; set; } = 0;

        #endregion 属性
    }
}
