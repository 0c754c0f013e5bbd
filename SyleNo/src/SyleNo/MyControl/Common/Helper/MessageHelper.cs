using System.Windows.Forms;

namespace SyleNo.MyControl.Common.Helper
{
    /// <summary>
    /// 消息提示框
    /// </summary>
    public class MessageHelper
    {
        private static readonly MessageHelper _intance = new MessageHelper();

        /// <summary>
        /// 单例
        /// </summary>
        public static MessageHelper Intance
        {
            get { return _intance; }
        }

        /// <summary>
        /// 错误提示
        /// </summary>
        public void Error(string msg, IWin32Window owner)
        {
            Error("错误提示", msg, owner);
        }

        /// <summary>
        /// 带标题的错误提示
        /// </summary>
        public void Error(string title, string msg, IWin32Window owner)
        {
            MessageBox.Show(owner, msg, title, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 警告提示
        /// </summary>
        public void Warning(string msg, IWin32Window owner)
        {
            MessageBox.Show(owner, msg, "警告提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 询问，确定返回 DialogResult.OK
        /// </summary>
        public DialogResult Question(string title, string msg, IWin32Window owner)
        {
            return MessageBox.Show(owner, msg, title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
        }
    }
}
