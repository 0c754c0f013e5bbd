using System.IO;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 目录操作
    /// </summary>
    public static class DirFileHelper
    {
        /// <summary>
        /// 目录是否存在
        /// </summary>
        public static bool IsExistDirectory(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// 获取目录下匹配的文件
        /// </summary>
        /// <param name="path">目录</param>
        /// <param name="pattern">匹配模式，如*.shp</param>
        /// <param name="searchChild">是否搜索子目录</param>
        public static string[] GetFileNames(string path, string pattern, bool searchChild)
        {
            return Directory.GetFiles(path, pattern, searchChild ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly);
        }
    }
}
