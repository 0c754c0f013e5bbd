// Stand-in for the MapCore renderer: a polyline kept as its list of segments.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 多段线
    /// </summary>
    public class MultiLine : BaseShape
    {
        /// <summary>
        /// 线段集合
        /// </summary>
        public List<BaseLine> Lines { get; set; } = new List<BaseLine>();

        internal override IEnumerable<BaseShape> ChildShapes()
        {
            return Lines ?? new List<BaseLine>();
        }

        /// <summary>
        /// 由点序列生成首尾相接的线段(n 个点得 n-1 段),替换原有线段;线段取本线的颜色、显示和锁定状态
        /// </summary>
        public void InitPoints(List<BasePoint> points)
        {
            Lines = new List<BaseLine>();
            if (points == null)
            {
                return;
            }
            for (int i = 0; i < points.Count - 1; i++)
            {
                Lines.Add(new BaseLine(points[i], points[i + 1])
                {
                    ShapeColor = ShapeColor,
                    bShow = bShow,
                    bLock = bLock,
                });
            }
        }
    }
}
