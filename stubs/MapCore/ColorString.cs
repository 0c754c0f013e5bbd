// Stand-in for the MapCore renderer: one cell of a tag pad's text, with its place and colour.
namespace MapCore
{
    /// <summary>
    /// 标牌文字
    /// </summary>
    public class ColorString
    {
        protected string showString;
        protected string filedName;
        protected int rowIndex;
        protected int columnStartIndex;
        protected int columnEndIndex;
        protected int textType;

        /// <summary>
        /// 是否使用自身颜色
        /// </summary>
        public bool isSelfColor { get; set; }

        /// <summary>
        /// 手动颜色
        /// </summary>
        public int munualColor { get; set; }
    }
}
