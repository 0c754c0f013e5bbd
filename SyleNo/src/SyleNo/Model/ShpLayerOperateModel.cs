using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel;
using SyleNo.Common;
using SyleNo.Common.Model;

namespace SyleNo.Model
{
    /// <summary>
    /// 机场背景图层设置
    /// </summary>
    [Description("机场背景图层设置")]
    [ApiName(DefaultApiName = "ShpLayerOperate", ReadApiName = "ShpLayerOperate", SaveApiName = "ShpLayerOperate", PrimaryKey = "airportId")]
    public class ShpLayerOperateModel : BaseDal
    {
        [JsonIgnore]
        public override string Key => AirportId?.ToString();

        /// <summary>
        /// 机场Id
        /// </summary>
        [JsonProperty("airportId")]
        public int? AirportId { get; set; }

        /// <summary>
        /// 图层样式
        /// </summary>
        [JsonProperty("shpLayerModels")]
        public List<ShpLayerModel> ShpLayerModels { get; set; }
    }
}
