/*
 * Draws a panel's BackColor semi-transparently over whatever lies beneath it. The Opaque style
 * stops the control erasing its own background, and the WS_EX_TRANSPARENT extended style added in
 * CreateParams lets the window below show through. OnPaint then fills the client area with
 * BackColor at an alpha scaled from Opacity before the usual panel painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SyleNo.MyControl.MyControl.PanelEx
{
    public class PanelTransparency : Panel
    {
        private const int WS_EX_TRANSPARENT = 0x20;

        private System.ComponentModel.IContainer components;

        public PanelTransparency()
        {
            this.SetStyle(ControlStyles.Opaque, true);
            InitializeComponent();
        }

        private int opacity = 100;
        [System.ComponentModel.DefaultValue(100)]
        public int Opacity
        {
            get
            {
                return opacity;
            }
            set
            {
                // Opacity is a percentage from 0 to 100. Any change repaints the panel.
                if (value < 0 || value > 100)
                {
                    throw new System.ArgumentException("value must be between 0 and 100");
                }
                opacity = value;
                this.Invalidate();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                var p = base.CreateParams;
                p.ExStyle = p.ExStyle | WS_EX_TRANSPARENT;
                return p;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintTransparentBackground(this, e);
            // The alpha replaces BackColor's own, using integer arithmetic. Opacity 40 gives 40 *
            // 255 / 100 = 102, and 100 gives fully opaque 255.
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(opacity * 255 / 100, this.BackColor)))
                e.Graphics.FillRectangle(brush, this.ClientRectangle);

            base.OnPaint(e);
        }

        /// <summary>
        /// Shared as internal static so other controls can use the same background fill.
        /// </summary>
        internal static void PaintTransparentBackground(Control c, PaintEventArgs e)
        {
            // Mono ignores WS_EX_TRANSPARENT and paints nothing under an Opaque control, so the
            // parent's background is painted first for the fill to blend over.
            if (c.Parent == null || Type.GetType("Mono.Runtime") == null)
                return;
            using (SolidBrush brush = new SolidBrush(c.Parent.BackColor))
                e.Graphics.FillRectangle(brush, c.ClientRectangle);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
