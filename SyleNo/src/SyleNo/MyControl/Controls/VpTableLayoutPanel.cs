using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 可设置单元格边框颜色的 TableLayoutPanel
    /// </summary>
    public class VpTableLayoutPanel : TableLayoutPanel
    {
        private Color _borderColor = SkinManager.CurrentSkin.BorderColor;

        /// <summary>
        /// 单元格边框颜色（CellBorderStyle 不为 None 时绘制）
        /// </summary>
        [Category("VpProperties")]
        [Description("单元格边框颜色")]
        public Color BorderColor
        {
            get { return _borderColor; }
            set
            {
                _borderColor = value;
                Invalidate();
            }
        }

        protected override void OnCellPaint(TableLayoutCellPaintEventArgs e)
        {
            base.OnCellPaint(e);
            if (CellBorderStyle != TableLayoutPanelCellBorderStyle.None)
            {
                using (Pen pen = new Pen(_borderColor))
                {
                    Rectangle r = e.CellBounds;
                    e.Graphics.DrawRectangle(pen, r.X - 1, r.Y - 1, r.Width + 1, r.Height + 1);
                }
            }
        }
    }
}
