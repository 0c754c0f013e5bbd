using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SyleNo.Common.Common.Enums;
using SyleNo.MyControl.Common.Helper;

namespace SyleNo.MyControl.MyControl
{
    /// <summary>
    /// 带提示文字的输入框，按输入类型（TextBoxHelper.CheckInputType）检查每次按键
    /// </summary>
    public class UCTextBox : TextBox
    {
        private const int WM_PAINT = 0x000F;

        private string _promptText = "";

        /// <summary>
        /// 提示文字（文本为空且未获得焦点时显示）
        /// </summary>
        [Category("VpProperties")]
        [Description("提示文字")]
        public string PromptText
        {
            get { return _promptText; }
            set
            {
                _promptText = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 提示文字字体
        /// </summary>
        [Category("VpProperties")]
        [Description("提示文字字体")]
        public Font PromptFont { get; set; } = new Font("宋体", 9F);

        /// <summary>
        /// 提示文字颜色
        /// </summary>
        [Category("VpProperties")]
        [Description("提示文字颜色")]
        public Color PromptColor { get; set; } = Color.Gray;

        /// <summary>
        /// 提示文字的绘制区域，为空时使用整个客户区
        /// </summary>
        [Category("VpProperties")]
        [Description("提示文字绘制区域")]
        public Rectangle MyRectangle { get; set; }

        /// <summary>
        /// 输入类型
        /// </summary>
        [Category("VpProperties")]
        [Description("输入类型")]
        public TextInputType InputType { get; set; } = TextInputType.NoControl;

        /// <summary>
        /// 小数位数
        /// </summary>
        [Category("VpProperties")]
        [Description("小数位数")]
        public int DecLength { get; set; } = 2;

        /// <summary>
        /// 最大值
        /// </summary>
        [Category("VpProperties")]
        [Description("最大值")]
        public decimal MaxValue { get; set; } = 1000000;

        /// <summary>
        /// 最小值
        /// </summary>
        [Category("VpProperties")]
        [Description("最小值")]
        public decimal MinValue { get; set; } = -1000000;

        /// <summary>
        /// 输入类型为 Regex 时使用的正则表达式
        /// </summary>
        [Category("VpProperties")]
        [Description("正则表达式")]
        public string RegexPattern { get; set; }

        /// <summary>
        /// 最后一次通过检查的文本，离开时文本不合法则恢复为它
        /// </summary>
        [Browsable(false)]
        public string OldText { get; set; }

        /// <summary>
        /// 检查文本是否符合输入类型
        /// </summary>
        private bool CheckText(string text)
        {
            return TextBoxHelper.CheckInputType(text, InputType, MaxValue, MinValue, DecLength, RegexPattern);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (!char.IsControl(e.KeyChar))
            {
                string text = Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString());
                if (!CheckText(text))
                {
                    e.Handled = true;
                }
            }
            base.OnKeyPress(e);
        }

        protected override void OnTextChanged(System.EventArgs e)
        {
            if (CheckText(Text))
            {
                OldText = Text;
            }
            base.OnTextChanged(e);
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (!CheckText(Text))
            {
                Text = OldText;
            }
            base.OnValidating(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_PAINT && string.IsNullOrEmpty(Text) && !Focused && !string.IsNullOrEmpty(_promptText))
            {
                Rectangle rect = MyRectangle.IsEmpty ? ClientRectangle : MyRectangle;
                using (Graphics g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, _promptText, PromptFont ?? Font, rect, PromptColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
        }
    }
}
