// Stand-in for the MapCore renderer: one message of a notice box.
namespace MapCore
{
    /// <summary>
    /// 提示文字
    /// </summary>
    public class NoticeString
    {
        public NoticeString(string msg)
        {
            Msg = msg;
        }

        public NoticeString(string msg, int seconds)
            : this(msg)
        {
            Seconds = seconds;
        }

        /// <summary>
        /// 内容
        /// </summary>
        public string Msg { get; set; }

        /// <summary>
        /// 显示秒数
        /// </summary>
        public int Seconds { get; set; }

        /// <summary>
        /// 行数
        /// </summary>
        public int RowNum { get; set; }
    }
}
