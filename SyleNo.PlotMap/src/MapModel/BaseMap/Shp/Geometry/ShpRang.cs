/*
 * Shapefile geometry subtype with only a parameterless constructor and no members of its own.
 */
using Newtonsoft.Json;

namespace SyleNo.PlotMap.MapModel.BaseMap.Shp.Geometry
{
    public class ShpRang : ShpGeometry
    {
        public ShpRang() { }
    }
}
