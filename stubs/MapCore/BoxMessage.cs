// Stand-in for the MapCore renderer: a message box with OK and cancel buttons, linked to a map position.
namespace MapCore
{
    /// <summary>
    /// 消息框
    /// </summary>
    public class BoxMessage : BaseShape
    {
        public BoxMessage(double linkX, double linkY, double width, double height, string msg, CControl btnOk, CControl btnCancle)
        {
            LinkX = linkX;
            LinkY = linkY;
            Width = width;
            Height = height;
            Msg = msg;
            BtnOk = btnOk;
            BtnCancle = btnCancle;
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
        /// 消息内容
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 确定按钮
        /// </summary>
        public CControl BtnOk { get; set; }

        /// <summary>
        /// 取消按钮
        /// </summary>
        public CControl BtnCancle { get; set; }

        /// <summary>
        /// 背景颜色
        /// </summary>
        public int BackgroundColor { get; set; }

        /// <summary>
        /// 按钮按下;由画布调用,本替身不处理
        /// </summary>
        public virtual void DoEvent(CControl cControl)
        {
        }
    }
}
