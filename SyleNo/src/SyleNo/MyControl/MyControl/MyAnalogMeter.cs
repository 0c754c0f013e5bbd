/*
 * Draws a round analog panel meter as a pie-shaped dial whose arc runs clockwise from StartAngle
 * to EndAngle, in degrees as GDI+ measures them. Each resize runs CalculateDimensions, which
 * stores a square drawing rectangle, its center and a scale factor (drawRatio) in fields that
 * every paint reads. OnPaint fills the parent's color, then draws the body ring, the ticks and
 * labels, the needle and the hub cover in that order, each layer over the one before. All dial
 * parts use the same sweep, |360 - StartAngle + EndAngle| % 360. The needle angle is Value's place
 * between MinValue and MaxValue mapped onto that sweep.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;

namespace SyleNo.MyControl.MyControl
{
    /// <summary>
    /// Analog Panel Meter
    /// </summary>
    [ToolboxItem(true)]
    public class MyAnalogMeter : MyBaseControl
    {
        #region variables

        // appearance
        private Color outterBodyColor;
        private Color needleColor;
        /// <summary>
        /// When false, DrawDivisions draws ticks only, with no numbers.
        /// </summary>
        private bool isShowSaleText = false;
        private Color scaleColor;

        // behavior
        private double currValue;
        private double minValue;
        private double maxValue;
        /// <summary>
        /// Number of major ticks, both end ticks included, so the range is split into
        /// scaleDivisions - 1 equal gaps.
        /// </summary>
        private int scaleDivisions;
        /// <summary>
        /// Minor ticks drawn between each pair of neighbouring major ticks.
        /// </summary>
        private int scaleSubDivisions;

        // angle

        public float startAngle = 180;
        protected float endAngle;

        // draw settings
        protected float drawRatio;
        /// <summary>
        /// Set by CalculateDimensions and read by every Draw method.
        /// </summary>
        protected RectangleF drawRect;
        /// <summary>
        /// Middle of drawRect; ticks, labels, needle and hub all pivot here.
        /// </summary>
        protected PointF needleCenter;
        protected RectangleF needleCoverRect;


        #endregion


        #region properties

        [Category("Appearance")]
        [Description("背景填充颜色")]
        [DefaultValue(typeof(Color), "0, 0, 0")]
        public Color BodyColor
        {
            // Backed by the base class's fill color, and the setter goes through SetFillColor.
            get { return this.fillColor; }
            set { this.SetFillColor(value); }
        }

        [Category("Appearance")]
        [Description("背景填充颜色")]
        [DefaultValue(typeof(Color), "0, 0, 0")]
        public Color OutterBodyColor
        {
            get { return this.outterBodyColor; }
            set { this.outterBodyColor = value; Invalidate(); }
        }

        [Category("Appearance")]
        [Description("指针颜色")]
        [DefaultValue(typeof(Color), "Yellow")]
        public Color NeedleColor
        {
            get { return this.needleColor; }
            set { this.needleColor = value; Invalidate(); }
        }

        [Category("Appearance")]
        [Description("指针刻度")]
        [DefaultValue(false)]
        public bool IsShowSaleText
        {
            get { return this.isShowSaleText; }
            set { this.isShowSaleText = value; Invalidate(); }
        }

        [Category("Appearance")]
        [Description("刻度颜色")]
        [DefaultValue(typeof(Color), "White")]
        public Color ScaleColor
        {
            get { return this.scaleColor; }
            set { this.scaleColor = value; Invalidate(); }
        }

        [Category("Behavior")]
        [Description("Value of the data")]
        [DefaultValue(0)]
        public double Value
        {
            get
            {
                return this.currValue;
            }
            set
            {
                // Clamp example with 0..100: 150 is stored as 100 and -5 as 0. If MaxValue is
                // below MinValue, the second test runs last and the value ends as MinValue.
                double temp = value;
                if (temp > maxValue)
                    temp = maxValue;
                if (temp < minValue)
                    temp = minValue;

                currValue = temp;
                Invalidate();
            }
        }

        [Category("Behavior")]
        [Description("Minimum value of the data")]
        [DefaultValue(0)]
        public double MinValue
        {
            get
            {
                return minValue;
            }
            set
            {
                minValue = value;
                Invalidate();
            }
        }

        [Category("Behavior")]
        [Description("Maximum value of the data")]
        [DefaultValue(100)]
        public double MaxValue
        {
            get
            {
                return maxValue;
            }
            set
            {
                maxValue = value;
                Invalidate();
            }
        }


        [Category("Appearance")]
        [Description("大刻度数")]
        [DefaultValue(11)]
        public int ScaleDivisions
        {
            get
            {
                return this.scaleDivisions;
            }
            set
            {
                this.scaleDivisions = value;
                CalculateDimensions();
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("小刻度数")]
        [DefaultValue(4)]
        public int ScaleSubDivisions
        {
            get
            {
                return this.scaleSubDivisions;
            }
            set
            {
                this.scaleSubDivisions = value;
                CalculateDimensions();
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("绘制开始角度")]
        [DefaultValue(180)]
        public float StartAngle
        {
            get { return this.startAngle; }
            set
            {
                this.startAngle = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Description("绘制结束角度")]
        [DefaultValue(0)]
        public float EndAngle
        {
            get
            {
                return this.endAngle;
            }
            set
            {
                this.endAngle = value;
                Invalidate();
            }
        }

        #endregion






        #region construct

        public MyAnalogMeter()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                 ControlStyles.SupportsTransparentBackColor |
                 ControlStyles.AllPaintingInWmPaint |
                 ControlStyles.DoubleBuffer |
                 ControlStyles.OptimizedDoubleBuffer, true);
            DoubleBuffered = true;

            needleColor = Color.White;
            scaleColor = Color.White;
            minValue = 0;
            maxValue = 100;
            currValue = 0;
            scaleDivisions = 11;
            scaleSubDivisions = 0;

            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);

            // Sizing here raises OnSizeChanged, which fills drawRect, needleCenter and drawRatio
            // (0.5 at 100x100) before the first paint.
            Width = Height = 100;

        }

        #endregion

        #region draw control

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // The cached geometry depends only on Width and Height, so it is refreshed here and
            // Invalidate repaints with the new values.
            CalculateDimensions();
            Invalidate();
        }
        /// <summary>
        /// Empty, so the base erase does not run; DrawBackground inside OnPaint covers the whole
        /// area instead.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Skips painting at zero or negative size, where the rectangles would be empty.
            if (Width <= 0 || Height <= 0)
                return;

            RectangleF rc = new RectangleF(0, 0, Width, Height);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Fills the full client rectangle while later layers use only drawRect, so the space
            // beside a non-square dial shows the parent color.
            DrawBackground(e.Graphics, rc);

            // Equal angles give a zero sweep, so only the background is painted. The startAngle
            // and endAngle fields start at 180 and 0, a half dial.
            if (Math.Abs(endAngle - startAngle) > 0)
            {
                DrawBody(e.Graphics, drawRect);
                DrawDivisions(e.Graphics, drawRect);
                DrawNeedle(e.Graphics, drawRect);
                DrawNeedleCover(e.Graphics, needleCoverRect);
            }
        }

        public virtual void DrawBackground(Graphics gr, RectangleF rc)
        {
            if (this.Parent != null)
            {
                SolidBrush brush = new SolidBrush(this.Parent.BackColor);
                Pen pen = new Pen(this.Parent.BackColor);
                gr.DrawRectangle(pen, Rectangle.Truncate(rc));
                gr.FillRectangle(brush, rc);
            }
        }

        /// <summary>
        /// Draw meter body
        /// </summary>
        public virtual void DrawBody(Graphics gr, RectangleF rc)
        {

            // The BodyColor pie is drawn first at full size, and the inner pie then covers all of
            // it except a rim 10 * drawRatio wide. Example: at 200x200, drawRatio is 1 and
            // drawRect is 198x198, so the inner pie is 178x178 at (10, 10).
            SolidBrush brush = new SolidBrush(this.BodyColor);

            // Sweep example: StartAngle 180 with EndAngle 0 gives |180| % 360 = 180, the top half.
            // StartAngle 135 with EndAngle 45 gives 270.
            gr.FillPie(brush, Rectangle.Truncate(rc), startAngle, Math.Abs(360 - startAngle + endAngle) % 360);

            RectangleF rectBody = rc;

            rectBody.X += 10 * drawRatio;
            rectBody.Y += 10 * drawRatio;
            rectBody.Width -= (20 * drawRatio);
            rectBody.Height -= (20 * drawRatio);
            SolidBrush out_brush = new SolidBrush(outterBodyColor);
            gr.FillPie(out_brush, Rectangle.Truncate(rectBody), startAngle, Math.Abs(360 - startAngle + endAngle) % 360);

        }

        /// <summary>
        /// draw scale divisons
        /// </summary>
        public virtual void DrawDivisions(Graphics gr, RectangleF rc)
        {
            float X0 = needleCenter.X;
            float Y0 = needleCenter.Y;
            float iRadius = rc.Width;
            float hh = rc.Height;
            float iTickRadius;
            float fAngle;
            float fStep;
            float fValue, fValueStep;

            // Angle between any two neighbouring ticks, in radians. With a 180° sweep, 11
            // divisions and 0 sub-divisions it is 180 / (10 * 1) = 18°; with 4 sub-divisions it is
            // 180 / 50 = 3.6°.
            fStep = (float)((Math.Abs(360f - startAngle + endAngle) % 360) / ((scaleDivisions - 1) * (scaleSubDivisions + 1)) * Math.PI / 180);
            fAngle = (float)(startAngle * Math.PI / 180);
            // The tick ring sits at 45% of the rectangle width from the center: half the width
            // minus 5%.
            iTickRadius = (float)(iRadius / 2 - (iRadius * 0.05));

            fValue = (float)minValue;
            // Label step per major tick: 0..100 with 11 divisions gives 10, so the labels read 0,
            // 10, ..., 100.
            fValueStep = (float)((maxValue - minValue) / (scaleDivisions - 1));
            Pen tickPen = new Pen(scaleColor, 2 * drawRatio);
            SolidBrush tickBrush = new SolidBrush(scaleColor);
            PointF p1 = new PointF(0, 0);
            PointF p2 = new PointF(0, 0);

            for (int i = 0; i < scaleDivisions; i++)
            {
                p1.X = (float)(X0 + iTickRadius * Math.Cos(fAngle));
                p1.Y = (float)(Y0 + iTickRadius * Math.Sin(fAngle));

                // Major ticks reach inward by a twentieth of the width; minor ticks use a
                // fiftieth, so they are shorter.
                p2.X = (float)(X0 + (iTickRadius - iRadius / 20) * Math.Cos(fAngle));
                p2.Y = (float)(Y0 + (iTickRadius - iRadius / 20) * Math.Sin(fAngle));

                gr.DrawLine(tickPen, p1, p2);

                Font tickFont = new Font(this.Font.FontFamily, 6 * drawRatio); ;
                // Label centers sit 20 * drawRatio inside the tick ring, and the text is centered
                // on that point by half its measured size.
                float xx = (float)(X0 + (iTickRadius - 20 * drawRatio) * Math.Cos(fAngle));
                float yy = (float)(Y0 + (iTickRadius - 20 * drawRatio) * Math.Sin(fAngle));
                // Math.Round sends halves to the even number, so a 2.5 step shows 0, 2, 5, 8.
                double roundValue = Math.Round(fValue);
                string str = string.Format("{0,0:D}", (int)roundValue);
                if (isShowSaleText)
                {

                    SizeF sz = gr.MeasureString(str, tickFont);
                    gr.DrawString(str, tickFont, tickBrush, xx - (float)(sz.Width * 0.5), yy - (float)(sz.Height * 0.5));
                }
               
                fValue += fValueStep;
                // The last major tick ends the loop, so no minor ticks come after it.
                if (i == scaleDivisions - 1) break;

                if (scaleDivisions <= 0)
                {
                    fAngle += fStep;
                }
                else
                {
                    // Takes scaleSubDivisions + 1 steps. The final step lands on the next major
                    // angle, where a minor tick is drawn and then overdrawn by the next major
                    // tick, so each gap turns exactly (scaleSubDivisions + 1) * fStep.
                    for (int j = 0; j <= scaleSubDivisions; j++)
                    {

                        fAngle += fStep;
                        p1.X = (float)(X0 + iTickRadius * Math.Cos(fAngle));
                        p1.Y = (float)(Y0 + iTickRadius * Math.Sin(fAngle));
                        p2.X = (float)(X0 + (iTickRadius - iRadius / 50) * Math.Cos(fAngle));
                        p2.Y = (float)(Y0 + (iTickRadius - iRadius / 50) * Math.Sin(fAngle));
                        gr.DrawLine(tickPen, p1, p2);
                    }
                }


            }
        }



        /// <summary>
        /// draw needle
        /// </summary>

        public virtual void DrawNeedle(Graphics Gr, RectangleF rc)
        {
            float iRadius = rc.Width;
            float hh = rc.Height;
            // The needle tip reaches 38% of the width from the center, inside the 45% tick ring.
            float iTickRadius = (float)(iRadius / 2 - (iRadius * 0.12));
            float fValue;
            float fAngle;

            // Angle = StartAngle + sweep * (Value - MinValue) / range. Example: 0..100, Value 25,
            // dial from 180 to 0: 25% of 180 is 45, giving 225°, pointing up and to the left.
            fValue = (float)(maxValue - minValue);
            fValue = (float)((100 * (currValue - minValue) / fValue));
            fValue = ((Math.Abs(360 - startAngle + endAngle) % 360) * fValue) / 100;
            fValue = fValue + startAngle;

            fAngle = (float)(fValue * Math.PI / 180);

            float X0 = needleCenter.X;
            float Y0 = needleCenter.Y;

            PointF c = new PointF(0, 0);
            PointF d = new PointF(0, 0);

            // Four-point outline: the center, a point 9% of the width out at 10° ahead, the tip on
            // the needle radius, a point 9% out at 10° behind, then closed back to the center.
            GraphicsPath path = new GraphicsPath();
            c.X = X0;
            c.Y = Y0;
            fAngle = (float)((fValue + 10.0) * Math.PI / 180);
            d.X = (float)(X0 + iRadius * 0.09f * Math.Cos(fAngle));
            d.Y = (float)(Y0 + iRadius * 0.09f * Math.Sin(fAngle));
            path.AddLine(c, d);

            c = d;
            fAngle = (float)(fValue * Math.PI / 180);
            d.X = (float)(X0 + iTickRadius * Math.Cos(fAngle));
            d.Y = (float)(Y0 + iTickRadius * Math.Sin(fAngle));
            path.AddLine(c, d);


            c = d;
            fAngle = (float)((fValue - 10.0) * Math.PI / 180);
            d.X = (float)(X0 + iRadius * 0.09f * Math.Cos(fAngle));
            d.Y = (float)(Y0 + iRadius * 0.09f * Math.Sin(fAngle));
            path.AddLine(c, d);


            path.CloseFigure();


            SolidBrush brush = new SolidBrush(NeedleColor);
            Pen pen = new Pen(NeedleColor);
            Gr.DrawPath(pen, path);
            Gr.FillPath(brush, path);
        }

        public virtual void DrawNeedleCover(Graphics Gr, RectangleF rc)
        {
            Color col = Color.FromArgb(70, NeedleColor);
            RectangleF rect = rc;
            // The hub is the 40 * drawRatio cover square grown by 5 * drawRatio on each side, so
            // 50 * drawRatio across. It uses the dial's sweep, so only that slice of the circle is
            // filled.
            rect.Inflate(5 * drawRatio, 5 * drawRatio);
            SolidBrush brush = new SolidBrush(NeedleColor);
            Gr.FillPie(brush, Rectangle.Truncate(rect), startAngle, Math.Abs(360 - startAngle + endAngle) % 360);
        }

        protected virtual void CalculateDimensions()
        {
            float X0 = 0;
            float Y0 = 0;
            float wid = Width;
            float hi = Height;

            // A zero-sized control gives 0 here, which is replaced by 1.
            drawRatio = Math.Min(wid, hi) / 200;
            if (drawRatio < 0.00000001)
                drawRatio = 1;

            drawRect.X = X0;
            drawRect.Y = Y0;
            // Squaring trace: 300x200 first gives 298x198, then Width becomes 200, giving 200x198.
            // A 200x300 control gets Height 200, giving 198x200.
            drawRect.Width = wid - 2;
            drawRect.Height = hi - 2;

            if (wid < hi)
            {
                drawRect.Height = wid;
            }
            else if (wid > hi)
            {
                drawRect.Width = hi;
            }

            // Each side is kept at 10 pixels or more.
            if (drawRect.Width < 10)
                drawRect.Width = 10;
            if (drawRect.Height < 10)
                drawRect.Height = 10;

            needleCenter.X = drawRect.X + (drawRect.Width / 2);
            needleCenter.Y = drawRect.Y + (drawRect.Height / 2);

            // Cover square 40 * drawRatio wide, centered on the needle pivot.
            needleCoverRect.X = needleCenter.X - (20 * drawRatio);
            needleCoverRect.Y = needleCenter.Y - (20 * drawRatio);
            needleCoverRect.Width = 40 * drawRatio;
            needleCoverRect.Height = 40 * drawRatio;
        }


        #endregion


    }
}
