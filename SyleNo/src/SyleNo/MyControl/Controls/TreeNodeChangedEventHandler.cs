namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 单选树节点改变事件
    /// </summary>
    public delegate void TreeNodeChangedEventHandler(object sender, TreeNodeChangedEventArgs e);

    /// <summary>
    /// 复选树节点改变事件
    /// </summary>
    public delegate void TreeNodesChangedEventHandler(object sender, TreeNodesChangedEventArgs e);
}
