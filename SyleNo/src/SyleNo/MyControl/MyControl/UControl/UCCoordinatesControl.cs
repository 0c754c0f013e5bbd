using System;
using System.ComponentModel;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SyleNo.MyControl.Common.Helper;
using SyleNo.MyControl.Controls;

namespace SyleNo.MyControl.MyControl.UControl
{
    /// <summary>
    /// 坐标控件事件
    /// </summary>
    public delegate void CoordinatesEventHandler(object sender, EventArgs e, UCCoordinatesControl ctl);

    /// <summary>
    /// 坐标输入控件：按所选格式（度 / 度分秒）显示与输入坐标
    /// </summary>
    public class UCCoordinatesControl : UserControl
    {
        /// <summary>
        /// 度
        /// </summary>
        public const string DegreeType = "0";

        /// <summary>
        /// 度分秒
        /// </summary>
        public const string DfmType = "1";

        private readonly TextBox _txtValue;

        private readonly VpComboBox _cmbType;

        private string _ucType = DegreeType;

        /// <summary>
        /// 坐标值变化事件
        /// </summary>
        public event CoordinatesEventHandler TextValueChangedEvent;

        /// <summary>
        /// 格式下拉框变化事件，sender为格式下拉框
        /// </summary>
        public event CoordinatesEventHandler SelectValueChangedEvent;

        public UCCoordinatesControl()
        {
            _cmbType = new VpComboBox { Dock = DockStyle.Right, Width = 70, DropDownStyle = ComboBoxStyle.DropDownList };
            _cmbType.Items.Add(new ComboBoxItem("度", DegreeType));
            _cmbType.Items.Add(new ComboBoxItem("度分秒", DfmType));
            _cmbType.SelectedIndex = 0;
            _txtValue = new TextBox { Dock = DockStyle.Fill };
            _txtValue.TextChanged += (s, e) => TextValueChangedEvent?.Invoke(this, e, this);
            _cmbType.SelectedIndexChanged += (s, e) =>
            {
                UCType = _cmbType.ToString();
                SelectValueChangedEvent?.Invoke(_cmbType, e, this);
            };
            Controls.Add(_txtValue);
            Controls.Add(_cmbType);
            Height = _txtValue.Height;
        }

        /// <summary>
        /// 格式类型保存到数据中的字段名
        /// </summary>
        [Description("格式类型保存到数据中的字段名")]
        public string TypeFieldName { get; set; }

        /// <summary>
        /// 显示格式：0 度，1 度分秒；切换时按新格式重新显示当前值
        /// </summary>
        [Browsable(false)]
        public string UCType
        {
            get { return _ucType; }
            set
            {
                double current = TextValue;
                _ucType = value == DfmType ? DfmType : DegreeType;
                TextValue = current;
                _cmbType.SelectedIndex = _ucType == DfmType ? 1 : 0;
            }
        }

        /// <summary>
        /// 坐标值（度）
        /// </summary>
        [Browsable(false)]
        public double TextValue
        {
            get
            {
                string text = _txtValue.Text.Trim();
                if (_ucType == DfmType)
                {
                    Match m = Regex.Match(text, "^(-?)(\\d+)°(\\d+)'([\\d.]+)\"$");
                    if (!m.Success)
                    {
                        return 0d;
                    }
                    double value = CoordinatesHelper.ChangeToDu(m.Groups[2].Value, m.Groups[3].Value, m.Groups[4].Value);
                    return m.Groups[1].Value == "-" ? -value : value;
                }
                double result;
                double.TryParse(text, out result);
                return result;
            }
            set
            {
                _txtValue.Text = _ucType == DfmType ? CoordinatesHelper.ChangeToDFM(value) : value.ToString();
            }
        }
    }
}
