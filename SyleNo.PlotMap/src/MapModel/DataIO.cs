/*
 * Declares a type with no state and no behaviour beyond an empty parameterless constructor.
 */
using SyleNo.Model;
using SyleNo.Common;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 数据输入输出
    /// </summary>
    public class DataIO
    {
        public DataIO()
        {
        }
    }
}
