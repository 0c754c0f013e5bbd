using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using SyleNo.Common.Common.DelegateEx;
using SyleNo.MyControl.Common.Enums;
using SyleNo.MyControl.Common.Helper;
using SyleNo.MyControl.MyControl.UControl;

namespace SyleNo.MyControl.Forms
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    public class BaseForm : Form
    {
        public BaseForm()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        /// <summary>
        /// 关闭之前事件，任一处理返回false则取消关闭
        /// </summary>
        public event BoolEventHandler BeforeClose;

        /// <summary>
        /// 标题栏颜色
        /// </summary>
        [Description("标题栏颜色")]
        public Color CaptionColor { get; set; }

        /// <summary>
        /// 是否显示关闭按键
        /// </summary>
        [Description("是否显示关闭按键")]
        [DefaultValue(true)]
        public bool CloseButtonVisible
        {
            get { return ControlBox; }
            set { ControlBox = value; }
        }

        /// <summary>
        /// 可拖动改变大小的方式
        /// </summary>
        [Description("可拖动改变大小的方式")]
        public ResizeType ResizeState { get; set; }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (BeforeClose != null)
            {
                foreach (BoolEventHandler handler in BeforeClose.GetInvocationList())
                {
                    if (!handler(this, e))
                    {
                        e.Cancel = true;
                        break;
                    }
                }
            }
            base.OnFormClosing(e);
        }

        /// <summary>
        /// 按控件名称把数据的同名属性值填入窗体的输入控件
        /// </summary>
        protected void InitTextBoxValue<T>(T data)
        {
            if (data == null)
            {
                return;
            }
            SetControlValue(this, data);
        }

        private void SetControlValue(Control parent, object data)
        {
            foreach (Control ctl in parent.Controls)
            {
                PropertyInfo pi = string.IsNullOrEmpty(ctl.Name) ? null : data.GetType().GetProperty(ctl.Name);
                if (pi == null || !pi.CanRead)
                {
                    SetControlValue(ctl, data);
                    continue;
                }
                object value = pi.GetValue(data, null);
                if (ctl is UCCoordinatesControl)
                {
                    ((UCCoordinatesControl)ctl).TextValue = SyleNo.Common.Convert.ToDouble(value);
                }
                else if (ctl is UCTextBoxWithUnit)
                {
                    ((UCTextBoxWithUnit)ctl).SubmitValue = value?.ToString();
                }
                else if (ctl is CheckBox)
                {
                    ((CheckBox)ctl).Checked = SyleNo.Common.Convert.ToBool(value);
                }
                else if (ctl is ComboBox)
                {
                    VpComboBoxHelper.SetComboBoxValue((ComboBox)ctl, value);
                }
                else
                {
                    ctl.Text = value?.ToString() ?? "";
                }
            }
        }
    }
}
