namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 出航时间/距离(0:时间 1:距离)
    /// </summary>
    public enum DepartureFlagEnum
    {
    }
}
