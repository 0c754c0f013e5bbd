// Stand-in for the MapCore renderer: a point shape, with the translation and rotation the map model applies to it.
using System;
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 点
    /// </summary>
    public class BasePoint : BaseShape
    {
        public BasePoint()
        {
        }

        public BasePoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// X 坐标
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y 坐标
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// 高程
        /// </summary>
        public double Z { get; set; }

        internal override IEnumerable<BasePoint> OwnPoints()
        {
            yield return this;
        }

        /// <summary>
        /// 平移
        /// </summary>
        public void Translation(double x, double y)
        {
            X += x;
            Y += y;
            OnLocationChange();
        }

        /// <summary>
        /// 绕 center 旋转 angle 度(逆时针为正)
        /// </summary>
        public void Rotation(BasePoint center, double angle)
        {
            if (center == null)
            {
                return;
            }
            double radian = angle * Math.PI / 180;
            double cos = Math.Cos(radian);
            double sin = Math.Sin(radian);
            double dx = X - center.X;
            double dy = Y - center.Y;
            X = center.X + dx * cos - dy * sin;
            Y = center.Y + dx * sin + dy * cos;
            OnLocationChange();
        }
    }
}
