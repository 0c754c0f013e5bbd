/*
 * A plain X/Y/Z point with settable doubles; the two-argument constructor leaves Z at 0.
 */
namespace SyleNo.Common.Model
{
    /// <summary>
    /// 坐标
    /// </summary>
    public class Coordinate
    {
        /// <summary>
        /// Leaves X, Y and Z at 0 for callers that set the properties afterwards.
        /// </summary>
        public Coordinate()
        {
        }

        public Coordinate(double x, double y)
        {
            X = x;
            Y = y;
        }

        public Coordinate(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        /// <summary>
        /// X坐标
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y坐标
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// Z坐标
        /// </summary>
        public double Z { get; set; }
    }
}
