namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 直线与弧线
    /// </summary>
    public enum LineTypeEnum
    {
        /// <summary>
        /// Same numeric values as LineType, with Chinese member names.
        /// </summary>
        直线=0,
        弧线=1
    }
}
