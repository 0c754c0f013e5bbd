// Stand-in for the MapCore renderer: the canvas. It keeps the list of shapes appended to it and
// removes them by ShapeID, so the effect of an edit can be read back; nothing is painted.
using System.Collections.Generic;
using System.Linq;

namespace MapCore
{
    /// <summary>
    /// 画布
    /// </summary>
    public class DrawCore
    {
        /// <summary>
        /// 画布上的图形
        /// </summary>
        public List<BaseShape> ListShapes { get; } = new List<BaseShape>();

        /// <summary>
        /// 追加图形
        /// </summary>
        public void AppendShape(List<BaseShape> shapes)
        {
            if (shapes != null)
            {
                ListShapes.AddRange(shapes.Where(w => w != null));
            }
        }

        /// <summary>
        /// 按图形ID删除图形;各种 mode 本替身一样处理
        /// </summary>
        public void DeleteShape(int shapeId, int mode = 0)
        {
            ListShapes.RemoveAll(r => r.ShapeID == shapeId);
        }
    }
}
