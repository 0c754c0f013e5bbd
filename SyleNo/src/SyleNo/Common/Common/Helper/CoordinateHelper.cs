/*
 * Plane geometry on Coordinate points: stepping from a point by angle and distance, arc radius
 * from a chord, angles between lines, and conversion between bearings and math angles. Bearings
 * run clockwise from north and math angles counter-clockwise from east, all in degrees at the
 * public surface. Trigonometry runs in radians through the two conversion helpers.
 * CalAngleTriSlope mutates its arguments in place, and the stepping methods copy the start point's
 * Z.
 */
using System;
using SyleNo.Common.Model;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 平面坐标计算。地图角度为方位角(正北为0，顺时针)，常规角度为数学角度(正东为0，逆时针)，单位均为度
    /// </summary>
    public static class CoordinateHelper
    {
        /// <summary>
        /// 比较精度
        /// </summary>
        private const double Tolerance = 1E-6;

        /// <summary>
        /// 按方位角和距离计算下一个坐标
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="angle">方位角(度)</param>
        /// <param name="distance">距离</param>
        public static Coordinate CalNextCoordinateByAngle(Coordinate start, double angle, double distance)
        {
            double radians = TranleDegreesToRadians(angle);
            // For a bearing, sine drives X and cosine drives Y, so bearing 90 with distance 10
            // from (0,0) gives (10,0).
            return new Coordinate(start.X + distance * Math.Sin(radians), start.Y + distance * Math.Cos(radians), start.Z);
        }

        /// <summary>
        /// 按数学角度和距离计算下一个坐标
        /// </summary>
        /// <param name="start">起点</param>
        /// <param name="angle">数学角度(度)</param>
        /// <param name="distance">距离</param>
        public static Coordinate CalNextCoordinateByAngleInNormal(Coordinate start, double angle, double distance)
        {
            double radians = TranleDegreesToRadians(angle);
            // For a math angle, cosine drives X and sine drives Y, so angle 90 with distance 10
            // from (0,0) gives (0,10).
            return new Coordinate(start.X + distance * Math.Cos(radians), start.Y + distance * Math.Sin(radians), start.Z);
        }

        /// <summary>
        /// 由弦的两端点和圆心角(度)计算圆弧半径：C = 2R × sin(β/2)
        /// </summary>
        public static double CalRadius(Coordinate start, Coordinate end, double radian)
        {
            double chord = GetDistance(start.X, start.Y, end.X, end.Y);
            // The sign of the angle is ignored. A chord of 10 at 60 degrees gives 10/2/sin 30° =
            // 10, and a zero angle divides by zero.
            return chord / 2 / Math.Sin(TranleDegreesToRadians(Math.Abs(radian) / 2));
        }

        /// <summary>
        /// 调整两个辅助点的顺序，使b到c绕交点a为逆时针
        /// </summary>
        public static void CalAngleTriSlope(Coordinate a, Coordinate b, Coordinate c)
        {
            double cross = (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
            // A negative cross product means c is clockwise from b around a. The coordinates are
            // swapped rather than the references, so the caller's objects see the new order.
            if (cross < 0)
            {
                double x = b.X, y = b.Y, z = b.Z;
                b.X = c.X;
                b.Y = c.Y;
                b.Z = c.Z;
                c.X = x;
                c.Y = y;
                c.Z = z;
            }
        }

        /// <summary>
        /// 以a为顶点，a到b与a到c两条直线的夹角(0-180度)
        /// </summary>
        public static double CalIntersectionAngle(Coordinate a, Coordinate b, Coordinate c)
        {
            double angle = Math.Abs(TranleRadiansToDegrees(Slope(a, c) - Slope(a, b))) % 360;
            // Directions of 10° and 350° differ by 340, which folds to 20.
            return angle > 180 ? 360 - angle : angle;
        }

        /// <summary>
        /// 两点连线的数学角度(0-360度)
        /// </summary>
        public static double GetAngle(double x1, double y1, double x2, double y2)
        {
            // Atan2 returns -180..180, so a point straight below gives -90, which is normalised to
            // 270.
            return Normalize(TranleRadiansToDegrees(Math.Atan2(y2 - y1, x2 - x1)));
        }

        /// <summary>
        /// 两点距离
        /// </summary>
        public static double GetDistance(double x1, double y1, double x2, double y2)
        {
            double dx = x2 - x1;
            double dy = y2 - y1;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// 四舍五入保留两位小数
        /// </summary>
        public static double GetRoundTwoPoint(double value)
        {
            // With AwayFromZero, 0.125 becomes 0.13, where the default to-even rule would give
            // 0.12.
            return Math.Round(value, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 两个double是否相等
        /// </summary>
        public static bool IsSameDouble(double a, double b)
        {
            return Math.Abs(a - b) < Tolerance;
        }

        /// <summary>
        /// a到b连线与X轴的夹角(弧度)
        /// </summary>
        public static double Slope(Coordinate a, Coordinate b)
        {
            return Math.Atan2(b.Y - a.Y, b.X - a.X);
        }

        /// <summary>
        /// 角度转弧度
        /// </summary>
        public static double TranleDegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180;
        }

        /// <summary>
        /// 弧度转角度
        /// </summary>
        public static double TranleRadiansToDegrees(double radians)
        {
            return radians * 180 / Math.PI;
        }

        /// <summary>
        /// 数学角度转换为方位角(0-360度)
        /// </summary>
        public static double TransformAngelToMap(double angle)
        {
            // Ninety minus the angle is its own inverse, so both converters share it: math 120
            // gives bearing -30, normalised to 330.
            return Normalize(90 - angle);
        }

        /// <summary>
        /// 方位角转换为数学角度(0-360度)
        /// </summary>
        public static double TransformAngelToNomal(double angle)
        {
            // Bearing 330 gives 90-330 = -240, which is normalised to math 120.
            return Normalize(90 - angle);
        }

        /// <summary>
        /// 角度归一到[0, 360)
        /// </summary>
        private static double Normalize(double angle)
        {
            angle %= 360;
            // The C# remainder keeps the sign of the dividend, so -30 % 360 is -30 and needs the
            // +360.
            return angle < 0 ? angle + 360 : angle;
        }
    }
}
