/*
 * Provides a data access layer driven by the entity's own type. Most calls read the [ApiName]
 * attribute of the runtime type and pick the most specific configured name, falling back to
 * DefaultApiName. Read and save names pass through ApiNameHelper, and the request goes to
 * HttpResponse or HttpDeleteHelper. Lookups build a one-field JSON condition from the attribute's
 * PrimaryKey and a key string. A subclass therefore only overrides Key and Value and declares
 * [ApiName].
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;

namespace SyleNo.Common.Model
{
    /// <summary>
    /// 数据访问基类
    /// </summary>
    public abstract class BaseDal : IBaseDal
    {
        /// <summary>
        /// 主键
        /// </summary>
        [JsonIgnore]
        public virtual string Key
        {
            // Null by default, so passing an object that does not override Key to GetDataList or
            // DeleteData produces the condition {}.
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
        /// 实体名称（类名）
        /// </summary>
        [JsonIgnore]
        public string EntityName
        {
            // This is the runtime type name, so a subclass reports its own name, for example
            // Airport.
            get { return GetType().Name; }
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
            var attr = GetApiName();
            // The condition key comes from the param object's Key, not from this instance; with no
            // param the condition is {}.
            return HttpResponse<T>.GetList(RecordType<T>(), ApiNameHelper.GetReadApiName(attr?.ReadApiName ?? attr?.DefaultApiName), KeyJson(attr, param?.Key));
        }

        /// <summary>
        /// 按主键获取数据
        /// </summary>
        public virtual BaseResultEnt GetData<T>(string key)
        {
            var attr = GetApiName();
            return HttpResponse<T>.GetModel(RecordType<T>(), ApiNameHelper.GetReadApiName(attr?.ReadApiName ?? attr?.DefaultApiName), KeyJson(attr, key));
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        public virtual BaseResultEnt SaveData<T>(T data)
        {
            var attr = GetApiName();
            return HttpResponse<T>.Update(ApiNameHelper.GetSaveApiName(attr?.SaveApiName ?? attr?.DefaultApiName), data);
        }

        /// <summary>
        /// 批量保存数据
        /// </summary>
        public virtual BaseResultEnt SaveList<T>(IEnumerable<T> list)
        {
            var attr = GetApiName();
            // Fallback order is SaveListApiName, then SaveApiName, then DefaultApiName; an
            // attribute with only DefaultApiName "AirportInfo" passes that name to GetSaveApiName.
            return HttpResponse<T>.UpdateList(ApiNameHelper.GetSaveApiName(attr?.SaveListApiName ?? attr?.SaveApiName ?? attr?.DefaultApiName), list);
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public virtual BaseResultEnt DeleteData(IBaseDal obj)
        {
            var attr = GetApiName();
            // Unlike reads and saves, the delete name is passed as is without ApiNameHelper, and
            // the key comes from obj rather than this instance.
            return HttpDeleteHelper.DeleteData(KeyJson(attr, obj?.Key), attr?.DeleteApiName ?? attr?.DefaultApiName);
        }

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public virtual BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            return HttpDeleteHelper.DeleteList(objs);
        }

        /// <summary>
        /// 读取的记录类型：T 为接口或抽象类时取本对象的类型
        /// </summary>
        private System.Type RecordType<T>()
        {
            // GetData<IBaseDal> called on an Airport reads Airport records, while GetData<Airport>
            // uses typeof(T) directly.
            return typeof(T).IsInterface || typeof(T).IsAbstract ? GetType() : typeof(T);
        }

        /// <summary>
        /// 本类型的 [ApiName]（含继承的），没有时为 null
        /// </summary>
        private ApiNameAttribute GetApiName()
        {
            return ApiNameAttribute.GetApiName(GetType());
        }

        /// <summary>
        /// 条件 {"主键":键}，键为整数时不加引号；没有主键或键时为 {}
        /// </summary>
        private static string KeyJson(ApiNameAttribute attr, string key)
        {
            var where = new JObject();
            // Integer-like keys become JSON numbers: PrimaryKey "airportId" with key "12" gives
            // {"airportId":12}, and key "A1" gives {"airportId":"A1"}. Only a null key is skipped,
            // so an empty key gives {"airportId":""}.
            if (!string.IsNullOrEmpty(attr?.PrimaryKey) && key != null)
            {
                where[attr.PrimaryKey] = long.TryParse(key, out long id) ? (JToken)id : key;
            }
            // Formatting.None writes the condition on one line with no spaces.
            return where.ToString(Formatting.None);
        }
    }
}
