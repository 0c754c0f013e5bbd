// Replacement of DotSpatial.Topology (DotSpatial 1.x) for ShpFile: the geometries a shapefile feature is
// handed back as (a point set or line, a multi-line, a polygon with holes, a multi-polygon).
using System.Collections.Generic;
using System.Linq;

namespace DotSpatial.Topology
{
    /// <summary>
    /// 由坐标序列构成的几何(点、多点、线)
    /// </summary>
    internal class BasicGeometry : IBasicGeometry
    {
        public BasicGeometry(IEnumerable<Coordinate> coordinates)
        {
            Coordinates = coordinates.ToList();
        }

        public IList<Coordinate> Coordinates { get; }
    }

    /// <summary>
    /// 闭合环
    /// </summary>
    internal class LinearRing : BasicGeometry, ILinearRing
    {
        public LinearRing(IEnumerable<Coordinate> coordinates)
            : base(coordinates)
        {
        }
    }

    /// <summary>
    /// 多段线
    /// </summary>
    public class MultiLineString : IBasicGeometry
    {
        internal MultiLineString(IBasicGeometry[] geometries)
        {
            Geometries = geometries;
        }

        /// <summary>
        /// 各段线
        /// </summary>
        public IBasicGeometry[] Geometries { get; }

        /// <summary>
        /// 全部坐标
        /// </summary>
        public IList<Coordinate> Coordinates => Geometries.SelectMany(s => s.Coordinates).ToList();
    }

    /// <summary>
    /// 面
    /// </summary>
    public class Polygon : IBasicGeometry
    {
        internal Polygon(ILinearRing shell, ILinearRing[] holes)
        {
            Shell = shell;
            Holes = holes;
        }

        /// <summary>
        /// 外框
        /// </summary>
        public ILinearRing Shell { get; }

        /// <summary>
        /// 空洞
        /// </summary>
        public ILinearRing[] Holes { get; }

        /// <summary>
        /// 全部坐标(外框在前,空洞在后)
        /// </summary>
        public IList<Coordinate> Coordinates => Shell.Coordinates.Concat(Holes.SelectMany(s => s.Coordinates)).ToList();
    }

    /// <summary>
    /// 多面
    /// </summary>
    public class MultiPolygon : IBasicGeometry
    {
        internal MultiPolygon(IBasicGeometry[] geometries)
        {
            Geometries = geometries;
        }

        /// <summary>
        /// 各面
        /// </summary>
        public IBasicGeometry[] Geometries { get; }

        /// <summary>
        /// 全部坐标
        /// </summary>
        public IList<Coordinate> Coordinates => Geometries.SelectMany(s => s.Coordinates).ToList();
    }
}
