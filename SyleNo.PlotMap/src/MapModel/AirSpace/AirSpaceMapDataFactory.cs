/*
 * A factory that returns a new AirSpaceData each time map data is requested.
 */
namespace SyleNo.PlotMap.MapModel.AirSpace
{
    public class AirSpaceMapDataFactory : BaseMapDataFactory
    {
        public override BaseMapData CreateMapData()
        {
            return new AirSpaceData();
        }
    }
}
