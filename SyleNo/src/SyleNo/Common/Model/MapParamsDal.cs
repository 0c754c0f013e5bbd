using SyleNo.Common.InterfaceDal;

namespace SyleNo.Common.Model
{
    /// <summary>
    /// 地图数据查询参数
    /// </summary>
    public class MapParamsDal : BaseDal
    {
        /// <summary>
        /// 当前地图数据
        /// </summary>
        public IBaseDal MapData { get; set; }

        /// <summary>
        /// 当前树节点
        /// </summary>
        public IBaseDal TreeNode { get; set; }
    }
}
