// Stand-in for the MapCore renderer: a filled area made of outline shapes, with holes.
using System.Collections.Generic;
using System.Linq;

namespace MapCore
{
    /// <summary>
    /// 面
    /// </summary>
    public class PlaneShape : BaseShape
    {
        /// <summary>
        /// 面类型
        /// </summary>
        public PlaneType planeType { get; set; }

        /// <summary>
        /// 填充颜色
        /// </summary>
        public int fillColor { get; set; }

        /// <summary>
        /// 是否盲区
        /// </summary>
        public bool bBlindFlag { get; set; }

        /// <summary>
        /// 是否只画边线
        /// </summary>
        public bool bLine { get; set; }

        /// <summary>
        /// 线型
        /// </summary>
        public SelectLineStyle Style { get; set; }

        /// <summary>
        /// 边框图形集合
        /// </summary>
        public List<BaseShape> listShapes { get; set; } = new List<BaseShape>();

        /// <summary>
        /// 内部空洞
        /// </summary>
        public List<PlaneShape> holes { get; set; } = new List<PlaneShape>();

        internal override IEnumerable<BaseShape> ChildShapes()
        {
            return (listShapes ?? new List<BaseShape>()).Concat(holes ?? new List<PlaneShape>());
        }
    }
}
