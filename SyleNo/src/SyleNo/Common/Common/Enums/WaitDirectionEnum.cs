namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 出航方式L/R
    /// </summary>
    public enum WaitDirectionEnum
    {
    }
}
