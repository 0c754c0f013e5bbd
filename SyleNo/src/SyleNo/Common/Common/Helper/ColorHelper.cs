/*
 * Converts colours between System.Drawing.Color, packed ARGB ints and "#rrggbb" text. Parsed text
 * becomes an int, then an opaque Color, which can go back to an int. Writing text drops the alpha
 * byte, so a round trip through text keeps only RGB.
 */
using System.Drawing;
using System.Globalization;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 颜色转换：int(ARGB)、Color、字符串"#rrggbb"
    /// </summary>
    public static class ColorHelper
    {
        /// <summary>
        /// 颜色转换为int
        /// </summary>
        public static int ColorToInt(this Color color)
        {
            return color.ToArgb();
        }

        /// <summary>
        /// 颜色字符串转换为int
        /// </summary>
        public static int ColorToInt(this string color)
        {
            // An unrecognised string gives Color.Empty, whose ARGB value is 0.
            return StringToColor(color).ToArgb();
        }

        /// <summary>
        /// int转换为不透明颜色
        /// </summary>
        public static Color IntToColor(this int color)
        {
            // Alpha is forced to 255 whatever the high byte of the input is.
            return Color.FromArgb(255, Color.FromArgb(color));
        }

        /// <summary>
        /// int转换为"#rrggbb"
        /// </summary>
        public static string IntToStringColor(int color)
        {
            // Masking keeps the low 24 bits, so 0xFF336699 becomes "#336699".
            return "#" + (color & 0xFFFFFF).ToString("x6");
        }

        /// <summary>
        /// "#rrggbb"转换为颜色，无法识别时为Color.Empty
        /// </summary>
        public static Color StringToColor(this string color)
        {
            int value;
            if (color == null || color.Length != 7 || color[0] != '#'
                || !int.TryParse(color.Substring(1), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Color.Empty;
            }
            return IntToColor(value);
        }
    }
}
