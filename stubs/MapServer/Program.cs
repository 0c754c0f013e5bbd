// Stand-in for the map data server (the real one is not available): a small HttpListener
// program that answers the SyleNo client's read/save/delete calls from JSON tables.
using System;
using System.IO;
using System.Threading;

namespace SyleNo.MapServer
{
    /// <summary>
    /// 启动入口：MapServer [端口] [种子目录] [工作目录]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// 默认端口，与客户端 SystemConfig.json 的默认地址一致
        /// </summary>
        public const int DefaultPort = 5180;

        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : DefaultPort;
            string seed = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Seed");
            string work = args.Length > 2 ? args[2] : Path.Combine(Path.GetTempPath(), "SyleNo.MapServer." + port);

            var store = new TableStore(seed, work);
            var server = new MapHttpServer(new ApiCatalog(store), port);
            server.Start();
            Console.WriteLine("MapServer listening on http://127.0.0.1:{0}/ (data: {1})", port, work);
            new ManualResetEvent(false).WaitOne();
            return 0;
        }
    }
}
