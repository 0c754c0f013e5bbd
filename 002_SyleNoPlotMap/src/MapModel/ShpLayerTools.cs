namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// shp图层工具
    /// </summary>
    public static class ShpLayerTools
    {
        /// <summary>
        /// 获取图形的中心点(点取自身，其他取最小包围矩形中心)
        /// </summary>
        /// <param name="geometry"></param>
        /// <returns></returns>
        public static ShpPointD GetCenterPoint(ShpGeometry geometry)
        {
            if (geometry == null)
            {
                return null;
            }
            if (geometry is ShpPointD point)
            {
                return new ShpPointD(point.X, point.Y);
            }
            var mbr = geometry.MBR;
            if (mbr == null)
            {
                return null;
            }
            return new ShpPointD((mbr.MinX + mbr.MaxX) / 2, (mbr.MinY + mbr.MaxY) / 2);
        }
    }
}
