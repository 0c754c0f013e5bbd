namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 抽象工厂接口
    /// </summary>
    public abstract class BaseMapDataFactory
    {
        /// <summary>
        /// 创建空机场数据
        /// </summary>
        /// <returns></returns>
        public abstract BaseMapData CreateMapData();
    }
}
