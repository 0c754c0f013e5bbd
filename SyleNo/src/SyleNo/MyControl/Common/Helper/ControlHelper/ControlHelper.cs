using System;
using System.Drawing;

namespace SyleNo.MyControl.Common.Helper.ControlHelper
{
    /// <summary>
    /// 控件帮助类
    /// </summary>
    public static class ControlHelper
    {
        /// <summary>
        /// 计算文字在指定字体下的显示宽度（像素，向上取整）
        /// </summary>
        public static int GetStringWidth(string text, Graphics g, Font font)
        {
            return (int)Math.Ceiling(g.MeasureString(text ?? "", font).Width);
        }
    }
}
