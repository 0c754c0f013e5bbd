using SyleNo.Common.Http;
using SyleNo.Common.Model;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 从地图数据服务读取记录列表
    /// </summary>
    public static class HttpGetListHelper
    {
        /// <summary>
        /// 读取全部记录
        /// </summary>
        public static BaseResultEnt GetDataList<T>(string apiName)
        {
            return GetDataListByWhere<T>(apiName, "{}");
        }

        /// <summary>
        /// 按条件 JSON 读取
        /// </summary>
        public static BaseResultEnt GetDataListByWhere<T>(string apiName, string where)
        {
            return HttpResponse<T>.GetList(ApiNameHelper.GetReadApiName(apiName), where);
        }

        /// <summary>
        /// 按条件 JSON 读取，接口名取类型 [ApiName] 的 GetListApiName ?? ReadApiName ?? DefaultApiName
        /// </summary>
        public static BaseResultEnt GetDataListByWhere<T>(string where)
        {
            var attr = ApiNameAttribute.GetApiName(typeof(T));
            return GetDataListByWhere<T>(attr?.GetListApiName ?? attr?.ReadApiName ?? attr?.DefaultApiName, where);
        }
    }
}
