namespace SyleNo.Common.Model.NvaTree
{
    /// <summary>
    /// 导航树节点数据
    /// </summary>
    public class NvaTreeNodeBase
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 显示值
        /// </summary>
        public string Value { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int Order { get; set; }

        /// <summary>
        /// 是否可加载子节点
        /// </summary>
        public bool CanLoadChild { get; set; }

        /// <summary>
        /// 是否可删除
        /// </summary>
        public bool CanDelete { get; set; }

        /// <summary>
        /// 节点数据
        /// </summary>
        public object NodeData { get; set; }

        /// <summary>
        /// 是否可加载窗体
        /// </summary>
        public bool CanLoadWinform { get; set; }

        /// <summary>
        /// 是否属于地图
        /// </summary>
        public bool IsBelongMap { get; set; }

        /// <summary>
        /// 是否强制刷新
        /// </summary>
        public bool EnableForceRefresh { get; set; }

        /// <summary>
        /// 窗体名称
        /// </summary>
        public string FrmName { get; set; }

        /// <summary>
        /// 模式标志
        /// </summary>
        public bool ModeFlag { get; set; }

        /// <summary>
        /// 置顶标志
        /// </summary>
        public bool StickyFlag { get; set; }

        /// <summary>
        /// 是否机场或空域用户
        /// </summary>
        public bool IsAirportOrAirspaceUser { get; set; }

        /// <summary>
        /// 是否空域节点
        /// </summary>
        public bool IsAirspaceNode { get; set; }

        /// <summary>
        /// 扩展1
        /// </summary>
        public object Ext1 { get; set; }

        /// <summary>
        /// 扩展2
        /// </summary>
        public object Ext2 { get; set; }

        /// <summary>
        /// 扩展3
        /// </summary>
        public object Ext3 { get; set; }

        /// <summary>
        /// 扩展4
        /// </summary>
        public object Ext4 { get; set; }
    }
}
