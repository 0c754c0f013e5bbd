using System.IO;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 文件操作
    /// </summary>
    public static class FileHelper
    {
        /// <summary>
        /// 文件是否存在
        /// </summary>
        public static bool IsExistFile(string path)
        {
            return File.Exists(path);
        }
    }
}
