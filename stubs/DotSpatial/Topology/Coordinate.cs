// Replacement of DotSpatial.Topology (DotSpatial 1.x) for ShpFile: a vertex of a shapefile geometry.
namespace DotSpatial.Topology
{
    /// <summary>
    /// 坐标
    /// </summary>
    public class Coordinate
    {
        public Coordinate(double x, double y)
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
    }
}
