/*
 * Dims a parent control with a tinted rectangle and an optional centred loading picture while work
 * runs. Attaching it through ByControl or adding it to a parent's controls places it, and
 * ShowLoading sizes it over that parent and brings it to the front. HideLoading hides it again.
 * Painting happens only in OnPaint because the framework's own background drawing is switched off,
 * and the transparent window style lets controls underneath show through the tint.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyleNo.MyControl.MyControl.PanelEx;

namespace SyleNo.MyControl.Controls
{
    [System.Drawing.ToolboxBitmap(typeof(VpLoading))]
    public partial class VpLoading : Control
    {
        public VpLoading(int Alpha, bool IsShowLoadingImage)
        {
            // With Opaque set the framework skips erasing the background, so OnPaint alone decides
            // what covers the area.
            SetStyle(ControlStyles.Opaque, true);
            // Under Mono a handle made while the control has no parent is never drawn once the
            // control is added to one, so there the handle is made later, with the parent.
            if (Type.GetType("Mono.Runtime") == null)
                CreateControl();
            _alpha = Alpha;
            _isShowLoadingImage = IsShowLoadingImage;

            // The picture is a child control, so it is drawn above the tint that OnPaint fills.
            if (IsShowLoadingImage)
            {
                pic = new PictureBox();
                pic.BackColor = Color.Transparent;
                pic.Image = LoadResource.GetRandomLoadImage();
                pic.Size = new Size(48, 48);
                pic.SizeMode = PictureBoxSizeMode.AutoSize;
                pic.Location = new System.Drawing.Point(this.Location.X + (this.Width - pic.Width) / 2, this.Location.Y + (this.Height - pic.Height) / 2);
                // With no anchor, resizing the overlay shifts the picture by half the size change
                // instead of pinning it to an edge.
                pic.Anchor = AnchorStyles.None;
                this.Controls.Add(pic);
            }
            // The overlay starts hidden until ShowLoading is called.
            Visible = false;
        }

        /// <summary>
        /// The parameterless path uses the default alpha of 125 and shows the loading picture.
        /// </summary>
        public VpLoading() : this(125, true)
        {
            InitializeComponent();
        }


        /// <summary>
        /// 获取或设置创建窗口时所需的创建参数
        /// </summary>
        protected override CreateParams CreateParams
        {

            // Adding the transparent extended style makes siblings underneath paint first, so the
            // alpha tint blends over them.
            get
            {

                CreateParams cp = base.CreateParams;

                cp.ExStyle |= 0x00000020; // WS_EX_TRANSPARENT
                return cp;

            }

        }


        /// <summary>
        /// 获取或设置控件是否透明
        /// </summary>
        private bool _isTransparent = true;
        [Category("VpProperties")]
        [Browsable(true)]
        [Description("是否使用透明，默认为True")]
        [DefaultValue(true)]
        public bool IsTransparent
        {
            get { return _isTransparent; }
            set { _isTransparent = value; }
        }


        private int _alpha = 125;
        [Category("VpProperties")]
        [Browsable(true)]
        [Description("设置透明度")]
        [DefaultValue(125)]
        public int Alpha
        {
            get { return _alpha; }
            // No range check happens here; a value outside 0–255 makes Color.FromArgb in OnPaint
            // throw.
            set { _alpha = value; }
        }

        private Control _byControl;
        [Category("VpProperties")]
        [Browsable(true)]
        [Description("要绑定的控件")]
        public Control ByControl
        {
            get { return _byControl; }
            set
            {
                _byControl = value;

                if (_byControl != null)
                {
                    // Adding to a new parent's collection moves the overlay there; assigning null
                    // leaves it where it is.
                    _byControl.Controls.Add(this);
                }
            }
        }

        private PictureBox pic;
        private bool _isShowLoadingImage;

        /// <summary>
        /// 获取随机数颜色值
        /// </summary>
        private Color GetRandomColor()
        {
            int redMax = 248;
            int redMin = 204;

            int greenMax = 250; int greenMin = 215;

            int blueMax = 250; int blueMin = 240;

            // Next excludes its upper bound, so red falls in 204–247, green 215–249 and blue
            // 240–249; two calls in the same millisecond share a seed and return the same colour.
            Random r = new Random(DateTime.Now.Millisecond);

            int iRed = r.Next(redMin, redMax);

            int iGreen = r.Next(greenMin, greenMax);

            int iBlue = r.Next(blueMin, blueMax);

            return Color.FromArgb(iRed, iGreen, iBlue);

        }

        /// <summary>
        /// 重绘窗体
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            Pen p; SolidBrush sb;
            if (_isTransparent)
            {
                Color c = Color.FromArgb(_alpha, this.BackColor);
                p = new Pen(c, 0);
                sb = new SolidBrush(c);

                // The picture's colour is only reassigned when it changes, which avoids
                // invalidating it on every paint.
                if (pic != null && !pic.BackColor.Equals(c))
                {
                    pic.BackColor = c;
                    pic.Invalidate();
                }


            }
            else
            {
                p = new Pen(GetRandomColor(), 0);
                sb = new SolidBrush(GetRandomColor());
            }
            // The background behind is drawn first, so the tint painted next lies on top of it.
            PanelTransparency.PaintTransparentBackground(this, e);
            e.Graphics.DrawRectangle(p, 0, 0, Width, Height);
            e.Graphics.FillRectangle(sb, 0, 0, Width, Height);
            base.OnPaint(e);
        }

        #region 其它方法
        public void ShowLoading()
        {
            if (this.Parent != null)
            {
                this.Size = this.Parent.Size;
                this.Location = new Point(0, 0);
            }
            else
            {
                // Without a parent there is no size to copy, so docking fills whatever container
                // it later joins.
                this.Dock = System.Windows.Forms.DockStyle.Fill;
            }
            this.Visible = true;
            //设置控件处于最顶端
            this.BringToFront();
            if (this.Parent != null)
                this.Parent.Refresh();

        }

        public void HideLoading()
        {

            this.Visible = false;
            //设置控件处于最低端
            this.SendToBack();
        }
        #endregion
    }
}
