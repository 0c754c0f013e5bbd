// Stand-in for the MapCore renderer: a tag pad (label board) anchored at a point, holding colour strings.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 标牌
    /// </summary>
    public class TagPad : BaseShape
    {
        protected int _BordColor;
        protected float _Opacity;
        protected bool _bBlink;
        protected bool _bShowBord;
        protected double _Length;
        protected double _Angle;
        protected int _RowsCount;
        protected int _ColumnCount;
        protected List<ColorString> _PadDs = new List<ColorString>();

        public int _MunualColor;
        public int _GlintStartColor;
        public int _GlintEndColor;
        public BasePoint _StarPoint;
        public bool _isNewCal;

        public TagPad()
        {
        }

        public TagPad(BasePoint starPoint, double length, double angle, int bordColor, int munualColor, int glintStartColor, int glintEndColor, int rowsCount, int columnCount, bool blink, int opacity, List<ColorString> pads)
        {
            _StarPoint = starPoint;
            _Length = length;
            _Angle = angle;
            _BordColor = bordColor;
            _MunualColor = munualColor;
            _GlintStartColor = glintStartColor;
            _GlintEndColor = glintEndColor;
            _RowsCount = rowsCount;
            _ColumnCount = columnCount;
            _bBlink = blink;
            _Opacity = opacity;
            _PadDs = pads;
        }

        /// <summary>
        /// 所属图片
        /// </summary>
        public ShapeImage BelongShapeImage { get; set; }

        /// <summary>
        /// 所属覆盖物类型
        /// </summary>
        public OverLayType belongOver { get; set; }

        internal override IEnumerable<BasePoint> OwnPoints()
        {
            yield return _StarPoint;
        }

        /// <summary>
        /// 鼠标点击标牌文字;由画布调用,本替身不处理
        /// </summary>
        public virtual void MouseButton(ColorString cs, int Button, int clicks)
        {
        }
    }
}
