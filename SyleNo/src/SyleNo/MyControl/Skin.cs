/*
 * Holds the font and per-state colors that the custom controls draw with, and exposes one shared
 * instance through SkinManager. VpButton copies these values in its constructor, and ExportsTheme
 * copies the font and font color when it is first initialized.
 */
using System.Drawing;

namespace SyleNo.MyControl
{
    /// <summary>
    /// 皮肤：自绘控件使用的字体与各状态颜色
    /// </summary>
    public class Skin
    {
        /// <summary>
        /// 主题字体
        /// </summary>
        public Font ThemeFont { get; set; }

        /// <summary>
        /// 字体颜色
        /// </summary>
        public Color FontColor { get; set; }

        /// <summary>
        /// 边框颜色
        /// </summary>
        public Color BorderColor { get; set; }

        /// <summary>
        /// 不可用状态的颜色
        /// </summary>
        public Color UselessColor { get; set; }

        /// <summary>
        /// 默认状态的控件填充色
        /// </summary>
        public Color DefaultControlColor { get; set; }

        /// <summary>
        /// 鼠标悬停（高亮）状态的控件填充色
        /// </summary>
        public Color HeightLightControlColor { get; set; }

        /// <summary>
        /// 按下或选中状态的控件填充色
        /// </summary>
        public Color FocusedControlColor { get; set; }
    }

    /// <summary>
    /// 皮肤管理
    /// </summary>
    public static class SkinManager
    {
        /// <summary>
        /// Built once, when the type is first used; readonly stops the instance from being
        /// replaced, but its properties stay settable.
        /// </summary>
        private static readonly Skin _currentSkin = new Skin()
        {
            ThemeFont = new Font("微软雅黑", 9F),
            FontColor = Color.White,
            BorderColor = Color.FromArgb(182, 168, 192),
            UselessColor = Color.Gray,
            DefaultControlColor = Color.FromArgb(62, 62, 66),
            HeightLightControlColor = Color.FromArgb(80, 80, 86),
            FocusedControlColor = Color.FromArgb(0, 122, 204)
        };

        /// <summary>
        /// 当前皮肤
        /// </summary>
        public static Skin CurrentSkin
        {
            // Every call returns the same instance. Values already copied out (by VpButton's
            // constructor or ExportsTheme) do not follow later changes, while VpButton.OnPaint
            // rereads FocusedControlColor on each paint.
            get { return _currentSkin; }
        }
    }
}
