// Stand-in for the MapCore renderer: the image of an obstacle on the map.
namespace MapCore
{
    /// <summary>
    /// 障碍物图片
    /// </summary>
    public class BarrierImage : ShapeImage
    {
        public BarrierImage(string path, double x, double y, double angle)
            : base(path, x, y, angle)
        {
        }

        /// <summary>
        /// 障碍物样式
        /// </summary>
        public BarrierType BarrierStyle { get; set; }

        /// <summary>
        /// 对象ID
        /// </summary>
        public int ObjId { get; set; }

        /// <summary>
        /// 对象
        /// </summary>
        public object Obj { get; set; }
    }
}
