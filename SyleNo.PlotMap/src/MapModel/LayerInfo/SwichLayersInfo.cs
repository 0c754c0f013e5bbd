/*
 * Models per-user layer switch settings exchanged with HTTP endpoints, using opt-in JSON so that
 * only properties marked JsonProperty are written. GetData reads one record through the
 * SwichLayersInfo read API. GetTreeUserInfo and SaveTreeUserInfo read and save lists through the
 * MenuLayerBehavior read and save APIs. Each method looks up its API name first and, when none is
 * configured, returns a fresh BaseResultEnt carrying only a message instead of making a request.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Dynamic;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.Model;
namespace SyleNo.PlotMap.MapModel.LayerInfo
{
    /// <summary>
    /// 图层开关信息
    /// </summary>
    [Serializable]
    [SyleNo.Common.ApiNameAttribute(DefaultApiName = "SwichLayersInfo", SaveApiName = "SwichLayersInfo", ReadApiName = "SwichLayersInfo")]
    [JsonObject(MemberSerialization.OptIn)]
    [Description("图层开关信息")]
    public class SwichLayersInfo : BaseDal
    {
        /// <summary> 
        /// 对应的主键 
        /// </summary> 
        [JsonIgnore]
        public override string Key
        {
            // Key is the Id as text, null when Id has no value, and is left out of the JSON.
            get { return Id?.ToString(); }
        }

        /// <summary>
        /// id
        /// </summary>
        [Description("id")]
        [JsonProperty("id")]
        public int? Id
        {
            get;
            set;
        }

        /// <summary>
        /// 1:机场 2：空域
        /// </summary>
        [Description("1:机场 2：空域")]
        [JsonProperty("userType")]
        public int? UserType
        {
            get;
            set;
        }

        /// <summary>
        /// 机场id
        /// </summary>
        [Description("机场id")]
        [JsonProperty("userId")]
        public int? UserId
        {
            get;
            set;
        }

        /// <summary>
        /// 图层开关信息
        /// </summary>
        [Description("图层开关信息")]
        [JsonProperty("layers")]
        public string Layers
        {
            get;
            set;
        }

        /// <summary>
        /// 获取当前人员的图层信息
        /// </summary>
        /// <returns></returns>
        public BaseResultEnt GetData(int userType, int airportId)
        {
            // Returned with only its message set when no API name is found; there is no try here,
            // so an exception from the request reaches the caller.
            var retEnt = new BaseResultEnt();
            var ApiName = ApiNameHelper.GetReadApiName("SwichLayersInfo");
            if (!string.IsNullOrEmpty(ApiName))
            {
                // An ExpandoObject serializes like a plain object, so userType 1 and airportId 5
                // give {"userType":1,"userId":5}, with the airport id sent as userId.
                dynamic dymParm = new System.Dynamic.ExpandoObject();
                dymParm.userType = userType;
                dymParm.userId = airportId;
                var postJson = JsonConvert.SerializeObject(dymParm);
                return HttpResponse<SwichLayersInfo>.GetModel(ApiName, postJson);
            }
            else
            {
                retEnt.ResultMsg = "没有配置读取图层开关信息!";
            }

            return retEnt;
        }

        /// <summary>
        /// 查询服务隔离树
        /// </summary>
        /// <returns></returns>
        public BaseResultEnt GetTreeUserInfo()
        {
            var retEnt = new BaseResultEnt();
            try
            {
                var ApiName = ApiNameHelper.GetReadApiName("MenuLayerBehavior");
                if (string.IsNullOrEmpty(ApiName))
                {
                    retEnt.ResultMsg = "请求接口没有配置";
                }
                else
                {
                    // Posts an empty JSON object and replaces retEnt with the list result.
                    retEnt = HttpResponse<SwichLayersInfo>.GetList(ApiName, "{}");
                }
            }
            catch (Exception ex)
            {
                // Any exception is reported through ResultMsg instead of being thrown.
                retEnt.ResultMsg = ex.Message;
            }
            return retEnt;
        }

        public BaseResultEnt SaveTreeUserInfo(List<SwichLayersInfo> swichLayersInfos)
        {
            var retEnt = new BaseResultEnt();
            try
            {
                var ApiName = ApiNameHelper.GetSaveApiName("MenuLayerBehavior");
                if (string.IsNullOrEmpty(ApiName))
                {
                    retEnt.ResultMsg = "请求接口没有配置";
                }
                else
                {
                    // Sends the whole list to the save endpoint; as in GetTreeUserInfo, exceptions
                    // end up in ResultMsg.
                    retEnt = HttpResponse<SwichLayersInfo>.UpdateList(ApiName, swichLayersInfos);
                }
            }
            catch (Exception ex)
            {
                retEnt.ResultMsg = ex.Message;
            }
            return retEnt;
        }
    }
}
