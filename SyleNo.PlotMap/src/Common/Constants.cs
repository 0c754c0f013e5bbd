namespace SyleNo.PlotMap.Common
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class Constants
    {
    }
}
