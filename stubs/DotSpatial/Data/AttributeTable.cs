// Replacement of DotSpatial.Data (DotSpatial 1.x) for ShpFile: the attribute table (.dbf) of a shapefile,
// of which only the record count is read.
namespace DotSpatial.Data
{
    /// <summary>
    /// 属性表
    /// </summary>
    public class AttributeTable
    {
        internal AttributeTable(int numRecords)
        {
            NumRecords = numRecords;
        }

        /// <summary>
        /// 记录数
        /// </summary>
        public int NumRecords { get; }
    }
}
