using System;
using System.Globalization;

namespace SyleNo.Common
{
    /// <summary>
    /// 数据类型转换，空值及无法转换的值得到默认值
    /// </summary>
    public static class Convert
    {
        /// <summary>
        /// 转换为字符串，空值为空字符串
        /// </summary>
        public static string ToString(object value)
        {
            if (value == null || value is DBNull)
            {
                return string.Empty;
            }
            // System.Convert is named in full because inside this namespace the bare name Convert
            // refers to this class.
            return System.Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 转换为decimal，无法转换时为0
        /// </summary>
        public static decimal ToDecimal(object value)
        {
            if (value == null || value is DBNull)
            {
                return 0M;
            }
            if (value is string s)
            {
                decimal result;
                // NumberStyles.Float accepts a sign, a decimal point and an exponent but not
                // thousands separators: "1e3" gives 1000 and "1,000" gives 0.
                return decimal.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0M;
            }
            try
            {
                return System.Convert.ToDecimal(value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return 0M;
            }
        }

        /// <summary>
        /// 转换为double，无法转换时为0
        /// </summary>
        public static double ToDouble(object value)
        {
            if (value == null || value is DBNull)
            {
                return 0D;
            }
            if (value is string s)
            {
                double result;
                return double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0D;
            }
            try
            {
                return System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return 0D;
            }
        }

        /// <summary>
        /// 转换为bool：true或数值非0为真，其余为假
        /// </summary>
        public static bool ToBool(object value)
        {
            if (value == null || value is DBNull)
            {
                return false;
            }
            if (value is bool b)
            {
                return b;
            }
            return ToDouble(value) != 0;
        }
    }
}
