using System.Drawing;
using System.Windows.Forms;

namespace SyleNo.MyControl.MyControl
{
    /// <summary>
    /// 自绘控件基类，带填充色
    /// </summary>
    public class MyBaseControl : Control
    {
        /// <summary>
        /// 填充色
        /// </summary>
        protected Color fillColor = Color.FromArgb(0, 0, 0);

        /// <summary>
        /// 设置填充色并重绘
        /// </summary>
        protected void SetFillColor(Color color)
        {
            fillColor = color;
            Invalidate();
        }
    }
}
