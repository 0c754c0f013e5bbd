using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyleNo.MyControl.MyControl.UControl
{
    /// <summary>
    /// 失去焦点事件
    /// </summary>
    public delegate void TextLostFocusEventHandler(object sender, EventArgs e, UCTextBoxWithUnit ctl);

    /// <summary>
    /// 带单位的文本框
    /// </summary>
    public class UCTextBoxWithUnit : UserControl
    {
        private readonly TextBox _txtValue;

        private readonly Label _lbUnit;

        /// <summary>
        /// 值变化事件
        /// </summary>
        public event EventHandler TextValueChangedEvent;

        /// <summary>
        /// 失去焦点事件
        /// </summary>
        public event TextLostFocusEventHandler TextLostFocusEvent;

        public UCTextBoxWithUnit()
        {
            _lbUnit = new Label { Dock = DockStyle.Right, AutoSize = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            _txtValue = new TextBox { Dock = DockStyle.Fill };
            _txtValue.TextChanged += (s, e) => TextValueChangedEvent?.Invoke(this, e);
            _txtValue.LostFocus += (s, e) => TextLostFocusEvent?.Invoke(this, e, this);
            Controls.Add(_txtValue);
            Controls.Add(_lbUnit);
            Height = _txtValue.Height;
        }

        /// <summary>
        /// 单位
        /// </summary>
        [Description("单位")]
        public string Unit
        {
            get { return _lbUnit.Text; }
            set { _lbUnit.Text = value; }
        }

        /// <summary>
        /// 提交保存的值
        /// </summary>
        [Browsable(false)]
        public string SubmitValue
        {
            get { return _txtValue.Text.Trim(); }
            set { _txtValue.Text = value ?? ""; }
        }
    }
}
