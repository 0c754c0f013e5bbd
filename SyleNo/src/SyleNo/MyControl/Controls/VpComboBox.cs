using System.Windows.Forms;

namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 下拉框，ToString 返回选中项的值
    /// </summary>
    public class VpComboBox : ComboBox
    {
        /// <summary>
        /// 选中项的值：ComboBoxItem 取 Value，绑定了 ValueMember 取 SelectedValue，否则取选中项文本；未选中为空串
        /// </summary>
        public override string ToString()
        {
            ComboBoxItem item = SelectedItem as ComboBoxItem;
            if (item != null)
            {
                return item.Value;
            }
            if (!string.IsNullOrEmpty(ValueMember) && SelectedValue != null)
            {
                return SelectedValue.ToString();
            }
            return SelectedItem == null ? "" : SelectedItem.ToString();
        }
    }
}
