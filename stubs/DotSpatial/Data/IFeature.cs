// Replacement of DotSpatial.Data (DotSpatial 1.x) for ShpFile: one feature (record) of a shapefile.
using System.Collections.Generic;
using DotSpatial.Topology;

namespace DotSpatial.Data
{
    /// <summary>
    /// 要素;其坐标即其几何的坐标
    /// </summary>
    public interface IFeature : IBasicGeometry
    {
        /// <summary>
        /// 几何
        /// </summary>
        IBasicGeometry BasicGeometry { get; }
    }

    /// <summary>
    /// 要素
    /// </summary>
    internal class Feature : IFeature
    {
        public Feature(IBasicGeometry basicGeometry)
        {
            BasicGeometry = basicGeometry;
        }

        public IBasicGeometry BasicGeometry { get; }

        public IList<Coordinate> Coordinates => BasicGeometry.Coordinates;
    }
}
