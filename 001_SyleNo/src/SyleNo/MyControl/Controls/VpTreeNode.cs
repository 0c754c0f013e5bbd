using SyleNo.MyControl.Common.Models;

namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 导航树节点
    /// </summary>
    public class VpTreeNode : TreeNodeBase
    {
    }
}
