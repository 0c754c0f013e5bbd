/*
 * Tree node base that defaults the sort order to 100 and gives the node placeholder name and text
 * until a caller or subclass sets real ones.
 */
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;
using SyleNo.Common.Model.NvaTree;

namespace SyleNo.MyControl.Common.Models
{
    /// <summary>
    /// 对象树节点基类
    /// </summary>
    public class NvaNodeBase : TreeNodeBase
    {
        /// <summary>
        /// 节点排序
        /// </summary>
        public override int Order
        {
            // Overrides the base order, which has no initializer and so starts at 0.
            get; set;
        } = 100;

        /// <summary>
        /// 构造
        /// </summary>
        public NvaNodeBase()
        {
            //设置默认值
            this.Name = "undefined";
            this.Text = "未定义";
        }
    }
}
