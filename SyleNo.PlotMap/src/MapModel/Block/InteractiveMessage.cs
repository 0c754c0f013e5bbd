/*
 * Message box with OK and Cancel controls, anchored at a map point and tied to an overlay through
 * Over. Button presses go to the base DoEvent first and are then raised as AfterBtnMessageEvent,
 * with the box and the pressed control as arguments.
 */
using MapCore;
using System.ComponentModel;
using System.Drawing;
using SyleNo.PlotMap.Common.Enum;
using SyleNo.Common.Common.Helper;

namespace SyleNo.PlotMap.MapModel.Block
{
    /// <summary>
    /// 慎用交互消息对象
    /// </summary>
    public class InteractiveMessage : BoxMessage, IShape
    {
        /// <summary>
        /// Default size used by the overlay factories when no width or height is given: 250 wide
        /// and 100 high.
        /// </summary>
        public const float _height = 100;
        public const float _width = 250;

        public static Color DefaultFillColor = Color.DarkGray;
        public static Color DefaultFontColor = Color.Black;


        private OverLay _over;

        public InteractiveMessage(double linkX, double linkY, double width, double height, string msg, CControl btnOk, CControl btnCancle)
        : base(linkX, linkY, width, height, msg, btnOk, btnCancle)
        {
            // ShapeID is set only if the base left it at 0 or -1; the instance hash code is then
            // used.
            InitShapeId();
            classType = ClassifyShapeType.除TYPE_SECTORPAINT以外的;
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

        /// <summary>
        /// 是否跟随障碍物移动
        /// </summary>
        [Description("是否跟随障碍物移动")]
        public bool IsFlowOver { get; set; } = true;

        /// <summary>
        /// 按钮事件
        /// </summary>
        public event AfterBtnMessageHandle AfterBtnMessageEvent;
        public override void DoEvent(CControl cControl)
        {
            // Subscribers are called after the base handling, with this box passed as the sender.
            base.DoEvent(cControl);
            if (AfterBtnMessageEvent != null)
            {
                AfterBtnMessageEvent(this, cControl);
            }
        }


        /// <summary>
        /// 初始化形状id
        /// </summary>
        public void InitShapeId()
        {
            if (ShapeID == 0 || ShapeID == -1)
                ShapeID = this.GetHashCode();
        }
    }
}
