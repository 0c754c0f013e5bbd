namespace SyleNo.Common.Model.NvaTree
{
    /// <summary>
    /// 导航树节点接口
    /// </summary>
    public interface ITreeNodeBase
    {
        /// <summary>
        /// 名称
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        string Text { get; set; }

        /// <summary>
        /// 显示值
        /// </summary>
        string Value { get; }

        /// <summary>
        /// 排序
        /// </summary>
        int Order { get; set; }

        /// <summary>
        /// 是否可加载子节点
        /// </summary>
        bool CanLoadChild { get; set; }

        /// <summary>
        /// 是否可删除
        /// </summary>
        bool CanDelete { get; set; }

        /// <summary>
        /// 节点数据
        /// </summary>
        object NodeData { get; set; }

        /// <summary>
        /// 是否可加载窗体
        /// </summary>
        bool CanLoadWinform { get; set; }

        /// <summary>
        /// 是否属于地图
        /// </summary>
        bool IsBelongMap { get; set; }

        /// <summary>
        /// 是否强制刷新
        /// </summary>
        bool EnableForceRefresh { get; set; }

        /// <summary>
        /// 窗体名称
        /// </summary>
        string FrmName { get; set; }

        /// <summary>
        /// 模式标志
        /// </summary>
        bool ModeFlag { get; set; }

        /// <summary>
        /// 置顶标志
        /// </summary>
        bool StickyFlag { get; set; }

        /// <summary>
        /// 是否机场或空域用户
        /// </summary>
        bool IsAirportOrAirspaceUser { get; set; }

        /// <summary>
        /// 是否空域节点
        /// </summary>
        bool IsAirspaceNode { get; set; }

        /// <summary>
        /// 扩展1
        /// </summary>
        object Ext1 { get; set; }

        /// <summary>
        /// 扩展2
        /// </summary>
        object Ext2 { get; set; }

        /// <summary>
        /// 扩展3
        /// </summary>
        object Ext3 { get; set; }

        /// <summary>
        /// 扩展4
        /// </summary>
        object Ext4 { get; set; }
    }
}
