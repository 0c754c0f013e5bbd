// Stand-in for the MapCore renderer: the definition of a map, the list of shapes it is drawn from.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 地图定义
    /// </summary>
    public class MapDefine
    {
        /// <summary>
        /// 图形集合
        /// </summary>
        public List<BaseShape> ListShapes { get; set; } = new List<BaseShape>();
    }
}
