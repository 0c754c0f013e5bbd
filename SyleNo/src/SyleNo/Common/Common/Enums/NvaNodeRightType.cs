using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 导航节点权限
    /// </summary>
    public enum NvaNodeRightType
    {
        /// <summary>
        /// 读写
        /// </summary>
        [Description("读写")]
        ReadWrite = 0
    }
}
