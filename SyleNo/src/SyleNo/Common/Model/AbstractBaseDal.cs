using Newtonsoft.Json;

namespace SyleNo.Common.Model
{
    /// <summary>
    /// 通用键值数据，主键为Name，显示值为Text
    /// </summary>
    public class AbstractBaseDal : BaseDal
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 主键
        /// </summary>
        [JsonIgnore]
        public override string Key
        {
            get { return Name; }
        }

        /// <summary>
        /// 显示值
        /// </summary>
        [JsonIgnore]
        public override string Value
        {
            get { return Text; }
        }
    }
}
