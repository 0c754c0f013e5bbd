/*
 * Empty internal class that declares no members or data.
 */
using Newtonsoft.Json;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    class SIDInfo
    {
    }
}
