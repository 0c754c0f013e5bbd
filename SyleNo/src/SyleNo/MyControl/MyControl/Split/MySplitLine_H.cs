using System.Windows.Forms;

namespace SyleNo.MyControl.MyControl.Split
{
    /// <summary>
    /// 水平分隔线，颜色即 BackColor
    /// </summary>
    public class MySplitLine_H : Control
    {
        public MySplitLine_H()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            Height = 1;
        }
    }
}
