/*
 * Lets a shape assign its own identifier through InitShapeId.
 */
namespace SyleNo.PlotMap.MapModel
{
    public interface IShape
    {
        void InitShapeId();
    }
}
