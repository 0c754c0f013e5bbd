/*
 * Lamp type entity keyed by lampTypeId. Its list read overrides the base: it ignores the param
 * argument and queries LightType with a condition built from the Param property.
 */
using Newtonsoft.Json;
using SyleNo.Common;
using SyleNo.Common.Common.Helper;
using SyleNo.Common.InterfaceDal;
using SyleNo.Common.Model;

namespace SyleNo.Model.Light
{
    /// <summary>
    /// 灯类型
    /// </summary>
    [ApiName(DefaultApiName = "LightType", ReadApiName = "LightType", PrimaryKey = "lampTypeId")]
    public class LightTypeModel : BaseDal
    {
        [JsonIgnore]
        public override string Key => LampTypeId?.ToString();

        [JsonIgnore]
        public override string Value => LampTypeName;

        /// <summary>
        /// 查询参数(机场Id)
        /// </summary>
        [JsonIgnore]
        public object Param { get; set; }

        [JsonProperty("lampTypeId")]
        public int? LampTypeId { get; set; }

        [JsonProperty("lampTypeName")]
        public string LampTypeName { get; set; }

        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        /// <summary>
        /// 按机场(Param)读取灯类型
        /// </summary>
        public override BaseResultEnt GetDataList<T>(IBaseDal param = null)
        {
            // Param = 3 gives the condition {"airportId":3}, and a null Param gives
            // {"airportId":null}. T is ignored because the list is always read as LightTypeModel.
            return HttpGetListHelper.GetDataListByWhere<LightTypeModel>("LightType", JsonConvert.SerializeObject(new { airportId = Param }));
        }
    }
}
