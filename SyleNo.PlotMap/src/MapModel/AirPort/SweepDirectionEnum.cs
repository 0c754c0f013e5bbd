/*
 * Arc sweep direction: 0 is counterclockwise, 1 is clockwise.
 */
namespace SyleNo.PlotMap.MapModel.AirPort
{
    public enum SweepDirectionEnum
    {
        逆时针=0,
        顺时针=1
    }
}
