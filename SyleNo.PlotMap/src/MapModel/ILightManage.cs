/*
 * Returns point or road information as an untyped object, so callers must cast it.
 */
namespace SyleNo.PlotMap.MapModel
{
    public interface ILightManage
    {
        object GetPointOrRoadInfo();
    }
}
