/*
 * Loads an image file into a Bitmap by reading its bytes into memory first. An empty path or a
 * missing file returns null instead of throwing.
 */
using System.Drawing;
using System.IO;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 图片辅助方法
    /// </summary>
    public static class ImageHelper
    {
        /// <summary>
        /// 读取图片文件，文件不存在时为null
        /// </summary>
        /// <param name="value">图片文件路径</param>
        public static Image GetBitmap(string value)
        {
            if (string.IsNullOrEmpty(value) || !File.Exists(value))
            {
                return null;
            }
            using (MemoryStream stream = new MemoryStream(File.ReadAllBytes(value)))
            {
                return new Bitmap(stream);
            }
        }
    }
}
