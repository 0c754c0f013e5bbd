/*
 * Loads the program's settings once, on first access to Instance, from SystemConfig.json in the
 * assembly's folder using Json.NET. A missing file, or JSON that deserializes to null, yields an
 * all-default instance. Property initializers supply defaults for any section absent from the
 * JSON: the service base address, the two combined-read paths and an empty list of API names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace SyleNo.Common
{
    /// <summary>
    /// 系统配置，读自程序集旁的 SystemConfig.json
    /// </summary>
    public class SystemConfig
    {
        /// <summary>
        /// 配置文件名
        /// </summary>
        public const string FileName = "SystemConfig.json";

        /// <summary>
        /// Lazy&lt;T&gt; defaults to thread-safe execution, so Load runs at most once even under
        /// concurrent first access. An exception thrown by Load is cached and rethrown on later
        /// accesses.
        /// </summary>
        private static readonly Lazy<SystemConfig> _instance = new Lazy<SystemConfig>(Load);

        /// <summary>
        /// 唯一实例
        /// </summary>
        public static SystemConfig Instance => _instance.Value;

        /// <summary>
        /// 地图数据服务的设置
        /// </summary>
        public SystemServerInfo SystemServerInfo { get; set; } = new SystemServerInfo();

        private static SystemConfig Load()
        {
            // The path is built from the assembly's location, not from the current working
            // directory.
            string file = Path.Combine(Path.GetDirectoryName(typeof(SystemConfig).Assembly.Location), FileName);
            if (!File.Exists(file))
            {
                return new SystemConfig();
            }
            return JsonConvert.DeserializeObject<SystemConfig>(File.ReadAllText(file)) ?? new SystemConfig();
        }
    }

    /// <summary>
    /// 地图数据服务：地址、组合读取接口、已配置的接口名
    /// </summary>
    public class SystemServerInfo
    {
        /// <summary>
        /// 服务基地址
        /// </summary>
        public string ServerUrl { get; set; } = "http://127.0.0.1:5180/";

        /// <summary>
        /// 组合读取接口
        /// </summary>
        public ServerApi ServerApi { get; set; } = new ServerApi();

        /// <summary>
        /// 已配置的接口名（ApiNameHelper 只给出其中的名字）
        /// </summary>
        public List<string> ApiNames { get; set; } = new List<string>();
    }

    /// <summary>
    /// 组合读取接口的路径
    /// </summary>
    public class ServerApi
    {
        /// <summary>
        /// 机场地面图
        /// </summary>
        public string ReadAirportGroundMultiple { get; set; } = "read/AirportGroundMultiple";

        /// <summary>
        /// 空域图
        /// </summary>
        public string ReadAirportAirspaceMultiple { get; set; } = "read/AirportAirspaceMultiple";
    }
}
