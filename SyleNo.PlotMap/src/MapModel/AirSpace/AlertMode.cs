using Newtonsoft.Json;
using System;
using SyleNo.Common;
using SyleNo.Common.Common.Enums;
using SyleNo.Common.Model;

namespace SyleNo.PlotMap.MapModel.AirSpace
{
    /// <summary>
    /// 模态框报警速览信息
    /// </summary>
    [Serializable]
    [ApiName(DefaultApiName = "AlertMode", SaveApiName = "AlertMode", DeleteApiName = "AlertMode", PrimaryKey = "alarmModeId")]
    [JsonObject(MemberSerialization.OptIn)]
    public class AlertMode : BaseDal, ICloneable
    {
        /// <summary>
        /// 关键值
        /// </summary>
        [JsonIgnore]
        public override string Key => AlarmModeId?.ToString();

        /// <summary>
        /// 值
        /// </summary>
        [JsonIgnore]
        public override string Value => AlarmName;

        /// <summary>
        /// 报警模式数据表 报警模式id 【id】
        /// </summary>
        [JsonProperty("alarmModeId")]
        public int? AlarmModeId { get; set; }

        /// <summary>
        /// 报警模式名称
        /// </summary>
        [JsonProperty("alarmName")]
        public string AlarmName { get; set; }

        /// <summary>
        /// 报警模式别名
        /// </summary>
        [JsonProperty("alarmAnotherName")]
        public string AlarmAnotherName { get; set; }

        /// <summary>
        /// 触发条件(1-内容不为空 2-等于报警信息)
        /// </summary>
        [JsonProperty("triggerConditon")]
        public AlertCondition TriggerConditon { get; set; } = AlertCondition.ContentNotEmpty;

        /// <summary>
        /// 条件匹配数值
        /// </summary>
        [JsonProperty("conditionParameter")]
        public int? ConditionParameter { get; set; }

        /// <summary>
        /// 闪烁颜色(RGBA 16进制, 格式 AARRGGBB)
        /// </summary>
        [JsonProperty("flickerColor")]
        public string FlickerColor { get; set; }

        /// <summary>
        /// 闪烁速率(5 - 1000)
        /// </summary>
        [JsonProperty("flickerRate")]
        public int? FlickerRate { get; set; }

        /// <summary>
        /// 闪烁样式
        /// </summary>
        [JsonProperty("flickerStyle")]
        public FlickerStyle? FlickerStyle { get; set; } = SyleNo.Common.Common.Enums.FlickerStyle.FrameColor;

        /// <summary>
        /// 音频id
        /// </summary>
        [JsonProperty("alarmVoiceId")]
        public int? AlarmVoiceId { get; set; }

        /// <summary>
        /// 管制员是否接管(0-否 1-是)
        /// </summary>
        [JsonProperty("alarmControl")]
        public int? AlarmControl { get; set; }

        /// <summary>
        /// 报警内容
        /// </summary>
        [JsonProperty("alarmContent")]
        public string AlarmContent { get; set; }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // A shallow copy is enough because all members are nullable values, enums or strings.
            return this.MemberwiseClone();
        }
    }
}
