using System.Collections.Generic;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;

namespace SyleNo.Common.InterfaceDal
{
    /// <summary>
    /// 数据访问接口
    /// </summary>
    public interface IBaseDal
    {
        /// <summary>
        /// 主键
        /// </summary>
        string Key { get; }

        /// <summary>
        /// 显示值
        /// </summary>
        string Value { get; }

        /// <summary>
        /// 修改状态
        /// </summary>
        StateType State { get; set; }

        /// <summary>
        /// 数据校验
        /// </summary>
        /// <param name="msg">校验不通过时的提示</param>
        /// <returns>是否通过</returns>
        bool Verify(out string msg);

        /// <summary>
        /// 获取数据列表
        /// </summary>
        BaseResultEnt GetDataList<T>(IBaseDal param);

        /// <summary>
        /// 按主键获取数据
        /// </summary>
        BaseResultEnt GetData<T>(string key);

        /// <summary>
        /// 保存数据
        /// </summary>
        BaseResultEnt SaveData<T>(T data);

        /// <summary>
        /// 批量保存数据
        /// </summary>
        BaseResultEnt SaveList<T>(IEnumerable<T> list);

        /// <summary>
        /// 删除数据
        /// </summary>
        BaseResultEnt DeleteData(IBaseDal obj);

        /// <summary>
        /// 批量删除数据
        /// </summary>
        BaseResultEnt DeleteList(List<IBaseDal> objs);
    }
}
