/*
 * Defines a point-category record that is bound to JSON through opt-in attributes, so only members
 * marked with JsonProperty are serialized. The ApiName attribute names the endpoints and the
 * primary key. Key and Value give a display pair for lists. The instance methods either build a
 * new unsaved record or send a small attributionType/attributionId payload to a configured
 * endpoint. Verify checks the fields that a save needs.
 */
using System;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.Model;
using System.Dynamic;
using Newtonsoft.Json;

namespace SyleNo.PlotMap.MapModel
{
    /// <summary>
    /// 点分类信息
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    [Description("点分类信息")]
    [ApiName(PrimaryKey = "PointTypeId", DefaultApiName = "PointTypeInfo", SaveApiName = "PointTypeInfo", ReadApiName = "PointTypeInfo", DeleteApiName = "PointTypeInfo")]
    public class PointTypeInfo : BaseDal
    {
        /// <summary>
        /// Key and Value are derived and excluded from JSON; a null PointTypeId gives the key "-1",
        /// and an id of 7 gives "7".
        /// </summary>
        [JsonIgnore]
        public override String Key { get { return (PointTypeId ?? -1) + ""; } }

        [JsonIgnore]
        public override String Value { get { return PointTypeName ?? ""; } }


        [JsonProperty("pointTypeId")]
        public virtual int? PointTypeId
        {
            get;
            set;
        }

        [Description("点分类名称")]
        [JsonProperty("pointTypeName")]
        public virtual string PointTypeName
        {
            get;
            set;
        }

        [Description("1:地面点类型 2:公共点类型")]
        [JsonProperty("attributionType")]
        public int? AttributionType
        {
            get;
            set;
        }

        /// <summary>
        /// The property is named AirportId but reads and writes the JSON key "attributionId", so
        /// payloads must use that key.
        /// </summary>
        [Description("机场id/空域id(地面id为0的时候代表着地面公共)")]
        [JsonProperty("attributionId")]
        public int? AirportId
        {
            get;
            set;
        }

        [Description("点名称图层ID")]
        [JsonProperty("nameLayerId")]
        public int? NameLayerId
        {
            get;
            set;
        }
        [JsonProperty("nameLayerName")]
        public string NameLayerName { get; set; }

        [Description("文字颜色")]
        [JsonProperty("nameColor")]
        public string NameColor { get; set; }

        [Description("点位置图层ID")]
        [JsonProperty("locationLayerId")]
        public int? LocationLayerId
        {
            get;
            set;
        }
        [JsonProperty("locationLayerName")]
        public string LocationLayerName { get; set; }

        [Description("位置颜色")]
        [JsonProperty("pointColor")]
        public string PointColor { get; set; }

        [Description("点形状(url)")]
        [JsonProperty("iconUrl")]
        public string IconUrl { get; set; }


        /// <summary>
        /// 添加点分类的时候固定属性Add
        /// </summary>
        /// <param name="attributionType"></param>
        /// <param name="attributionId"></param>
        /// <returns></returns>
        public PointTypeInfo Add(int attributionType, int? attributionId)
        {
            // Returns a new instance and does not change or copy this one. A null attributionId is
            // stored as 0, and State is set to Add so the record is treated as new.
            return new PointTypeInfo() { AttributionType = attributionType, AirportId = attributionId ?? 0, State = StateType.Add };
        }

        /// <summary>
        /// 点类型数据还原(传进去的点类型属性不用管)
        /// 公共数据的过滤 (attributionType, 1:地面点类型 2:空中点类型  attributionId 0 1245)
        /// 恢复点类型（根据传进去的attributionType和attributionId）
        /// </summary>
        /// <param name="attributionType"></param>
        /// <param name="attributionId"></param>
        /// <returns></returns>
        public BaseResultEnt RestorePointTypeInfo(int attributionType, int? attributionId)
        {
            var result = new BaseResultEnt();
            // Looks up the endpoint through the save-name lookup, not the read-name lookup,
            // because the restore call changes data.
            string apiName = ApiNameHelper.GetSaveApiName("RestorePublicPointTypeInfo");
            // When no endpoint is configured, the method returns early with only the message set
            // and makes no request.
            if (string.IsNullOrEmpty(apiName))
            {
                result.ResultMsg = "点类型没有配置公共数据还原接口!";
                return result;
            }
            dynamic data = new ExpandoObject();
            // ExpandoObject members become JSON keys, so (1, null) serializes as
            // {"attributionType":1,"attributionId":0}.
            data.attributionType = attributionType;
            data.attributionId = attributionId ?? 0;
            string json = JsonConvert.SerializeObject(data);
            // UpdateList sends the payload as a change request, while the two query methods use
            // GetList.
            result = HttpResponse<PointTypeInfo>.UpdateList(apiName, json);
            return result;
        }


        /// <summary>
        /// 过滤公共空域的点类型
        /// </summary>
        /// <param name="attributionType"></param>
        /// <param name="attributionId"></param>
        /// <returns></returns>
        public BaseResultEnt GetFilterAirspacePointType(int attributionType, int? attributionId)
        {
            var result = new BaseResultEnt();
            // Uses the same read endpoint as GetPointType, but passes attributionType through
            // without mapping it.
            string apiName = ApiNameHelper.GetReadApiName("PointTypeInfo");
            if (string.IsNullOrEmpty(apiName))
            {
                result.ResultMsg = "点类型没有配置接口!";
                return result;
            }
            dynamic data = new ExpandoObject();
            data.attributionType = attributionType;
            data.attributionId = attributionId ?? 0;

            string json = JsonConvert.SerializeObject(data);
            result = HttpResponse<PointTypeInfo>.GetList(apiName, json);
            return result;
        }

        /// <summary>
        /// 查询点类型:(结果包含获取地面公共和机场点类型(地面公共、机场共有的，空域公共和空域独有的)，或者空域独有、公共,具体返回点类型看json)
        /// 传的地面点的话，只返回地面独有点类型和公共点类型（如果attributionID为0默认查询地面公共）；
        /// 传的是空域获取的空域独有点类型和公共点类型)
        /// </summary>
        /// <param name="attributionType"></param>
        /// <param name="attributionId"></param>
        /// <returns></returns>
        public BaseResultEnt GetPointType(int attributionType, int? attributionId)
        {
            var result = new BaseResultEnt();
            string apiName = ApiNameHelper.GetReadApiName("PointTypeInfo");
            if (string.IsNullOrEmpty(apiName))
            {
                result.ResultMsg = "点类型没有配置接口!";
                return result;
            }
            dynamic data = new ExpandoObject();
            // Only the value 2 is changed, to 0, before sending; 1 and any other value pass
            // through. For example, (2, 5) sends attributionType 0 and attributionId 5.
            data.attributionType = attributionType == 2 ? 0:attributionType;   //地面点类(1:地面点类型 0:公共和空域以及机场)，2:公共点类型

            data.attributionId =  attributionId ?? 0;

            string json = JsonConvert.SerializeObject(data);
            result = HttpResponse<PointTypeInfo>.GetList(apiName, json);
            return result;
        }
        public override bool Verify(out string msg)
        {
            bool isValid = true;
            try
            {
                msg = "";
                //点类型名称为空
                if (string.IsNullOrEmpty((this.PointTypeName ?? "").TrimStart().TrimEnd()))
                {
                    msg = "点类型名称不允许为空";
                    isValid = false;
                }
                //数据类型异常
                else if (!this.AttributionType.HasValue || (this.AttributionType.Value != 1 && this.AttributionType.Value != 2))
                {
                    msg = "点类型数据填写错误";
                    isValid = false;
                }
            }
            catch (Exception ex)
            {
                // An exception inside the checks puts its message into msg and passes the
                // exception to the shared helper instead of throwing it.
                msg = string.Format("{0}", ex.Message);
                ExceptionHelper.Intance.FailOperation(ex);
            }
            return isValid;
        }
    }
}
