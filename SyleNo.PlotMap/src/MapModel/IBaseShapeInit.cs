/*
 * Shapes that build themselves from point entities, a name, and integer colours for body and name.
 */
using MapCore;
using System.Collections.Generic;

namespace SyleNo.PlotMap.MapModel
{
    public interface IBaseShapeInit:IShape
    {
        void InitPoint(IEnumerable<SyleNo.PlotMap.MapModel.BasePointInfo> pointInfos,string name,int color, int nameColor);
    }
}
