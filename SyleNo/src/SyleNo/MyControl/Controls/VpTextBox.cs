using System.Windows.Forms;

namespace SyleNo.MyControl.Controls
{
    /// <summary>
    /// 文本框
    /// </summary>
    public class VpTextBox : TextBox
    {
    }
}
