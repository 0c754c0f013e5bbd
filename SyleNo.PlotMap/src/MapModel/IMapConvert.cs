/*
 * Serializes the implementing map object to a GeoJSON string.
 */
namespace SyleNo.PlotMap.MapModel
{
    public interface IMapConvert
    {
        string ToGeoJSON();
    }
}
