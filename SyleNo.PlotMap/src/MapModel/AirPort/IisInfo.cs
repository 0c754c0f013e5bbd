/*
 * Empty model class with a Description label and no data members.
 */
using System.ComponentModel;

namespace SyleNo.PlotMap.MapModel.AirPort
{
    [Description("盲降")]
    public class IisInfo
    {
    }
}
