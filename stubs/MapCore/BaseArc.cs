// Stand-in for the MapCore renderer: an arc from Start to End with a radius (and the centre the caller gives).
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 圆弧
    /// </summary>
    public class BaseArc : BaseShape
    {
        public BaseArc()
        {
        }

        public BaseArc(BasePoint s, BasePoint e, double r)
        {
            Start = s;
            End = e;
            Radius = r;
        }

        /// <summary>
        /// 起点
        /// </summary>
        public BasePoint Start { get; set; }

        /// <summary>
        /// 终点
        /// </summary>
        public BasePoint End { get; set; }

        /// <summary>
        /// 圆心
        /// </summary>
        public BasePoint CenterPt { get; set; }

        /// <summary>
        /// 圆心角(度)
        /// </summary>
        public double Degrees { get; set; }

        /// <summary>
        /// 半径
        /// </summary>
        public double Radius { get; set; }

        /// <summary>
        /// 方向
        /// </summary>
        public int ClockWise { get; set; }

        /// <summary>
        /// 是否小弧(不大于180度)
        /// </summary>
        public bool bSmallArc { get; set; } = true;

        internal override IEnumerable<BasePoint> OwnPoints()
        {
            yield return Start;
            yield return End;
            yield return CenterPt;
        }

        /// <summary>
        /// 中心点:有圆心时为圆心,否则为弦的中点
        /// </summary>
        public override BasePoint GetCenter()
        {
            if (CenterPt != null)
            {
                return new BasePoint(CenterPt.X, CenterPt.Y);
            }
            if (Start == null || End == null)
            {
                return base.GetCenter();
            }
            return new BasePoint((Start.X + End.X) / 2, (Start.Y + End.Y) / 2);
        }
    }
}
