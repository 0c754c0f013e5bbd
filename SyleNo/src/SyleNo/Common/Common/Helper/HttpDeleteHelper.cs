/*
 * Deletes records through the map data service. DeleteList turns a batch into a JSON list of
 * integer keys. It hands that list, with the endpoint of the first record's type, to DeleteData,
 * which resolves the endpoint name and returns the service's flag and message.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SyleNo.Common.Http;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 从地图数据服务删除记录
    /// </summary>
    public static class HttpDeleteHelper
    {
        /// <summary>
        /// 按条件 JSON 删除
        /// </summary>
        public static BaseResultEnt DeleteData(string json, string apiName)
        {
            var result = new BaseResultEnt();
            result.ResultFlg = HttpResponse<IBaseDal>.Delete(ApiNameHelper.GetDeleteApiName(apiName), json, out var msg);
            result.ResultMsg = msg;
            return result;
        }

        /// <summary>
        /// 批量删除：取第一条记录类型的删除接口（DeleteApiName ?? DefaultApiName），
        /// 发送 {"datas":[主键...]}，未保存（主键不是非零整数）的记录不发送
        /// </summary>
        public static BaseResultEnt DeleteList(List<IBaseDal> objs)
        {
            var result = new BaseResultEnt();
            // A null or empty list returns at once without a request.
            if (!(objs?.Count > 0))
            {
                result.ResultMsg = "没有需要删除的数据!";
                return result;
            }
            var attr = ApiNameAttribute.GetApiName(objs[0].GetType());
            if (attr == null)
            {
                result.ResultMsg = "没有设置主键!";
                return result;
            }
            var ids = new List<int>();
            foreach (IBaseDal item in objs)
            {
                // Non-integer and zero keys are skipped: keys "5", "x" and "0" send {"datas":[5]},
                // and a batch with no keys left still posts an empty list.
                if (int.TryParse(item.Key, out int id) && id != 0)
                {
                    ids.Add(id);
                }
            }
            string json = JsonConvert.SerializeObject(new { datas = ids });
            return DeleteData(json, attr.DeleteApiName ?? attr.DefaultApiName);
        }
    }
}
