using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 触发条件(1:内容不为空 2:等于报警信息)
    /// </summary>
    public enum AlertCondition
    {
        /// <summary>
        /// 内容不为空
        /// </summary>
        [Description("内容不为空")]
        ContentNotEmpty = 1
    }
}
