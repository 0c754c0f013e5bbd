/*
 * Carries a paint pass's graphics and clip rectangle together with three mouse flags for an
 * up/down button pair. The flags are fixed at construction and only exposed read-only, so a
 * painter can choose how to draw hover, press and which half holds the pointer.
 */
using System.Windows.Forms;

namespace SyleNo.MyControl.Controls
{
    public class UpDownButtonPaintEventArgs : PaintEventArgs
    {
        private bool _mouseOver;
        private bool _mousePress;
        private bool _mouseInUpButton;
        /// <summary>
        /// graphics and clipRect go straight to PaintEventArgs. The three flags are stored once
        /// here and have no setters, so they cannot change afterwards.
        /// </summary>
        public UpDownButtonPaintEventArgs(System.Drawing.Graphics graphics, System.Drawing.Rectangle clipRect, bool mouseOver,
            bool mousePress, bool mouseInUpButton)
            : base(graphics, clipRect)
        {
            this._mouseOver = mouseOver;
            this._mousePress = mousePress;
            this._mouseInUpButton = mouseInUpButton;
        }

        /// <summary>
        /// 鼠标移到按钮
        /// </summary>
        public bool MouseOver
        {
            get
            {
                return _mouseOver;
            }
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        public bool MousePress
        {
            get
            {
                return _mousePress;
            }
        }

        /// <summary>
        /// 鼠标是否在上按钮
        /// </summary>
        public bool MouseInUpButton
        {
            get
            {
                return _mouseInUpButton;
            }
        }
    }
}
