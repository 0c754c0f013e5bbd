/*
 * Models a runway's centre extension line as a composite map shape and builds the drawable child
 * shapes for it. InitPoint first rebuilds ListShapes from the base point, orientation, length and
 * width, which gives a centreline and a rectangular outline from CreateRunway. It then hands the
 * two runway ends to the FiveSideLine entries that are not deleted. InitAccordGroud instead takes
 * the ends from the airport runway whose id matches RunwayId, and it also follows that runway's
 * location changes. The IBaseDal members read, save and delete records over HTTP under the
 * ExtensionLineInfoModel name, while ModifyToSource keeps an AirSpaceData list and a DrawCore
 * canvas in step after an edit.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using SyleNo.Common.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Common;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.PlotMap.MapModel.AirPort;
using System.Collections.Generic;
using System.Linq;
using static SyleNo.PlotMap.Common.Constants;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// With MemberSerialization.OptIn, only members carrying JsonProperty are read or written by
    /// Json.NET, so AirportName and RunwayName never travel in JSON. The airspaceId primary key is
    /// the same field that GetList filters on.
    /// </summary>
    [Serializable, ApiName(DefaultApiName = "ExtensionLineInfoModel", PrimaryKey = "airspaceId"), Description("中心延长线"), JsonObject(MemberSerialization.OptIn)]
  public  class ExtendedLineInfo : UnionShape, IBaseDal, IShape, ICloneable, IRefreshSource
    {
        #region Property
        /// <summary>
        /// 修改状态
        /// </summary>
        [Description("修改状态"), JsonProperty("state")]
        public StateType State { get; set; } = StateType.Normal;

        /// <summary>
        /// Identity string used by ModifyToSource for lookups and by DeleteData for the request
        /// body; it is null while ExtendedLineId is unset.
        /// </summary>
        [JsonIgnore]
        public string Key => this.ExtendedLineId?.ToString();

        [JsonIgnore]
        public string Value => FiveSlideName;
        /// <summary>
        /// 机场ID
        /// </summary>
        [Description("机场ID"), JsonProperty("airportId")]
        public int? AirportId { get; set; }

        [JsonIgnore]
        public string AirportName { get; set; }

        [JsonIgnore]
        public string RunwayName { get; set; }

        [JsonProperty("airspaceId")]
        public int? AirspaceId { get; set; }

        /// <summary>
        /// DefaultValue is metadata only: it does not assign the property, so a new instance holds
        /// 0 until set or deserialized.
        /// </summary>
        [JsonProperty("pointFlag"), DefaultValue(2)]
        public int PointFlag { get; set; }


        [JsonProperty("runwayId")]
        public int? RunwayId { get; set; }

        [JsonProperty("basePointId")]
        public int? BasePointId { get; set; }

        /// <summary>
        /// Backing field so that assigning the id, including during deserialization, can also run
        /// InitShapeId.
        /// </summary>
        private int? _extendedLineId;

        /// <summary>
        /// extensionLineId
        /// </summary>
        [Description("extensionLineId"), JsonProperty("extensionLineId")]
        public int? ExtendedLineId
        {
            get { return _extendedLineId; }
            set
            {
                _extendedLineId = value;
                // InitShapeId only acts while ShapeID is still 0, so reassigning the id never
                // changes an existing ShapeID.
                this.InitShapeId();
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [Description("名称"), JsonProperty("fiveSlideName")]
        public string FiveSlideName { get; set; }

        /// <summary>
        /// 跑道ID
        /// </summary>
        [Description("跑道ID"), JsonProperty("runwayConfig")]
        public RunwayConfig Runway { get; set; }

        /// <summary>
        /// 基准点
        /// </summary>
        [Description("基准点"), JsonProperty("basePointInfo")]
        public BasePointInfo BasePoint { get; set; }

        /// <summary>
        /// 朝向
        /// </summary>
        [Description("朝向"), JsonProperty("orientation")]
        public double? Orientation { get; set; }

        /// <summary>
        /// 宽度
        /// </summary>
        [Description("宽度"), JsonProperty("runwayWidth")]
        public double? Width { get; set; }

        /// <summary>
        /// 长度
        /// </summary>
        [Description("长度"), JsonProperty("runwayLength")]
        public double? Length { get; set; }

        /// <summary>
        /// Each entry is either OneSide or FiveSides; the type decides which runway end the entry
        /// is drawn from, and entries in the Delete state are skipped by both build paths.
        /// </summary>
        [Description("五边/一遍信息表"), JsonProperty("extensionLineSideInfo")]
        public List<FiveSideLine> FiveSideLines { get; set; }

        #endregion

        /// <summary>
        /// New instances are red, locked, airspace-flagged and have bOrder 20; ShapeID is fixed
        /// here from the hash code.
        /// </summary>
        public ExtendedLineInfo() : base()
        {
            ShapeColor = ColorHelper.ColorToInt(Color.Red);
            this.bLock = true;
            this.bOrder = 20;
            InitShapeId();
            this.bAirspace = true;
            this.classType = ClassifyShapeType.Point;
        }
        /// <summary>
        /// Clearing first is what lets ModifyToSource call this repeatedly without stacking old
        /// shapes. A baseMapData that is not AirSpaceData reaches CreateExtendLine as null.
        /// </summary>
        public void InitPoint(BaseMapData baseMapData, IEnumerable<BasePointInfo> pointInfos, string name, int color, int nameColor)
        {
            ListShapes?.Clear();
            Coordinate cwCd;
            Coordinate anCwCd;
            // The runway ends computed here are the anchors for the extension lines, so this call
            // must come before CreateExtendLine.
            CreateRunway(color, out cwCd, out anCwCd);
            CreateExtendLine(baseMapData as AirSpaceData, pointInfos, cwCd, anCwCd);
        }

        /// <summary>
        /// Ground-based rebuild: clears the child shapes, then draws from the airport runway's own
        /// start and end rather than from this object's base point.
        /// </summary>
        public void InitAccordGroud(BaseMapData baseMapData)
        {
            ListShapes?.Clear();
            CreateExtendLineInLine(baseMapData as AirPortData);
        }

        public BaseResultEnt GetList(int? key)
        {
            // Example: key 12 sends the filter {"airspaceId":12}.
            return HttpGetListHelper.GetDataListByWhere<ExtendedLineInfo>("ExtensionLineInfoModel", "{\"airspaceId\":" + key + "}");
        }

        /// <summary>
        /// Builds a fresh template holding one FiveSides line with one config (SeqNo 1), all marked
        /// Add so a later save treats them as new. The line name uses the hash code of the instance
        /// Add is called on, not of the returned one.
        /// </summary>
        public ExtendedLineInfo Add()
        {
            ExtendedLineInfo extendedLineInfo = new ExtendedLineInfo();
            var fiveSideLines = new List<FiveSideLine>();
            var fiveSideLine=new FiveSideLine();
            fiveSideLine.FiveSlideType = FiveSlideType.FiveSides;
            fiveSideLine.SlideName = string.Format("New{0}", GetHashCode());
            fiveSideLine.State = StateType.Add;
            List<FiveSideLineConfig> fiveSideLineConfigs = new List<FiveSideLineConfig>();
            var fiveSideLineConfig = new FiveSideLineConfig();
            fiveSideLineConfig.State = StateType.Add;
            fiveSideLineConfig.SeqNo = 1;
            fiveSideLineConfigs.Add(fiveSideLineConfig);
            fiveSideLine.FiveSideLineConfigs = fiveSideLineConfigs;
            fiveSideLines.Add(fiveSideLine);
            extendedLineInfo.FiveSideLines = fiveSideLines;
            return extendedLineInfo;
        }

        public object Clone()
        {
            // MemberwiseClone copies references, so Runway, BasePoint and the line list are
            // replaced below to detach the clone from this instance.
            ExtendedLineInfo clone = (this.MemberwiseClone() as ExtendedLineInfo);
            Copy(clone);
            // A null Runway or BasePoint stays null in the clone.
            clone.Runway = Runway.Clone<RunwayConfig>();
            clone.BasePoint = BasePoint.Clone<BasePointInfo>();
            // When FiveSideLines is null or empty, the clone keeps the reference copied by
            // MemberwiseClone.
            if (FiveSideLines?.Count > 0)
            {
                var clones = new List<FiveSideLine>();
                FiveSideLines.ForEach(f =>
                {
                    clones.Add(f.Clone<FiveSideLine>());
                });
                clone.FiveSideLines = clones;
            }
            return clone;
        }

        public void InitShapeId()
        {
            if (ShapeID == 0)
            {
                ShapeID = GetHashCode();
            }
        }

        /// <summary>
        /// 创建跑道
        /// </summary>
        /// <param name="color"></param>
        /// <param name="cwCd"></param>
        /// <param name="anCwCd"></param>
        /// <returns></returns>
        public bool CreateRunway(int color, out Coordinate cwCd, out Coordinate anCwCd)
        {
            // Both outputs start null so callers can test them; CreateExtendLine skips an end
            // whose coordinate is null.
            cwCd = null;
            anCwCd = null;
            // The anchor is BasePoint if set, otherwise the runway's base point; with neither, the
            // newly constructed Coordinate is used as it stands.
            Coordinate start = new Coordinate();
            if (BasePoint != null)
            {
                start.X = BasePoint.X;
                start.Y = BasePoint.Y;
            }
            else if (Runway != null && Runway.BasePointInfo != null)
            {
                start.X = Runway.BasePointInfo.X;
                start.Y = Runway.BasePointInfo.Y;
            }
            if (start != null)
            {
                // Null orientation, length or width count as 0. Example: Length 3000, Width 60
                // puts each end 1500 from the anchor and each outline corner 30 to either side of
                // an end.
                double angle = Orientation ?? 0;
                double dby2 = (Length ?? 0) / 2;
                double kby2 = (Width ?? 0) / 2;
                cwCd = CoordinateHelper.CalNextCoordinateByAngle(start, angle, dby2);
                // Adding 180 to the angle projects the same half-length in the opposite direction,
                // giving the other end of the runway.
                anCwCd = CoordinateHelper.CalNextCoordinateByAngle(start, 180 + angle, dby2);
                BaseLine e = new BaseLine();
                // The endpoints are hidden so only the line itself is drawn.
                e.Start = new BasePoint(cwCd.X, cwCd.Y) { bShow = false };
                e.End = new BasePoint(anCwCd.X, anCwCd.Y) { bShow = false };
                e.bLock = true;
                e.ShapeColor = color;
                ListShapes.Add(e);

                // Corners are offset at plus and minus 90 degrees from the runway direction by
                // half the width: Acw and Uncw sit beside cwCd, while Bcw and Unan sit beside
                // anCwCd.
                var offsetcwCd = CoordinateHelper.CalNextCoordinateByAngle(cwCd, angle + 90, kby2);
                var offsetAcwCd = CoordinateHelper.CalNextCoordinateByAngle(anCwCd, angle + 90, kby2);
                var offsetBcwCd = CoordinateHelper.CalNextCoordinateByAngle(anCwCd, angle - 90, kby2);
                var offsetUnAcwCd = CoordinateHelper.CalNextCoordinateByAngle(cwCd, angle - 90, kby2);
                // The corner points and outline edges take this.ShapeColor, while the centreline
                // and the MultiLine container take the color argument.
                BasePoint Acw = new BasePoint()
                {
                    X = offsetcwCd.X,
                    Y = offsetcwCd.Y,
                    bShow = false,
                    ShapeColor = this.ShapeColor,
                    bLock = true
                };
                BasePoint Bcw = new BasePoint()
                {
                    X = offsetAcwCd.X,
                    Y = offsetAcwCd.Y,
                    bShow = false,
                    ShapeColor = this.ShapeColor,
                    bLock = true
                };
                BasePoint Uncw = new BasePoint()
                {
                    X = offsetUnAcwCd.X,
                    Y = offsetUnAcwCd.Y,
                    bShow = false,
                    ShapeColor = this.ShapeColor,
                    bLock = true
                };

                BasePoint Unan = new BasePoint()
                {
                    X = offsetBcwCd.X,
                    Y = offsetBcwCd.Y,
                    bShow = false,
                    ShapeColor = this.ShapeColor,
                    bLock = true
                };
                // The four edges Acw-Bcw, Bcw-Unan, Unan-Uncw and Uncw-Acw close the rectangle
                // around the centreline.
                MultiLine mlsAB = new MultiLine();
                mlsAB.bLock = true;
                mlsAB.ShapeColor = color;
                BaseLine lineAa = new BaseLine(Acw, Bcw);
                lineAa.bLock = true;
                lineAa.ShapeColor = this.ShapeColor;
                mlsAB.Lines.Add(lineAa);

                BaseLine lineAB = new BaseLine(Bcw, Unan);
                lineAB.bLock = true;
                lineAB.ShapeColor = this.ShapeColor;
                mlsAB.Lines.Add(lineAB);
                BaseLine linebc = new BaseLine(Unan, Uncw);
                linebc.bLock = true;
                linebc.ShapeColor = this.ShapeColor;
                mlsAB.Lines.Add(linebc);

                BaseLine linecD = new BaseLine(Acw, Uncw);
                linecD.bLock = true;
                linecD.ShapeColor = this.ShapeColor;
                mlsAB.Lines.Add(linecD);
                ListShapes.Add(mlsAB);
                return true;
            }
            return false;
        }

        public void CreateExtendLineInLine(AirPortData airPortData)
        {
            var runwayConfigs = airPortData?.RunwayConfigs;
            if (runwayConfigs?.Count > 0)
            {
                // Matches on RunwayId; with no match, or a null start/end pair from the runway,
                // nothing is drawn and ListShapes stays empty after InitAccordGroud's clear.
                var runway = runwayConfigs.Where(w => w.RunwayId == RunwayId)?.FirstOrDefault();
                if (runway != null)
                {
                    // Removing before adding keeps exactly one subscription, so repeated rebuilds
                    // do not run the handler several times per event.
                    runway.LocationChangeEvent -= this.Runway_PositionChangeEvent;
                    runway.LocationChangeEvent += this.Runway_PositionChangeEvent;
                    var startInfo = runway.GetStartAndEnd();
                    Coordinate start;
                    Coordinate end;
                    if (startInfo != null)
                    {
                        start = startInfo.Item1;
                        end = startInfo.Item2;
                        if (FiveSideLines != null && FiveSideLines.Count > 0 && FiveSideLines.Where(w => w.State != StateType.Delete).Any())
                        {
                            // OneSide lines start at Item1 of the runway's start/end pair;
                            // FiveSides lines below start at Item2.
                            var fiveSlideTypesOdd = FiveSideLines.Where(w => w.State != StateType.Delete && w.FiveSlideType == FiveSlideType.OneSide);
                            if (fiveSlideTypesOdd != null && fiveSlideTypesOdd.Count() > 0)
                            {
                                fiveSlideTypesOdd.ToList().ForEach(f =>
                                {
                                    f.InitPointByGroud(airPortData, this, start,runway, FiveSlideName, f.ShapeColor, f.ShapeNameColor);
                                });
                            }

                            var fiveSlideTypesEven = FiveSideLines.Where(w => w.State != StateType.Delete && w.FiveSlideType == FiveSlideType.FiveSides);
                            if (fiveSlideTypesEven != null && fiveSlideTypesEven.Count() > 0)
                            {
                                fiveSlideTypesEven.ToList().ForEach(f =>
                                {
                                    f.InitPointByGroud(airPortData, this, end, runway, FiveSlideName, f.ShapeColor, f.ShapeNameColor);
                                });
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the runway's bShow onto this shape through UpdateLocationShow whenever the
        /// subscribed runway raises LocationChangeEvent; other senders are ignored.
        /// </summary>
        private void Runway_PositionChangeEvent(object sender, EventArgs e)
        {
            var runwayConfig = sender as RunwayConfig;
            if (runwayConfig != null)
            {
                this.UpdateLocationShow(runwayConfig.bShow);
            }
        }

        /// <summary>
        /// Does nothing unless at least one line is not deleted. OneSide lines are anchored at cwCd
        /// and FiveSides lines at anCwCd, and each receives this instance, the point list and
        /// FiveSlideName.
        /// </summary>
        public void CreateExtendLine(AirSpaceData airSpaceData, IEnumerable<BasePointInfo> pointInfos, Coordinate cwCd, Coordinate anCwCd)
        {
            if (FiveSideLines != null && FiveSideLines.Count > 0 && FiveSideLines.Where(w => w.State != StateType.Delete).Any())
            {
                double angle = Orientation ?? 0;
                if (cwCd != null)
                {
                    var fiveSlideTypesOdd = FiveSideLines.Where(w => w.State != StateType.Delete && w.FiveSlideType == FiveSlideType.OneSide);
                    if (fiveSlideTypesOdd!=null&& fiveSlideTypesOdd.Count()>0)
                    {
                        fiveSlideTypesOdd.ToList().ForEach(f =>
                        {
                            f.InitPoint(airSpaceData, this, cwCd, pointInfos, FiveSlideName, f.ShapeColor, f.ShapeNameColor);
                        });
                    }
                }
                if (anCwCd != null)
                {
                    var fiveSlideTypesEven = FiveSideLines.Where(w => w.State != StateType.Delete && w.FiveSlideType == FiveSlideType.FiveSides);
                    if (fiveSlideTypesEven != null && fiveSlideTypesEven.Count() > 0)
                    {
                        fiveSlideTypesEven.ToList().ForEach(f =>
                        {
                            f.InitPoint(airSpaceData, this, anCwCd, pointInfos, FiveSlideName, f.ShapeColor, f.ShapeNameColor);
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Adds one crossbar through startCd, perpendicular to angle, to ListShapes without
        /// clearing it. Both halves use LineWidth, so LineWidth 50 gives a bar 100 long; a null
        /// LineWidth gives a zero-length bar.
        /// </summary>
        public void CreateExtendsectionLine(FiveSideLineConfig config, Coordinate startCd, double angle)
        {
            double leftsideLength = config.LineWidth ?? 0;
            double rightsideLength = config.LineWidth ?? 0;
            string color = config.LineColor;
            // LineColor is parsed as an HTML colour string; a null or empty value falls back to
            // red.
            int IntColors = ColorHelper.ColorToInt(string.IsNullOrEmpty(color) ? Color.Red : ColorTranslator.FromHtml(color));
            var offsetAcwCd = CoordinateHelper.CalNextCoordinateByAngle(startCd, angle - 90, leftsideLength);
            var offsetBcwCd = CoordinateHelper.CalNextCoordinateByAngle(startCd, angle + 90, rightsideLength);
            BasePoint Acw = new BasePoint(offsetAcwCd.X, offsetAcwCd.Y)
            {
                ShapeColor = IntColors,
                bShow = false,
                bLock = true
            };
            BasePoint Bcw = new BasePoint(offsetBcwCd.X, offsetBcwCd.Y)
            {
                ShapeColor = IntColors,
                bShow = false,
                bLock = true
            };
            BaseLine mls = new BaseLine(Acw, Bcw);
            mls.ShapeColor = IntColors;
            mls.bLock = true;
            this.ListShapes.Add(mls);
        }

        /// <summary>
        /// Only the direct children in ListShapes get the new bShow value; a null or empty list
        /// leaves nothing to change.
        /// </summary>
        public void SetShowPosion(bool flag)
        {
            if (this.ListShapes != null && this.ListShapes.Count > 0)
            {
                this.ListShapes.ForEach(f =>
                {
                    f.bShow = flag;
                });
            }
        }
        /// <summary>
        /// Same walk as SetShowPosion, but it sets each child's bShowName.
        /// </summary>
        public void SetShowLabel(bool flag)
        {
            if (this.ListShapes != null && this.ListShapes.Count > 0)
            {
                this.ListShapes.ForEach(f =>
                {
                    f.bShowName = flag;
                });
            }
        }
        public BaseResultEnt DeleteData(IBaseDal node)
        {
            // Sends {"datas":[id]}, where the id comes from node.Key; for an ExtendedLineInfo with
            // no id, the array is empty.
            return HttpDeleteHelper.DeleteData("{\"datas\":[" + node.Key + "]}", "ExtensionLineInfoModel");
        }

        public BaseResultEnt GetData<T>(string key)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt GetDataList<T>(IBaseDal data)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Nullable comparisons are false for null, so a missing width or length passes, and
        /// 99999999 itself is accepted. Width is checked first, so when both are too large only the
        /// width message is returned.
        /// </summary>
        public virtual bool Verify(out string msg)
        {
            msg = "";
            if (Width > 99999999)
            {
                msg = "宽度值超出范围";
                return false;
            }
            if (Length > 99999999)
            {
                msg = "长度值超出范围";
                return false;
            }
            return true;
        }
        public BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            throw new NotImplementedException();
        }

        public BaseResultEnt SaveData<T>(T data)
        {
            // Posts the given object under the ExtensionLineInfoModel name, the same name used by
            // GetList and DeleteData.
            return HttpSaveDataHelper.SaveData<T>(data, "ExtensionLineInfoModel");
        }

        public BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            throw new NotImplementedException();
        }

        public override BasePoint GetCenter()
        {
            // Prefers the explicit base point; otherwise it uses the runway's centre, and it
            // returns null when both are missing.
            if (BasePoint != null)
            {
                return BasePoint;
            }
            return Runway?.GetCenter();
        }

        /// <summary>
        /// 跟踪后
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="source"></param>
        /// <param name="state"></param>
        /// <param name="dc"></param>
        public void ModifyToSource<T>(T source, StateType state, OperateType operate, DrawCore dc)
        {
            // Only AirSpaceData sources are handled, and any operate value other than the four
            // below does nothing.
            if (source != null && source is AirSpaceData)
            {
                var airpSpaceData = source as AirSpaceData;
                var node = airpSpaceData.ExtendedLineInfos.Where(w => w.Key == this.Key).FirstOrDefault();
                // Add registers this shape in the source list and draws it on the canvas.
                if (operate == OperateType.Add)
                {
                    airpSpaceData.ExtendedLineInfos.Add(this);
                    dc.AppendShape(new List<BaseShape>() { this });
                }
                else if (operate == OperateType.Delete)
                {
                    airpSpaceData.ExtendedLineInfos.Remove(this);
                    dc.DeleteShape(this.ShapeID, 0);
                }
                else if (operate == OperateType.Cancel)
                {
                    // Cancel only undoes a shape that was newly added; for any other state,
                    // nothing changes.
                    if (state == StateType.Add)
                    {
                        dc.DeleteShape(this.ShapeID, 0);
                        airpSpaceData.ExtendedLineInfos.Remove(this);
                    }
                }
                else if (operate == OperateType.Modify)
                {
                    // The old drawing is removed by ShapeID before the rebuild, and the rebuilt
                    // shape is appended afterwards, so the canvas never shows a stale copy next to
                    // the new one.
                    dc.DeleteShape(this.ShapeID, 0);
                    // Rebuilds against the airspace's own PointInfos, using this shape's
                    // ShapeColor for the runway.
                    InitPoint(airpSpaceData, airpSpaceData.PointInfos, FiveSlideName, ShapeColor, ShapeNameColor);
                    dc.AppendShape(new List<BaseShape>() { this });
                }
            }
        }
    }
}
