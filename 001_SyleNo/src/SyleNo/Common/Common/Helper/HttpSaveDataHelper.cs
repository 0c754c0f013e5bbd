using SyleNo.Common.Http;
using SyleNo.Common.Model;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 保存记录到地图数据服务
    /// </summary>
    public static class HttpSaveDataHelper
    {
        /// <summary>
        /// 保存一条记录；不给接口名时取记录类型 [ApiName] 的 SaveApiName ?? DefaultApiName
        /// </summary>
        public static BaseResultEnt SaveData<T>(T data, string apiName = null)
        {
            if (apiName == null)
            {
                var attr = GetApiName(data?.GetType() ?? typeof(T));
                apiName = attr?.SaveApiName ?? attr?.DefaultApiName;
            }
            return HttpResponse<T>.Update(ApiNameHelper.GetSaveApiName(apiName), data);
        }

        /// <summary>
        /// 还原（服务按条件换回初始数据）
        /// </summary>
        public static BaseResultEnt RestoreData<T>(string apiName, string json)
        {
            return HttpResponse<T>.UpdateList(ApiNameHelper.GetSaveApiName(apiName), json);
        }

        /// <summary>
        /// 类型上的 [ApiName]（含继承的），没有时为 null
        /// </summary>
        internal static ApiNameAttribute GetApiName(System.Type type)
        {
            var attrs = type.GetCustomAttributes(typeof(ApiNameAttribute), true);
            return attrs.Length > 0 ? attrs[0] as ApiNameAttribute : null;
        }
    }
}
