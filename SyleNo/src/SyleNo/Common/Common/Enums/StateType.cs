using System.ComponentModel;

namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 数据状态(0:查询 1:编辑 2:新增 3:删除)
    /// </summary>
    public enum StateType
    {
        /// <summary>
        /// 查询
        /// </summary>
        [Description("查询")]
        Normal = 0,
        /// <summary>
        /// 编辑
        /// </summary>
        [Description("编辑")]
        Update = 1,
        /// <summary>
        /// 新增
        /// </summary>
        [Description("新增")]
        Add = 2,
        /// <summary>
        /// 删除
        /// </summary>
        [Description("删除")]
        Delete = 3
    }
}
