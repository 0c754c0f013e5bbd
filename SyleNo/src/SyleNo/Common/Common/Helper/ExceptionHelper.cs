/*
 * A singleton reached through Intance that sends failures to LogHelper's error log, using a
 * default message when none is given.
 */
using System;

namespace SyleNo.Common.Common.Helper
{
    /// <summary>
    /// 异常处理
    /// </summary>
    public class ExceptionHelper
    {
        private static readonly ExceptionHelper _intance = new ExceptionHelper();

        /// <summary>
        /// The constructor is private, so the static field holds the only instance.
        /// </summary>
        private ExceptionHelper()
        {
        }

        /// <summary>
        /// 实例
        /// </summary>
        public static ExceptionHelper Intance
        {
            get { return _intance; }
        }

        /// <summary>
        /// 记录操作失败
        /// </summary>
        public void FailOperation(Exception ex)
        {
            FailOperation("操作失败", ex);
        }

        /// <summary>
        /// 记录操作失败
        /// </summary>
        public void FailOperation(string msg, Exception ex)
        {
            // This only logs; the exception is not rethrown.
            LogHelper.WriteErrorLog(msg, ex);
        }
    }
}
