/*
 * Checks whether text box input is allowed for a TextInputType. The text is parsed as a decimal,
 * with empty text treated as "0". A check for the input type either returns a result or falls
 * through. Shared checks then cover a lone minus sign, parse failure, the min and max range, and
 * the count of decimal places.
 */
using System;
using System.Text.RegularExpressions;
using SyleNo.Common.Common.Enums;

namespace SyleNo.MyControl.Common.Helper
{
    /// <summary>  
    /// TextBox常用方法类  
    /// </summary>  
    public class TextBoxHelper
    {
        /// <summary>  
        /// 检测文本框输入合法性  
        /// </summary>  
        /// <param name="strValue">文本数据</param>  
        /// <param name="inputType">文本框输入类型</param>  
        /// <param name="decMaxValue">当输入类型为num时，可以设置一个最大值</param> 
        /// <param name="decMinValue">当输入类型为num时，可以设置一个最小值</param> 
        /// <param name="intLength">小数点后限制位数（默认2位）</param> 
        /// <returns>true-输入合法</returns>
        public static bool CheckInputType(string strValue, TextInputType inputType, decimal decMaxValue = 0, decimal decMinValue = 0, int intLength = 2, string strRegexPattern = null)
        {
            decimal result;
            // When parsing fails, result stays 0, so the range checks below still compare 0.
            bool decSuccess = (decimal.TryParse(string.IsNullOrEmpty(strValue) ? "0" : strValue, out result));
            switch (inputType)
            {
                case TextInputType.NoControl:
                    // Only the range is checked. Both bounds default to 0, so with the defaults
                    // only 0 or unparsable text passes.
                    return (result >= decMinValue && result <= decMaxValue);
                case TextInputType.NonNegativeDecimal:
                    if (string.IsNullOrEmpty(strValue))
                    {
                        return result >= decMinValue && result <= decMaxValue;
                    }
                    // A minus sign anywhere rejects the input.
                    if (strValue.IndexOf("-") >= 0)
                        return false;
                    break;
                case TextInputType.Floating:
                    if (string.IsNullOrEmpty(strValue))
                    {
                        return result >= decMinValue && result <= decMaxValue;
                    }
                    // The pattern takes an optional leading minus, digits and at most one dot, so
                    // partial entries such as "-", "." and "12." pass.
                    if (!Regex.IsMatch(strValue, @"^-?\d*(\.?\d*)?$"))
                    {
                        return false;
                    }
                    break;
                case TextInputType.UnsignedIntTen:
                    if (string.IsNullOrEmpty(strValue))
                    {
                        return result >= decMinValue && result <= decMaxValue;
                    }
                    // The pattern takes an optional leading minus followed only by digits.
                    if (!Regex.IsMatch(strValue, @"^-?\d*$"))
                    {
                        return false;
                    }
                    break;
                case TextInputType.UnsignedInt:
                    if (string.IsNullOrEmpty(strValue))
                    {
                        return result >= decMinValue && result <= decMaxValue;
                    }
                    // Only digits are allowed, with no sign.
                    if (!Regex.IsMatch(strValue, @"^\d+$"))
                    {
                        return false;
                    }
                    break;
                case TextInputType.Regex:
                    // An empty pattern skips matching, so only the range decides.
                    return (string.IsNullOrEmpty(strRegexPattern) || Regex.IsMatch(strValue, strRegexPattern))
                        && (result >= decMinValue && result <= decMaxValue);
            }
            // A lone "-" is accepted here so a negative number can be typed. It reaches this point
            // for Floating and UnsignedIntTen; NonNegativeDecimal has already rejected it.
            if (strValue == "-")
            {
                return true;
            }
            if (!decSuccess)
            {
                return false;
            }
            else if (result < decMinValue || result > decMaxValue)
            {
                return false;
            }
            else
            {
                if (inputType == TextInputType.Floating || inputType == TextInputType.NonNegativeDecimal || inputType == TextInputType.DecimalE)
                {
                    // The substring from the dot includes the dot, hence intLength + 1. With
                    // intLength 2, "3.145" gives ".145" of length 4, which fails, while "3.14"
                    // passes.
                    if (strValue.IndexOf(".") >= 0)
                        if (strValue.Substring(strValue.IndexOf(".")).Length > intLength + 1)
                            return false;
                }
                return true;
            }
        }
    }
}
