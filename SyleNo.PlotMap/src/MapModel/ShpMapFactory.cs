/*
 * Reads a shapefile into a Layer by passing the path to ShpDataIO.ReadShp.
 */
namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// shp文件工厂
    /// </summary>
    public class ShpMapFactory : BaseMapFactory
    {
        /// <summary>
        /// 读取shp文件
        /// </summary>
        public override Layer ReadFile(string fileName)
        {
            // The path goes through unchecked, and nothing here catches errors from the read.
            return ShpDataIO.ReadShp(fileName);
        }
    }
}
