using Newtonsoft.Json;
using System.ComponentModel;

namespace SyleNo.Model
{
    /// <summary>
    /// 背景图层样式
    /// </summary>
    [Description("背景图层样式")]
    public class ShpLayerModel
    {
        /// <summary>
        /// 图层名(shp文件名)
        /// </summary>
        [JsonProperty("keyName")]
        public string KeyName { get; set; }

        /// <summary>
        /// 是否显示
        /// </summary>
        [JsonProperty("showFlag")]
        public bool ShowFlag { get; set; }

        /// <summary>
        /// 显示颜色
        /// </summary>
        [JsonProperty("showColor")]
        public string ShowColor { get; set; }
    }
}
