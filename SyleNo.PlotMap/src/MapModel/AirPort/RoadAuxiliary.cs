/*
 * Models one taxiway turn defined by two guide points and a turning radius, and derives from them
 * an arc for drawing and a turn rate. An AuxiliaryInfo supplies the intersection point where the
 * two straight lines from the guide points meet. CalArc converts all three points to coordinates
 * and takes the included angle between the lines. When that angle is under 180 and the radius is
 * positive, it places the two tangent points and the centre; otherwise it clears Start and End.
 * CalTrunData applies the same angle check to fill TurnRate. Clone deep-copies both guide points.
 */
using MapCore;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.PlotMap.Common;

namespace SyleNo.PlotMap.MapModel.AirPort
{
  /// <summary>
  /// 滑行道辅助线
  /// </summary>
  [Serializable]
  [Description("滑行道辅助线(转弯半径明细表)")]
  [JsonObject(MemberSerialization.OptIn)]
  public partial class RoadAuxiliary : BaseArc, IBaseDal, ICloneable
  {
    private PointInfo _auxiliaryPointInfo1;

    private PointInfo _auxiliaryPointInfo2;

    /// <summary>
    /// Starts at 0, so both calculations treat a new instance as having no valid radius until one
    /// is set.
    /// </summary>
    private double? _turningRadius = 0;

    /// <summary>
    /// 修改状态
    /// </summary>
    [Description("修改状态"), JsonProperty(PropertyName = "state")]
    public StateType State { get; set; } = StateType.Normal;

    /// <summary>
    /// Every new instance, including those from Add and from JSON deserialization, gets a drawing
    /// id at construction.
    /// </summary>
    public RoadAuxiliary()
    {
      bLock = false;
      InitShapeId();
    }

    #region 数据库字段

    /// <summary>
    /// Null while Id is unset, so unsaved rows have no key.
    /// </summary>
    [JsonIgnore]
    public string Key => Id?.ToString();

    [JsonIgnore]
    public string Value { get; }

    /// <summary>
    /// 序号
    /// </summary>
    [Description("Id"), JsonProperty(PropertyName = "id")]
    public int? Id { get; set; }

    /// <summary>
    /// 辅助点1Id
    /// </summary>
    [Description("辅助点1"), JsonProperty(PropertyName = "auxiliaryPoint1Id")]
    public int? AuxiliaryPoint1Id => AuxiliaryPointInfo1?.PointId;

    [Description("辅助点1"), JsonProperty(PropertyName = "auxiliaryPointInfo1")]
    public PointInfo AuxiliaryPointInfo1
    {
      get => _auxiliaryPointInfo1;
      set => _auxiliaryPointInfo1 = value;
    }

    /// <summary>
    /// 辅助点2Id
    /// </summary>
    [Description("辅助点2"), JsonProperty(PropertyName = "auxiliaryPoint2Id")]
    public int? AuxiliaryPoint2Id => AuxiliaryPointInfo2?.PointId;

    [Description("辅助点2"), JsonProperty(PropertyName = "auxiliaryPointInfo2")]
    public PointInfo AuxiliaryPointInfo2
    {
      get => _auxiliaryPointInfo2;
      set => _auxiliaryPointInfo2 = value;
    }

    /// <summary>
    /// 转弯半径
    /// </summary>
    [Description("转弯半径"), JsonProperty(PropertyName = "turningRadius")]
    [Unit(DefaultUnitName = "M", DefaultConvertRatio = 1.00)]
    public double? TurningRadius
    {
      get => _turningRadius;
      set
      {
        _turningRadius = value;
      }
    }

    /// <summary>
    /// 转弯速度
    /// </summary>
    [Description("转弯速度"), JsonProperty(PropertyName = "turningSpeed")]
    [Unit(DefaultUnitName = "KM/H", DefaultConvertRatio = 1.00)]
    public double? TurnSpeed { get; set; }

    /// <summary>
    /// 转弯速率
    /// </summary>
    [Description("转弯速率"), JsonProperty(PropertyName = "turningRate")]
    [Unit(DefaultUnitName = "°", UnitType = UnitDataType.TIME, DefaultConvertRatio = 1.00)]
    public double? TurnRate { get; set; }

    [JsonIgnore]
    public double? IntersectionAngle { get; set; }
    #endregion

    /// <summary>
    /// 初始化绘制Id
    /// </summary>
    public void InitShapeId()
    {
      // Only an unset id of 0 is replaced, so an id already assigned keeps its value.
      if (ShapeID == 0)
      {
        ShapeID = this.GetHashCode();
      }
    }

    /// <summary>
    /// Both guide points must be set before calling; if either is missing, or auxiliaryInfo or its
    /// intersection point is null, the arc is cleared rather than left stale.
    /// </summary>
    public void CalArc(AuxiliaryInfo auxiliaryInfo)
    {
      if (auxiliaryInfo?.IntersectionPointInfo != null
         && AuxiliaryPointInfo1 != null && AuxiliaryPointInfo2 != null)
      {
        // 交点点位
        Coordinate intersectionPointCoordinate = auxiliaryInfo.IntersectionPointInfo.TranslatePointInfoToCoordinate();
        // 辅助点1点位坐标
        Coordinate auxiliaryPoint1Coordinate = AuxiliaryPointInfo1.TranslatePointInfoToCoordinate();
        // 辅助点2点位坐标
        Coordinate auxiliaryPoint2Coordinate = AuxiliaryPointInfo2.TranslatePointInfoToCoordinate();

        CoordinateHelper.CalAngleTriSlope(intersectionPointCoordinate, auxiliaryPoint1Coordinate, auxiliaryPoint2Coordinate);

        // 两条直线的夹角
        double intersectionAngle = CoordinateHelper.CalIntersectionAngle(intersectionPointCoordinate, auxiliaryPoint1Coordinate, auxiliaryPoint2Coordinate);
        // 满足两条直线方程的交点
        if (intersectionAngle < 180)
        {
          // 转弯半径不空并且转弯半径大于0
          bool turningRadiolValid = TurningRadius.HasValue && TurningRadius > 0;
          // A radius of 0 or null gives no arc, because the tangent and centre distances below
          // would both be 0.
          if (turningRadiolValid)
          {
            //Rcot(AOB/2)
            double tangentDistance = TurningRadius.Value / Math.Tan(CoordinateHelper.TranleDegreesToRadians(intersectionAngle / 2));
            //Rcsc(AOB/2)
            double centerDistance = TurningRadius.Value / Math.Sin(CoordinateHelper.TranleDegreesToRadians(intersectionAngle / 2));
            // X轴斜度(侧偏角)
            double pointIntersection1Slope = CoordinateHelper.TranleRadiansToDegrees(CoordinateHelper.Slope(intersectionPointCoordinate, auxiliaryPoint1Coordinate));
            // Bearings are converted to degrees so that half the included angle can be added to
            // them directly.
            double pointIntersection2Slope = CoordinateHelper.TranleRadiansToDegrees(CoordinateHelper.Slope(intersectionPointCoordinate, auxiliaryPoint2Coordinate));
            // 垂直点位的X轴斜度(侧偏角)
            double normalSlope = (pointIntersection1Slope + intersectionAngle / 2) % 360;
            // 交点和辅助点1 确定的斜线的垂直点位坐标
            Coordinate pointIntersection1Normalpoint = CoordinateHelper.CalNextCoordinateByAngleInNormal(intersectionPointCoordinate, pointIntersection1Slope, tangentDistance);
            // 交点和辅助点2 确定的斜线的垂直点位坐标
            Coordinate pointIntersection2Normalpoint = CoordinateHelper.CalNextCoordinateByAngleInNormal(intersectionPointCoordinate, pointIntersection2Slope, tangentDistance);
            Coordinate centerAirCoordinate = CoordinateHelper.CalNextCoordinateByAngleInNormal(intersectionPointCoordinate, normalSlope, centerDistance);

            // The arc runs from the touch point on the guide point 1 line to the one on the guide
            // point 2 line, sweeping 180 less the included angle at the turning radius.
            Start = pointIntersection1Normalpoint.TranslateCoordinateToPointInfo();
            End = pointIntersection2Normalpoint.TranslateCoordinateToPointInfo();
            // For the 60° case this sweep is 120°.
            Degrees = 180 - intersectionAngle;
            Radius = TurningRadius.Value;
            IntersectionAngle = intersectionAngle;
          }
          else
          {
            Start = null;
            End = null;
          }
        }
        else
        {
          Start = null;
          End = null;
        }
      }
      else
      {
        Start = null;
        End = null;
      }
      // Colours are copied even when the geometry was cleared, so a cleared arc still takes the
      // supplied colours.
      if (auxiliaryInfo != null)
      {
        ShapeColor = auxiliaryInfo.ShapeColor;
        ShapeNameColor = auxiliaryInfo.ShapeNameColor;
      }
    }

    /// <summary>
    /// When auxiliaryInfo, its intersection point or either guide point is missing, TurnRate is not
    /// touched and keeps its previous value.
    /// </summary>
    public void CalTrunData(AuxiliaryInfo auxiliaryInfo)
    {
      if (auxiliaryInfo?.IntersectionPointInfo != null
         && AuxiliaryPointInfo1 != null && AuxiliaryPointInfo2 != null)
      {
        // 交点点位
        Coordinate intersectionPointCoordinate = auxiliaryInfo.IntersectionPointInfo.TranslatePointInfoToCoordinate();
        // 辅助点1点位坐标
        Coordinate auxiliaryPoint1Coordinate = AuxiliaryPointInfo1.TranslatePointInfoToCoordinate();
        // 辅助点2点位坐标
        Coordinate auxiliaryPoint2Coordinate = AuxiliaryPointInfo2.TranslatePointInfoToCoordinate();

        // 两条直线的夹角
        double intersectionAngle = CoordinateHelper.CalIntersectionAngle(intersectionPointCoordinate, auxiliaryPoint1Coordinate, auxiliaryPoint2Coordinate);
        // 满足两条直线方程的交点
        if (intersectionAngle < 180)
        {
          // 转弯半径不空并且转弯半径大于0
          bool turningRadiolValid = TurningRadius.HasValue && TurningRadius > 0 && TurnSpeed.HasValue && TurnSpeed.Value > 0;
          // Speed must also be positive, otherwise the turn has no rate.
          if (turningRadiolValid)
          {
            // Arc length for the included angle: R = 10 and 90° give 2π·10·90/360 ≈ 15.708 m.
            double turnArcLength = 2 * Math.PI * TurningRadius.Value * intersectionAngle / 360.00;
            // Converts km/h to m/s (1000/3600); 36 km/h becomes 10 m/s.
            double? turnSpeedMetersPerSecond = TurnSpeed * 0.2777777777777778;
            // Degrees per metre times metres per second gives degrees per second: 90 / 15.708 × 10
            // ≈ 57.3.
            TurnRate = intersectionAngle / turnArcLength * turnSpeedMetersPerSecond;
          }
          else
          {
            TurnRate = 0;
          }
        }
        else
        {
          TurnRate = 0;
        }
      }
    }

    /// <summary>
    /// Returns a new instance marked as added; its drawing id comes from the constructor.
    /// </summary>
    public RoadAuxiliary Add(AuxiliaryInfo auxiliary)
    {
      return new RoadAuxiliary
      {
        State = StateType.Add
      };
    }

    public object Clone()
    {
      // MemberwiseClone shares reference fields with the original, so the two guide points are
      // replaced with their own clones below.
      RoadAuxiliary roadAuxiliary = (RoadAuxiliary)MemberwiseClone();
      this.Copy(roadAuxiliary);
      roadAuxiliary.AuxiliaryPointInfo1 = AuxiliaryPointInfo1?.Clone<PointInfo>();
      roadAuxiliary.AuxiliaryPointInfo2 = AuxiliaryPointInfo2?.Clone<PointInfo>();
      return roadAuxiliary;
    }

    /// <summary>
    /// Every instance passes validation, with an empty message.
    /// </summary>
    public virtual bool Verify(out string msg)
    {
      msg = "";
      return true;
    }
  }
}
