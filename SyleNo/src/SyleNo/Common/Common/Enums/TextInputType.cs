using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 文本输入类型
    /// </summary>
    public enum TextInputType
    {
        /// <summary>
        /// 不限制
        /// </summary>
        [Description("不限制")]
        NoControl = 0,
        /// <summary>
        /// 小数
        /// </summary>
        [Description("小数")]
        Floating = 1,
        /// <summary>
        /// 非负小数
        /// </summary>
        [Description("非负小数")]
        NonNegativeDecimal = 2,
        /// <summary>
        /// 科学计数小数
        /// </summary>
        [Description("科学计数小数")]
        DecimalE = 3,
        /// <summary>
        /// 正整数
        /// </summary>
        [Description("正整数")]
        UnsignedInt = 4,
        /// <summary>
        /// 整数
        /// </summary>
        [Description("整数")]
        UnsignedIntTen = 5,
        /// <summary>
        /// 正则
        /// </summary>
        [Description("正则")]
        Regex = 6,
        /// <summary>
        /// 颜色
        /// </summary>
        [Description("颜色")]
        Color = 7,
        /// <summary>
        /// 不含中文
        /// </summary>
        [Description("不含中文")]
        NOCHINESE = 8,
        /// <summary>
        /// 不含中文和英文
        /// </summary>
        [Description("不含中文和英文")]
        NONCHINAANDENGLISH = 9
    }
}
