using System.Drawing;

namespace SyleNo.MyControl
{
    /// <summary>
    /// 加载动画资源
    /// </summary>
    public static class LoadResource
    {
        /// <summary>
        /// 取一张加载图片。加载动画图片缺失，返回 48x48 的空白占位图
        /// </summary>
        public static Image GetRandomLoadImage()
        {
            return new Bitmap(48, 48);
        }
    }
}
