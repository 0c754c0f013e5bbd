/*
 * Builds request paths from interface names by prefixing read/, save/ or delete/, but only for
 * names listed in the server configuration.
 */
namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 由接口名得到请求路径；配置中没有的名字得到 null（未配置）
    /// </summary>
    public static class ApiNameHelper
    {
        /// <summary>
        /// 读取接口：read/名字
        /// </summary>
        public static string GetReadApiName(string name)
        {
            return GetApiName("read/", name);
        }

        /// <summary>
        /// 保存接口：save/名字
        /// </summary>
        public static string GetSaveApiName(string name)
        {
            return GetApiName("save/", name);
        }

        /// <summary>
        /// 删除接口：delete/名字
        /// </summary>
        public static string GetDeleteApiName(string name)
        {
            return GetApiName("delete/", name);
        }

        private static string GetApiName(string prefix, string name)
        {
            var names = SystemConfig.Instance.SystemServerInfo?.ApiNames;
            // An empty name, missing server info, a missing names list or an unlisted name all
            // yield null. For example, a listed "line" gives "save/line" from GetSaveApiName.
            if (string.IsNullOrEmpty(name) || names == null || !names.Contains(name))
            {
                return null;
            }
            return prefix + name;
        }
    }
}
