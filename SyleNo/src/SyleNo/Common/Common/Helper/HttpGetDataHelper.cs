using SyleNo.Common.Http;
using SyleNo.Common.Model;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 从地图数据服务读取一条记录
    /// </summary>
    public static class HttpGetDataHelper
    {
        /// <summary>
        /// 按条件 JSON 读取，结果在 ResultData
        /// </summary>
        public static BaseResultEnt GetDataByWhere<T>(string apiName, string where)
        {
            return HttpResponse<T>.GetModel(ApiNameHelper.GetReadApiName(apiName), where);
        }
    }
}
