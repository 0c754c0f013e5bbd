using System.Collections.Generic;

namespace SyleNo.Common.Model
{
    /// <summary>
    /// 树节点数据
    /// </summary>
    public class TreeNodeDal
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 节点数据
        /// </summary>
        public object Tag { get; set; }

        /// <summary>
        /// 子节点
        /// </summary>
        public List<TreeNodeDal> ChildNodes { get; set; }
    }
}
