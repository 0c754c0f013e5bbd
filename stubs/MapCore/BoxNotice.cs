// Stand-in for the MapCore renderer: a notice box linked to a map position, holding notice strings.
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 提示框
    /// </summary>
    public class BoxNotice : BaseShape
    {
        public BoxNotice(double linkX, double linkY, double width, double height)
        {
            LinkX = linkX;
            LinkY = linkY;
            Width = width;
            Height = height;
        }

        /// <summary>
        /// 连接点X
        /// </summary>
        public double LinkX { get; set; }

        /// <summary>
        /// 连接点Y
        /// </summary>
        public double LinkY { get; set; }

        /// <summary>
        /// 宽
        /// </summary>
        public double Width { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        public double Height { get; set; }

        /// <summary>
        /// 引线长度
        /// </summary>
        public double Length { get; set; }

        /// <summary>
        /// 显示条数
        /// </summary>
        public int ShowNum { get; set; } = 4;

        /// <summary>
        /// 背景颜色
        /// </summary>
        public int BackgroundColor { get; set; }

        /// <summary>
        /// 所属覆盖物类型
        /// </summary>
        public OverLayType belongOver { get; set; }

        /// <summary>
        /// 提示集合
        /// </summary>
        public List<NoticeString> Notice { get; set; } = new List<NoticeString>();

        /// <summary>
        /// 按内容计算宽度;排版属画布,本替身不计算
        /// </summary>
        public virtual void CalWidth()
        {
        }
    }
}
