using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 按钮，CanChoose 为 true 时每次点击切换选中状态
    /// </summary>
    public class VpButton : Button
    {
        private bool _isSelectState;

        public VpButton()
        {
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderColor = SkinManager.CurrentSkin.BorderColor;
            FlatAppearance.MouseOverBackColor = SkinManager.CurrentSkin.HeightLightControlColor;
            FlatAppearance.MouseDownBackColor = SkinManager.CurrentSkin.FocusedControlColor;
            BackColor = SkinManager.CurrentSkin.DefaultControlColor;
            ForeColor = SkinManager.CurrentSkin.FontColor;
            Font = SkinManager.CurrentSkin.ThemeFont;
            // Without an image this lays the text out as Overlay does; Mono's Overlay layout drops
            // the text of a button lower than the font's height + 9, this one keeps it.
            TextImageRelation = TextImageRelation.ImageBeforeText;
        }

        /// <summary>
        /// 是否可选中（点击切换选中状态）
        /// </summary>
        [Category("VpProperties")]
        [Description("是否可选中")]
        [DefaultValue(false)]
        public bool CanChoose { get; set; }

        /// <summary>
        /// 当前是否选中
        /// </summary>
        [Category("VpProperties")]
        [Description("是否选中")]
        [DefaultValue(false)]
        public bool IsSelectState
        {
            get { return _isSelectState; }
            set
            {
                _isSelectState = value;
                Invalidate();
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (CanChoose)
            {
                IsSelectState = !_isSelectState;
            }
            base.OnClick(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            base.OnPaint(pevent);
            if (_isSelectState)
            {
                using (Pen pen = new Pen(SkinManager.CurrentSkin.FocusedControlColor, 2))
                {
                    pevent.Graphics.DrawRectangle(pen, 1, 1, Width - 3, Height - 3);
                }
            }
        }
    }
}
