/*
 * Computes a shape's center point as the midpoint of its bounding rectangle, read from the shape's
 * MBR.
 */
namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// shp图层工具
    /// </summary>
    public static class ShpLayerTools
    {
        /// <summary>
        /// 获取图形的中心点(最小包围矩形中心，点即其自身)
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        public static ShpPointD GetCenterPoint(ShpGeometry geometry)
        {
            var mbr = geometry.MBR;
            // Averages each axis; for X from 2 to 6 and Y from 0 to 4 the center is (4, 2).
            return new ShpPointD((mbr.MinX + mbr.MaxX) / 2, (mbr.MinY + mbr.MaxY) / 2);
        }
    }
}
