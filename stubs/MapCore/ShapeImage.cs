// Stand-in for the MapCore renderer: an image placed on the map (an overlay such as a flight or a vehicle).
using System.Collections.Generic;

namespace MapCore
{
    /// <summary>
    /// 图片图形
    /// </summary>
    public class ShapeImage : BaseShape
    {
        public ShapeImage(string path, double x, double y, double rotate)
        {
            ImagePath = path;
            X = x;
            Y = y;
            RotateAngle = rotate;
        }

        /// <summary>
        /// 图片路径
        /// </summary>
        public string ImagePath { get; set; }

        /// <summary>
        /// X 坐标
        /// </summary>
        public double X { get; set; }

        /// <summary>
        /// Y 坐标
        /// </summary>
        public double Y { get; set; }

        /// <summary>
        /// 旋转角度
        /// </summary>
        public double RotateAngle { get; set; }

        /// <summary>
        /// 宽
        /// </summary>
        public float width { get; set; }

        /// <summary>
        /// 高
        /// </summary>
        public float height { get; set; }

        /// <summary>
        /// 是否画边框
        /// </summary>
        public bool isDrawBorder { get; set; }

        /// <summary>
        /// 是否随地图缩放
        /// </summary>
        public bool followScale { get; set; }

        /// <summary>
        /// 是否可以选中
        /// </summary>
        public bool CanChoose { get; set; } = true;

        /// <summary>
        /// 附带的标牌
        /// </summary>
        public TagPad includeTag { get; set; }

        /// <summary>
        /// 图片类型
        /// </summary>
        public OverLayType ImageType { get; set; }

        internal override IEnumerable<BasePoint> OwnPoints()
        {
            yield return new BasePoint(X, Y);
        }

        /// <summary>
        /// 移动:位置是图片自身的值(复制出的图片各有其位置),移动后写回
        /// </summary>
        public override void Move(double distance, double direction, double scale)
        {
            var position = new BasePoint(X, Y);
            position.Move(distance, direction, scale);
            X = position.X;
            Y = position.Y;
            OnLocationChange();
        }

        /// <summary>
        /// 更新覆盖物名称
        /// </summary>
        public void UpdateOverName(string name)
        {
            UpdateName(name);
        }
    }
}
