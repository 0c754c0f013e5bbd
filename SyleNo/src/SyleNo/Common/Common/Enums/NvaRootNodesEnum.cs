namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 导航根节点
    /// </summary>
    public enum NvaRootNodesEnum
    {
    }
}
