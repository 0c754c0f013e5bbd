using Newtonsoft.Json;
using System.ComponentModel;

namespace SyleNo.Model
{
    /// <summary>
    /// 轻小型障碍物计划
    /// </summary>
    [Description("轻小型障碍物计划")]
    public class LooseImpedimentPlanInfo
    {
        /// <summary>
        /// 计划Id
        /// </summary>
        [JsonProperty("otherMotionPlanId")]
        public int? OtherMotionPlanId { get; set; }

        /// <summary>
        /// 计划名称
        /// </summary>
        [JsonProperty("otherMotionPlanName")]
        public string OtherMotionPlanName { get; set; }

        /// <summary>
        /// 障碍物Id
        /// </summary>
        [JsonProperty("otherMotionId")]
        public int? OtherMotionId { get; set; }

        /// <summary>
        /// 障碍物类型
        /// </summary>
        [JsonProperty("otherMotionType")]
        public int? OtherMotionType { get; set; }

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
        /// 偏移角度
        /// </summary>
        [JsonProperty("angle")]
        public double? Angle { get; set; }

        /// <summary>
        /// 偏移距离
        /// </summary>
        [JsonProperty("distance")]
        public double? Distance { get; set; }

        /// <summary>
        /// 初始朝向
        /// </summary>
        [JsonProperty("initialOrientation")]
        public float? InitialOrientation { get; set; }
    }
}
