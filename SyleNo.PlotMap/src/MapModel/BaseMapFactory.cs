/*
 * Subclasses turn a file name into a Layer through ReadFile.
 */
namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 抽象工厂接口
    /// </summary>
    public abstract class BaseMapFactory
    {
        public abstract Layer ReadFile(string fileName);
    }
}
