using Newtonsoft.Json;
using System.ComponentModel;
using SyleNo.Common.Common.Enums;

namespace SyleNo.Model
{
    /// <summary>
    /// 飞行计划
    /// </summary>
    [Description("飞行计划")]
    public class FlightPlanInfo
    {
        /// <summary>
        /// 飞行计划Id
        /// </summary>
        [JsonProperty("flightPlanId")]
        public int FlightPlanId { get; set; }

        /// <summary>
        /// 航班号
        /// </summary>
        [JsonProperty("airlinerNo")]
        public string AirlinerNo { get; set; }

        /// <summary>
        /// 翼展
        /// </summary>
        [JsonProperty("mainWing")]
        public double MainWing { get; set; }

        /// <summary>
        /// 机长
        /// </summary>
        [JsonProperty("planeLength")]
        public double PlaneLength { get; set; }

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

        /// <summary>
        /// 初始高度
        /// </summary>
        [JsonProperty("initialHeight")]
        public double? InitialHeight { get; set; }

        /// <summary>
        /// 基准气压类型
        /// </summary>
        [JsonProperty("referencePressureType")]
        public ReferencePressureType? ReferencePressureType { get; set; }
    }
}
