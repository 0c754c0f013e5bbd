/*
 * Creates the map data for airports: each call returns a new AirPortData.
 */
namespace SyleNo.PlotMap.MapModel.AirPort
{
    public class AirPortMapDataFactory : BaseMapDataFactory
    {
        public override BaseMapData CreateMapData()
        {
            return new AirPortData();
        }
    }
}
