/*
 * Notice box attached to an overlay and sized in rows of 22 units: the height is 22 times ShowNum
 * plus one, which leaves one row beyond the shown notices. The static CreateNotice helpers build
 * NoticeString items and count their line breaks. Clone returns a shallow copy.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using MapCore;
using System.Text.RegularExpressions;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.Common.Common.Helper;

namespace SyleNo.PlotMap.MapModel.Block
{
    /// <summary>
    /// 提示对象
    /// </summary>
    [Serializable]
    [Description("提示信息")]
    public class Notices : BoxNotice, IShape, ICloneable
    {
        /// <summary>
        /// Length applied by the constructors that take an explicit size.
        /// </summary>
        private const float _length = 20;
        private const float _cellHeight = 22;
        private const float _width = 100;

        public static Color DefaultFillColor = Color.DarkGray;
        public static Color DefaultFontColor = Color.Black;
        private OverLay _over;
        private static object lockObj = new object();

        public Notices(double linkX, double linkY)
            : base(linkX, linkY, _width, 110)
        {
            InitShapeId();
            // The height is recomputed from ShowNum after the base has sized the box at 110; with
            // ShowNum 4 this gives 22 × 5 = 110.
            this.Height = _cellHeight * (this.ShowNum + 1);
        }

        public Notices(double linkX, double linkY, double width, double height)
          : base(linkX, linkY, width, height)
        {
            InitShapeId();
            Length = _length;
            this.Height = height;
            this.Width = width;
        }

        public Notices(double linkX, double linkY, double width, double height, int num, List<NoticeString> notice)
            : this(linkX, linkY, width, height)
        {
            this.Notice = notice;
            this.ShowNum = num;
            // The height argument is overridden here: with num 3 the box becomes 22 × 4 = 88 high,
            // whatever height was passed.
            this.Height = _cellHeight * (this.ShowNum + 1);
        }

        /// <summary>
        /// 选中障碍物 
        /// </summary>
        [Description("障碍物")]
        public OverLay Over
        {
            get
            {
                return _over;
            }
            set
            {
                _over = value;
            }
        }

        public override void CalWidth()
        {
            base.CalWidth();
        }

        /// <summary>
        /// 初始化形状id
        /// </summary>
        public void InitShapeId()
        {
            if (ShapeID == 0 || ShapeID == -1)
                ShapeID = this.GetHashCode();
        }


        public static NoticeString CreateNotice(string msg)
        {
            // Trailing CR and LF are removed first, so a final line break is not counted. Example:
            // "a\r\nb\n" trims to "a\r\nb"; CRLF matches as one break, so RowNum is 1, one less
            // than the number of lines.
            msg = msg.TrimEnd("\n\r".ToCharArray());
            Regex regex = new Regex("\r\n|\r|\n|\n\r");
            MatchCollection matches = regex.Matches(msg);
            var notice = new NoticeString(msg)
            {
                RowNum = matches.Count,
            };
            return notice;
        }

        public static NoticeString CreateNotice(string msg, int seconds)
        {
            // Line breaks are counted the same way as above, and the display seconds are passed to
            // NoticeString.
            msg = msg.TrimEnd("\n\r".ToCharArray());
            Regex regex = new Regex("\r\n|\r|\n|\n\r");
            MatchCollection matches = regex.Matches(msg);
            var notice = new NoticeString(msg, seconds)
            {
                RowNum = matches.Count,
            };
            return notice;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            var item = (Notices)this.MemberwiseClone();
            // The Notice list and other references, Over included, stay shared with the original:
            // OverLay.Clone clones its notice, so cloning Over here would never end.
            return item;
        }
    }
}
