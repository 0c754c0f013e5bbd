using System;

namespace SyleNo.Common
{
    /// <summary>
    /// 实体对应的服务接口名称
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ApiNameAttribute : Attribute
    {
        /// <summary>
        /// 默认接口名称
        /// </summary>
        public string DefaultApiName { get; set; }

        /// <summary>
        /// 保存接口名称
        /// </summary>
        public string SaveApiName { get; set; }

        /// <summary>
        /// 删除接口名称
        /// </summary>
        public string DeleteApiName { get; set; }

        /// <summary>
        /// 读取接口名称
        /// </summary>
        public string ReadApiName { get; set; }

        /// <summary>
        /// 列表接口名称
        /// </summary>
        public string GetListApiName { get; set; }

        /// <summary>
        /// 批量保存接口名称
        /// </summary>
        public string SaveListApiName { get; set; }

        /// <summary>
        /// 主键字段名称
        /// </summary>
        public string PrimaryKey { get; set; }

        /// <summary>
        /// 类型上的 [ApiName]（含继承的），没有时为 null
        /// </summary>
        internal static ApiNameAttribute GetApiName(Type type)
        {
            var attrs = type.GetCustomAttributes(typeof(ApiNameAttribute), true);
            return attrs.Length > 0 ? attrs[0] as ApiNameAttribute : null;
        }
    }
}
