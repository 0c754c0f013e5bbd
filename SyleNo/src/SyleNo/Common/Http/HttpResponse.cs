/*
 * Calls the map data service for record type T. Every public method funnels into Call, which POSTs
 * a JSON body to the configured server URL combined with a relative path and parses the reply
 * envelope. Call fills ResultFlg and ResultMsg from the reply. Only when the flag is true does it
 * pass resultData to a per-method reader, which turns it into one object (ResultData) or a list of
 * IBaseDal records (ResultList). Failures of any kind come back as ResultFlg false with the
 * exception message instead of being thrown.
 */
using System;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;

namespace SyleNo.Common.Http
{
    /// <summary>
    /// 地图数据服务的调用：POST 服务地址+路径，请求体为 JSON，
    /// 应答为 {"resultFlg":bool,"resultMsg":string,"resultData":...}
    /// </summary>
    /// <typeparam name="T">记录类型</typeparam>
    public static class HttpResponse<T>
    {
        /// <summary>
        /// 路径为空时的提示
        /// </summary>
        public const string NotConfigured = "没有配置服务接口!";

        #region 读取

        /// <summary>
        /// 读取一条记录，放在 ResultData
        /// </summary>
        /// <param name="url">路径</param>
        /// <param name="param">条件：JSON 文本原样发送，对象序列化后发送</param>
        public static BaseResultEnt GetModel(string url, object param)
        {
            return GetModel(typeof(T), url, param);
        }

        /// <summary>
        /// 读取一条记录，按 type 解析
        /// </summary>
        internal static BaseResultEnt GetModel(Type type, string url, object param)
        {
            return Call(url, param, (result, data) =>
            {
                // An array reply yields its first element, so a read that matches several records
                // returns the first, and an empty array gives null.
                var one = data is JArray list ? list.FirstOrDefault() : data;
                result.ResultData = IsNull(one) ? null : one.ToObject(type);
            });
        }

        /// <summary>
        /// 读取记录列表，放在 ResultList
        /// </summary>
        public static BaseResultEnt GetList(string url, string json)
        {
            return GetList(typeof(T), url, json);
        }

        /// <summary>
        /// 读取记录列表，放在 ResultList
        /// </summary>
        public static BaseResultEnt GetListByPost(string url, HttpMedthod method, string json)
        {
            return GetList(typeof(T), url, json);
        }

        /// <summary>
        /// 读取记录列表，元素按 type 解析
        /// </summary>
        internal static BaseResultEnt GetList(Type type, string url, string json)
        {
            return Call(url, json, (result, data) =>
            {
                // A null resultData gives an empty list. A non-null value that is not an array
                // fails the cast and ends as ResultFlg false through Call's catch.
                var list = IsNull(data) ? new JArray() : (JArray)data;
                // OfType silently drops elements that do not convert to an IBaseDal.
                result.ResultList = list.Select(s => s.ToObject(type)).OfType<IBaseDal>().ToList();
            });
        }

        #endregion

        #region 保存、删除

        /// <summary>
        /// 保存一条记录；ResultData 为服务保存后的记录（与 data 同类型）
        /// </summary>
        public static BaseResultEnt Update(string url, T data)
        {
            return Call(url, data, (result, saved) =>
            {
                // The reply is parsed into data's runtime type, so a derived record comes back as
                // that type.
                result.ResultData = IsNull(saved) ? null : saved.ToObject(data?.GetType() ?? typeof(T));
            });
        }

        /// <summary>
        /// 保存；返回是否成功，msg 为服务的提示
        /// </summary>
        public static bool Update(string url, object data, out string msg)
        {
            var result = Call(url, data, null);
            msg = result.ResultMsg;
            return result.ResultFlg;
        }

        /// <summary>
        /// 批量保存（记录集合或 JSON 文本）
        /// </summary>
        public static BaseResultEnt UpdateList(string url, object data)
        {
            return Call(url, data, null);
        }

        /// <summary>
        /// 删除；返回是否成功，msg 为服务的提示
        /// </summary>
        public static bool Delete(string url, string json, out string msg)
        {
            var result = Call(url, json, null);
            msg = result.ResultMsg;
            return result.ResultFlg;
        }

        #endregion

        /// <summary>
        /// 发送并解析应答；服务不可达或出错时 ResultFlg 为 false，ResultMsg 为原因
        /// </summary>
        private static BaseResultEnt Call(string url, object body, Action<BaseResultEnt, JToken> read)
        {
            var result = new BaseResultEnt();
            if (string.IsNullOrEmpty(url))
            {
                result.ResultMsg = NotConfigured;
                return result;
            }
            try
            {
                // A string body is taken as JSON already and sent unchanged. Anything else is
                // serialised, so null becomes the text null.
                string json = body as string ?? JsonConvert.SerializeObject(body);
                // Because the two are combined as URIs, a path starting with / replaces any path
                // in ServerUrl, and a base without a trailing / loses its last segment.
                var address = new Uri(new Uri(SystemConfig.Instance.SystemServerInfo.ServerUrl), url);
                string text;
                using (var client = new WebClient { Encoding = Encoding.UTF8 })
                {
                    client.Headers[HttpRequestHeader.ContentType] = "application/json; charset=utf-8";
                    text = client.UploadString(address, "POST", json);
                }
                var reply = JObject.Parse(text);
                // A missing or null resultFlg counts as failure.
                result.ResultFlg = reply.Value<bool?>("resultFlg") ?? false;
                result.ResultMsg = reply.Value<string>("resultMsg");
                // Readers run only on success, so a failed reply leaves ResultData and ResultList
                // untouched.
                if (result.ResultFlg && read != null)
                {
                    read(result, reply["resultData"]);
                }
            }
            catch (Exception ex)
            {
                result.ResultFlg = false;
                result.ResultMsg = ex.Message;
            }
            return result;
        }

        /// <summary>
        /// True both for an absent token and for an explicit JSON null.
        /// </summary>
        private static bool IsNull(JToken token)
        {
            return token == null || token.Type == JTokenType.Null;
        }
    }
}
