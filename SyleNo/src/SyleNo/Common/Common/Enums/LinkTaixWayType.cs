namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 联络道方向
    /// </summary>
    public enum LinkTaixWayType
    {
    }
}
