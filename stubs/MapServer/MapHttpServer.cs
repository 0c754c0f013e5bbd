// Stand-in for the map data server: the HTTP side. Every call is POST <base><read|save|delete>/<name>
// with a JSON body; every reply is {"resultFlg":bool,"resultMsg":string,"resultData":...}.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SyleNo.MapServer
{
    /// <summary>
    /// 监听 127.0.0.1，逐个处理请求
    /// </summary>
    public class MapHttpServer
    {
        private readonly ApiCatalog _catalog;
        private readonly HttpListener _listener = new HttpListener();

        public MapHttpServer(ApiCatalog catalog, int port)
        {
            _catalog = catalog;
            _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        }

        /// <summary>
        /// 开始监听，请求在后台线程上依次处理
        /// </summary>
        public void Start()
        {
            _listener.Start();
            var thread = new Thread(Loop) { IsBackground = true };
            thread.Start();
        }

        private void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (HttpListenerException)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e)
                {
                    Console.WriteLine("MapServer: " + e.Message);
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            JObject reply;
            try
            {
                string body;
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string path = context.Request.Url.AbsolutePath.Trim('/');
                int slash = path.IndexOf('/');
                if (context.Request.HttpMethod != "POST" || slash < 0)
                {
                    reply = ApiCatalog.Fail("only POST <read|save|delete>/<name> is served");
                }
                else
                {
                    JToken json = string.IsNullOrWhiteSpace(body) ? new JObject() : JToken.Parse(body);
                    reply = _catalog.Call(path.Substring(0, slash), Uri.UnescapeDataString(path.Substring(slash + 1)), json);
                }
            }
            catch (Exception e)
            {
                reply = ApiCatalog.Fail(e.Message);
            }

            byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.ContentLength64 = bytes.Length;
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.OutputStream.Close();
        }
    }
}
