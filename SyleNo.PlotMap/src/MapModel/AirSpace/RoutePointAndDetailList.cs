namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 航路点及明细(已废弃的AirSpaceLineInfoBak/Old使用)
    /// </summary>
    public class RoutePointAndDetailList
    {
    }
}
