/*
 * Saves records to the map data service, resolving the endpoint from the record type's ApiName
 * attribute when none is passed.
 */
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
                // The runtime type wins over T, so a derived record uses its own attribute; null
                // data falls back to T.
                var attr = ApiNameAttribute.GetApiName(data?.GetType() ?? typeof(T));
                apiName = attr?.SaveApiName ?? attr?.DefaultApiName;
            }
            return HttpResponse<T>.Update(ApiNameHelper.GetSaveApiName(apiName), data);
        }

        /// <summary>
        /// 还原（服务按条件换回初始数据）
        /// </summary>
        public static BaseResultEnt RestoreData<T>(string apiName, string json)
        {
            // The JSON text is sent as it is.
            return HttpResponse<T>.UpdateList(ApiNameHelper.GetSaveApiName(apiName), json);
        }
    }
}
