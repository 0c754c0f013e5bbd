using System.Drawing;

namespace SyleNo.MyControl
{
    /// <summary>
    /// 主题配色
    /// </summary>
    public class Theme
    {
        /// <summary>
        /// 主题色（窗体背景）
        /// </summary>
        public Color ThemeColor { get; set; }

        /// <summary>
        /// 标题栏颜色
        /// </summary>
        public Color CaptionColor { get; set; }

        /// <summary>
        /// 底色（面板、控件背景），不透明
        /// </summary>
        public Color BaseColor { get; set; }

        /// <summary>
        /// 主题字体
        /// </summary>
        public Font ThemeFont { get; set; }

        /// <summary>
        /// 字体颜色
        /// </summary>
        public Color FontColor { get; set; }
    }

    /// <summary>
    /// 对外提供当前主题，配色与 SkinManager 的当前皮肤一致
    /// </summary>
    public static class ExportsTheme
    {
        private static readonly Theme _currentTheme = new Theme()
        {
            ThemeColor = Color.FromArgb(45, 45, 48),
            CaptionColor = Color.FromArgb(28, 28, 28),
            BaseColor = Color.FromArgb(34, 34, 34),
            ThemeFont = SkinManager.CurrentSkin.ThemeFont,
            FontColor = SkinManager.CurrentSkin.FontColor
        };

        /// <summary>
        /// 当前主题
        /// </summary>
        public static Theme CurrentTheme
        {
            get { return _currentTheme; }
        }
    }
}
