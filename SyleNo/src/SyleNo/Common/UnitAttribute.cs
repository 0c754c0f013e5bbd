using System;
using SyleNo.Common.Common.Enums;

namespace SyleNo.Common
{
    /// <summary>
    /// 字段计量单位
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UnitAttribute : Attribute
    {
        /// <summary>
        /// 默认换算比例
        /// </summary>
        public double DefaultConvertRatio { get; set; }

        /// <summary>
        /// 默认单位名称
        /// </summary>
        public string DefaultUnitName { get; set; }

        /// <summary>
        /// 单位类型
        /// </summary>
        public UnitDataType UnitType { get; set; }

        /// <summary>
        /// 数值长度
        /// </summary>
        public int AmountLength { get; set; }
    }
}
