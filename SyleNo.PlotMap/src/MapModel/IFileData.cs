/*
 * One record with a number, check flag, angle and offset point, convertible to a BaseShape given
 * an order.
 */
using MapCore;

namespace SyleNo.PlotMap.MapModel
{
    public interface IFileData
    {
        int RecordNum { get; }
        bool Check { get; set; }

        BaseShape ConvertToShape(int order);

        double Angle { get; set; }

        BasePoint OffestPointF { get; set; }
    }
}
