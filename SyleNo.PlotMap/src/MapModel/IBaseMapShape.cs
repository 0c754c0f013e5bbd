/*
 * Contract for a map shape handled through the data layer: it extends IBaseDal and carries a
 * nullable airport id, a position layer and a label layer, each paired with a read-only name, plus
 * a name colour string.
 */
using SyleNo.Common.InterfaceDal;
using SyleNo.PlotMap.MapModel.LayerInfo;

namespace SyleNo.PlotMap.MapModel
{
    public interface IBaseMapShape:IBaseDal
    {
        /// <summary>
        /// 机场Id
        /// </summary>
        int? AirportId { get; set; }

        /// <summary>
        /// 节点图层
        /// </summary>
        BaseLayer PositionLayer { get; set; }

        string PositionLayerName { get; }

        /// <summary>
        /// 头部图层
        /// </summary>
        BaseLayer LabelLayer { get; set; }

        string LabelLayerName { get; }

        /// <summary>
        /// 字体颜色
        /// </summary>
        string NameColor { get; set; }
    }
}
