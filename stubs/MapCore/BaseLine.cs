// Stand-in for the MapCore renderer: a straight segment between two points.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 线段
    /// </summary>
    public class BaseLine : BaseShape
    {
        public BaseLine()
        {
        }

        public BaseLine(BasePoint s, BasePoint e)
        {
            Start = s;
            End = e;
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
        /// 线型
        /// </summary>
        public SelectLineStyle Style { get; set; }

        internal override IEnumerable<BasePoint> OwnPoints()
        {
            yield return Start;
            yield return End;
        }

        /// <summary>
        /// 线段上离 pt 最近的点
        /// </summary>
        public override BasePoint GetApproach(BasePoint pt)
        {
            if (pt == null || Start == null || End == null)
            {
                return base.GetApproach(pt);
            }
            double dx = End.X - Start.X;
            double dy = End.Y - Start.Y;
            double length2 = dx * dx + dy * dy;
            double t = length2 == 0 ? 0 : ((pt.X - Start.X) * dx + (pt.Y - Start.Y) * dy) / length2;
            t = t < 0 ? 0 : (t > 1 ? 1 : t);
            return new BasePoint(Start.X + t * dx, Start.Y + t * dy);
        }
    }
}
