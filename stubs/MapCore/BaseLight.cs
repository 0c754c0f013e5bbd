// Stand-in for the MapCore renderer: a light, a point with on/off and flashing state.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 灯
    /// </summary>
    public class BaseLight : BasePoint
    {
        /// <summary>
        /// 是否打开
        /// </summary>
        public bool bOpen { get; set; }

        /// <summary>
        /// 是否闪烁
        /// </summary>
        public bool bFlash { get; set; }

        /// <summary>
        /// 闪烁频率
        /// </summary>
        public int Frequency { get; set; }

        /// <summary>
        /// 关闭时颜色
        /// </summary>
        public int closeColor { get; set; }

        /// <summary>
        /// 灯光属性集合
        /// </summary>
        protected List<LightAttributeInfo> lightAttrs = new List<LightAttributeInfo>();
    }
}
