// Stand-in for the MapCore renderer: a rectangle given by its centre, width, height and angle.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 矩形
    /// </summary>
    public class Rectangle : BaseShape
    {
        public Rectangle(BasePoint p, double w, double h)
        {
            CENTER_POINT = p;
            Width = w;
            Height = h;
        }

        /// <summary>
        /// 中心点
        /// </summary>
        public BasePoint CENTER_POINT { get; set; }

        /// <summary>
        /// 宽
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// 角度
        /// </summary>
        public double Angle { get; set; }

        /// <summary>
        /// 是否圆角
        /// </summary>
        public bool bRadius { get; set; }

        /// <summary>
        /// 圆角X半径
        /// </summary>
        public float radiusX { get; set; }

        /// <summary>
        /// 圆角Y半径
        /// </summary>
        public float radiusY { get; set; }

        internal override IEnumerable<BasePoint> OwnPoints()
        {
            yield return CENTER_POINT;
        }
    }
}
