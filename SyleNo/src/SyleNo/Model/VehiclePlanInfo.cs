using Newtonsoft.Json;
using System.ComponentModel;

namespace SyleNo.Model
{
    /// <summary>
    /// 车辆计划
    /// </summary>
    [Description("车辆计划")]
    public class VehiclePlanInfo
    {
        /// <summary>
        /// 车辆计划Id
        /// </summary>
        [JsonProperty("vehiclePlanId")]
        public int VehiclePlanId { get; set; }

        /// <summary>
        /// 车辆计划名称
        /// </summary>
        [JsonProperty("vehiclePlanName")]
        public string VehiclePlanName { get; set; }

        /// <summary>
        /// 初始X
        /// </summary>
        [JsonProperty("visX")]
        public double? VisX { get; set; }

        /// <summary>
        /// 初始Y
        /// </summary>
        [JsonProperty("visY")]
        public double? VisY { get; set; }

        /// <summary>
        /// 初始朝向
        /// </summary>
        [JsonProperty("initialOrientation")]
        public double? InitialOrientation { get; set; }
    }
}
