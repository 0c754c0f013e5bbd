using System.Collections.Generic;
using Newtonsoft.Json;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.InterfaceDal;

namespace SyleNo.Common.Model
{
    /// <summary>
    /// 数据访问基类
    /// </summary>
    public abstract class BaseDal : IBaseDal
    {
        private string _entityName;

        /// <summary>
        /// 主键
        /// </summary>
        [JsonIgnore]
        public virtual string Key
        {
            get { return null; }
        }

        /// <summary>
        /// 显示值
        /// </summary>
        [JsonIgnore]
        public virtual string Value
        {
            get { return null; }
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        public virtual StateType State { get; set; }

        /// <summary>
        /// 实体名称，未设置时为类名
        /// </summary>
        [JsonIgnore]
        public string EntityName
        {
            get { return _entityName ?? GetType().Name; }
            set { _entityName = value; }
        }

        /// <summary>
        /// 数据校验
        /// </summary>
        public virtual bool Verify(out string msg)
        {
            msg = string.Empty;
            return true;
        }

        /// <summary>
        /// 获取数据列表
        /// </summary>
        public virtual BaseResultEnt GetDataList<T>(IBaseDal param = null)
        {
            return new BaseResultEnt();
        }

        /// <summary>
        /// 按主键获取数据
        /// </summary>
        public virtual BaseResultEnt GetData<T>(string key)
        {
            return new BaseResultEnt();
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public virtual BaseResultEnt SaveData<T>(T data)
        {
            return new BaseResultEnt();
        }

        /// <summary>
        /// 批量保存数据
        /// </summary>
        public virtual BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            return new BaseResultEnt();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public virtual BaseResultEnt DeleteData(IBaseDal obj)
        {
            return new BaseResultEnt();
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public virtual BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            return new BaseResultEnt();
        }
    }
}
