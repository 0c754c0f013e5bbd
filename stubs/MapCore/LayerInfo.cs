// Stand-in for the MapCore renderer: the layer a shape's position or name is drawn on.
namespace MapCore
{
    /// <summary>
    /// 图层信息
    /// </summary>
    public class LayerInfo
    {
        /// <summary>
        /// 图层ID,-1 为无图层
        /// </summary>
        public int LayerID { get; set; } = -1;

        /// <summary>
        /// 图层名称
        /// </summary>
        public string LayerName { get; set; }

        /// <summary>
        /// 复制
        /// </summary>
        public LayerInfo Copy()
        {
            return new LayerInfo { LayerID = LayerID, LayerName = LayerName };
        }
    }
}
