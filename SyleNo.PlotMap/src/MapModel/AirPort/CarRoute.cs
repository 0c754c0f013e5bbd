using System.ComponentModel;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    /// <summary>
    /// 车道(道路类型为BusWay的道路，列在CarRoute节点下)
    /// </summary>
    [Description("车道")]
    public class CarRoute : RoadInfo
    {
    }
}
