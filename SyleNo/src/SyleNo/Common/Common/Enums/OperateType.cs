using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 编辑操作类型
    /// </summary>
    public enum OperateType
    {
        /// <summary>
        /// 新增
        /// </summary>
        [Description("新增")]
        Add = 0,
        /// <summary>
        /// 编辑
        /// </summary>
        [Description("编辑")]
        Modify = 1,
        /// <summary>
        /// 删除
        /// </summary>
        [Description("删除")]
        Delete = 2,
        /// <summary>
        /// 取消
        /// </summary>
        [Description("取消")]
        Cancel = 3,
        /// <summary>
        /// 查看
        /// </summary>
        [Description("查看")]
        Show = 4
    }
}
