using System.Windows.Forms;

namespace SyleNo.MyControl.MyControl.UCComboboxEx
{
    /// <summary>
    /// 下拉框的下拉部分：承载下拉列表的弹出层
    /// </summary>
    public class UCDrapItem : ToolStripDropDown
    {
        /// <summary>
        /// 下拉框样式
        /// </summary>
        public enum UIDropDownStyle
        {
            /// <summary>
            /// 可输入任意文本，输入时过滤列表
            /// </summary>
            DropDown,

            /// <summary>
            /// 输入时过滤列表，但只能选择列表中的项
            /// </summary>
            DropDownList
        }

        private readonly ToolStripControlHost _host;

        public UCDrapItem(Control content)
        {
            AutoSize = false;
            Padding = Padding.Empty;
            _host = new ToolStripControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false };
            Items.Add(_host);
        }

        /// <summary>
        /// 在owner下方按其宽度弹出
        /// </summary>
        public void ShowBelow(Control owner, int height)
        {
            Size = new System.Drawing.Size(owner.Width, height);
            _host.Size = Size;
            Show(owner, new System.Drawing.Point(0, owner.Height));
        }
    }
}
