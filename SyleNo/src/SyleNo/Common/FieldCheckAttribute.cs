using System;
using SyleNo.Common.Common.Enums;

namespace SyleNo.Common
{
    /// <summary>
    /// 字段输入校验
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FieldCheckAttribute : Attribute
    {
        /// <summary>
        /// 输入类型
        /// </summary>
        public TextInputType InputType { get; set; }

        /// <summary>
        /// 校验正则
        /// </summary>
        public string RegexText { get; set; }

        /// <summary>
        /// 是否计量单位字段
        /// </summary>
        public bool IsUnitMeasurement { get; set; }

        /// <summary>
        /// 水印提示
        /// </summary>
        public string WaterText { get; set; }

        /// <summary>
        /// 最大长度
        /// </summary>
        public int MaxLength { get; set; }

        /// <summary>
        /// 是否必填
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// 单位文本
        /// </summary>
        public string UnitText { get; set; }
    }
}
