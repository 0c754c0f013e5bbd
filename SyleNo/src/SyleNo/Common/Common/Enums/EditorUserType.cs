namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 编辑用户类型
    /// </summary>
    public enum EditorUserType
    {
    }
}
