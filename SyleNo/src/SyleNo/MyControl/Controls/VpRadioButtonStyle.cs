/*
 * A RadioButton that draws itself in full: a rounded rectangle filled according to a hover and
 * press state tracked from mouse events, with colors from SkinManager.CurrentSkin, and then the
 * text. The mouse overrides only record the state, and OnPaint reads it through DrawContent. When
 * Checked is true, the focused look is painted over whatever the state drew. RightToLeft and
 * TextAlign are pinned to fixed values.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SyleNo.MyControl.Controls
{
    [ToolboxBitmap(typeof(RadioButton))]
    public class VpRadioButtonStyle : RadioButton
    {
        /// <summary>
        /// Set by the mouse overrides and read only in DrawContent to pick the fill color and
        /// borders.
        /// </summary>
        private EnumControlState _ControlState;
        /// <summary>
        /// Left offset of the text rectangle, in pixels.
        /// </summary>
        private int _Margin = 2;
        /// <summary>
        /// 圆角的半径值
        /// </summary>
        [System.ComponentModel.Category("VpProperties")]
        [System.ComponentModel.Description("圆角的半径值")]
        [System.ComponentModel.DefaultValue(2)]
        public int CornerRadius
        {
            // Stores the radius and invalidates, so the new corner shows on the next paint.
            set
            {
                this._CornerRadius = value;
                this.Invalidate();
            }
            get { return _CornerRadius; }
        }

        private int _CornerRadius = 2;

        /// <summary>
        /// UserPaint makes OnPaint below responsible for the look. ResizeRedraw repaints on every
        /// size change, because the rounded rectangle is derived from Width and Height.
        /// </summary>
        public VpRadioButtonStyle()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);            
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(
                ControlStyles.UserPaint |ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor, true);
            this.AutoSize = false;
            this.Size = new System.Drawing.Size(90, 30);
            base.UpdateStyles();
            _ControlState = EnumControlState.Default;
            // Inside this class, the assignment goes through the hidden TextAlign below, so the
            // base alignment ends up MiddleLeft.
            this.TextAlign = ContentAlignment.MiddleCenter;
        }

        [System.ComponentModel.Browsable(false)]
        public new RightToLeft RightToLeft
        {
            // Always reports No, and any value set is replaced by No.
            get { return RightToLeft.No; }
            set { base.RightToLeft = RightToLeft.No; }
        }

        [System.ComponentModel.Browsable(false)]
        public new ContentAlignment TextAlign
        {
            get
            {
                // Reads back MiddleLeft, and the setter ignores its value and stores MiddleLeft.
                return ContentAlignment.MiddleLeft;
            }
            set
            {
                base.TextAlign = ContentAlignment.MiddleLeft;
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            _ControlState = EnumControlState.HeightLight;
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            _ControlState = EnumControlState.Default;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a single left click counts. A double click (Clicks == 2) leaves the state as it
            // was.
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                _ControlState = EnumControlState.Focused;
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // Releasing inside the control returns to the hover state, and releasing outside
                // returns to Default.
                if (this.ClientRectangle.Contains(e.Location))
                {
                    _ControlState = EnumControlState.HeightLight;
                }
                else
                {
                    _ControlState = EnumControlState.Default;
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paint, then the background, then DrawContent, so the custom content ends up
            // on top of both.
            base.OnPaint(e);
            base.OnPaintBackground(e);
            DrawContent(e.Graphics);
        }

        private void DrawContent(Graphics g)
        {
            GDIHelper.InitializeGraphics(g);
            int height = this.Height;
            Size sz = g.MeasureString(this.Text, this.Font).ToSize();
            Rectangle textRect = new Rectangle();
            textRect.X = _Margin;
            // Integer division centers the text vertically, plus one pixel. For example, a height
            // of 30 and a text height of 17 give 15 - 8 + 1 = 8.
            textRect.Y = height / 2 - sz.Height / 2 + 1;
            textRect.Height = this.Height;
            textRect.Width = this.Width;
            // The shape is inset by one pixel on the top and left sides and two on the bottom and
            // right. The default 90x30 size gives a rectangle of (1, 1, 87, 27).
            RoundRectangle rect = new RoundRectangle(new Rectangle(1, 1, this.Width - 3, this.Height - 3), new CornerRadius(_CornerRadius));
            switch (_ControlState)
            {
                case EnumControlState.Default:
                    // With FlatStyle.Flat the Default state draws no fill or border, leaving only
                    // the background.
                    if (this.FlatStyle != FlatStyle.Flat)
                    {
                        GDIHelper.FillRectangle(g, rect, SkinManager.CurrentSkin.DefaultControlColor);
                        GDIHelper.DrawPathBorder(g, rect);
                    }
                    break;
                case EnumControlState.HeightLight:
                    GDIHelper.FillRectangle(g, rect, SkinManager.CurrentSkin.HeightLightControlColor);
                    GDIHelper.DrawPathBorder(g, rect);
                    break;
                case EnumControlState.Focused:
                    GDIHelper.FillRectangle(g, rect, SkinManager.CurrentSkin.FocusedControlColor);
                    GDIHelper.DrawPathBorder(g, rect);
                    GDIHelper.DrawPathInnerBorder(g, rect);
                    break;
            }
            // A disabled control uses the skin's UselessColor in place of ForeColor.
            Color textColor;
            if (this.Enabled)
                textColor = this.ForeColor;
            else
                textColor = SkinManager.CurrentSkin.UselessColor;

            TextRenderer.DrawText(g, this.Text, this.Font, textRect, textColor);
            // A checked button is filled again with the focused color, giving both borders,
            // whatever the mouse state. The text has to be drawn again because the fill covers the
            // first pass.
            if (this.Checked)
            {
                GDIHelper.FillRectangle(g, rect, SkinManager.CurrentSkin.FocusedControlColor);
                GDIHelper.DrawPathBorder(g, rect);
                GDIHelper.DrawPathInnerBorder(g, rect);
                TextRenderer.DrawText(g, this.Text, this.Font, textRect, textColor);
            }
        }
    }
}
