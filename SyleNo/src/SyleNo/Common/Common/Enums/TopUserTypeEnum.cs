namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 顶部用户类型
    /// </summary>
    public enum TopUserTypeEnum
    {
    }
}
