// Replacement of DotSpatial.Topology (DotSpatial 1.x) for ShpFile: a geometry read as its list of coordinates.
using System.Collections.Generic;

namespace DotSpatial.Topology
{
    /// <summary>
    /// 基本几何
    /// </summary>
    public interface IBasicGeometry
    {
        /// <summary>
        /// 全部坐标
        /// </summary>
        IList<Coordinate> Coordinates { get; }
    }

    /// <summary>
    /// 闭合环(面的外框或空洞)
    /// </summary>
    public interface ILinearRing : IBasicGeometry
    {
    }
}
