namespace SyleNo.Common.Common.Enums
{
    /// <summary>
    /// 主用脱离方向L/R
    /// </summary>
    public enum ExitDirectionType
    {
    }
}
