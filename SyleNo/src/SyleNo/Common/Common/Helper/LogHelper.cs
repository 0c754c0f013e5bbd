/*
 * Appends timestamped error entries, optionally with the full exception text, to a per-day UTF-8
 * file named yyyyMMdd.log. The file sits in a Log folder under the application base directory. One
 * lock serialises the writes. IO and permission failures are swallowed, so those failures never
 * reach the caller.
 */
using System;
using System.IO;
using System.Text;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 日志：写入程序目录下Log文件夹，按日期分文件
    /// </summary>
    public static class LogHelper
    {
        private static readonly object _lock = new object();

        /// <summary>
        /// 写错误日志
        /// </summary>
        public static void WriteErrorLog(string msg)
        {
            WriteErrorLog(msg, null);
        }

        /// <summary>
        /// 写错误日志
        /// </summary>
        public static void WriteErrorLog(string msg, Exception ex)
        {
            StringBuilder text = new StringBuilder();
            text.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(" [ERROR] ").AppendLine(msg);
            if (ex != null)
            {
                text.AppendLine(ex.ToString());
            }
            try
            {
                string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Log");
                // The lock keeps concurrent writers in this process from interleaving or colliding
                // on the file.
                lock (_lock)
                {
                    Directory.CreateDirectory(dir);
                    File.AppendAllText(Path.Combine(dir, DateTime.Now.ToString("yyyyMMdd") + ".log"), text.ToString(), Encoding.UTF8);
                }
            }
            catch (IOException)
            {
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
