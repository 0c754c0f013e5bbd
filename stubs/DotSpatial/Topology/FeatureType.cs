// Replacement of DotSpatial.Topology (DotSpatial 1.x) for ShpFile: the kind of features a shapefile holds.
namespace DotSpatial.Topology
{
    /// <summary>
    /// 要素类型
    /// </summary>
    public enum FeatureType
    {
        Unspecified = 0,
        Point = 1,
        Line = 2,
        Polygon = 3,
        MultiPoint = 4,
    }
}
