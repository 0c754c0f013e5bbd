// Stand-in for the MapCore renderer: an ordered group of lights switched together.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 顺序灯组
    /// </summary>
    public class OrderLight : BaseShape
    {
        /// <summary>
        /// 是否打开
        /// </summary>
        public bool bOpen { get; set; }

        /// <summary>
        /// 是否闪烁
        /// </summary>
        public bool bBlink { get; set; }

        /// <summary>
        /// 灯集合
        /// </summary>
        protected List<BaseLight> orderLights = new List<BaseLight>();
    }
}
