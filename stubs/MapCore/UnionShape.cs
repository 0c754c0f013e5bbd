// Stand-in for the MapCore renderer: a group shape holding child shapes.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 组合图形
    /// </summary>
    public class UnionShape : BaseShape
    {
        /// <summary>
        /// 子图形集合
        /// </summary>
        public List<BaseShape> ListShapes { get; set; } = new List<BaseShape>();

        internal override IEnumerable<BaseShape> ChildShapes()
        {
            return ListShapes ?? new List<BaseShape>();
        }
    }
}
