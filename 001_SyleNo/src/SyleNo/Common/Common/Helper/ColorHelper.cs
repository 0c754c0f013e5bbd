using System;
using System.Drawing;
using System.Globalization;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 颜色转换：int(ARGB)、Color、字符串("#rrggbb"、"#rgb"、"#aarrggbb"、HTML颜色名、"R,G,B"、"A,R,G,B")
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
            return StringToColor(color).ToArgb();
        }

        /// <summary>
        /// int转换为不透明颜色
        /// </summary>
        public static Color IntToColor(this int color)
        {
            return Color.FromArgb(255, Color.FromArgb(color));
        }

        /// <summary>
        /// int转换为"#rrggbb"
        /// </summary>
        public static string IntToStringColor(int color)
        {
            return "#" + (color & 0xFFFFFF).ToString("x6");
        }

        /// <summary>
        /// 字符串转换为颜色，无法识别时为Color.Empty
        /// </summary>
        public static Color StringToColor(this string color)
        {
            if (string.IsNullOrWhiteSpace(color))
            {
                return Color.Empty;
            }
            string text = color.Trim();
            if (text.StartsWith("#"))
            {
                return HexToColor(text.Substring(1));
            }
            if (text.Contains(","))
            {
                return PartsToColor(text.Split(','));
            }
            Color named = Color.FromName(text);
            return named.IsKnownColor ? named : Color.Empty;
        }

        /// <summary>
        /// 十六进制转换为颜色
        /// </summary>
        private static Color HexToColor(string hex)
        {
            int value;
            if (!int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
            {
                return Color.Empty;
            }
            switch (hex.Length)
            {
                case 3:
                    return Color.FromArgb(((value >> 8) & 0xF) * 17, ((value >> 4) & 0xF) * 17, (value & 0xF) * 17);
                case 6:
                    return IntToColor(value);
                case 8:
                    return Color.FromArgb(value);
                default:
                    return Color.Empty;
            }
        }

        /// <summary>
        /// "R,G,B"或"A,R,G,B"转换为颜色
        /// </summary>
        private static Color PartsToColor(string[] parts)
        {
            int[] values = new int[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                if (!int.TryParse(parts[i].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i]) || values[i] < 0 || values[i] > 255)
                {
                    return Color.Empty;
                }
            }
            if (values.Length == 3)
            {
                return Color.FromArgb(values[0], values[1], values[2]);
            }
            if (values.Length == 4)
            {
                return Color.FromArgb(values[0], values[1], values[2], values[3]);
            }
            return Color.Empty;
        }
    }
}
