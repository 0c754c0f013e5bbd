// Stand-in for the MapCore renderer: one light attribute (colour, orientation, flashing) of a light.
namespace MapCore
{
    /// <summary>
    /// 灯光属性
    /// </summary>
    public class LightAttributeInfo
    {
        /// <summary>
        /// 灯光颜色
        /// </summary>
        public int lightColor { get; set; }

        /// <summary>
        /// 朝向
        /// </summary>
        public float orientation { get; set; }

        /// <summary>
        /// 序号
        /// </summary>
        public int seq { get; set; }

        /// <summary>
        /// 是否闪烁
        /// </summary>
        public bool bFlash { get; set; }

        /// <summary>
        /// 闪烁频率
        /// </summary>
        public int Frequency { get; set; }
    }
}
