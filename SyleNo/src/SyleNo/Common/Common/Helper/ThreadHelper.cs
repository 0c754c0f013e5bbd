/*
 * Runs work either on a thread-pool thread or on a WinForms control's UI thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 线程辅助方法
    /// </summary>
    public static class ThreadHelper
    {
        /// <summary>
        /// 在后台线程执行
        /// </summary>
        public static void RunAsync(Action action)
        {
            // The task is not awaited, so exceptions from the action are not observed here.
            Task.Run(action);
        }

        /// <summary>
        /// 在控件所属的界面线程执行
        /// </summary>
        public static void RunInMainThread(Action action, Control control)
        {
            if (control != null && control.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the action.
                control.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
