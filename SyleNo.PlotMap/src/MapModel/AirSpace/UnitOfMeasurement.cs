/*
 * Models unit-of-measurement settings and fetches and saves them through HttpResponse calls. API
 * names come from ApiNameHelper, and each JSON filter string is built by string interpolation.
 * UnitOfMeasurement holds a unit type with its metric, British and mixed names, plus lists of
 * BusinessInfo and UnitTypeRelationResponse entries. Its methods read unit types and unit status,
 * and save unit status, for a user type and user. Assigning BusinessInfoList marks the entries
 * whose UnitTypeId matches the current UnitTypeId, so that id has to be set before the list is
 * assigned. Every Clone is a MemberwiseClone, so a copy shares its lists with the original.
 */
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.Http;
using SyleNo.Common.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// Ties the class to the "UnitOfMeasurement" read, save and delete APIs with "unitTypeId" as
    /// key; OptIn means only members marked JsonProperty are serialized.
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "UnitOfMeasurement", SaveApiName = "UnitOfMeasurement", DeleteApiName = "UnitOfMeasurement", PrimaryKey = "unitTypeId")]
    [JsonObject(MemberSerialization.OptIn)]
    public class UnitOfMeasurement : BaseDal, ICloneable
    {
        /// <summary>
        /// UnitTypeId is already a string, so Key is that same text, or null when it is unset.
        /// </summary>
        [JsonIgnore]
        public override string Key => this.UnitTypeId?.ToString();

        /// <summary>
        /// Value is the display name, which can be null even when Key is set.
        /// </summary>
        [JsonIgnore]
        public override string Value => this.UnitTypeName;
        /// <summary>
        /// 单位详细类型主键
        /// </summary>
        [JsonProperty("unitTypeDetailId")]
        public string UnitTypeDetailId { get; set; }
        /// <summary>
        /// 用户编号
        /// </summary>
        [JsonProperty("userId")]
        public string UserId { get; set; }
        /// <summary>
        /// 单位类型
        /// </summary>
        [JsonProperty("unitTypeId")]
        public string UnitTypeId { get; set; }
        /// <summary>
        /// 公制单位
        /// </summary>
        [JsonProperty("metricUnit")]
        public string MetricUnit { get; set; }
        /// <summary>
        /// 英制单位
        /// </summary>
        [JsonProperty("britishUnit")]
        public string BritishUnit { get; set; }
        /// <summary>
        /// 混制单位
        /// </summary>
        [JsonProperty("mixedUnit")]
        public string MixedUnit { get; set; }
        /// <summary>
        /// 默认统制状态
        /// </summary>
        [JsonProperty("defaulStatus")]
        public string DefaulStatus { get; set; }
        /// <summary>
        /// 单位类型名称
        /// </summary>
        [JsonProperty("unitTypeName")]
        public string UnitTypeName { get; set; }
        /// <summary>
        /// 用户类型
        /// </summary>
        [JsonProperty("userType")]
        public string UserType { get; set; }
        /// <summary>
        /// 单位类型别名
        /// </summary>
        [JsonProperty("unitTypeAnotherName")]
        public string UnitTypeAnotherName { get; set; }

        /// <summary>
        /// 公制名称
        /// </summary>
        [JsonProperty("metricName")]
        public string MetricName { get; set; }

        /// <summary>
        /// 英制名称
        /// </summary>
        [JsonProperty("britishName")]
        public string BritishName { get; set; }

        /// <summary>
        /// 混制名称
        /// </summary>
        [JsonProperty("mixedName")]
        public string MixedName { get; set; }

        /// <summary>
        /// Backing field so the setter can flag entries before storing the list.
        /// </summary>
        private List<BusinessInfo> _BusinessInfoList;
        [JsonProperty("businessInfoList")]
        public List<BusinessInfo> BusinessInfoList
        {
            get { return _BusinessInfoList; }
            // Marks entries on the objects the caller passed in, not on copies. Example:
            // UnitTypeId "3" and entries with ids "3" and "5" leave only the first ColSelected.
            // Non-matching entries are never reset to false.
            set
            {
                // A null or empty list skips marking and is stored as is.
                if (value != null && value.Count > 0)
                {
                    value.ForEach(t =>
                    {
                        if (t.UnitTypeId == this.UnitTypeId)
                        {
                            t.ColSelected = true;
                        }
                    });
                }
                _BusinessInfoList = value;
            }
        }

        [JsonProperty("unitTypeRelationResponseList")]
        public List<UnitTypeRelationResponse> UnitTypeRelationResponseList { get; set; }

        /// <summary>
        /// 获取单位类型详细目录
        /// </summary>
        /// <param name="type">1编辑部 2作者</param>
        /// <param name="userId">用户主键</param>
        /// <param name="unitTypeDetailId">录入参见主键</param>
        /// <returns></returns>
        public BaseResultEnt GetList(int type, int? userId, int? unitTypeDetailId = null)
        {
            // Two filter shapes, with or without unitTypeDetailId. A null userId is sent as 0; for
            // example, type 1 with no user gives {"userType":1,"userId":0}.
            if (unitTypeDetailId.HasValue == false)
                return HttpResponse<UnitOfMeasurement>.GetList(ApiNameHelper.GetReadApiName("UnitOfMeasurement"), $@"{{""userType"":{type},""userId"":{userId.GetValueOrDefault()}}}");
            else
                return HttpResponse<UnitOfMeasurement>.GetList(ApiNameHelper.GetReadApiName("UnitOfMeasurement"), $@"{{""userType"":{type},""userId"":{userId.GetValueOrDefault()},""unitTypeDetailId"":{unitTypeDetailId.GetValueOrDefault()}}}");
        }

        /// <summary>
        ///  获取单位状态 保存
        /// </summary>
        /// <param name="type"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public BaseResultEnt getStatusId(EditorUserType type, int? userId = null)
        {
            // The userId field is added to the filter only when an id is given; otherwise only the
            // user type filters the query.
            if (userId != null)
            {
                // The enum is cast to int so the JSON carries its number, not its name.
                return HttpResponse<UnitStatusInfo>.GetModel(ApiNameHelper.GetReadApiName($"UnitStatusInfo"), $@"{{""userType"":{(int)type},""userId"":{userId}}}");
            }
            else
            {
                return HttpResponse<UnitStatusInfo>.GetModel(ApiNameHelper.GetReadApiName($"UnitStatusInfo"), $@"{{""userType"":{(int)type}}}");

            }
        }

        /// <summary>
        /// Sends the given status record to the UnitStatusInfo save API through an update call.
        /// </summary>
        public BaseResultEnt updateStatusId(EditorUserType type, UnitStatusInfo unitStatusInfo)
        {
            return HttpResponse<UnitStatusInfo>.Update(ApiNameHelper.GetSaveApiName($"UnitStatusInfo"), unitStatusInfo);
        }

        /// <summary>
        ///  获取单位状态 新增
        /// </summary>
        /// <param name="type"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public BaseResultEnt initUnitTypeDetailInfo(EditorUserType type, string userId)
        {
            // userId is inserted without quotes, so it appears in the JSON exactly as the string
            // is written. The result is read from the "UnitTypeDetailInfo" API and typed as
            // UnitStatusInfo.
            return HttpResponse<UnitStatusInfo>.GetModel(ApiNameHelper.GetReadApiName($"UnitTypeDetailInfo"), $@"{{""userType"":{(int)type},""userId"":{userId}}}");
        }

        /// <summary>
        /// Shallow copy: the copy and the original share the same BusinessInfoList and relation
        /// list objects.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// One business entry tied to a unit type. ColSelected is kept only on the client and is set by
    /// UnitOfMeasurement.BusinessInfoList.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class BusinessInfo : BaseDal, ICloneable
    {
        /// <summary>
        /// 业务编号
        /// pk
        /// </summary>
        [JsonProperty("businessId")]
        public string BusinessId { get; set; }

        /// <summary>
        /// 单位详细类型名称
        /// </summary>
        [JsonProperty("businessName")]
        public string BusinessName { get; set; }

        /// <summary>
        /// 单位类型Id
        /// </summary>
        [JsonProperty("unitTypeId")]
        public string UnitTypeId { get; set; }

        /// <summary>
        /// 默认单位编号
        /// </summary>
        [JsonProperty("defaultUnitId")]
        public string DefaultUnitId { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [JsonProperty("remark")]
        public string Remark { get; set; }

        /// <summary>
        /// 编辑界面业务类型集合中是否已经添加当前类型
        /// </summary>
        [JsonIgnore]
        public bool ColSelected { get; set; }

        /// <summary>
        /// 创建当前对象的另一个对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // The copy also carries the client-only ColSelected flag.
            return this.MemberwiseClone();
        }


        /// <summary>
        /// Posts a unitTypeId filter to the read API named by the inherited EntityName.
        /// </summary>
        public List<BusinessInfo> GetList(int? unitTypeId)
        {
            var res = HttpResponse<BusinessInfo>.GetListByPost(ApiNameHelper.GetReadApiName(EntityName), HttpMedthod.Post, $@"{{""unitTypeId"":{unitTypeId}}}");
            // A null response or a ResultFlg other than true falls through to an empty list, so
            // callers get an empty list rather than null in that case.
            if (res?.ResultFlg == true)
            {
                // Each result item is cast to BusinessInfo into a new list.
                return res.ResultList.Cast<BusinessInfo>().ToList();
            }
            else
            {
                return new List<BusinessInfo>();
            }
        }
    }

    /// <summary>
    /// One unit available for a unit type, linking the type id to a unit id and name. No Key or
    /// Value override is declared here.
    /// </summary>
    [Serializable]
    [JsonObject(MemberSerialization.OptIn)]
    public class UnitTypeRelationResponse : BaseDal, ICloneable
    {
        /// <summary>
        /// 单位关系主键 pk
        /// </summary>
        [JsonProperty("unitTypeRelationId")]
        public string UnitTypeRelationId { get; set; }
        /// <summary>
        /// 单位类型
        /// </summary>
        [JsonProperty("unitTypeId")]
        public string UnitTypeId { get; set; }

        /// <summary>
        /// 单位编号
        /// </summary>
        [JsonProperty("unitId")]
        public string UnitId { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        [JsonProperty("unitName")]
        public string UnitName { get; set; }

        /// <summary>
        /// Shallow copy; every property declared here is a string.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
    /// <summary>
    /// The current unit status of a user type and user; getStatusId reads it and updateStatusId
    /// saves it, both through the "UnitStatusInfo" APIs with "unitStatusId" as key.
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "UnitStatusInfo", SaveApiName = "UnitStatusInfo", DeleteApiName = "UnitStatusInfo", PrimaryKey = "unitStatusId")]
    [JsonObject(MemberSerialization.OptIn)]
    public class UnitStatusInfo : BaseDal, ICloneable
    {
        /// <summary>
        /// The status id serves as Key.
        /// </summary>
        [JsonIgnore]
        public override string Key => this.UnitStatusId;

        /// <summary>
        /// The unit type id, not a name, serves as Value.
        /// </summary>
        [JsonIgnore]
        public override string Value => this.UnitType;

        /// <summary>
        /// 单位状态编号
        /// </summary>
        [JsonProperty("unitStatusId")]
        public string UnitStatusId { get; set; }

        /// <summary>
        /// 单位类型主键（首次默认传1）
        /// </summary>
        [JsonProperty("unitType")]
        public string UnitType { get; set; }

        /// <summary>
        /// 用户类型
        /// </summary>
        [JsonProperty("userType")]
        public string UserType { get; set; }

        /// <summary>
        /// 用户编号
        /// </summary>
        [JsonProperty("userId")]
        public string UserId { get; set; }

        /// <summary>
        /// 创建当前对象的另一个对象
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Shallow copy; the properties declared here are strings, so changing one on the copy
            // leaves the original unchanged.
            return this.MemberwiseClone();
        }

    }
}
