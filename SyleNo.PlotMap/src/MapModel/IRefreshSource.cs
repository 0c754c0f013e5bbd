/*
 * Pushes a changed source of any type back, with its state, operation and DrawCore.
 */
using MapCore;
using SyleNo.Common.Common.Enums;

namespace SyleNo.PlotMap.MapModel
{
    public interface IRefreshSource
    {
        void ModifyToSource<T>(T source, StateType state, OperateType operate,DrawCore dc);
    }
}
